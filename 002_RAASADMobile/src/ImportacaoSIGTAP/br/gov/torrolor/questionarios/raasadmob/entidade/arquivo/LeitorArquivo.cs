/*
 * Unpacks a zipped archive of reference tables and loads its fixed-width text files into the
 * database, each on its own background thread. extrairArquivos takes the archive's directory,
 * creates a SIGTAP folder there, extracts into it and returns that folder, or null when the archive
 * can't be extracted. The caller passes the folder to the lerArquivo methods. Each one starts a
 * thread whose worker reads its file line by line, cuts fields at fixed columns and hands each
 * array to the DBHelper singleton. The worker reports a percentage to FormPrincipal through Invoke,
 * and an error that stops its file through informarErro. The transfer thread waits until all nine
 * loader threads have ended.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using RAASADMobile;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;



namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    public class LeitorArquivo
    {
        /// <summary>
        /// File names inside the archive. Workers join them to the extraction folder with a
        /// backslash.
        /// </summary>
        public static String NOME_ARQUIVO_CID = "tb_cid.txt";
        public static String NOME_ARQUIVO_OCUPACAO = "tb_ocupacao.txt";
        public static String NOME_ARQUIVO_PROCEDIMENTO = "tb_procedimento.txt";
        public static String NOME_ARQUIVO_PROCEDIMENTO_CID = "rl_procedimento_cid.txt";
        public static String NOME_ARQUIVO_PROCEDIMENTO_OCUPACAO = "rl_procedimento_ocupacao.txt";
        public static String NOME_ARQUIVO_PROCEDIMENTO_REGISTRO = "rl_procedimento_registro.txt";
        public static String NOME_ARQUIVO_PROCEDIMENTO_SERVICO = "rl_procedimento_servico.txt";
        public static String NOME_ARQUIVO_SERVICO_CLASSIFICACAO = "tb_servico_classificacao.txt";
        public static String NOME_ARQUIVO_SERVICO = "tb_servico.txt";        
        /// <summary>
        /// Static and reset by each extraction. It holds the archive's directory with a trailing
        /// backslash.
        /// </summary>
        public static String caminhoDiretorioSIGTAP = "";
        /// <summary>
        /// Each field keeps only the last thread started for its table. The transfer thread joins
        /// them all.
        /// </summary>
        private Thread workerThreadCid;
        private Thread workerThreadProc;
        private Thread workerThreadOcupacao;
        private Thread workerThreadProcedimentoCid;
        private Thread workerThreadProcedimentoOcupacao;
        private Thread workerThreadProcedimentoRegistro;
        private Thread workerThreadProcedimentoServico;
        private Thread workerThreadServicoClassificacao;
        private Thread workerThreadServico;
        private Thread workerThreadTransferencia;

        public String extrairArquivos(String arquivoZipado)
        {
            
            String caminho = arquivoZipado;
            // Splitting on backslashes and rejoining all but the last piece yields the directory:
            // "C:\dados\tabela.zip" gives "C:\dados\". A path with no backslash gives an empty
            // string, so "SIGTAP" is created relative to the current directory.
            String[] nomeTeste = caminho.Split('\\');

            caminhoDiretorioSIGTAP = "";
            for (int i = 0; i < nomeTeste.Length - 1; i++)
            {
                
                caminhoDiretorioSIGTAP += nomeTeste[i];
                caminhoDiretorioSIGTAP += "\\";
            }

            String caminhoNovo = Path.Combine(caminhoDiretorioSIGTAP, "SIGTAP");

                        
            // CreateDirectory does nothing if the folder already exists.
            System.IO.Directory.CreateDirectory(caminhoNovo);
            
            
            // Decompress catches its own errors and answers false, so the caller gets null instead
            // of a folder without this archive's files.
            if (!Decompress(arquivoZipado, caminhoNovo))
            {
                return null;
            }
           
            


            return caminhoNovo;
        }

        public static bool Decompress(String arquivoZipado, String caminhoNovo)
        {
            try
            {
                // Sends DotNetZip's per-entry status messages to the console while reading.
                var options = new ReadOptions { StatusMessageWriter = System.Console.Out };
                using (ZipFile zip = ZipFile.Read(arquivoZipado, options))
                {
                    // The files of an earlier import are replaced by this archive's.
                    zip.ExtractAll(caminhoNovo, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            catch (Exception ex1)
            {
                // Any failure to read or extract the archive ends here, with a console message,
                // and answers false.
                System.Console.Error.WriteLine("exception: " + ex1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the user, on the form's thread, the error that stopped the load of a file. The
        /// loader's thread waits until the message is closed.
        /// </summary>
        public static void informarErro(FormPrincipal frm, String nomeArquivo, Exception e)
        {
            frm.Invoke(new Action(() => MessageBox.Show("Erro ao importar o arquivo " + nomeArquivo + ": " + e.Message)));
        }

        public void lerArquivoCid(String caminhoArquivos, FormPrincipal frm)
        {
            // Each worker object captures the folder and form for its thread. The method returns
            // as soon as the thread starts, so several loaders can run at once against the same
            // DBHelper instance.
            ThreadCID v_threadCID = new ThreadCID(caminhoArquivos, frm);
            workerThreadCid = new Thread(v_threadCID.carregaCid);
            workerThreadCid.Start();
        }

        public void lerArquivoProcedimento(String caminhoArquivos, FormPrincipal frm)
        {
            ThreadProcedimento v_ThreadProcedimento = new ThreadProcedimento(caminhoArquivos, frm);
            workerThreadProc = new Thread(v_ThreadProcedimento.carregaProcedimento);
            workerThreadProc.Start();
        }

        public void lerArquivoOcupacao(String caminhoArquivos, FormPrincipal frm)
        {
            ThreadOcupacao v_ThreadOcupacao = new ThreadOcupacao(caminhoArquivos, frm);            
            workerThreadOcupacao = new Thread(v_ThreadOcupacao.carregaOcupacao);
            workerThreadOcupacao.Start();
        }

        public void lerArquivoProcedimentoCid(String caminhoArquivos, FormPrincipal frm)
        {
            ThreadProcedimentoCid v_ThreadProcedimentoCid = new ThreadProcedimentoCid(caminhoArquivos, frm);
            workerThreadProcedimentoCid = new Thread(v_ThreadProcedimentoCid.carregaProcedimentoCid);
            
            workerThreadProcedimentoCid.Start();            

        }
        public void lerArquivoProcedimentoOcupacao(String caminhoArquivos, FormPrincipal frm)
        {
            ThreadProcedimentoOcupacao v_ThreadProcedimentoOcupacao = new ThreadProcedimentoOcupacao(caminhoArquivos, frm);
            workerThreadProcedimentoOcupacao = new Thread(v_ThreadProcedimentoOcupacao.carregaProcedimentoOcupacao);
            workerThreadProcedimentoOcupacao.Start();
        }

        public void lerArquivoProcedimentRegistro(String caminhoArquivos, FormPrincipal frm)
        {

            ThreadProcedimentoRegistro v_ThreadProcedimentoRegistro = new ThreadProcedimentoRegistro(caminhoArquivos, frm);
            workerThreadProcedimentoRegistro = new Thread(v_ThreadProcedimentoRegistro.carregaProcedimentoRegistro);
            workerThreadProcedimentoRegistro.Start();

        }
        public void lerArquivoProcedimentServico(String caminhoArquivos, FormPrincipal frm)
        {

            ThreadProcedimentoServico v_ThreadProcedimentoServico = new ThreadProcedimentoServico(caminhoArquivos, frm);
            workerThreadProcedimentoServico = new Thread(v_ThreadProcedimentoServico.carregaProcedimentoServico);
            workerThreadProcedimentoServico.Start();

        }

        public void lerArquivoServicoClassificacao(String caminhoArquivos, FormPrincipal frm)
        {

            ThreadServicoClassificacao v_ThreadServicoClassificacao = new ThreadServicoClassificacao(caminhoArquivos, frm);
            workerThreadServicoClassificacao = new Thread(v_ThreadServicoClassificacao.carregaServicoClassificacao);
            workerThreadServicoClassificacao.Start();

        }

        public void lerArquivoServico(String caminhoArquivos, FormPrincipal frm)
        {

            ThreadServico v_ThreadServico = new ThreadServico(caminhoArquivos, frm);
            workerThreadServico = new Thread(v_ThreadServico.carregaServico);
            workerThreadServico.Start();

        }

        public void realizaTransferenciaDados(String arquivoDestino, FormPrincipal frm) 
        {
            // The transfer runs on its own thread, so the caller returns immediately.
            ThreadTransferencia thread = new ThreadTransferencia(arquivoDestino, frm, new Thread[] { workerThreadCid, workerThreadProc, workerThreadOcupacao,
                workerThreadProcedimentoCid, workerThreadProcedimentoOcupacao, workerThreadProcedimentoRegistro, workerThreadProcedimentoServico,
                workerThreadServicoClassificacao, workerThreadServico });
            workerThreadTransferencia = new Thread(thread.realizaTransferencia);
            workerThreadTransferencia.Start();
        }

        

    }

    /// <summary>
    /// Holds the destination name, form and loader threads for the transfer thread.
    /// </summary>
    class ThreadTransferencia
    {
        private String nomeArquivoDestino;
        private FormPrincipal frm;
        private Thread[] carregadores;

        public ThreadTransferencia(String nomeArquivo, FormPrincipal frm, Thread[] carregadores) 
        {
            this.nomeArquivoDestino = nomeArquivo;
            this.frm = frm;
            this.carregadores = carregadores;
        }

        public void realizaTransferencia() 
        {
            // Blocks until every loader has ended, whether it finished its file or stopped on an
            // error.
            foreach (Thread carregador in carregadores)
            {
                carregador.Join();
            }
            DBHelper.getInstance().realizaTransferenciaDados(nomeArquivoDestino, frm);
        }




    }

    /// <summary>
    /// Loads the procedure table, reporting progress through FormPrincipal.setProcedimentoProgress.
    /// </summary>
    class ThreadProcedimento
    {
        private String caminhoArquivos;
        private FormPrincipal frm;

        public ThreadProcedimento(String caminhoArquivos, FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaProcedimento()
        {
            
            
                try
                {                    
                    // The SIGTAP files are Windows-1252. The true argument lets a byte-order mark
                    // override it.
                    using (StreamReader sr = new StreamReader(caminhoArquivos + "\\" + LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO, System.Text.Encoding.GetEncoding(1252), true))
                    {
                        String line;
                        // total counts bytes, but lidos adds characters without line terminators,
                        // so the percentage stays short of 100 until the final call. For example,
                        // three 326-character lines with CRLF give total 984, and lidos reaches
                        // 978, or 99%.
                        long total = sr.BaseStream.Length;
                        long lidos = 0;
                        // Read lines from the file until the end of
                        // the file is reached.
                        while ((line = sr.ReadLine()) != null)
                        {
                            
                            // Fixed-width record of at least 326 characters. A shorter line throws
                            // ArgumentOutOfRangeException, which stops the whole load in the catch
                            // below. Commas in the three value fields become dots.
                            String[] linhaSubString = { line.Substring(0, 10),//CO_PROCEDIMENTO  0 
                                                      line.Substring(10, 250),//NO_PROCEDIMENTO   1
                                                      line.Substring(260, 1),//TP_COMPLEXIDADE   2
                                                      line.Substring(261, 1),//TP_SEXO           3
                                                      line.Substring(262, 4),//QT_MAXIMA_EXECUCAO   4
                                                      line.Substring(266, 4),//QT_DIAS_PERMANENCIA   5
                                                      line.Substring(270, 4),//QT_PONTOS        6  
                                                      line.Substring(274, 4),//VL_IDADE_MINIMA  7  
                                                      line.Substring(278, 4),//VL_IDADE_MAXIMA  8  
                                                      line.Substring(282, 10).Replace(',', '.'),//VL_SH  9          
                                                      line.Substring(292, 10).Replace(',', '.'),//VL_SA  10  
                                                      line.Substring(302, 10).Replace(',', '.'),//VL_SP  11  
                                                      line.Substring(312, 2),//CO_FINANCIAMENTO   12  
                                                      line.Substring(314, 6),//CO_RUBRICA         13 
                                                      line.Substring(320, 6)};//DT_COMPETENCIA     14   

                            // One insert call per line, on this worker thread.
                            DBHelper.getInstance().insertValorProcedimento(linhaSubString);
                            lidos = lidos + line.Length;
                            // Invoke runs the setter on the UI thread and waits for it. The
                            // multiplication is done in long, so large files don't overflow before
                            // the division.
                            frm.Invoke(new Action<int>(frm.setProcedimentoProgress), (int)(lidos * 100 / total));
                            
                        }

                        // Forces the bar to 100 once the file has been read without error.
                        frm.Invoke(new Action<int>(frm.setProcedimentoProgress), 100);

                        
                        sr.Close();

                    }                    
                }
                catch (Exception e)
                {
                    // On any error the loop stops with a console message and one to the user, and
                    // the bar keeps its last value.
                    Console.WriteLine("erro {0}", e.Message);
                    LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_PROCEDIMENTO, e);
                }
            
        }
    }

    /// <summary>
    /// Loads the CID table, reporting progress through FormPrincipal.setCidProgress.
    /// </summary>
    internal class ThreadCID
    {
        private String caminhoArquivos;
        private FormPrincipal frm;

        public ThreadCID(String caminhoArquivos, FormPrincipal frm)
        {
            this.caminhoArquivos = caminhoArquivos;
            this.frm = frm;
        }

        public void carregaCid()
        {
            
            try
            {

                using (StreamReader sr = new StreamReader(caminhoArquivos + "\\" + LeitorArquivo.NOME_ARQUIVO_CID, System.Text.Encoding.GetEncoding(1252), true))
                {
                    String line;
                    long total = sr.BaseStream.Length;
                    long lidos = 0;
                    // Read lines from the file until the end of
                    // the file is reached.
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Fixed-width record of at least 106 characters: a 4-character code, a
                        // 100-character name and two one-character flags. A shorter line ends the
                        // load in the catch.
                        String[] linhaSubString = { line.Substring(0, 4),//CO_CID
                                                  line.Substring(4, 100),//NO_CID
                                                  line.Substring(104, 1),//TP_AGRAVO
                                                  line.Substring(105, 1)};//TP_SEXO

                        DBHelper.getInstance().insertValorCid(linhaSubString);
                        lidos = lidos + line.Length;
                        // Progress follows the same byte-versus-character count as the procedure
                        // loader, so it ends slightly short of 100 before the final call.
                        frm.Invoke(new Action<int>(frm.setCidProgress), (int)(lidos * 100 / total));
                    }

                    frm.Invoke(new Action<int>(frm.setCidProgress), 100);

                    
                    sr.Close();
                }
            }
            catch (Exception e)
            {
                // A failure here leaves the CID bar at its last value.
                Console.WriteLine("erro {0}", e.Message);
                LeitorArquivo.informarErro(frm, LeitorArquivo.NOME_ARQUIVO_CID, e);
            }
            
        }

        
    }
}
