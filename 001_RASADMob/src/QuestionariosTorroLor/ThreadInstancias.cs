/*
 * Runs the record listing for one form off the UI thread and reports back through fields of the
 * ListagemFormularios that created it.
 */
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using QuestionariosTorroLor;

namespace QuestionariosTorroLor
{
    internal class ThreadInstancias
    {
        ContainerVO container = null;
        ListagemFormularios form = null;
        UsuarioVO usuario = null;
        public ThreadInstancias(ContainerVO container, ListagemFormularios form)
        {
            this.container = container;
            this.form = form;
            // The user is read from the form once, at construction, not when the thread runs.
            this.usuario = form.usuario;
        }
        public void ListarInstancias()
        {
            WebServiceFetcher fetch = new WebServiceFetcher(usuario);
            InfoRetornoInstanciaVO infoInstancias = fetch.getInstanciaPorUsuarioContainerLocal(container.id, br.gov.torrolor.questionarios.mobile.entidade.DBHelper.getInstance());
            // The result is stored before stillRun is set, because the status thread reads
            // infoInstancias as soon as it sees stillRun true.
            this.form.infoInstancias = infoInstancias;
            this.form.stillRun = true;
        }
    }
}
