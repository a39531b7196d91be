using RAASADMobile.Module;

namespace br.gov.torrolor.raas.mobile
{
    /* Seletores de banco usados pelo backup (ver ModuleConnect) */
    public static class Constantes
    {
        public const int CONN_MOBILE = ModuleConnect.LOCAL_DATABASE;
        public const int CONN_MOBILE_INFO_PAC = ModuleConnect.CACHE_DESKTOP;
    }
}
