/*
 * Holds one occupation's code and name, both empty strings by default. SUBTIPO_CBO gives the
 * matching component subtype.
 */
using Microsoft.WindowsCE.Forms;
using System.Data.SQLite;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap
{
    public class OcupacaoVO
    {
        public static string SUBTIPO_CBO = "cbo";
        public string coOcupacao= "";
        public string noOcupacao = "";
    }
}
