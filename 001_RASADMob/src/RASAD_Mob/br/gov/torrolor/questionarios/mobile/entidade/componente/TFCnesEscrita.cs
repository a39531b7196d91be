/*
 * Variant of TFCnes that only adds its own subtype key.
 */
namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente;

public class TFCnesEscrita : TFCnes
{
    public const string SUBTIPO_CNES_ESCRITA = "cnes_escrita";
}
