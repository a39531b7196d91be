/*
 * Loads a fixed-width file in which each line is split into fields of 3, 3, 150 and 6 characters
 * and inserted through DBHelper. After every row, progress for this table is sent to the main
 * form. Any exception stops the loop and is reported on the console and to the user, and the
 * form's bar then stays at its last value.
 */
using System;
using System.Text;
using System.IO;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    class ThreadServicoClassificacao
    {
        private String caminhoArquivos;
        private RAASADMobile.FormPrincipal frm;

        public ThreadServicoClassificacao(String caminhoArquivos, RAASADMobile.FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaServicoClassificacao()
        {
            // carrega o arquivo de servico classificacao
           try
            {
                using (StreamReader leitor = new StreamReader(caminhoArquivos+@"\"+LeitorArquivo.NOME_ARQUIVO_SERVICO_CLASSIFICACAO, Encoding.GetEncoding(1252), true))
                {
                    long total = leitor.BaseStream.Length;
                    long sobra = 0;
                    string linha;
                    
                    while ((linha = leitor.ReadLine()) != null)
                    {
                        // codigo

                        string[] linhas = { linha.Substring(0,3), linha.Substring(3, 3), linha.Substring(6, 150), 
                                            linha.Substring(156, 6)
                                          };

                        DBHelper.getInstance().insertValorServicoClassificacao(linhas);
                        sobra+=linha.Length;
                        frm.Invoke(new Action<int>(frm.setServicoClassificacaoProgress), (int)(sobra * 100 / total));
                    }
                    frm.Invoke(new Action<int>(frm.setServicoClassificacaoProgress), 100);
                    leitor.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("erro {0}", e.Message);
                LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_SERVICO_CLASSIFICACAO, e);
            }
        }
    }
}
