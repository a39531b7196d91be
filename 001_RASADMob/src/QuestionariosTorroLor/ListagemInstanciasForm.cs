/*
 * Shows the saved instances of one questionnaire container as a four-column list (id, name,
 * creation date, CNS) that can be sorted by any column, and lets the user edit or delete the
 * selected instance. The caller sets container, instancias and usuario and then calls inicializar,
 * which fetches each row's name and CNS through WebServiceFetcher. Editing reads the instance and
 * its answers from DBHelper, puts the answers into the static NovaInstanciaForm.valores and opens
 * NovaInstanciaForm on the freshly fetched container. Closing this form in any way disposes it and
 * shows ListagemFormularios.frmFormularios again.
 */
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;
using RASAD_Mob.Properties;
using System.Globalization;


namespace QuestionariosTorroLor
{
    public class ListagemInstanciasForm : Form
    {
        /// <summary>
        /// Static handle to the listing from which an edit was last started; btnEditar_Click_1
        /// assigns it before it opens the edit form.
        /// </summary>
        public static  ListagemInstanciasForm atual;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.lstView = new System.Windows.Forms.ListView();
            this.btnApagar = new System.Windows.Forms.Button();
            this.btnEditar = new System.Windows.Forms.Button();
            this.lblQuestionario = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Voltar";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // lstView
            // 
            this.lstView.Location = new System.Drawing.Point(3, 45);
            this.lstView.Name = "lstView";
            this.lstView.Size = new System.Drawing.Size(234, 265);
            this.lstView.TabIndex = 0;
            //
            //btnApagar
            //
            this.btnApagar.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnApagar.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnApagar.Location = new System.Drawing.Point(124, 316);
            this.btnApagar.Name = "btnApagar";
            this.btnApagar.Size = new System.Drawing.Size(94, 23);
            this.btnApagar.TabIndex = 4;
            this.btnApagar.Text = "Apagar";
            this.btnApagar.Click += new System.EventHandler(this.btnApagar_Click);
            // 
            // btnEditar
            // 
            this.btnEditar.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnEditar.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnEditar.Location = new System.Drawing.Point(18, 316);
            this.btnEditar.Name = "btnEditar";
            this.btnEditar.Size = new System.Drawing.Size(94, 23);
            this.btnEditar.TabIndex = 3;
            this.btnEditar.Text = "Editar";
            this.btnEditar.Click += new System.EventHandler(this.btnEditar_Click_1);
            // 
            // lblQuestionario
            // 
            this.lblQuestionario.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular);
            this.lblQuestionario.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblQuestionario.Location = new System.Drawing.Point(3, 0);
            this.lblQuestionario.Name = "lblQuestionario";
            this.lblQuestionario.Size = new System.Drawing.Size(234, 42);
            this.lblQuestionario.Text = "Instâncias disponíveis";
            this.lblQuestionario.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ListagemInstanciasForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(245)))), ((int)(((byte)(171)))));
            this.ClientSize = new System.Drawing.Size(240, 380);
            this.Controls.Add(this.lblQuestionario);
            this.Controls.Add(this.btnApagar);
            this.Controls.Add(this.btnEditar);
            this.Controls.Add(this.lstView);
            this.Menu = this.mainMenu1;
            this.Name = "ListagemInstanciasForm";
            this.Text = "Listagem";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ListagemInstanciasForm_Closing);
            this.ResumeLayout(false);  
        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.ListView lstView;
        private System.Windows.Forms.Button btnApagar;
        private System.Windows.Forms.Button btnEditar;
        private System.Windows.Forms.Label lblQuestionario;
        private System.Windows.Forms.MenuItem menuItem1;

        #region PROPRIEDADES
        /// <summary>
        /// container, instancias and usuario have to be set before inicializar runs. container
        /// supplies the title and the lookup component, and usuario is handed to WebServiceFetcher
        /// and to the edit form.
        /// </summary>
        public ContainerVO container;
        public List<InstanciaVO> instancias;
        public UsuarioVO usuario;
        #endregion
        #region CONSTUTORES

        public ListagemInstanciasForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nothing here cancels the close, so the Voltar menu and any other close always dispose
        /// this form and bring the questionnaire list back.
        /// </summary>
        private void ListagemInstanciasForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Dispose();
            ListagemFormularios.frmFormularios.Show();
        }

        /// <summary>
        /// Inicializa visualização da tela, com o cabeçalho constituido pelos componentes do container principal e as linhas de instâncias cadastradas
        /// </summary>
        public void inicializar()
        {
            lblQuestionario.Text = container.titulo;
            // Child containers are typed and sorted before use, so the lookup below takes the
            // first component of the first child after sorting.
            container.setTipo();
            container.containeres.Sort();
            // Clear drops both the items and the columns, so calling inicializar again rebuilds
            // the list from scratch.
            lstView.Clear();
            
            // With no child containers the list stays empty and has no columns. Otherwise the
            // first child must hold at least one component, because containeres[0].componentes[0]
            // is read twice below.
            if (container.containeres.Count > 0)
            {
                ColHeader header = null;
                ListViewItem item = null;
                WebServiceFetcher wsFetcher = new WebServiceFetcher(usuario);
                lstView.View = View.Details;
                int qtCols = 4;
                // dicCampos maps keys 35 and 32 to that first component and is passed to
                // getValoresPorInstanciaLocalCompIDListagem. The table it returns is read below by
                // its nome and cns columns.
                Dictionary<int, ComponenteVO> dicCampos = new Dictionary<int, ComponenteVO>();

                // Columns are added in the order id, nome, data, CNS, which is also the index
                // order of projectRows and lengths. Each ColHeader carries the sort type that
                // listView1_ColumnClick uses.
                header = new ColHeader("id   ", HorizontalAlignment.Left,true, ColHeader.TIPO_INTEIRO);
                lstView.Columns.Add(header);
                dicCampos.Add(35, container.containeres[0].componentes[0]);
                header = new ColHeader("nome", HorizontalAlignment.Left, true, ColHeader.TIPO_STRING);
                lstView.Columns.Add(header);
                header = new ColHeader("data", HorizontalAlignment.Left, true, ColHeader.TIPO_DATA);
                lstView.Columns.Add(header);
                dicCampos.Add(32, container.containeres[0].componentes[0]);
                header = new ColHeader("CNS", HorizontalAlignment.Left, true, ColHeader.TIPO_STRING);
                lstView.Columns.Add(header);
                
                // lengths keeps the longest text seen in each column, so the columns can be sized
                // after all rows are in.
                int[] lengths = new int[qtCols];

                foreach (InstanciaVO instancia in instancias)
                {
                    string[] projectRows = new string[qtCols];
                    // One lookup per instance; its first row, if there is one, gives the name and
                    // CNS cells.
                    DataTable tbCampos = wsFetcher.getValoresPorInstanciaLocalCompIDListagem(instancia.id, dicCampos, DBHelper.getInstance());
                    string id = instancia.id + ""; // Instancia id
                    // The date is formatted as dd/MM/yyyy with the invariant culture, so the text
                    // does not change with the device settings. The data column sorts as
                    // TIPO_DATA.
                    string data = instancia.dhCriacao.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); // Instância dt criacao
                    projectRows[0] = instancia.id + "";
                    if (lengths[0] < id.Length) lengths[0] = id.Length;
                    projectRows[2] = data;
                    if (lengths[2] < data.Length) lengths[2] = data.Length;
                    // When the lookup returns no rows, the name and CNS cells stay null and do not
                    // widen their columns.
                    if (tbCampos.Rows.Count > 0)
                    {
                        projectRows[1] = tbCampos.Rows[0]["nome"] + "";
                        if (lengths[1] < projectRows[1].Length) lengths[1] = projectRows[1].Length;
                        projectRows[3] = tbCampos.Rows[0]["cns"] + "";
                        if (lengths[3] < projectRows[3].Length) lengths[3] = projectRows[3].Length;
                    }
                    item = new ListViewItem(projectRows);
                    lstView.Items.Add(item);
                }
                int i=0;
                foreach (ColumnHeader headerCol in lstView.Columns)
                {
                    // Each column gets 12 pixels per character of its longest cell, raised to at
                    // least 10 pixels per character of its header text. Example: a longest cell of
                    // 4 characters gives 48, and a 5-character header raises that to 50.
                    headerCol.Width = (lengths[i++] * 12);
                    if (headerCol.Width < headerCol.Text.Length * 10) headerCol.Width = headerCol.Text.Length * 10;
                }
                lstView.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            }
            
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Every column comes from inicializar as a ColHeader, so the cast holds. Its ascending
            // flag flips on each click, so repeated clicks alternate the sort direction.
            ColHeader clickedCol = (ColHeader)this.lstView.Columns[e.Column];
            clickedCol.ascending = !clickedCol.ascending;
          
            int numItems = lstView.Items.Count;
            // Get the sub-item values and store the ListViewItem, the 
            // sub-item's Text value and an ItemComparer object in a 
            // SortWrapper object. Place the SortWrapper object in the 
            // ArrayList.
            lstView.BeginUpdate();
            // Each item is wrapped together with the clicked column index and its sort type. The
            // wrappers are sorted with SortComparer and the items are put back in that order.
            // BeginUpdate and EndUpdate keep the list from repainting in between.
            ArrayList sortArray = new ArrayList();
            for (int i = 0; i < numItems; i++)
            {
                // sort
                sortArray.Add(new SortWrapper(lstView.Items[i], e.Column, clickedCol.tipoOrdenamento));
            }

            // Sort the elements in the ArrayList.
            sortArray.Sort(0, sortArray.Count, new SortWrapper.SortComparer(clickedCol.ascending,clickedCol.tipoOrdenamento));
            lstView.Items.Clear();
            for (int i = 0; i < numItems; i++)
            {
                lstView.Items.Add(((SortWrapper)sortArray[i]).sortItem);
            }
            lstView.EndUpdate();
        }

        /// <summary>
        /// Returns the text of the first value whose component id equals cmpId. It returns an empty
        /// string when nothing matches or valores is empty.
        /// </summary>
        private string getValorWithName(long? cmpId,List<ValorVO> valores)
        {
            string valor="";
            foreach (ValorVO valorVO in valores)
            {
                if (valorVO.componente != null && valorVO.componente.id == cmpId)
                {
                    valor = valorVO.valor;
                    break;
                }
            }
            return valor;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnEditar_Click_1(object sender, System.EventArgs e)
        {
            if (verificarSelecao())
            {
                WebServiceFetcher wsFetcher = new WebServiceFetcher(usuario);
                ListViewItem itemSel = lstView.Items[lstView.SelectedIndices[0]];
                // The item's own text is the id column, which is parsed back to the instance id.
                InstanciaVO ins = DBHelper.getInstance().getInstanciaPorId(int.Parse(itemSel.Text));
                List<QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia.ValorVO> valores = DBHelper.getInstance().getValoresPorInstancia(ins.id);

                // The device info goes into the static ContainerVO.constantes before the edit form
                // is built, because NovaInstanciaForm.criarCampo reads it to prefill fields.
                ContainerVO.constantes = DBHelper.getInstance().getInfoAparelho();
    
                   
                // ALTERACAO makes NovaInstanciaForm.setContainer keep the valores set below
                // instead of replacing them, and makes saving stamp dhAlteracao.
                ins.mode = MODO.ALTERACAO;
                atual = this;
                // Keys follow the edit form's control names: "cont{id}" or "comp{id}", plus "
                // {linha}" for rows above 0. Example: component 7 on row 2 becomes "comp7 2". A
                // value that has both a container and a component is stored under both keys, and a
                // later value with the same key replaces the earlier one.
                Dictionary<String, ValorVO> dictionary = new Dictionary<String, ValorVO>();

                foreach (QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia.ValorVO valorVO in valores)
                {
                    if (valorVO.container != null && valorVO.container.id > 0)
                    {
                        string chave = "cont" + valorVO.container.id + (valorVO.linha > 0?(" " + valorVO.linha):"");
                        dictionary[chave] = valorVO;
                    }
                    if (valorVO.componente != null && valorVO.componente.id > 0)
                    {
                        string chave = "comp" + valorVO.componente.id + (valorVO.linha > 0 ? (" " + valorVO.linha) : "");
                        dictionary[chave] = valorVO;
                    }
                }
                
                // This must be assigned before setContainer, which writes every key without a
                // space into the matching control.
                NovaInstanciaForm.valores = dictionary;
                {
                    NovaInstanciaForm form = new NovaInstanciaForm();
                    {
                        // The form opens on page 1, with as many pages as the fetched container
                        // has children.
                        ContainerVO containerPrincipal = wsFetcher.getContainerDetalhado(ins.container.id, DBHelper.getInstance()).container;
                        form.instancia = ins;
                        form.usuario = usuario;
                        form.setContainer(containerPrincipal, 1, 1, containerPrincipal.containeres.Count);
                    }
                }
            }
        }

        /// <summary>
        /// Verifica se um item foi selecionado na listagem. Caso não tenha sido selecionado, alerta o usuário para a necessidade de selecionar para poder utilizar-se das funcionalidades (editar e apagar)
        /// </summary>
        /// <returns>retorna positivo se existe uma instancia selecionada na lista, do contrario retorna negativo e alerta o usuario</returns>
        private bool verificarSelecao()
        {
            bool selected = true;
            if (lstView.SelectedIndices.Count == 0)
            {
                string msg = rasadmob.msg_selecionar_instancia;
                MessageBox.Show(msg, "Selecionar instância", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                selected = false;
            }
            return selected;
        }

        private void btnApagar_Click(object sender, EventArgs e)
        {
            if (verificarSelecao())
            {
                string msg = rasadmob.msg_confirmar_exclusao_instancia;
                DialogResult result = MessageBox.Show(msg, "Excluir instância", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    // The row leaves the list only when deleteInstanciaNaoEnviada reports success;
                    // otherwise the list is left as it was.
                    int instanciaId = int.Parse(lstView.Items[lstView.SelectedIndices[0]].Text);
                    if (DBHelper.getInstance().deleteInstanciaNaoEnviada(instanciaId))
                        lstView.Items.RemoveAt(lstView.SelectedIndices[0]);
                }
            }
        }
        #endregion
    }
}
