using System.ComponentModel;
using System.Windows.Forms;

namespace RAASADMobile.Forms
{
    public class DialogProgresso : Form
    {
        public int total;
        
        private IContainer components = null;
        private Label label1;
        private ProgressBar brProgress;

        public DialogProgresso(
                    int total
    )
        {
            this.total = total;

            this.InitializeComponent();

            this.brProgress.Maximum = total;
        }

        protected override void Dispose(
          bool disposing
        )
        {
            if (disposing
                && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        public void atualizaProgresso(
            int progresso
        )
        {
            brProgress.Value = progresso;
           
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.brProgress = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Aguarde. Processando....";
            // 
            // brProgress
            // 
            this.brProgress.Location = new System.Drawing.Point(16, 50);
            this.brProgress.Name = "brProgress";
            this.brProgress.Size = new System.Drawing.Size(356, 14);
            this.brProgress.TabIndex = 1;
            // 
            // DialogProgresso
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 98);
            this.ControlBox = false;
            this.Controls.Add(this.brProgress);
            this.Controls.Add(this.label1);
            this.Name = "DialogProgresso";
            this.Text = "Processando...";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
