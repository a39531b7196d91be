namespace RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util
{
    partial class ExportarArquivoInformacoes
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblInformacao = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblInformacao
            // 
            this.lblInformacao.AutoSize = true;
            this.lblInformacao.Location = new System.Drawing.Point(12, 29);
            this.lblInformacao.Name = "lblInformacao";
            this.lblInformacao.Size = new System.Drawing.Size(212, 13);
            this.lblInformacao.TabIndex = 0;
            this.lblInformacao.Text = "Aguarde. Exportando os atendimentos...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(15, 70);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(435, 19);
            this.progressBar.TabIndex = 1;
            // 
            // ExportarArquivoInformacoes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 135);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblInformacao);
            this.Name = "ExportarArquivoInformacoes";
            this.Text = "Exportando os atendimentos";
            this.Shown += new System.EventHandler(this.ExportarArquivoInformacoes_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInformacao;
        private System.Windows.Forms.ProgressBar progressBar;
    }
}
