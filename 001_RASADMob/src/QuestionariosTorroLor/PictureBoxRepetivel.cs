/*
 * PictureBox that carries the ContainerVO it belongs to and the ListView holding that container's
 * values, so a handler receiving it as sender can reach both.
 */
using System.Windows.Forms;

using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace QuestionariosTorroLor
{
    class PictureBoxRepetivel : System.Windows.Forms.PictureBox
    {
        /// <summary>
        /// container que esta componente esta relacionada
        /// </summary>
        public ContainerVO container;
        /// <summary>
        /// campo que possui os valores de cada objeto associado ao componente
        /// </summary>
        public ListView lbRelacionada;
    }
}
