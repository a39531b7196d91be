/*
 * Shows a dialog for creating or editing a row in the local usuario_local table. The caller builds
 * it with a refresh callback, sets tipoForm (true for a new user, false for editing) and, when
 * editing, fills editForm before the form is first shown. Load then either clears the four text
 * boxes or copies editForm into them. Saving checks that every box is filled, builds an INSERT or
 * an UPDATE from their text, runs it through ModuleConnect, hides the dialog and then calls the
 * callback so the caller can reload its user list.
 */
namespace  RAASADMobile.Forms
{
     public partial class FormUserAdmin : System.Windows.Forms.Form
    {
        //propriedade do formNovoUser para usar de referencia
        // para o método que irá atualizar os dados no Treeview
        public System.Boolean tipoForm;
        /// <summary>
        /// Edit values by index: 0 id, 1 nome, 2 email, 3 login, 4 senha. Index 0 is used only in
        /// the UPDATE's WHERE clause, where it is added without quotes.
        /// </summary>
        public string[] editForm = new string[5];
        /// <summary>
        /// Called after a successful save so the owner can reload its users.
        /// </summary>
        readonly System.Action buscaUsers;
        public FormUserAdmin(System.Action buscaUsersAdmin)
        {
            InitializeComponent();
            //preenche o local do objeto passado como parametro
            //com o contido na solicitação de buscaUsers
            buscaUsers = buscaUsersAdmin;
        }

        #region "Inicializadores"
        /// <summary>
        /// WinForms raises Load only before the first display, so tipoForm and editForm must be set
        /// before the first Show. Showing a hidden instance again does not refill the boxes.
        /// </summary>
        private void FormUserAdmin_Load(object sender, System.EventArgs e)
        {
            this.TopMost = true;
             //verifica se o form  é de novo
            //usuario ou de editar
            if (tipoForm == true)
            {
                //chama método CleanForm();
                CleanForm();
            }
            else
            {
                //chama  metodo UpdateForm();
                UpdateForm();
            }
        }
        #endregion

        #region "Métodos"

        private void CleanForm()//metodo para se usado para limpar os campos do form.
        {
            // Setting Text to null leaves an empty string, which validateForms then rejects until
            // the user types something.
            txtNome.Text = null;
            txtEmail.Text = null;
            txtLogin.Text = null;
            txtSenha.Text = null;
        }


        //método usado pelo form de edição para recuperar os dados do reg. referido de forms de origem.
        public void UpdateForm()
        {
            txtNome.Text = editForm[1];
            txtEmail.Text = editForm[2];
            txtLogin.Text = editForm[3];
            txtSenha.Text = editForm[4];
        }
        #endregion

        #region "Eventos"

        /// <summary>
        /// Both branches write the same four columns. Each value has its single quotes doubled, so
        /// a name like O'Neil becomes 'O''Neil' inside the SQL literal.
        /// </summary>
        private void btnSalvarUserAdmin_Click(object sender, System.EventArgs e)
        {
            string sqlinsert = null;
            //validação de campos antes do registro no banco de dados
            if (validateForms())
            {

                //verifica se o form permite inclusão
                if (tipoForm == true)
                {
                    //instrução sql de inclusão com os dados dos campos
                    sqlinsert = "INSERT INTO usuario_local(nome_completo,email,login,senha) Values ('"
                    + txtNome.Text.Replace("'", "''") + "','"
                    + txtEmail.Text.Replace("'", "''") + "','"
                    + txtLogin.Text.Replace("'", "''") + "','"
                    + txtSenha.Text.Replace("'", "''") + "')";
                }
                else
                {
                    //instrução sql de atualização com os dados dos campos
                    sqlinsert = "UPDATE usuario_local SET nome_completo = '"
                        + txtNome.Text.Replace("'", "''")
                        + "', email = '"
                        + txtEmail.Text.Replace("'", "''")
                        + "', login = '"
                        + txtLogin.Text.Replace("'", "''")
                        + "', senha = '"
                        + txtSenha.Text.Replace("'", "''")
                        + "'WHERE id = "
                        + editForm[0];
                }

                //executa a instrução
                Module.ModuleConnect.InsertOrUpdateSQLCE(sqlinsert, Module.ModuleConnect.LOCAL_DATABASE);
                // The dialog is hidden before the modal message box, and buscaUsers runs only
                // after the user closes that message.
                closeForm();
                System.Windows.Forms.MessageBox.Show("Usuário salvo com sucesso.");
                buscaUsers();
            }
            else//mensagem de erro por não atender as exigências dos controle/validação
            {
                System.Windows.Forms.MessageBox.Show("Todos os campos são de preenchimento obrigatório.");
            }
        }

        private void btnCancelarUserAdmin_Click(object sender, System.EventArgs e)
        {
            //método usado para fechar o form atual
            closeForm();
        }

        #endregion

        #region "Métodos de formulario"

        /// <summary>
        /// Hides the form instead of disposing it, so the instance and its public fields stay
        /// usable by the caller.
        /// </summary>
        private void closeForm()
        {
            this.Hide();
        }
    
        //validação do form de cadastro de usuario
        private System.Boolean validateForms()
        {
            // All four checks run, and any empty box makes the result false. The comparison is
            // with exact "", so a box holding only spaces passes.
            bool returnST = true;

            if (txtNome.Text == "")
            {
                returnST = false;
            }

            if (txtEmail.Text == "")
            {
                returnST = false;
            }

            if (txtLogin.Text == "")
            {
                returnST = false;
            }

            if (txtSenha.Text == "")
            {
                returnST = false;  
            }
            return returnST;

        }
        #endregion

