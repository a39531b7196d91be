using System;

namespace RAASADMobile.PortableDevice
{
    /* Recarga da base e dos arquivos do dispositivo: o trabalho vem com a issue do dispositivo */
    class PortableRecharge
    {
        public void rechargeDevice(int tipo)
        {
            throw new NotImplementedException();
        }

        public bool copiaArquivosConfigExecMobile()
        {
            throw new NotImplementedException();
        }
    }
}
