/*
 * Plain holder of four public string fields, coServico, coClassificacao, noClassificacao and
 * dtCompetencia, with no behavior of its own.
 */
using System;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container
{
    public class ServicoClassificacaoVO
    {
        public String coServico;
        public String coClassificacao;
        public String noClassificacao;
        public String dtCompetencia;
    }
}
