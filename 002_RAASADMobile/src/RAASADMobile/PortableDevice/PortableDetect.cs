/*
 * Finds a mobile device connected to the PC through one shared RemoteDeviceManager. The manager is
 * created lazily and torn down by removePortableDevice, so the next request builds a new one.
 * detectDevice accepts the first connected device when its name or platform matches, and getSerial
 * then reads that device's id.
 */
using System;
using System.Devices;
using System.Linq;

namespace RAASADMobile.PortableDevice
{
    class PortableDetect
    {

        private const String NOME_FABRICANTE = "LGE";
        private const String MODELO = "GM750Q";
        private const String NOME_COMPLETO = "LG-GM750Q";
        private static RemoteDeviceManager rdevman;

        public static RemoteDeviceManager getPortableDeviceManager()
        {
            if (rdevman == null)
            {
                rdevman = new RemoteDeviceManager();
            }
            return rdevman;
        }

        public static void removePortableDevice()
        {
            if (rdevman != null)
            {
                // Sync is stopped on the first connected device, if there is one, before the
                // collections and manager are disposed. Resetting the field lets
                // getPortableDeviceManager create a new manager.
                rdevman.Devices.FirstConnectedDevice?.StopSync();
                rdevman.Devices.Dispose();
                rdevman.Dispose();
                rdevman = null;
            }
        }

        public static Boolean isWindowsXP()
        {
            var os = Environment.OSVersion;
            var version = os.Version;
            var platform = os.Platform;

            // NT versions 5.1 and 5.2 pass; 5.0 and every other major version do not.
            if (platform == PlatformID.Win32NT && version.Major == 5 && version.Minor != 0)
            {
                return true;
            }
            return false;
        }

        public Boolean detectDevice()
        {
            Boolean retorno = false;

            if (getPortableDeviceManager().Devices.Count() > 0)
            {
                RemoteDevice remote = getPortableDeviceManager().Devices.FirstConnectedDevice;
                if (remote != null)
                {
                    // Platform is compared case-insensitively through ToUpper, while the name must
                    // match exactly.
                    Boolean isMobile = (remote.Name == NOME_COMPLETO || remote.Platform.ToUpper() == "POCKETPC");
                    if (isMobile)
                    {
                        var connected = remote.Status;
                        retorno = true;
                    }
                }
            }
            return retorno;
        }

        public String getSerial()
        {
            string serial = null;
            // Expects a connected device, as after detectDevice returned true. With none,
            // connected is null and the next line throws.
            RemoteDevice connected = getPortableDeviceManager().Devices.FirstConnectedDevice;
            serial = connected.DeviceId.ToString().ToUpper();
            return serial;
        }

    }
}
