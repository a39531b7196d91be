/*
 * Base text box for masked form fields. It carries a maximum length, a mask and its description,
 * and the component name, plus subtype constants and a lost-focus hook that subclasses can
 * override.
 */
using System.Windows.Forms;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TextBoxMascarado : TextBox
    {
        public const string SUBTIPO_ID_NACIONAL_EQUIPE = "cod_equipe";
        public const string SUBTIPO_NACIONALIDADE = "nacionalidade";
        public const string SUBTIPO_MES_ATENDIMENTO = "mes_atendimento";
        public const string SUBTIPO_DIA_MES = "dia_mes";

        public int tamanhoMaximo;
        public string mascara = string.Empty;
        public string descMascara = string.Empty;
        public string nomeComponente;

        /// <summary>
        /// Empty by default, so a field that does not override it does nothing on this hook.
        /// </summary>
        public virtual void fireLostFocus(TextBoxMascarado campo)
        {

        }
    }
}
