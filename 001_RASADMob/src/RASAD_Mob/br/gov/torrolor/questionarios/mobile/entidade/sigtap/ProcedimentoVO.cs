/*
 * Carries a procedure's code, name, complexity and sex as strings that start empty; the static
 * field is shared by all instances.
 */
namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap {
    public class ProcedimentoVO {
        public static RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente.TFProcedimento procedimento;
        public string coProcedimento = "";
        public string noProcedimento = "";
        public string tpComplexidade = "";
        public string tpSexo = "";

    }
}
