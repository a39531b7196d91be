/*
 * Lets the user pick a form and then either list its stored records or start a new one. Listing
 * runs on two threads. A ThreadInstancias worker fetches the records, writes them to
 * infoInstancias and then sets stillRun. Meanwhile InfoUsuario animates the status bar until
 * stillRun turns true, then passes the result to UpdateControlWithMessage on the UI thread, which
 * opens the records list. Starting a record needs a selected form and a non-empty cnes from the
 * device info. Closing this form shows the login form again and disposes this one.
 */
namespace QuestionariosTorroLor
{
  using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Threading;
    using br.gov.torrolor.questionarios.mobile.entidade;
    using br.gov.torrolor.questionarios.mobile.entidade.usuario;
    using br.gov.torrolor.questionarios.mobile.entidade.container;
    using br.gov.torrolor.questionarios.mobile.entidade.instancia;

    public class ListagemFormularios : Form
    {
        /// <summary>
        /// Set to this form just before a records or new-record form is opened from it, so that
        /// form can reach back through this static field.
        /// </summary>
        public static ListagemFormularios frmFormularios;

        public List<ContainerVO> containeres;

        /// <summary>
        /// The chosen form; both actions check it first through verificarSelecao, which stops on
        /// null.
        /// </summary>
        public ContainerVO containerSel;

        public UsuarioVO usuario;

        /// <summary>
        /// Done flag shared by the two listing threads: btnListar_Click clears it, the worker sets
        /// it once infoInstancias holds the result, and InfoUsuario polls it.
        /// </summary>
        public bool stillRun = false;

        public bool running = false;

        public InfoRetornoInstanciaVO infoInstancias;

        // This delegate enables asynchronous calls for setting
        // the text property on a control.
        private delegate void ControlUpdater(Control uiControl, string msg, InfoRetornoInstanciaVO info);

        private Thread workerThread;

        private Thread infoThread;
        #region Windows Form Designer generated code

        public ListagemFormularios()
        {
            InitializeComponent();
        }

        private void label1_ParentChanged(object sender, System.EventArgs e)
        {

        }

        private void btnListar_Click(object sender, EventArgs e)
        {
            if (!this.verificarSelecao())
            {
                return;
            }
            // Cleared before the threads start; a true value left from an earlier listing would
            // end the status loop at once and show the old result.
            this.stillRun = false;
            //INICIO de INICIA THREAD!
            ThreadInstancias t = new ThreadInstancias(containerSel, this);
            workerThread = new Thread(new ThreadStart(t.ListarInstancias));
            workerThread.Start();

            infoThread = new Thread(new ThreadStart(this.InfoUsuario));
            infoThread.Start();
        }


        /// <summary>
        /// Atualização da thread
        /// </summary>
        private void InfoUsuario()
        {
            // Create an instance of the delegate that will be called from the new thread.
            ControlUpdater controlUpader = new ControlUpdater(UpdateControlWithMessage);

            String msg = "";
            int i = 0;
            this.running = true;
            try
            {
                while (!this.stillRun)
                {
                    // Cycles the dots, one per pass: after eleven passes the text has eleven dots and
                    // i is 11, so the next pass resets to a single dot, one step about every 300 ms.
                    if (i > 10)
                    {
                        msg = "";
                        i = 0;
                    }
                    msg += ".";
                    // Call the control updater on the UI thread, between control updates do some work
                    this.Invoke(controlUpader, new object[] { statusBar1, "recuperando " + msg, null });
                    //
                    Thread.Sleep(300);
                    i++;
                }
                // Call the final update control on the UI thread
                this.BeginInvoke(controlUpader, new object[] { statusBar1, this.infoInstancias.mensagem, this.infoInstancias });
            }
            catch (InvalidOperationException)
            {
                // the form was closed while the listing ran: there is nothing left to update
            }
            this.running = false;
        }

        //FIM INICIA THREAD

        private void UpdateControlWithMessage(Control uiControl, String msg, InfoRetornoInstanciaVO info)
        {
            // Progress calls pass null info and only change the text; the final call also opens
            // the records list when codigo is 0, while any other code leaves just the message in
            // the status bar.
            uiControl.Text = msg;
            if (info != null && info.codigo == 0)
            {
                frmFormularios = this;
                ListagemInstanciasForm frm = new ListagemInstanciasForm();
                WebServiceFetcher fetch = new WebServiceFetcher(usuario);
                ContainerVO containerSelecionado = containerSel;
                lblFormulario.Text = containerSel != null ? containerSel.titulo : "Formulário indefinido";
                // The records list gets its container from this detailed fetch by id, using the
                // shared DBHelper instance, and its records from the listing result.
                InfoRetornoContainerVO containerInfo = fetch.getContainerDetalhado(containerSelecionado.id, DBHelper.getInstance());

                frm.container = containerInfo.container;
                frm.instancias = info.instancias;
                frm.usuario = usuario;
                frm.inicializar();
                frm.Show();
            }
           
        }

