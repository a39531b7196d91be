/*
 * Login form for the questionnaire app. Clicking Autenticar starts two threads. One runs
 * ThreadLogin.LoginUsuario with the typed user name, the password and this form. The other
 * animates "logando" in the status bar until stillRun becomes true. It then posts infoUser to
 * UpdateControlWithMessage on the UI thread, which opens ListagemFormularios with infoContainer's
 * containers when the login succeeded. Closing always asks for confirmation first, and
 * executandoSaida ties the Closing and Deactivate handlers together so that an exit in progress is
 * not asked about again.
 */
using System;
using System.Windows.Forms;
using RASAD_Mob.Properties;

using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;

namespace QuestionariosTorroLor
{
    public class RAASADMob : System.Windows.Forms.Form
    {
        // cria os componentes no codigo gerado
        private System.ComponentModel.IContainer components;
        // componetes da interface grafica
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemSair;        
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtSenha;
        private System.Windows.Forms.TextBox txtUsuario;
        private System.Windows.Forms.Button btnLogar;
        private System.Windows.Forms.Button btnSair;
        private System.Windows.Forms.Label lblSenha;
        private System.Windows.Forms.Label lblUsuario;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        
        /// <summary>
        /// Matches UpdateControlWithMessage, so the info thread can marshal status-bar updates onto
        /// the UI thread through Invoke and BeginInvoke.
        /// </summary>
        private delegate void ControlUpdater(Control uiControl, String msg, InfoRetornoUsuarioVO info);
        /// <summary>
        /// Set to this form just before the forms list is shown after a successful login.
        /// </summary>
        public static RAASADMob formLogin;
        private System.Threading.Thread workerThread = null;
        private System.Threading.Thread infoThread= null;
        /// <summary>
        /// Loop flag read by InfoUsuario: the animation runs while it is false, and setting it true
        /// ends the loop and makes the thread read infoUser.
        /// </summary>
        public volatile bool stillRun;
        /// <summary>
        /// Read by the info thread as soon as stillRun is true, so it must already be filled by
        /// then; if it is null, the mensagem access throws.
        /// </summary>
        public InfoRetornoUsuarioVO infoUser;
        /// <summary>
        /// Its containeres list hands the forms list its first entry as the selection, or none when
        /// the list is empty.
        /// </summary>
        public QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container.InfoRetornoContainerVO infoContainer;
        /// <summary>
        /// True from the moment the exit question is asked until the user answers No; Deactivate
        /// reads it to choose between exiting and closing.
        /// </summary>
        private bool executandoSaida = false;
        // descarte dos componentes
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        // Inicia os componentes do formulario
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RAASADMob));
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemSair = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.txtUsuario = new System.Windows.Forms.TextBox();
            this.btnLogar = new System.Windows.Forms.Button();
            this.btnSair = new System.Windows.Forms.Button();
            this.lblSenha = new System.Windows.Forms.Label();
            this.lblUsuario = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 358);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Size = new System.Drawing.Size(240, 22);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemSair);
            // 
            // menuItemSair
            // 
            this.menuItemSair.Text = "sair";
            this.menuItemSair.Click += new System.EventHandler(this.menuItemSair_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(252)), ((System.Byte)(245)), ((System.Byte)(171)));
            this.panel1.Controls.Add(this.txtSenha);
            this.panel1.Controls.Add(this.txtUsuario);
            this.panel1.Controls.Add(this.btnLogar);
            this.panel1.Controls.Add(this.btnSair);
            this.panel1.Controls.Add(this.lblSenha);
            this.panel1.Controls.Add(this.lblUsuario);
            this.panel1.Location = new System.Drawing.Point(13, 164);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(213, 159);
            // 
            // txtSenha
            // 
            this.txtSenha.Location = new System.Drawing.Point(9, 89);
            this.txtSenha.Name = "txtSenha";            
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(193, 21);
            this.txtSenha.TabIndex = 10;
            this.txtSenha.Text = "SENHA_PLACEHOLDER";
            
            // 
            // txtUsuario
            // 
            this.txtUsuario.Location = new System.Drawing.Point(9, 29);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new System.Drawing.Size(193, 21);
            this.txtUsuario.TabIndex = 9;
            this.txtUsuario.Text = "usuario.exemplo";
            // 
            // btnLogar
            // 
            this.btnLogar.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnLogar.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnLogar.Location = new System.Drawing.Point(112, 120);
            this.btnLogar.Name = "btnLogar";
            this.btnLogar.Size = new System.Drawing.Size(90, 23);
            this.btnLogar.TabIndex = 12;
            this.btnLogar.Text = "Autenticar";
            this.btnLogar.Click += new System.EventHandler(this.btnLogar_Click);
            // 
            // btnSair
            // 
            this.btnSair.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnSair.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnSair.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnSair.Location = new System.Drawing.Point(9, 120);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(90, 23);
            this.btnSair.TabIndex = 11;
            this.btnSair.Tag = "Sair da aplicação";
            this.btnSair.Text = "Sair";
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);

            // 
            // lblSenha
            // 
            this.lblSenha.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblSenha.Location = new System.Drawing.Point(6, 65);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Size = new System.Drawing.Size(100, 20);
            this.lblSenha.Text = "Senha";
            // 
            // lblUsuario
            // 
            this.lblUsuario.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblUsuario.Location = new System.Drawing.Point(6, 5);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new System.Drawing.Size(100, 20);
            this.lblUsuario.Text = "Usuário";
            // 
            // inputPanel1
            // 
            this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Location = new System.Drawing.Point(13, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(213, 144);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(23, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(167, 138);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // RAASADMob
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(240, 380);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusBar1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "RAASADMob";
            this.Text = "RAAS-AD Mob";
            this.Deactivate += new System.EventHandler(this.RAASADMob_Deactivate);
            this.Load += new System.EventHandler(this.RAASADMob_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.QuestionariosTorroLor_Closing);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        public RAASADMob()
        {
            InitializeComponent();
        }
        #region Eventos dos componentes do formulario

        /// <summary>
        /// Every click starts a new worker and info thread pair and overwrites both field
        /// references.
        /// </summary>
        private void btnLogar_Click(object sender, System.EventArgs e)
        {
           
            // Cleared before the threads start; a true value left from an earlier attempt would end
            // the status loop at once and show the old result.
            stillRun = false;
            // worker thread vai verificar o usuario e senha
            ThreadLogin login = new ThreadLogin(txtUsuario.Text, txtSenha.Text, this);
            workerThread = new System.Threading.Thread(login.LoginUsuario);
            workerThread.Start();
                                  
            // info thread vai controlar a exibicao das mensagens na barra de status
            infoThread = new System.Threading.Thread(this.InfoUsuario);
            infoThread.Start();
        }
        /// <summary>
        /// Runs on the info thread. The dots grow by one every 300 ms from 1 to 11. At the start of
        /// the twelfth pass maxiMsg is 11, which is more than 10, so the message restarts at one
        /// dot.
        /// </summary>
        private void InfoUsuario()
        {
            ControlUpdater cu = new ControlUpdater(UpdateControlWithMessage);

            String msg = "";
            int maxiMsg = 0;
            while (!stillRun)
            {
                if (maxiMsg > 10){
                    msg = "";
                    maxiMsg = 0;
                }
                    
                msg += ".";
                // Invoke is synchronous, so the status bar shows this text before the thread
                // sleeps.
                Invoke(cu, new object[] { statusBar1, "logando " + msg, null });
                System.Threading.Thread.Sleep(300);
                maxiMsg += 1;
            }
            // Passes infoUser along with its message, so the UI-thread handler can decide whether
            // to open the forms list.
            BeginInvoke(cu, new object[] { statusBar1, infoUser.mensagem, infoUser });            
        }
        private void UpdateControlWithMessage(Control uiControl, String msg, InfoRetornoUsuarioVO info)
        {
            uiControl.Text = msg;
            // All four checks must pass. Otherwise only the message is shown and the login form
            // stays open.
            if (info != null && info.codigo== 0 && info.usuario != null && info.usuario.logado){

                formLogin = this;
                QuestionariosTorroLor.ListagemFormularios listagemform = new QuestionariosTorroLor.ListagemFormularios();
                listagemform.containeres = infoContainer.containeres;
                // The first container becomes the selected one, if there is any.
                listagemform.containerSel= infoContainer.containeres.Count > 0 ? infoContainer.containeres[0] : null;
                listagemform.usuario = infoUser.usuario;
                listagemform.Show();
                // avancar para a proxima pagina
            }
        }
        /// <summary>
        /// Fecha a aplicação
        /// </summary>
        private void QuestionariosTorroLor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A Closing that arrives while an exit is already under way starts out cancelled. The
            // question is still shown, and Yes still exits.
            if (executandoSaida)
                e.Cancel = true;
            // Set before the message box; Deactivate, if the box's focus raises it, leaves the
            // answer to this question.
            executandoSaida = true;
            String msg = rasadmob.msg_confirmar_sair_aplicacao;
            System.Windows.Forms.DialogResult dlgR = System.Windows.Forms.MessageBox.Show(msg, "Fechando a aplicação", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            if (dlgR == System.Windows.Forms.DialogResult.No)
            {
                // No clears the flag and keeps the form open.
                executandoSaida = false;
                e.Cancel = true;
            }
            else
            {
                // Yes disposes the form and ends the application.
                this.Dispose();
                Application.Exit();
            }
        }
        /// <summary>
        /// Goes through Close so the Closing confirmation runs.
        /// </summary>
        private void btnSair_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Same path as the Sair button.
        /// </summary>
        private void menuItemSair_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// When the soft input panel opens, the logo panel is hidden and the login panel moves to
        /// y=4 and fills the height left above the input panel, less 5. For example, a form 320
        /// high with an 80-high input panel gives 235. When it closes, the logo reappears and the
        /// panel returns to (13,164), 213 by 160.
        /// </summary>
        private void inputPanel1_EnabledChanged(object sender, System.EventArgs e)
        {
            System.Drawing.Point topLeft = new System.Drawing.Point(13, 164);
            System.Drawing.Size Sz = new System.Drawing.Size(213, 160);
            if (inputPanel1.Enabled)
            {
                this.panel2.Hide();
                topLeft = new System.Drawing.Point(13, 4);
                Sz = new System.Drawing.Size(213, this.Bounds.Height - inputPanel1.Bounds.Height-5);
            }
            else
            {
                this.panel2.Show();
            }
            this.panel1.Location = topLeft;
            this.panel1.Size = Sz;
        }
        private void RAASADMob_Load(object sender, System.EventArgs e)
        {
           //carregar último usuário logado
           DBHelper.getInstance().getUltimoUsuarioLogado();
        }

        /// <summary>
        /// Any deactivation outside an exit calls Close, which raises Closing and its confirmation.
        /// During an exit it disposes and quits directly. Another form of the program taking the
        /// focus (the forms list, the exit question's box) is no deactivation to act on.
        /// </summary>
        private void RAASADMob_Deactivate(object sender, EventArgs e)
        {
            if (Application.OpenForms.Count > 1)
            {
                return;
            }
            if (this.executandoSaida)
            {
                this.Dispose();
                Application.Exit();
            }
            else
                this.Close();
        }

        #endregion
    }   
}
