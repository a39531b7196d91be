/*
 * Picks whose name to use as the responsible person from three static control references set by
 * other code; dispose clears them.
 */
using System;
using System.Windows.Forms;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    internal class InfoResponsavel
    {
        public static DateTimePicker dtNascimento;
        public static TextBox nomeMae;
        public static TextBox nomePaciente;

        public static String getNomeResponsavel()
        {
            String nomeResponsavel = "";
            // Returns an empty string until all three controls are set. Only years are compared,
            // so months are ignored: a birth year 17 below the current one gives 17, under 18, and
            // the mother's name is used; 18 or more keeps the patient's name.
            if (dtNascimento != null && nomeMae != null && nomePaciente != null)
            {
                nomeResponsavel = nomePaciente.Text;
                int anoNascimento = dtNascimento.Value.Year;
                int anoAtual = DateTime.Now.Year;
                if (anoAtual - anoNascimento < 18)
                {
                    nomeResponsavel = nomeMae.Text;
                }
            }
            return nomeResponsavel;
        }

        public static void dispose()
        {
            dtNascimento = null;
            nomeMae = null;
            nomePaciente = null;
        }

        public InfoResponsavel()
        {
        }
    }
}
