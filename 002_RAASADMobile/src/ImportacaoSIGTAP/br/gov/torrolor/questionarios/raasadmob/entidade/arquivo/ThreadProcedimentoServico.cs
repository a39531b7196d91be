/*
 * Imports a fixed-width file into the local database. Each line yields fields of 10, 3, 3 and 6
 * characters, which DBHelper inserts. The main form receives a percentage after every line and 100
 * at the end. Exceptions are printed to the console and shown to the user.
 */
using System;
using System.Text;
using System.IO;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    class ThreadProcedimentoServico
    {
        private String caminhoArquivos;
        private RAASADMobile.FormPrincipal frm;

        public ThreadProcedimentoServico(String caminhoArquivos, RAASADMobile.FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaProcedimentoServico()
        {
            try
            {
                using (StreamReader leitor = new StreamReader(caminhoArquivos+@"\"+LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO_SERVICO, Encoding.GetEncoding(1252), true))
                {
                    long total = leitor.BaseStream.Length;
                    long sobra = 0;
                    string linha;
                    
                    while ((linha = leitor.ReadLine()) != null)
                    {
                        // codigo
                        string[] linhas = { linha.Substring(0,10), linha.Substring(10, 3), 
                                            linha.Substring(13, 3), linha.Substring(16, 6)
                                          };

                        DBHelper.getInstance().insertValorProcedimentoServico(linhas);
                        sobra+=linha.Length;
                        // Multiplying by 100 before dividing keeps the integer result meaningful.
                        // For example, 330 counted against a total of 1100 gives 30.
                        frm.Invoke(new Action<int>(frm.setProcedimentoServicoProgress), (int)(sobra*100 / total));
                    }
                    frm.Invoke(new Action<int>(frm.setProcedimentoServicoProgress), 100);
                    leitor.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("erro {0}", e.Message);
                LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO_SERVICO, e);
            }

        }
    }
}
