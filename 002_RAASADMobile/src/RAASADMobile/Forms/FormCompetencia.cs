using System;
using System.Windows.Forms;

namespace RAASADMobile.Forms{

    public class Estabelecimento {
        public long id;
        public string descricao;
        public string codigo;
        public string coIbge;
        public string uf;
    }
    public class FormCompetencia : Form
    {
        private readonly Action recarregar;

        public FormCompetencia(Action recarregarCompetencia)
        {
            InitializeComponent();
            this.recarregar = recarregarCompetencia;
        }

        private void FormCompetencia_Load(object sender, EventArgs e)
        {
            CleanForm();
        }

        private void CleanForm()
        {
            this.txtCompetencia.Text = null;
        }

        private void btnSalvarComp_Click(object sender, EventArgs e)
        {
            this.Hide();
            FormPrincipal.TEXT_COMPETENCIA = this.txtCompetencia.Text.ToString();
            this.recarregar();
        }

        private void btnCancelarComp_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        #region Initialize Component

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        internal System.Windows.Forms.Button btnCancelarComp;
        internal System.Windows.Forms.Button btnSalvarComp;
        internal System.Windows.Forms.Label labelNomeMob;
        private System.Windows.Forms.MaskedTextBox txtCompetencia;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCompetencia));
            this.btnCancelarComp = new System.Windows.Forms.Button();
            this.btnSalvarComp = new System.Windows.Forms.Button();
            this.labelNomeMob = new System.Windows.Forms.Label();
            this.txtCompetencia = new System.Windows.Forms.MaskedTextBox();

            this.SuspendLayout();

            //
            // btnCancelarComp
            //

            this.btnCancelarComp.Location = new System.Drawing.Point(116, 38);
            this.btnCancelarComp.Name = "btnCancelarComp";
            this.btnCancelarComp.Size = new System.Drawing.Size(75, 23);
            this.btnCancelarComp.TabIndex = 39;
            this.btnCancelarComp.Text = "Cancelar";
            this.btnCancelarComp.UseVisualStyleBackColor = true;
            this.btnCancelarComp.Click += new System.EventHandler(this.btnCancelarComp_Click);

            //
            // btnSalvarComp
            //

            this.btnSalvarComp.Location = new System.Drawing.Point(197, 38);
            this.btnSalvarComp.Name = "btnSalvarComp";
            this.btnSalvarComp.Size = new System.Drawing.Size(75, 23);
            this.btnSalvarComp.TabIndex = 38;
            this.btnSalvarComp.Text = "Salvar";
            this.btnSalvarComp.UseVisualStyleBackColor = true;
            this.btnSalvarComp.Click += new System.EventHandler(this.btnSalvarComp_Click);


            //
            // labelNomeMob;
            //

            this.labelNomeMob.AutoSize = true;
            this.labelNomeMob.Location = new System.Drawing.Point(12, 15);
            this.labelNomeMob.Name = "labelNomeMob";
            this.labelNomeMob.Size = new System.Drawing.Size(72, 13);
            this.labelNomeMob.TabIndex = 37;
            this.labelNomeMob.Text = "Competência:";

            //
            // txtCompetencia
            //
	        this.txtCompetencia.Location = new System.Drawing.Point(90, 12);
            this.txtCompetencia.Mask = "999999";
            this.txtCompetencia.Name = "txtCompetencia";
            this.txtCompetencia.Size = new System.Drawing.Size(182, 20);
            this.txtCompetencia.TabIndex = 1;
            this.txtCompetencia.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;



            //
            // FormCompetencia
            //
	        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 72);
            this.ControlBox = false;
	        this.Controls.Add(this.txtCompetencia);
            this.Controls.Add(this.btnCancelarComp);
            this.Controls.Add(this.btnSalvarComp);
            this.Controls.Add(this.labelNomeMob);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
	        this.Name = "FormCompetencia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	        this.Text = "Informe a competência";

	        this.Load += new System.EventHandler(FormCompetencia_Load);

            this.ResumeLayout(false);

            this.PerformLayout();

        }

        #endregion
    }
}
