/*
 * Imports a fixed-width file, splitting each line into a 3-character field, a 120-character field
 * and a 6-character field, and inserts them with DBHelper. The main form gets a percentage after
 * each line and 100 when reading ends. Errors stop the import, are written to the console and are
 * shown to the user.
 */
using System;
using System.Text;
using System.IO;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    class ThreadServico
    {
        private String caminhoArquivos;
        private RAASADMobile.FormPrincipal frm;

        public ThreadServico(String caminhoArquivos, RAASADMobile.FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaServico()
        {
            // carrega o arquivo de servico
            try
            {
                using (StreamReader leitor = new StreamReader(caminhoArquivos+@"\"+LeitorArquivo.NOME_ARQUIVO_SERVICO, Encoding.GetEncoding(1252), true))
                {
                    long total = leitor.BaseStream.Length;
                    long sobra = 0;
                    string linha;

                    while ((linha = leitor.ReadLine()) != null)
                    {
                        // codigo

                        string[] linhas = { linha.Substring(0,3), linha.Substring(3, 120), 
                                            linha.Substring(123, 6)
                                          };

                        DBHelper.getInstance().insertValorServico(linhas);
                        sobra+=linha.Length;
                        // The progress is the characters counted so far times 100, divided by the
                        // stream length.
                        frm.Invoke(new Action<int>(frm.setServicoProgress),(int)(sobra*100/total));
                    }
                    frm.Invoke(new Action<int>(frm.setServicoProgress), 100);
                    leitor.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("erro {0}", e.Message);
                LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_SERVICO, e);
            }
        }
    }
}
