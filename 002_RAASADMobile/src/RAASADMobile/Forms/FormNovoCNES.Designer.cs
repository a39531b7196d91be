namespace RAASADMobile.Forms
{
    partial class FormNovoCNES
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNovoCNES));
            this.btnCancelarMob = new System.Windows.Forms.Button();
            this.btnSalvarMob = new System.Windows.Forms.Button();
            this.labelEmailMob = new System.Windows.Forms.Label();
            this.txtDescricaoCNES = new System.Windows.Forms.TextBox();
            this.labelNomeMob = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboUF = new System.Windows.Forms.ComboBox();
            this.txtCoIbge = new System.Windows.Forms.MaskedTextBox();
            this.txtCNES = new System.Windows.Forms.MaskedTextBox();
            this.SuspendLayout();
            // 
            // btnCancelarMob
            // 
            this.btnCancelarMob.Location = new System.Drawing.Point(116, 125);
            this.btnCancelarMob.Name = "btnCancelarMob";
            this.btnCancelarMob.Size = new System.Drawing.Size(75, 23);
            this.btnCancelarMob.TabIndex = 5;
            this.btnCancelarMob.Text = "Cancelar";
            this.btnCancelarMob.UseVisualStyleBackColor = true;
            this.btnCancelarMob.Click += new System.EventHandler(this.btnCancelarMob_Click);
            // 
            // btnSalvarMob
            // 
            this.btnSalvarMob.Location = new System.Drawing.Point(197, 125);
            this.btnSalvarMob.Name = "btnSalvarMob";
            this.btnSalvarMob.Size = new System.Drawing.Size(75, 23);
            this.btnSalvarMob.TabIndex = 6;
            this.btnSalvarMob.Text = "Salvar";
            this.btnSalvarMob.UseVisualStyleBackColor = true;
            this.btnSalvarMob.Click += new System.EventHandler(this.btnSalvarMob_Click);
            // 
            // labelEmailMob
            // 
            this.labelEmailMob.AutoSize = true;
            this.labelEmailMob.Location = new System.Drawing.Point(12, 41);
            this.labelEmailMob.Name = "labelEmailMob";
            this.labelEmailMob.Size = new System.Drawing.Size(58, 13);
            this.labelEmailMob.TabIndex = 27;
            this.labelEmailMob.Text = "Descrição:";
            // 
            // txtDescricaoCNES
            // 
            this.txtDescricaoCNES.Location = new System.Drawing.Point(76, 38);
            this.txtDescricaoCNES.MaxLength = 255;
            this.txtDescricaoCNES.Name = "txtDescricaoCNES";
            this.txtDescricaoCNES.Size = new System.Drawing.Size(196, 20);
            this.txtDescricaoCNES.TabIndex = 2;
            // 
            // labelNomeMob
            // 
            this.labelNomeMob.AutoSize = true;
            this.labelNomeMob.Location = new System.Drawing.Point(31, 15);
            this.labelNomeMob.Name = "labelNomeMob";
            this.labelNomeMob.Size = new System.Drawing.Size(39, 13);
            this.labelNomeMob.TabIndex = 25;
            this.labelNomeMob.Text = "CNES:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 37;
            this.label1.Text = "Cód. IBGE:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(46, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 39;
            this.label2.Text = "UF:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboUF
            // 
            this.comboUF.FormattingEnabled = true;
            this.comboUF.Location = new System.Drawing.Point(76, 89);
            this.comboUF.Name = "comboUF";
            this.comboUF.Size = new System.Drawing.Size(196, 21);
            this.comboUF.TabIndex = 4;
            // 
            // txtCoIbge
            // 
            this.txtCoIbge.Location = new System.Drawing.Point(76, 64);
            this.txtCoIbge.Mask = "9999999";
            this.txtCoIbge.Name = "txtCoIbge";
            this.txtCoIbge.Size = new System.Drawing.Size(115, 20);
            this.txtCoIbge.TabIndex = 3;
            this.txtCoIbge.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtCNES
            // 
            this.txtCNES.Location = new System.Drawing.Point(76, 12);
            this.txtCNES.Mask = "9999999";
            this.txtCNES.Name = "txtCNES";
            this.txtCNES.Size = new System.Drawing.Size(115, 20);
            this.txtCNES.TabIndex = 1;
            this.txtCNES.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // FormNovoCNES
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 160);
            this.ControlBox = false;
            this.Controls.Add(this.txtCNES);
            this.Controls.Add(this.txtCoIbge);
            this.Controls.Add(this.comboUF);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancelarMob);
            this.Controls.Add(this.btnSalvarMob);
            this.Controls.Add(this.labelEmailMob);
            this.Controls.Add(this.txtDescricaoCNES);
            this.Controls.Add(this.labelNomeMob);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormNovoCNES";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Novo CNES";
            this.Load += new System.EventHandler(this.FormNovoCNES_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        internal System.Windows.Forms.Button btnCancelarMob;
        internal System.Windows.Forms.Button btnSalvarMob;
        internal System.Windows.Forms.Label labelEmailMob;
        internal System.Windows.Forms.TextBox txtDescricaoCNES;
        internal System.Windows.Forms.Label labelNomeMob;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboUF;
        private System.Windows.Forms.MaskedTextBox txtCoIbge;
        private System.Windows.Forms.MaskedTextBox txtCNES;
    }
}
