/*
 * Copies files from folders under the desktop program's startup directory to the first connected
 * portable device, into a fixed application folder on that device. rechargeDevice sends only the
 * database staged in data\tmp and never reports failure. copiaArquivosConfigExecMobile sends the
 * mobile program files, then the version file, then the database, and returns false as soon as any
 * copy throws.
 */
using System;
using System.Devices;
using System.IO;
using System.Windows.Forms;

namespace RAASADMobile.PortableDevice {
    class PortableRecharge {

        /// <summary>
        /// The local source folders are built once from the startup path: data\tmp holds the staged
        /// database and version file, and mobile holds the program files.
        /// </summary>
        private static string DIRECTORY = Application.StartupPath;
        private static string DIRETORIO_SAIDA = DIRECTORY + @"\data\tmp\";
        private static string DIRETORIO_MOBILE = DIRECTORY + @"\mobile\";

        /// <summary>
        /// Paths on the device side. The database goes into the db subfolder of the application
        /// folder.
        /// </summary>
        private const String CAMINHO_COMPLETO_APLICACAO = @"\Arquivos de Programas\RAASAD_Mob\";
        private const String CAMINHO_COMPLETO_ARQUIVO_BANCO_WINXP = @"\Arquivos de Programas\RAASAD_Mob\db\cachedb.s3db";
        private const string NOME_ARQUIVO_EXTENSO = "cachedb.s3db";

        private const string NOME_ARQUIVO_VERSAO_EXTENSO = "versao_aplicacao.txt";
        private const string CAMINHO_COMPLETO_ARQUIVO_VERSAO = @"\Arquivos de Programas\RAASAD_Mob\versao_aplicacao.txt";

        // RECHARGE_NEW e RECHARGE_TMP: os chamadores já gravaram a cópia de data\tmp, que volta ao dispositivo.
        public void rechargeDevice(int tipo) {
            RemoteDevice device = PortableDetect.getPortableDeviceManager().Devices.FirstConnectedDevice;
            try {
                // An exception here is only written to the console, so the caller cannot tell that
                // the copy failed.
                RemoteFile.CopyFileToDevice(device, DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_EXTENSO, CAMINHO_COMPLETO_ARQUIVO_BANCO_WINXP, true);
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        // Leva ao dispositivo os arquivos do programa de campo (pasta mobile), o arquivo de versão e a base.
        public bool copiaArquivosConfigExecMobile() {
            RemoteDevice device = PortableDetect.getPortableDeviceManager().Devices.FirstConnectedDevice;
            try {
                // Only files directly inside the mobile folder are copied, each under its own file
                // name.
                foreach (string arquivo in Directory.GetFiles(DIRETORIO_MOBILE)) {
                    RemoteFile.CopyFileToDevice(device, arquivo, CAMINHO_COMPLETO_APLICACAO + Path.GetFileName(arquivo), true);
                }
                RemoteFile.CopyFileToDevice(device, DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_VERSAO_EXTENSO, CAMINHO_COMPLETO_ARQUIVO_VERSAO, true);
                RemoteFile.CopyFileToDevice(device, DIRETORIO_SAIDA + @"\" + NOME_ARQUIVO_EXTENSO, CAMINHO_COMPLETO_ARQUIVO_BANCO_WINXP, true);
                return true;
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

    }
}
