/*
 * Loads a fixed-width file in which each line is split into fields of 10, 4, 1 and 6 characters
 * and inserted through DBHelper, while the main form gets a percentage after every row.
 */
using System;
using System.Text;
using System.IO;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    class ThreadProcedimentoCid
    {
        private String caminhoArquivos;
        private RAASADMobile.FormPrincipal frm;

        public ThreadProcedimentoCid(String caminhoArquivos, RAASADMobile.FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaProcedimentoCid()
        {

            try
            {
                using (StreamReader leitor = new StreamReader(caminhoArquivos+@"\"+LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO_CID, Encoding.GetEncoding(1252), true))
                {
                    long total = leitor.BaseStream.Length;
                    long sobra = 0;

                    string linha;

                    while ((linha = leitor.ReadLine()) != null)
                    {
                        // codigo

                        string[] linhas = { linha.Substring(0,10), linha.Substring(10, 4),
                                            linha.Substring(14, 1), linha.Substring(15, 6)
                                          };

                        DBHelper.getInstance().insertValorProcedimentoCid(linhas);
                        sobra += linha.Length;
                        frm.Invoke(new Action<int>(frm.setProcedimentoCidProgress), (int)(sobra * 100 / total));
                    }
                    frm.Invoke(new Action<int>(frm.setProcedimentoCidProgress), 100);
                    leitor.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("erro {0}", e.Message);
                LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO_CID, e);
            }

        }
    }
}
