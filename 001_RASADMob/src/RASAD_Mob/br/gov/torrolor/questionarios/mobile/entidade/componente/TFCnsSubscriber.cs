/*
 * Text box that prefills municipality, UF or IBGE code from the shared ContainerVO.constantes,
 * chosen by the exact text of its label.
 */
using System.Windows.Forms;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFCnsSubscriber : TextBoxMascarado
    {
        public const string SUBTIPO_CNS_SUBSCRIBER = "cmplt_cns";
        public string valorLabel;

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// Compares valorLabel exactly and case-sensitively, so "Cod. IBGE município" with a
        /// lowercase m does not match "Cod. IBGE Município". Any other label leaves Text unchanged,
        /// and a match reads ContainerVO.constantes, which throws if it is still null.
        /// </summary>
        public void inicializa()
        {
            if (valorLabel == "Município de residência")
            {
                this.Text = QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container.ContainerVO.constantes.municipio;
            }
            else if (valorLabel == "UF")
            {
                this.Text = QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container.ContainerVO.constantes.uf;
            }
            else if (valorLabel == "Cod. IBGE município")
            {
                this.Text = QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container.ContainerVO.constantes.codIbge;
            }
        }
    }
}
