/*
 * Labelled text field that turns a typed code into a name through DBHelper's lookup by code.
 */
using System.Windows.Forms;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFCid10 : TFWithLabel
    {
        public const string SUBTIPO_CID10 = "cid10";
        public TFProcedimento procedimento;

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// Only the first match's noCid is used, so extra matches are ignored; with no match the
        /// label text is empty.
        /// </summary>
        public override string getLabelValue(string txt)
        {
            string result = "";
            System.Collections.Generic.List<CidVO> lstCids = DBHelper.getInstance().getListaCidsPorCodigo(txt);
            if (lstCids.Count > 0)
            {
                result = lstCids[0].noCid;
            }
            return result;
        }
    }
}
