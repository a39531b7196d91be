/*
 * Imports a fixed-width file in which every line is split into a 10-character field and two
 * 6-character fields. The fields are inserted through the shared DBHelper, and this table's
 * progress bar on the main form is updated after each row. Errors, including lines too short for
 * the fixed offsets, stop the import and are written to the console and shown to the user.
 */
using System;
using System.Text;
using System.IO;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    class ThreadProcedimentoOcupacao
    {
        private String caminhoArquivos;
        private RAASADMobile.FormPrincipal frm;

        public ThreadProcedimentoOcupacao(String caminhoArquivos, RAASADMobile.FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaProcedimentoOcupacao()
        {
            try
            {
                using (StreamReader leitor = new StreamReader(caminhoArquivos+@"\"+LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO_OCUPACAO, Encoding.GetEncoding(1252), true))
                {
                    long total = leitor.BaseStream.Length;
                    long sobra = 0;

                    string linha;

                    while ((linha = leitor.ReadLine()) != null)
                    {
                        // codigo

                        string[] linhas = { linha.Substring(0,10), linha.Substring(10, 6),
                                            linha.Substring(16, 6)
                                          };

                        DBHelper.getInstance().insertValorProcedimentoOcupacao(linhas);
                        sobra+=linha.Length;
                        // Control.Invoke marshals the update to the UI thread and blocks until it
                        // runs, so each row waits for the form before the next line is read.
                        frm.Invoke(new Action<int>(frm.setProcedimentoOcupacaoProgress), (int)(sobra * 100 / total));
                    }
                    frm.Invoke(new Action<int>(frm.setProcedimentoOcupacaoProgress), 100);
                    leitor.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("erro {0}", e.Message);
                LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO_OCUPACAO, e);
            }
        }
    }
}
