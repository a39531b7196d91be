/*
 * Holds one CID row: code, name and two type strings, all empty by default.
 */
namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap;

public class CidVO
{
    public string coCid = "";

    public string noCid = "";

    public string tpAgravo = "";

    public string tpSexo = "";
}
