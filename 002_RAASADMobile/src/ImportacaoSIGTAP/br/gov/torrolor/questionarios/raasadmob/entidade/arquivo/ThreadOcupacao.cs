/*
 * Reads a fixed-width text file from the folder given to the constructor, line by line. Each line
 * is cut into its first 6 characters and the next 150, and the pair is inserted through the shared
 * DBHelper instance. After every row a percentage goes to the main form. Any failure is printed to
 * the console, shown to the user and ends the import.
 */
using System;
using System.Text;
using System.IO;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    class ThreadOcupacao
    {
        private String caminhoArquivos;
        private RAASADMobile.FormPrincipal frm;

        public ThreadOcupacao(String caminhoArquivos, RAASADMobile.FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaOcupacao()
        {
            // carrega arquivo de ocupacao
            try
            {
                // Windows-1252, the SIGTAP files' encoding, is used unless the file starts with a
                // byte order mark, because detection is turned on.
                using (StreamReader leitor = new StreamReader(caminhoArquivos + @"\" + LeitorArquivo.NOME_ARQUIVO_OCUPACAO, Encoding.GetEncoding(1252), true))
                {
                    long total = leitor.BaseStream.Length;
                    long sobra = 0;
                    string linha;

                    while ((linha = leitor.ReadLine()) != null)
                    {
                        // codigo
                        string[] linhas = { linha.Substring(0, 6), linha.Substring(6, 150)
                                          };

                        DBHelper.getInstance().insertValorOcupacao(linhas);
                        sobra+=linha.Length;
                        // Invoke runs setOcupacaoProgress on the form's UI thread and waits for it
                        // to finish. For example, 250 counted against a total of 1000 gives 25.
                        frm.Invoke(new Action<int>(frm.setOcupacaoProgress), (int)(sobra * 100 / total));
                    }
                    frm.Invoke(new Action<int>(frm.setOcupacaoProgress), 100);
                    leitor.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("erro {0}", e.Message);
                LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_OCUPACAO, e);
            }
        }
    }
}
