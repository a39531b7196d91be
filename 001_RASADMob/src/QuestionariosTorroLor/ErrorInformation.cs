/*
 * Holds one error: the ComponenteVO and ContainerVO involved, its message and a page number, all
 * set by the constructor and kept as public fields.
 */
using System.Windows.Forms;

using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace QuestionariosTorroLor
{
    public class ErrorInformation
    {
        public ComponenteVO componente;
        public ContainerVO container;
        public string errorMessage;
        public int pagina;
        public ErrorInformation(ComponenteVO componente, ContainerVO container, string mensagem, int pagina)
        {
            this.pagina = pagina;
            this.componente = componente;
            this.container = container;
            this.errorMessage = mensagem;
        }
    }
}
