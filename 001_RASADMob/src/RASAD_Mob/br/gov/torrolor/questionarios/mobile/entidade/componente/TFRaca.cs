/*
 * Masked text box that passes its changes to a static list of dependent boxes, calling
 * fireLostFocus on each when its text changes or it loses focus. The whole class shares the list,
 * which is emptied when any TFRaca is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFRaca : TextBoxMascarado
    {
        public const String SUBGRUPO_RACA = "raca";
        public static List<TextBoxMascarado> dependentes = new List<TextBoxMascarado>();
        /// <summary>
        /// The most recently constructed instance; addDependente uses it to update dependents added
        /// after it exists.
        /// </summary>
        private static TFRaca raca = null;

        public static void addDependente(TextBoxMascarado dep)
        {
            dependentes.Add(dep);
            // Every dependent is notified again, not just the new one, and nothing is sent while
            // no TFRaca has been constructed.
            foreach (TextBoxMascarado dependente in dependentes)
            {
                if (raca != null)
                {
                    dependente.fireLostFocus(raca);
                }
            }
        }

        public TFRaca()
        {
            raca = this;
            this.Disposed += new EventHandler(dispose);
        }

        public void dispose(object sender, EventArgs e)
        {
            dependentes.Clear();
            dependentes = new List<TextBoxMascarado>();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            foreach (TextBoxMascarado dependente in dependentes)
            {
                dependente.fireLostFocus(this);
            }
            base.OnTextChanged(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            foreach (TextBoxMascarado dependente in dependentes)
            {
                dependente.fireLostFocus(this);
            }
            base.OnLostFocus(e);
        }
    }
}
