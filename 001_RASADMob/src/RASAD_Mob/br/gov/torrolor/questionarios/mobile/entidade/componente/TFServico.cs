/*
 * Defines two masked text box types: TFServico only defers to the base painting, and
 * TFClassificacao carries a reference to a TFServico that stays null until it is assigned.
 */
using System;
using System.Windows.Forms;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFServico : TextBoxMascarado
    {
        
        protected override void OnPaint(PaintEventArgs pe)
          {
              base.OnPaint(pe);
              
              
          }
        public TFServico() : base() { 
        
        }

    }
    public class TFClassificacao : TextBoxMascarado
    {
        public const String SUBTIPO_CLASSIFICACAO = "classificacao";
        public TFServico servico = null;
        public TFClassificacao()
        {
        }
    }
}
