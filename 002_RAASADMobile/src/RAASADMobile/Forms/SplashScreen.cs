/*
 * A borderless, centred, topmost splash window. Its designer-created timer advances a progress bar
 * by one step every 32 ms. When the bar reaches 100, the timer stops and the form in parentForm,
 * if one is set, receives focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RAASADMobile.Forms
{
	public class SplashScreen : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Form parentForm;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;

		public SplashScreen()
		{
			InitializeComponent();
		}

        private void timer1_Tick(object sender, EventArgs e)
        {
            progressBar1.Increment(1);
            // The bar's Maximum is left at its default of 100, so the check passes after about 100
            // ticks, roughly 3.2 seconds.
            if (progressBar1.Value == 100)
            {
                timer1.Stop();
                if (parentForm != null)
                {
                    parentForm.Focus();
                }
            }
        }

        private void SplashScreen_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.Window;
            this.progressBar1.Location = new System.Drawing.Point(228, 215);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(260, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 32;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(500, 250);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.SplashScreen_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
