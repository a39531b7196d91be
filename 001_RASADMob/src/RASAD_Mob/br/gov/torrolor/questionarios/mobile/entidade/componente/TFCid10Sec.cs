/*
 * Text field for a secondary CID code; its label shows the name of the CID that the typed code
 * finds in the database.
 */
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using System.Collections.Generic;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente;

public class TFCid10Sec : TFWithLabel
{
    public const string SUBTIPO_CID10_SEC = "cid10_sec";

    protected override void OnPaint(PaintEventArgs pe)
    {
        base.OnPaint(pe);
    }

    public void setConteudo(InfoAparelhoVO constantes)
    {
        // Fills the box from the device constants' cnes value.
        Text = constantes.cnes;
    }

    /// <summary>
    /// Returns the noCid of the first CID the code search returns, or an empty string when the
    /// search finds none.
    /// </summary>
    public override string getLabelValue(string txt)
    {
        List<RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap.CidVO> cids = DBHelper.
            getInstance().getListaCidsPorCodigo(txt);
        var descricao = "";
        if (cids.Count > 0)
        {
            descricao = cids[0].noCid;
        }
        return descricao;
    }
}
