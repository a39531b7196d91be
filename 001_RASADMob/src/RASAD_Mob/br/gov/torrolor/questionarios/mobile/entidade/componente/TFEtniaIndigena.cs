/*
 * Masked text field that, when focus is lost, sets whether relatedComponent is required and
 * enables or disables itself and its picker icon relPict, based on the field text.
 */
using System;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFEtniaIndigena : TextBoxMascarado
    {
        public const String SUBTIPO_ETNIA_INDIGINA = "etnia_indigena";
        public PictureBox relPict;
        public ComponenteVO relatedComponent;

        /// <summary>
        /// Only the exact, case-sensitive text INDIGENA makes relatedComponent required and enables
        /// the field and icon. Any other text, or empty text, makes it optional and disables both.
        /// relatedComponent must be set or this throws, while a null relPict is skipped.
        /// </summary>
        public override void fireLostFocus(TextBoxMascarado campo)
        {
            String text = campo.Text;
            if (text != String.Empty)
            {
                if ("INDIGENA".Equals(text))
                {
                    relatedComponent.obrigatorio = true;
                    this.Enabled = true;
                    if (relPict != null)
                        relPict.Enabled = true;
                }
                else
                {
                    relatedComponent.obrigatorio = false;
                    this.Enabled = false;
                    if(relPict!=null)
                        relPict.Enabled = false;
                }               
            }
            else
            {
                relatedComponent.obrigatorio = false;
                if (relPict != null)
                    relPict.Enabled = false;
                this.Enabled = false;
            }
            // Repaints the parent so the enabled state shows at once.
            Parent.Invoke(new Action(Parent.Update));
        }
        /// <summary>
        /// Has the EventHandler signature so it can be attached to an event. It only drops the
        /// reference to the picker icon.
        /// </summary>
        public void dispose(Object sender, EventArgs e)
        {
            relPict = null;
        }
    }
}
