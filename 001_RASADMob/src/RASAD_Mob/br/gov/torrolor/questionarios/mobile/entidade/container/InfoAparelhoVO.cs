/*
 * Plain holder of device, team and location strings, with one helper that reformats competencia.
 */
using System;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container
{
    public class InfoAparelhoVO
    {
        public string cnes;
        public string competencia;
        public string estabelecimento;
        public string tipoEquipe;
        public string subtipoEquipe;
        public string equipe;
        public string coEquipe;
        public string serial;
        public string codIbge;
        public string municipio;
        public string uf;

        /// <summary>
        /// Expects at least six characters: for "AAAAMM" the first four and next two give
        /// "MM/AAAA"; null or empty returns "", and shorter non-empty text makes Substring throw.
        /// </summary>
        public string getCompetenciaFormatada()
        {
            if (competencia == null || competencia == String.Empty)
            {
                return "";
            }

            string ano = competencia.Substring(0, 4);
            string mes = competencia.Substring(4, 2);
            return mes + "/" + ano;
        }
    }
}
