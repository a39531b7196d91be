/*
 * Enum with a single member, LINHA, whose value is 0.
 */
namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia
{
    public enum TipoComparacao {        
        LINHA
    }
}
