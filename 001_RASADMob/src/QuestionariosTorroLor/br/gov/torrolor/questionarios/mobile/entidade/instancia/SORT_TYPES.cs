/*
 * Four sort keys as an enum, numbered 0 to 3 in declared order.
 */
namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia
{
    public enum SORT_TYPES
    {
        DATA_ARMAZENAMENTO, LOCALIZACAO, STATUS, ENVIADO
    };
}
