/*
 * The form that fills an instance of a questionnaire. Only the members that its callers use
 * (ListagemFormularios, ListagemInstanciasForm, ValoresRepetiveisForm, ListagemErrosForm) are
 * declared here; the issue "Field program: fill in a questionnaire" gives them their behaviour.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;

namespace QuestionariosTorroLor
{
    public class NovaInstanciaForm : Form
    {
        public static Dictionary<String, ValorVO> valores = new Dictionary<String, ValorVO>();
        public static Dictionary<String, ErrorInformation> errors = new Dictionary<String, ErrorInformation>();
        public static Form actualForm;

        public InstanciaVO instancia;
        public UsuarioVO usuario;

        public void setContainer(ContainerVO container, int pagina, int paginaAtual, int totalPaginas)
        {
        }

        public ValorVO insereContainerBanco(ContainerVO container, InstanciaVO instancia, Panel painel, int linha, long containerRepetivelId)
        {
            return null;
        }

        public ValorVO insereComponenteBanco(ComponenteVO componente, InstanciaVO instancia, Panel painel, int linha, long containerRepetivelId)
        {
            return null;
        }
    }
}
