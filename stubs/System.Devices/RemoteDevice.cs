/*
 * Stand-in for System.Devices, the managed wrapper of the Windows Mobile connection (RAPI).
 * The device is a folder on this machine, named by the environment variable RAASAD_DISPOSITIVO.
 * While that folder exists, one "PocketPC" device is connected; otherwise none is. The manager raises
 * DeviceConnected and DeviceDisconnected when the folder appears or goes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace System.Devices
{
    public enum DeviceStatus
    {
        Connected
    }

    public class RemoteDevice
    {
        internal readonly string pasta;

        internal RemoteDevice(string pasta)
        {
            this.pasta = pasta;
        }

        public string Name
        {
            get { return new DirectoryInfo(pasta).Name; }
        }

        public string Platform
        {
            get { return "PocketPC"; }
        }

        public DeviceStatus Status
        {
            get { return DeviceStatus.Connected; }
        }

        // Same folder, same id.
        public Guid DeviceId
        {
            get
            {
                using (MD5 md5 = MD5.Create())
                {
                    return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Path.GetFullPath(pasta))));
                }
            }
        }

        public void StopSync()
        {
        }

        // Finds each part of a device path such as \Arquivos de Programas\RAASAD_Mob\db\cachedb.s3db without regard to case.
        internal string caminhoLocal(string caminhoDispositivo)
        {
            string atual = pasta;
            foreach (string parte in caminhoDispositivo.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string existente = Directory.Exists(atual)
                    ? Directory.GetFileSystemEntries(atual).FirstOrDefault(e => string.Equals(Path.GetFileName(e), parte, StringComparison.OrdinalIgnoreCase))
                    : null;
                atual = existente ?? Path.Combine(atual, parte);
            }
            return atual;
        }
    }

    public class RemoteDeviceConnectEventArgs : EventArgs
    {
    }

    public class RemoteDeviceCollection : IDisposable
    {
        public RemoteDevice FirstConnectedDevice
        {
            get
            {
                string pasta = Environment.GetEnvironmentVariable("RAASAD_DISPOSITIVO");
                return !string.IsNullOrEmpty(pasta) && Directory.Exists(pasta) ? new RemoteDevice(pasta) : null;
            }
        }

        public int Count()
        {
            return FirstConnectedDevice == null ? 0 : 1;
        }

        public void Dispose()
        {
        }
    }

    public class RemoteDeviceManager : IDisposable
    {
        public RemoteDeviceCollection Devices { get; } = new RemoteDeviceCollection();

        public event EventHandler<RemoteDeviceConnectEventArgs> DeviceConnected;
        public event EventHandler<RemoteDeviceConnectEventArgs> DeviceDisconnected;

        // Looks at the folder every second; like the real events, these come on a thread of their own.
        private readonly Threading.Timer relogio;
        private bool conectado;

        public RemoteDeviceManager()
        {
            conectado = Devices.Count() > 0;
            relogio = new Threading.Timer(verificar, null, 1000, 1000);
        }

        private void verificar(object estado)
        {
            bool agora = Devices.Count() > 0;
            if (agora != conectado)
            {
                conectado = agora;
                (agora ? DeviceConnected : DeviceDisconnected)?.Invoke(this, new RemoteDeviceConnectEventArgs());
            }
        }

        public void Dispose()
        {
            relogio.Dispose();
        }
    }

    public static class RemoteFile
    {
        public static void CopyFileFromDevice(RemoteDevice device, string devicePath, string localPath, bool overwrite)
        {
            File.Copy(device.caminhoLocal(devicePath), localPath.Replace('\\', Path.DirectorySeparatorChar), overwrite);
        }

        public static void CopyFileToDevice(RemoteDevice device, string localPath, string devicePath, bool overwrite)
        {
            string destino = device.caminhoLocal(devicePath);
            Directory.CreateDirectory(Path.GetDirectoryName(destino));
            File.Copy(localPath.Replace('\\', Path.DirectorySeparatorChar), destino, overwrite);
        }
    }
}
