namespace RAASADMobile.Forms
{
    partial class FormUserMobile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUserMobile));
            this.btnCancelarMob = new System.Windows.Forms.Button();
            this.btnSalvarMob = new System.Windows.Forms.Button();
            this.labelSenhaMob = new System.Windows.Forms.Label();
            this.txtSenhaMob = new System.Windows.Forms.TextBox();
            this.labelLoginMob = new System.Windows.Forms.Label();
            this.txtLoginMob = new System.Windows.Forms.TextBox();
            this.labelCNSMob = new System.Windows.Forms.Label();
            this.labelEmailMob = new System.Windows.Forms.Label();
            this.txtEmailMob = new System.Windows.Forms.TextBox();
            this.labelNomeMob = new System.Windows.Forms.Label();
            this.txtNomeMob = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtCNSMob = new System.Windows.Forms.MaskedTextBox();
            this.comboCboMob = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnCancelarMob
            // 
            this.btnCancelarMob.Location = new System.Drawing.Point(118, 183);
            this.btnCancelarMob.Name = "btnCancelarMob";
            this.btnCancelarMob.Size = new System.Drawing.Size(75, 23);
            this.btnCancelarMob.TabIndex = 23;
            this.btnCancelarMob.Text = "Cancelar";
            this.btnCancelarMob.UseVisualStyleBackColor = true;
            this.btnCancelarMob.Click += new System.EventHandler(this.btnCancelarMob_Click);
            // 
            // btnSalvarMob
            // 
            this.btnSalvarMob.Location = new System.Drawing.Point(199, 183);
            this.btnSalvarMob.Name = "btnSalvarMob";
            this.btnSalvarMob.Size = new System.Drawing.Size(75, 23);
            this.btnSalvarMob.TabIndex = 22;
            this.btnSalvarMob.Text = "Salvar";
            this.btnSalvarMob.UseVisualStyleBackColor = true;
            this.btnSalvarMob.Click += new System.EventHandler(this.btnSalvarMob_Click);
            // 
            // labelSenhaMob
            // 
            this.labelSenhaMob.AutoSize = true;
            this.labelSenhaMob.Location = new System.Drawing.Point(10, 155);
            this.labelSenhaMob.Name = "labelSenhaMob";
            this.labelSenhaMob.Size = new System.Drawing.Size(41, 13);
            this.labelSenhaMob.TabIndex = 21;
            this.labelSenhaMob.Text = "Senha:";
            this.labelSenhaMob.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSenhaMob
            // 
            this.txtSenhaMob.Location = new System.Drawing.Point(57, 152);
            this.txtSenhaMob.MaxLength = 40;
            this.txtSenhaMob.Name = "txtSenhaMob";
            this.txtSenhaMob.PasswordChar = '*';
            this.txtSenhaMob.Size = new System.Drawing.Size(125, 20);
            this.txtSenhaMob.TabIndex = 6;
            // 
            // labelLoginMob
            // 
            this.labelLoginMob.AutoSize = true;
            this.labelLoginMob.Location = new System.Drawing.Point(15, 129);
            this.labelLoginMob.Name = "labelLoginMob";
            this.labelLoginMob.Size = new System.Drawing.Size(36, 13);
            this.labelLoginMob.TabIndex = 19;
            this.labelLoginMob.Text = "Login:";
            this.labelLoginMob.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLoginMob
            // 
            this.txtLoginMob.Location = new System.Drawing.Point(57, 126);
            this.txtLoginMob.MaxLength = 40;
            this.txtLoginMob.Name = "txtLoginMob";
            this.txtLoginMob.Size = new System.Drawing.Size(125, 20);
            this.txtLoginMob.TabIndex = 5;
            // 
            // labelCNSMob
            // 
            this.labelCNSMob.AutoSize = true;
            this.labelCNSMob.Location = new System.Drawing.Point(19, 65);
            this.labelCNSMob.Name = "labelCNSMob";
            this.labelCNSMob.Size = new System.Drawing.Size(32, 13);
            this.labelCNSMob.TabIndex = 17;
            this.labelCNSMob.Text = "CNS:";
            // 
            // labelEmailMob
            // 
            this.labelEmailMob.AutoSize = true;
            this.labelEmailMob.Location = new System.Drawing.Point(16, 39);
            this.labelEmailMob.Name = "labelEmailMob";
            this.labelEmailMob.Size = new System.Drawing.Size(35, 13);
            this.labelEmailMob.TabIndex = 15;
            this.labelEmailMob.Text = "Email:";
            // 
            // txtEmailMob
            // 
            this.txtEmailMob.Location = new System.Drawing.Point(57, 36);
            this.txtEmailMob.MaxLength = 80;
            this.txtEmailMob.Name = "txtEmailMob";
            this.txtEmailMob.Size = new System.Drawing.Size(217, 20);
            this.txtEmailMob.TabIndex = 2;
            // 
            // labelNomeMob
            // 
            this.labelNomeMob.AutoSize = true;
            this.labelNomeMob.Location = new System.Drawing.Point(13, 13);
            this.labelNomeMob.Name = "labelNomeMob";
            this.labelNomeMob.Size = new System.Drawing.Size(38, 13);
            this.labelNomeMob.TabIndex = 13;
            this.labelNomeMob.Text = "Nome:";
            // 
            // txtNomeMob
            // 
            this.txtNomeMob.Location = new System.Drawing.Point(57, 10);
            this.txtNomeMob.MaxLength = 80;
            this.txtNomeMob.Name = "txtNomeMob";
            this.txtNomeMob.Size = new System.Drawing.Size(217, 20);
            this.txtNomeMob.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 25;
            this.label1.Text = "CBO:";
            // 
            // txtCNSMob
            // 
            this.txtCNSMob.Location = new System.Drawing.Point(57, 62);
            this.txtCNSMob.Mask = "999999999999999";
            this.txtCNSMob.Name = "txtCNSMob";
            this.txtCNSMob.Size = new System.Drawing.Size(217, 20);
            this.txtCNSMob.TabIndex = 3;
            this.txtCNSMob.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // comboCboMob
            // 
            this.comboCboMob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCboMob.FormattingEnabled = true;
            this.comboCboMob.Location = new System.Drawing.Point(57, 88);
            this.comboCboMob.Name = "comboCboMob";
            this.comboCboMob.Size = new System.Drawing.Size(215, 21);
            this.comboCboMob.TabIndex = 26;
            // 
            // FormUserMobile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 218);
            this.ControlBox = false;
            this.Controls.Add(this.comboCboMob);
            this.Controls.Add(this.txtCNSMob);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancelarMob);
            this.Controls.Add(this.btnSalvarMob);
            this.Controls.Add(this.labelSenhaMob);
            this.Controls.Add(this.txtSenhaMob);
            this.Controls.Add(this.labelLoginMob);
            this.Controls.Add(this.txtLoginMob);
            this.Controls.Add(this.labelCNSMob);
            this.Controls.Add(this.labelEmailMob);
            this.Controls.Add(this.txtEmailMob);
            this.Controls.Add(this.labelNomeMob);
            this.Controls.Add(this.txtNomeMob);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormUserMobile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Novo Usuário";
            this.Load += new System.EventHandler(this.FormUserMobile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Button btnCancelarMob;
        internal System.Windows.Forms.Button btnSalvarMob;
        internal System.Windows.Forms.Label labelSenhaMob;
        internal System.Windows.Forms.TextBox txtSenhaMob;
        internal System.Windows.Forms.Label labelLoginMob;
        internal System.Windows.Forms.TextBox txtLoginMob;
        internal System.Windows.Forms.Label labelCNSMob;
        internal System.Windows.Forms.Label labelEmailMob;
        internal System.Windows.Forms.TextBox txtEmailMob;
        internal System.Windows.Forms.Label labelNomeMob;
        internal System.Windows.Forms.TextBox txtNomeMob;
        internal System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox txtCNSMob;
        private System.Windows.Forms.ComboBox comboCboMob;
    }
}
