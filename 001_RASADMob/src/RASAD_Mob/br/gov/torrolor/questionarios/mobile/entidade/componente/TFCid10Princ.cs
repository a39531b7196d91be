/*
 * Labelled text field that resolves a typed code to a name: getLabelValue looks the text up in the
 * local database through the DBHelper singleton and returns the first match's noCid, or an empty
 * string when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFCid10Princ : TFWithLabel
    {
        public const String SUBTIPO_CID10_PRINC = "cid10_princ";

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public void setConteudo(InfoAparelhoVO constantes) {
            this.Text = constantes.cnes;
        }

        public override String getLabelValue(String txt)
        {
            String noCid10 = "";

            // Only the first match is used, in whatever order the database returns them.
            List<CidVO> listaCids = DBHelper.getInstance().getListaCidsPorCodigo(txt);
            if (listaCids.Count > 0)
            {
                noCid10 = listaCids[0].noCid;
            }

            return noCid10;

        }
    }
}
