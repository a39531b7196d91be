/*
 * Radio button that switches one shared text field by its own caption: selecting "Sim" clears and
 * enables cnesCmp, selecting "Não" clears and disables it, and the form is then repainted through
 * Invoke.
 */
using System;
using System.Windows.Forms;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    class RBCoberturaSaude : RadioButton
    {

        public const String SUBTIPO_COBERTURA = "cobertura_sfamilia";
        public const String EXISTE_COBERTURA_SIM = "Sim";
        public const String EXISTE_COBERTURA_NAO = "Não";

        /// <summary>
        /// Static, so every instance shares one field. Selection does nothing until this is
        /// assigned, and until inicializaComponente has set infoAparelho and p.
        /// </summary>
        public static TFCnesEscrita cnesCmp;
        public InfoAparelhoVO infoAparelho;
        public Form p;

        public void inicializaComponente(InfoAparelhoVO info, Form panelP)
        {
            infoAparelho = info;
            p = panelP;

            // The "Não" button starts out checked.
            if (EXISTE_COBERTURA_NAO.Equals(this.Text))
            {
                this.Checked = true;
            }
        }

        /// <summary>
        /// Acts on the button's caption, not on its Checked state; any other caption does nothing.
        /// </summary>
        public void executaEvtOnSelect(Object sender, EventArgs e)
        {
            String txt;

            if ((txt = this.Text) != null)
            {
                if (EXISTE_COBERTURA_NAO.Equals(txt))
                {
                    preparaNaoExisteCobertura();
                    return;
                }
                if (EXISTE_COBERTURA_SIM.Equals(txt))
                    preparaExisteCobertura();
            }
        }

        private void preparaNaoExisteCobertura()
        {
            if (cnesCmp != null && infoAparelho != null && p != null)
            {
                cnesCmp.Text = "";
                cnesCmp.Enabled = false;

                p.Invoke(new Action(p.Update));
            }
        }

        private void preparaExisteCobertura()
        {
            if (cnesCmp != null && infoAparelho != null && p != null)
            {
                cnesCmp.Text = "";
                cnesCmp.Enabled = true;

                p.Invoke(new Action(p.Update));
            }
        }

    }
}
