/*
 * Holds one configuration record: an id, two update timestamps and an optional update frequency
 * that stays null until it is assigned.
 */
using System;
using Microsoft.WindowsCE.Forms;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade
{
    public class ConfigVO
    {
        public int id;
        public DateTime dhUltimaAtualizacao;
        public DateTime dhAtualizacaoContainer;
        public int? frequenciaAtualizacao = null; 
    }
}
