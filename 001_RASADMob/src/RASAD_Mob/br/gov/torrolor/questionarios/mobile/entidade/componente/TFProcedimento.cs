/*
 * Masked field whose label text is a procedure name looked up by code through DBHelper.
 * getLabelValue returns the first row's noProcedimento, or an empty string when the lookup returns
 * no rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class TFProcedimento : TFWithLabel
    {
        public const String SUBTIPO_PROCEDIMENTO = "procedimento";

        public override String getLabelValue(String txt)
        {
            String nomeProcedimento = "";
            List<sigtap.ProcedimentoVO> listaProced = DBHelper.getInstance().getListaProcedimentosPorCodigo(txt);
            if (listaProced.Count > 0)
                nomeProcedimento = listaProced[0].noProcedimento;
            return nomeProcedimento;

        }

    }
}
