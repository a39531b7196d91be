/*
 * Enumerates container kinds, each with an explicit integer value from 0 to 4.
 */
namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container
{
    public enum TipoContainer
    {
        DEFAULT = 0,
        COMBO_BOX = 1,
        RADIO_GROUP = 2,
        CHECK_GROUP = 3,
        REPETIVEL = 4 
    }
}
