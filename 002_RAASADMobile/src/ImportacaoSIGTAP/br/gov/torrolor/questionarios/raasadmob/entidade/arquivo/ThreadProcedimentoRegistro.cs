/*
 * Reads a fixed-width file, cuts each line into fields of 10, 2 and 6 characters, and stores
 * through DBHelper only the rows whose 2-character field equals "08". Every line, stored or not,
 * advances the percentage reported to the main form, which is set to 100 once the file ends.
 */
using System;
using System.Text;
using System.IO;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    class ThreadProcedimentoRegistro
    {
        private String caminhoArquivos;
        private RAASADMobile.FormPrincipal frm;

        public ThreadProcedimentoRegistro(String caminhoArquivos, RAASADMobile.FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaProcedimentoRegistro()
        {
            try
            {
                using (StreamReader leitor = new StreamReader(caminhoArquivos + @"\" + LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO_REGISTRO, Encoding.GetEncoding(1252), true))
                {
                    long total = leitor.BaseStream.Length;
                    long sobra = 0;
                    string linha;

                    while ((linha = leitor.ReadLine()) != null)
                    {
                        // codigo

                        string[] linhas = { linha.Substring(0,10), linha.Substring(10, 2),
                                            linha.Substring(12, 6)  
                                          };

                        // This is an exact string comparison, so "8" followed by a space, or a
                        // space followed by "8", does not match; only the two characters 0 and 8
                        // as written pass.
                        if (linhas[1] == "08")
                        {
                            DBHelper.getInstance().insertValorProcedimentoRegistro(linhas);
                        }
                        sobra+=linha.Length;
                        frm.Invoke(new Action<int>(frm.setProcedimentoRegistroProgress), (int)(sobra * 100 / total));
                    }
                    // The final call makes the bar end at 100, whatever the per-line estimate
                    // reached.
                    frm.Invoke(new Action<int>(frm.setProcedimentoRegistroProgress), 100);
                    leitor.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("erro {0}", e.Message);
                LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO_REGISTRO, e);
            }
        }
    }
}
