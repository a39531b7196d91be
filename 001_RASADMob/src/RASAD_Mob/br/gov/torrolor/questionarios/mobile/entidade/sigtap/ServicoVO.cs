/*
 * Holds a service code, name and dtCompetencia as strings, each starting empty, plus a static
 * TFServico slot shared by all instances.
 */
using System;
using System.Xml.Serialization;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap
{
    public class ServicoVO
    {   
        public static String SUBTIPO_SERVICO = "servico";
        public static TFServico servico = null;
        public String coServico = "";        
        public String noServico = "";
        public String dtCompetencia = "";

        public ServicoVO() { }
    }
}