        #region "Código gerado pelo designer"


        // Substitui Dispose para limpar a lista de componentes.
        protected override void Dispose(bool disposing)
        {
        if (disposing && components != null) {components.Dispose();}
            base.Dispose(disposing);
        }
    
        // Necessário pelo Windows Form Designer
        private System.ComponentModel.IContainer components;
    
        // OBSERVAÇÃO: O procedimento a seguir é necessário pelo Windows Form Designer
        // Pode ser modificado usando o Windows Form Designer.  
        // Não a modifique usando o editor de código.
        internal System.Windows.Forms.Button btnCancelarUserAdmin;
        internal System.Windows.Forms.Button btnSalvarUserAdmin;
        internal System.Windows.Forms.Label labelSenha;
        internal System.Windows.Forms.TextBox txtSenha;
        internal System.Windows.Forms.Label labelLogin;
        internal System.Windows.Forms.TextBox txtLogin;
        internal System.Windows.Forms.Label labelEmail;
        internal System.Windows.Forms.TextBox txtEmail;
        internal System.Windows.Forms.Label labalNome;
        internal System.Windows.Forms.TextBox txtNome;
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUserAdmin));
            this.btnCancelarUserAdmin = new System.Windows.Forms.Button();
            this.btnSalvarUserAdmin = new System.Windows.Forms.Button();
            this.labelSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.labelLogin = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.labalNome = new System.Windows.Forms.Label();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            //btnCancelarUserAdmin
            //
            this.btnCancelarUserAdmin.Location = new System.Drawing.Point(120, 125);
            this.btnCancelarUserAdmin.Name = "btnCancelarUserAdmin";
            this.btnCancelarUserAdmin.Size = new System.Drawing.Size(75, 23);
            this.btnCancelarUserAdmin.TabIndex = 21;
            this.btnCancelarUserAdmin.Text = "Cancelar";
            this.btnCancelarUserAdmin.UseVisualStyleBackColor = true;
            this.btnCancelarUserAdmin.Click += new System.EventHandler(this.btnCancelarUserAdmin_Click);
            //
            //btnSalvarUserAdmin
            //
            this.btnSalvarUserAdmin.Location = new System.Drawing.Point(201, 125);
            this.btnSalvarUserAdmin.Name = "btnSalvarUserAdmin";
            this.btnSalvarUserAdmin.Size = new System.Drawing.Size(75, 23);
            this.btnSalvarUserAdmin.TabIndex = 20;
            this.btnSalvarUserAdmin.Text = "Salvar";
            this.btnSalvarUserAdmin.UseVisualStyleBackColor = true;
            this.btnSalvarUserAdmin.Click += new System.EventHandler(this.btnSalvarUserAdmin_Click);
            //
            //labelSenha
            //
            this.labelSenha.AutoSize = true;
            this.labelSenha.Location = new System.Drawing.Point(9, 91);
            this.labelSenha.Name = "labelSenha";
            this.labelSenha.Size = new System.Drawing.Size(41, 13);
            this.labelSenha.TabIndex = 19;
            this.labelSenha.Text = "Senha:";
            //
            //txtSenha
            //
            this.txtSenha.Location = new System.Drawing.Point(56, 88);
            this.txtSenha.MaxLength = 40;
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(125, 20);
            this.txtSenha.TabIndex = 18;
            //
            //labelLogin
            //
            this.labelLogin.AutoSize = true;
            this.labelLogin.Location = new System.Drawing.Point(14, 65);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new System.Drawing.Size(36, 13);
            this.labelLogin.TabIndex = 17;
            this.labelLogin.Text = "Login:";
            //
            //txtLogin
            //
            this.txtLogin.Location = new System.Drawing.Point(56, 62);
            this.txtLogin.MaxLength = 40;
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(125, 20);
            this.txtLogin.TabIndex = 16;
            //
            //labelEmail
            //
            this.labelEmail.AutoSize = true;
            this.labelEmail.Location = new System.Drawing.Point(15, 39);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(35, 13);
            this.labelEmail.TabIndex = 15;
            this.labelEmail.Text = "Email:";
            //
            //txtEmail
            //
            this.txtEmail.Location = new System.Drawing.Point(56, 36);
            this.txtEmail.MaxLength = 80;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(220, 20);
            this.txtEmail.TabIndex = 14;
            //
            //labalNome
            //
            this.labalNome.AutoSize = true;
            this.labalNome.Location = new System.Drawing.Point(12, 13);
            this.labalNome.Name = "labalNome";
            this.labalNome.Size = new System.Drawing.Size(38, 13);
            this.labalNome.TabIndex = 13;
            this.labalNome.Text = "Nome:";
            //
            //txtNome
            //
            this.txtNome.Location = new System.Drawing.Point(56, 10);
            this.txtNome.MaxLength = 80;
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(220, 20);
            this.txtNome.TabIndex = 12;
            //
            //FormUserAdmin
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 158);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancelarUserAdmin);
            this.Controls.Add(this.btnSalvarUserAdmin);
            this.Controls.Add(this.labelSenha);
            this.Controls.Add(this.txtSenha);
            this.Controls.Add(this.labelLogin);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.labalNome);
            this.Controls.Add(this.txtNome);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "FormUserAdmin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Novo Usuário";
            this.Load += new System.EventHandler(FormUserAdmin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

#endregion
    }
}
