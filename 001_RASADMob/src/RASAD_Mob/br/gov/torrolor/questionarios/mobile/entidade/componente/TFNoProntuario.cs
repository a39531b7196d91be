/*
 * Text box for the medical record number that copies its text into the shared patient record when
 * focus is lost.
 */
using System;
using System.Windows.Forms;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    class TFNoProntuario: TextBoxMascarado
    {
        public const string SUBTIPO_NO_PRONTUARIO = "no_prontuario";

        /// <summary>
        /// Creates TFCns.infoPaciente on first use, so typing a record number before any other
        /// patient data still has a record to write into.
        /// </summary>
        public void executaEvtOnLostFocus(object sender, System.EventArgs e)
        {
            if (TFCns.infoPaciente == null)
            {
                TFCns.infoPaciente = new InfoPacienteVO();
            }
            TFCns.infoPaciente.nuProntuario = this.Text;
        }
    }
}
