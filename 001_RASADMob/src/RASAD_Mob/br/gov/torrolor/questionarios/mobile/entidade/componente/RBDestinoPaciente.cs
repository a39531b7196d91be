/*
 * Radio button whose selection handler sets the obrigatorio flag of one shared ComponenteVO: any
 * option text other than OPT_PERMANENCIA, compared case-insensitively after ToUpper, makes it
 * required, and that option makes it optional.
 */
using System;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    class RBDestinoPaciente : RadioButton
    {
        public const string SUBTIPO_DATACONCLUSAO = "data_conclusao";
        public const string SUBTIPO_DESTINO_PACIENTE = "destino_paciente";

        public const string OPT_PERMANENCIA = "Permanência";

        /// <summary>
        /// Static, so every instance changes the same component; while it is null the handler
        /// changes nothing.
        /// </summary>
        public static ComponenteVO cmpData;

        public Form painel;

        public void inicializaComponente(Form pn) {
            this.painel = pn;
        }

        public void executaEvtOnSelect(object sender, EventArgs e){
            if (this.Text.ToUpper() != OPT_PERMANENCIA.ToUpper())
            {
                if (cmpData != null)
                {
                    cmpData.obrigatorio = true;
                }
            }
            else
            {
                if (cmpData != null)
                {
                    cmpData.obrigatorio = false;
                }
            }
        }
    }
}
