/*
 * Keeps the static txtNomeResponsavel box in step with InfoResponsavel. On losing focus it copies
 * InfoResponsavel.getNomeResponsavel() into that box and repaints the parent form. On disposal it
 * clears the box and the stored InfoResponsavel fields, so the next form starts empty.
 */
using System;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using RASAD_Mob;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    class TFNomeMae : TFCnsSubscriber
    {

        /// <summary>
        /// Static and shared by every instance; lostFocus does nothing until it is assigned.
        /// </summary>
        public static TextBoxMascarado txtNomeResponsavel;
        public Form parent;

        public TFNomeMae()
        {
            this.Disposed += new EventHandler(dispose);
        }

        public void dispose(Object sender, EventArgs e)
        {
            txtNomeResponsavel = null;
            InfoResponsavel.dtNascimento = null;
            InfoResponsavel.nomeMae = null;
            InfoResponsavel.nomePaciente = null;
        }

        public void lostFocus(Object sender, EventArgs e)
        {
            if (txtNomeResponsavel != null)
            {
                txtNomeResponsavel.Text = InfoResponsavel.getNomeResponsavel();

                if (parent != null)
                    parent.Invoke(new Action(parent.Update));
            }
        }
    }
}
