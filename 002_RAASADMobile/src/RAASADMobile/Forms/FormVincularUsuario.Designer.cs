namespace RAASADMobile.Forms
{
    partial class FormVincularUsuario
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox comboNomeVinc;
        internal System.Windows.Forms.Label labelCNSMob;
        internal System.Windows.Forms.TextBox txtEmailVinc;
        internal System.Windows.Forms.Label labelNomeMob;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox txtLoginVinc;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox txtCNSVinc;
        internal System.Windows.Forms.Button btnCancelarVinc;
        internal System.Windows.Forms.Button btnSalvarVinc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboNomeVinc = new System.Windows.Forms.ComboBox();
            this.labelCNSMob = new System.Windows.Forms.Label();
            this.txtEmailVinc = new System.Windows.Forms.TextBox();
            this.labelNomeMob = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLoginVinc = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCNSVinc = new System.Windows.Forms.TextBox();
            this.btnCancelarVinc = new System.Windows.Forms.Button();
            this.btnSalvarVinc = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboNomeVinc
            // 
            this.comboNomeVinc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNomeVinc.FormattingEnabled = true;
            this.comboNomeVinc.Location = new System.Drawing.Point(56, 12);
            this.comboNomeVinc.Name = "comboNomeVinc";
            this.comboNomeVinc.Size = new System.Drawing.Size(266, 21);
            this.comboNomeVinc.TabIndex = 40;
            this.comboNomeVinc.SelectedIndexChanged += new System.EventHandler(this.comboNomeVinc_SelectedIndexChanged);
            // 
            // labelCNSMob
            // 
            this.labelCNSMob.AutoSize = true;
            this.labelCNSMob.Location = new System.Drawing.Point(14, 42);
            this.labelCNSMob.Name = "labelCNSMob";
            this.labelCNSMob.Size = new System.Drawing.Size(35, 13);
            this.labelCNSMob.TabIndex = 39;
            this.labelCNSMob.Text = "Email:";
            // 
            // txtEmailVinc
            // 
            this.txtEmailVinc.Location = new System.Drawing.Point(56, 39);
            this.txtEmailVinc.Name = "txtEmailVinc";
            this.txtEmailVinc.ReadOnly = true;
            this.txtEmailVinc.Size = new System.Drawing.Size(267, 20);
            this.txtEmailVinc.TabIndex = 38;
            this.txtEmailVinc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelNomeMob
            // 
            this.labelNomeMob.AutoSize = true;
            this.labelNomeMob.Location = new System.Drawing.Point(11, 15);
            this.labelNomeMob.Name = "labelNomeMob";
            this.labelNomeMob.Size = new System.Drawing.Size(38, 13);
            this.labelNomeMob.TabIndex = 37;
            this.labelNomeMob.Text = "Nome:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 42;
            this.label1.Text = "Login:";
            // 
            // txtLoginVinc
            // 
            this.txtLoginVinc.Location = new System.Drawing.Point(56, 65);
            this.txtLoginVinc.Name = "txtLoginVinc";
            this.txtLoginVinc.ReadOnly = true;
            this.txtLoginVinc.Size = new System.Drawing.Size(267, 20);
            this.txtLoginVinc.TabIndex = 41;
            this.txtLoginVinc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 44;
            this.label2.Text = "CNS:";
            // 
            // txtCNSVinc
            // 
            this.txtCNSVinc.Location = new System.Drawing.Point(56, 91);
            this.txtCNSVinc.Name = "txtCNSVinc";
            this.txtCNSVinc.ReadOnly = true;
            this.txtCNSVinc.Size = new System.Drawing.Size(267, 20);
            this.txtCNSVinc.TabIndex = 43;
            this.txtCNSVinc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnCancelarVinc
            // 
            this.btnCancelarVinc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelarVinc.Location = new System.Drawing.Point(166, 119);
            this.btnCancelarVinc.Name = "btnCancelarVinc";
            this.btnCancelarVinc.Size = new System.Drawing.Size(75, 23);
            this.btnCancelarVinc.TabIndex = 48;
            this.btnCancelarVinc.Text = "Cancelar";
            this.btnCancelarVinc.UseVisualStyleBackColor = true;
            this.btnCancelarVinc.Click += new System.EventHandler(this.btnCancelarVinc_Click);
            // 
            // btnSalvarVinc
            // 
            this.btnSalvarVinc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSalvarVinc.Location = new System.Drawing.Point(247, 119);
            this.btnSalvarVinc.Name = "btnSalvarVinc";
            this.btnSalvarVinc.Size = new System.Drawing.Size(75, 23);
            this.btnSalvarVinc.TabIndex = 47;
            this.btnSalvarVinc.Text = "Salvar";
            this.btnSalvarVinc.UseVisualStyleBackColor = true;
            this.btnSalvarVinc.Click += new System.EventHandler(this.btnSalvarVinc_Click);
            // 
            // FormVincularUsuario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 152);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancelarVinc);
            this.Controls.Add(this.btnSalvarVinc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCNSVinc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtLoginVinc);
            this.Controls.Add(this.comboNomeVinc);
            this.Controls.Add(this.labelCNSMob);
            this.Controls.Add(this.txtEmailVinc);
            this.Controls.Add(this.labelNomeMob);
            this.Name = "FormVincularUsuario";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Vincular Usuário Mobile";
            this.Load += new System.EventHandler(this.FormVincularUsuario_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
