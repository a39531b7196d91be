/*
 * Masked text box for the CNES field that copies device settings into the patient record held
 * statically on TFCns, which every instance shares.
 */
using System;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container;
using System.Windows.Forms;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.util;


namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFCnes : TextBoxMascarado
    {
        public const String SUBTIPO_CNES ="cnes";

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public void setConteudoCnesDefault(InfoAparelhoVO constantes)
        {
            this.Text = constantes.cnes;
            if (TFCns.infoPaciente == null)
                TFCns.infoPaciente = new InfoPacienteVO();
            TFCns.infoPaciente.cnes = constantes.cnes;
            TFCns.infoPaciente.codEquipe = constantes.coEquipe;
        }

        /// <summary>
        /// Only makes sure TFCns.infoPaciente exists; it leaves the box's text and the record's
        /// fields unchanged.
        /// </summary>
        public void setConteudo(InfoAparelhoVO constantes)
        {
            if (TFCns.infoPaciente == null)
                TFCns.infoPaciente = new InfoPacienteVO();
        }
    }
}
