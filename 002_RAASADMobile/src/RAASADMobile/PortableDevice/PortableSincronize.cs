/*
 * Copies the collector's SQLite cache database and its version text file from the first connected
 * device into the application's data\tmp folder, and reads or rewrites the local copy of the
 * version file. sincronizeDevice copies both files. getVersaoAplicacaoMobile reads the local
 * version file, copying it first when it is absent. setVersaoAplicacaoMobile and
 * removeArquivoVersao change that same local file, so they decide what later reads return.
 */
using System;
using System.Devices;
using System.IO;
using System.Windows.Forms;

namespace RAASADMobile.PortableDevice {
    class PortableSincronize {

        /// <summary>
        /// Output paths are built from the running executable's folder, so the copied files land
        /// under the application's own directory.
        /// </summary>
        private static string DIRECTORY = Application.StartupPath;
        private static string DIRETORIO_SAIDA = DIRECTORY + @"\data\tmp\";

        private const String NOME_FABRICANTE = "LGE";
        private const String MODELO = "GM750Q";
        private const String NOME_COMPLETO = "LG-GM750Q";
        /// <summary>
        /// Device-side path of the cache database; it is copied into the output folder under
        /// NOME_ARQUIVO_EXTENSO.
        /// </summary>
        private const String CAMINHO_COMPLETO_ARQUIVO_BANCO_WINXP = @"\Arquivos de Programas\RAASAD_Mob\db\cachedb.s3db";
        private const string NOME_ARQUIVO = "cachedb";
        private const string NOME_ARQUIVO_EXTENSO = "cachedb.s3db";

        private const string NOME_ARQUIVO_VERSAO_EXTENSO = "versao_aplicacao.txt";
        private const string CAMINHO_COMPLETO_ARQUIVO_VERSAO = @"\Arquivos de Programas\RAASAD_Mob\versao_aplicacao.txt";

        public void sincronizeDevice() {
            RemoteDevice device = PortableDetect.getPortableDeviceManager().Devices.FirstConnectedDevice;
            try {
                RemoteFile.CopyFileFromDevice(device, CAMINHO_COMPLETO_ARQUIVO_BANCO_WINXP, DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_EXTENSO, true);
                RemoteFile.CopyFileFromDevice(device, CAMINHO_COMPLETO_ARQUIVO_VERSAO, DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO, true);
            } catch (Exception ex) {
                // A failure in either copy removes the local version file, so a later
                // getVersaoAplicacaoMobile copies it again instead of reading a leftover file.
                Console.WriteLine(ex.Message);
                if (File.Exists(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO)) {
                    File.Delete(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO);
                }
            }
        }

        public bool verificaExistenciaArquivoVersao() {
                return File.Exists(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO);
        }

        public void removeArquivoVersao() {
            if (File.Exists(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO))
                File.Delete(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO);
        }


        public string getVersaoAplicacaoMobile() {
            // Stays "0" when the version file is still missing after the copy attempt; exceptions
            // thrown by the copy itself are not caught here.
            string versao = "0";
            if (File.Exists(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO)) {
                versao = leVersaoDispositivo();
            } else {
                RemoteDevice device = PortableDetect.getPortableDeviceManager().Devices.FirstConnectedDevice;
                RemoteFile.CopyFileFromDevice(device, CAMINHO_COMPLETO_ARQUIVO_VERSAO, DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO, true);
                if (File.Exists(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO)) {
                    versao = leVersaoDispositivo();
                }
            }
            return versao;
        }

        private static String leVersaoDispositivo() {
            // Reads only the first line and returns the text after the first '='. The line
            // "versao_sist_mobile=5" written by setVersaoAplicacaoMobile gives "5". An empty file,
            // or a line with no '=', makes this throw.
            StreamReader sr = new StreamReader(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO);
            String line = sr.ReadLine();
            string[] linha = line.Split('=');
            String versao = linha[1];
            sr.Close();
            return versao;
        }

        public void setVersaoAplicacaoMobile(String versao) {
            // Append is false, so the file is replaced by the single key=value line that
            // leVersaoDispositivo parses.
            StreamWriter sw = new StreamWriter(DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO, false);
            sw.WriteLine("versao_sist_mobile=" + versao);
            sw.Flush();
            sw.Close();
        }

    }
}
