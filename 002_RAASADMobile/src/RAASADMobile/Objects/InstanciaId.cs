using System;

namespace RAASADMobile.Objects
{
    /* Par de ids de uma instância: a do dispositivo e a gravada no banco local */
    public class InstanciaId
    {
        public String instanciaIdOld;
        public String instanciaIdNew;
    }
}
