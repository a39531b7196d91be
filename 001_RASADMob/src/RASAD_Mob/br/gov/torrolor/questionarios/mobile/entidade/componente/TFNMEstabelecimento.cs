
/*
 * Text box whose content is set to the establishment name taken from an InfoAparelhoVO passed in
 * by the caller.
 */
using System.Windows.Forms;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    class TFNMEstabelecimento : TextBoxMascarado
    {
        public const string SUBTIPO_NOME_ESTABELECIMENTO = "nm_estab";
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// A null constantes throws here. The value is copied into Text once and does not track
        /// later changes.
        /// </summary>
        public void setConteudo(RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container.InfoAparelhoVO constantes)
        {
            this.Text = constantes.estabelecimento;
        }
    }
}
