/*
 * Labelled text field that turns a typed code into its noOcupacao by querying the local database
 * through the DBHelper singleton; the first match is used, and no match gives an empty string.
 */
using System;

using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFOcupacao : TFWithLabel
    {
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public override String getLabelValue(String txt)
        {
            String noOcupacao = "";

            // A database exception is not caught here and reaches the caller.
            List<OcupacaoVO> listaOcupacao = DBHelper.getInstance().getListaOcupacoesPorCodigo(txt);
            if (listaOcupacao.Count > 0)
            {
                noOcupacao = listaOcupacao[0].noOcupacao;
            }

            return noOcupacao;

        }
    }
}