        private void ListagemFormularios_Activated(object sender, EventArgs e)
        {
            lblFormulario.Text = containerSel != null ? containerSel.titulo : "Formulário indefinido";
            foreach (ContainerVO c in this.containeres)
            {

            }
        }

        private void btnCadastrar_Click(object sender, EventArgs e)
        {
            bool checkValidation = this.verificarSelecao();
            if (checkValidation)
            {

                frmFormularios = this;
                NovaInstanciaForm frm = new NovaInstanciaForm();
                WebServiceFetcher fetch = new WebServiceFetcher(this.usuario);
                ContainerVO containerSelecionado = containerSel;
                ContainerVO container = fetch.getContainerDetalhado(containerSelecionado.id,new DBHelper()).container;

                // Device info is stored in a static field of ContainerVO, so every container sees
                // it; its cnes must be non-null and non-empty before a new record can be started.
                ContainerVO.constantes = DBHelper.getInstance().getInfoAparelho();
                if (ContainerVO.constantes.cnes != null && ContainerVO.constantes.cnes != String.Empty)
                {
                    frm.instancia = new InstanciaVO();
                    frm.usuario = this.usuario;
                    // Hands the new empty record, the user and the detailed container, with the
                    // count of its child containers, to the new record form.
                    frm.setContainer(container, 1, 1, container.containeres.Count);
                }
                else
                {
                    MessageBox.Show("Não há CNES cadastrado.", "Cadastro de CNES");
                }
            }

        }

        /// <summary>
        /// Returns true when a form is selected; otherwise warns the user and returns false, so
        /// callers stop early.
        /// </summary>
        private bool verificarSelecao()
        {
            bool processa = true;
            if (containerSel == null)
            {
                string strMSG = RASAD_Mob.Properties.rasadmob.msg_selecionar_formulario;
                MessageBox.Show(strMSG, "Selecionar formulário", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                processa = false;
            }
            return processa;
        }

        private void ListagemFormularios_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Returns to the login form held in a static field, then releases this form's
            // resources.
            RAASADMob.formLogin.Show();
            this.Dispose();
        }

        private void menuItemVoltar_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void menuItemVersao_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Versão - 1.0.5");
        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && this.components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnListar;
        private System.Windows.Forms.Button btnCadastrar;
        private System.Windows.Forms.Label lblFormulario;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemVoltar;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.MenuItem menuItemVersao;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListagemFormularios));
            this.btnListar = new System.Windows.Forms.Button();
            this.btnCadastrar = new System.Windows.Forms.Button();
            this.lblFormulario = new System.Windows.Forms.Label();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemVoltar = new System.Windows.Forms.MenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.menuItemVersao = new System.Windows.Forms.MenuItem();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnListar
            // 
            this.btnListar.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnListar.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.btnListar.Location = new System.Drawing.Point(18, 295);
            this.btnListar.Name = "btnListar";
            this.btnListar.Size = new System.Drawing.Size(94, 23);
            this.btnListar.TabIndex = 1;
            this.btnListar.Text = "Listar";
            this.btnListar.Click += new System.EventHandler(this.btnListar_Click);
            // 
            // btnCadastrar
            // 
            this.btnCadastrar.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnCadastrar.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.btnCadastrar.Location = new System.Drawing.Point(124, 295);
            this.btnCadastrar.Name = "btnCadastrar";
            this.btnCadastrar.Size = new System.Drawing.Size(94, 23);
            this.btnCadastrar.TabIndex = 2;
            this.btnCadastrar.Text = "Cadastrar";
            this.btnCadastrar.Click += new System.EventHandler(this.btnCadastrar_Click);
            // 
            // lblFormulario
            // 
            this.lblFormulario.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular);
            this.lblFormulario.Location = new System.Drawing.Point(18, 200);
            this.lblFormulario.Name = "lblFormulario";
            this.lblFormulario.Size = new System.Drawing.Size(200, 83);
            this.lblFormulario.Text = "Formulários disponíveis";
            this.lblFormulario.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblFormulario.ParentChanged += new System.EventHandler(this.label1_ParentChanged);
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 358);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Size = new System.Drawing.Size(240, 22);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemVoltar);
            this.mainMenu1.MenuItems.Add(this.menuItemVersao);
            // 
            // menuItemVoltar
            // 
            this.menuItemVoltar.Text = "voltar";
            this.menuItemVoltar.Click += new System.EventHandler(this.menuItemVoltar_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Location = new System.Drawing.Point(13, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(213, 144);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(23, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(167, 138);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // menuItemVersao
            // 
            this.menuItemVersao.Text = "versão";
            this.menuItemVersao.Click += new System.EventHandler(this.menuItemVersao_Click);
            // 
            // ListagemFormularios
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(245)))), ((int)(((byte)(171)))));
            this.ClientSize = new System.Drawing.Size(240, 380);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.lblFormulario);
            this.Controls.Add(this.btnCadastrar);
            this.Controls.Add(this.btnListar);
            this.Menu = this.mainMenu1;
            this.Name = "ListagemFormularios";
            this.Text = "Formulários";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ListagemFormularios_Closing);
            this.Activated += new System.EventHandler(this.ListagemFormularios_Activated);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }

}
