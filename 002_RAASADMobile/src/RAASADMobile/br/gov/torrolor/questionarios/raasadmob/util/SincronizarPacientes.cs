/*
 * A progress window with no control box that copies each patient row of the mobile cache database
 * into the desktop cache on a background worker. Showing the form raises Shown, which calls
 * sincronizar. That method builds a BackgroundWorker: its DoWork is sincronizarPacientes, its
 * progress moves the bar, and its completion reports any exception and disposes the form.
 * setSerialDeviceAtivo must be called before the form is shown. The work first looks that serial
 * up in mob_dispositivo and then the team's type in mob_equipe of the local database, and it stops
 * without copying if the serial is empty or either lookup finds no row.
 */
using RAASADMobile.Forms;
using RAASADMobile.Module;
using RAASADMobile.Objects;
using System;
using System.Windows.Forms;

namespace RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util
{
    public class SincronizarPacientes : Form
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTexto = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblTexto
            // 
            this.lblTexto.AutoSize = true;
            this.lblTexto.Location = new System.Drawing.Point(13, 30);
            this.lblTexto.Name = "lblTexto";
            this.lblTexto.Size = new System.Drawing.Size(181, 13);
            this.lblTexto.TabIndex = 0;
            this.lblTexto.Text = "Aguarde. Sincronizando pacientes....";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(16, 61);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(421, 19);
            this.progressBar.TabIndex = 1;
            // 
            // SincronizarPacientes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 119);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblTexto);
            this.Name = "SincronizarPacientes";
            this.Text = "Sincroniza pacientes";
            this.Shown += new System.EventHandler(this.SincronizarPacientes_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblTexto;
        private ProgressBar progressBar;
        /// <summary>
        /// The serial set through setSerialDeviceAtivo; null or empty makes the sync stop with a
        /// warning before any patient is read.
        /// </summary>
        private string serialDeviceAtivo;

        public SincronizarPacientes()
        {
            InitializeComponent();
        }

        public void setSerialDeviceAtivo(string serial)
        {
            this.serialDeviceAtivo = serial;
        }

        /// <summary>
        /// A new worker is made on each call. WorkerReportsProgress must be true for
        /// ProgressChanged to fire and for the checks in sincronizarPacientes to report.
        /// RunWorkerAsync returns at once while DoWork runs on a pool thread.
        /// </summary>
        public void sincronizar()
        {
            var backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker1.DoWork += sincronizarPacientes;
            backgroundWorker1.RunWorkerCompleted += this.backgroundWorker1_RunWorkerCompleted;
            backgroundWorker1.ProgressChanged += this.backgroundWorker1_ProgressChanged;
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// DoWork reports values from 20 to 100, which stay inside the bar's default range of 0 to
        /// 100.
        /// </summary>
        void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs once DoWork ends, whether it copied every row, returned early after a warning or
        /// threw. Only a throw sets e.Error. In every case the form then disposes itself, which
        /// closes the window.
        /// </summary>
        void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Erro ao sincronizar os pacientes: " + e.Error.Message);
            }
            this.Dispose();
        }


        public void sincronizarPacientes(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var bw = sender as System.ComponentModel.BackgroundWorker;

            System.Data.DataTable dt = new System.Data.DataTable();
            string coEquipe = "";
            string sqlQuery = "SELECT * FROM info_paciente";

            if (this.serialDeviceAtivo != null && this.serialDeviceAtivo != String.Empty)
            {
                // Single quotes are doubled so that a serial such as O'X becomes the literal
                // 'O''X' and stays inside the SQL string.
                string sql = "select co_equipe from mob_dispositivo where serial_equip = '" + this.serialDeviceAtivo.Replace("'", "''") + "'";

                string tpEquipe = "";
                System.Data.DataTable dtRetorno = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
                // If several rows share the serial, only the first row's team code is used.
                if (dtRetorno.Rows.Count > 0)
                {
                    coEquipe = dtRetorno.Rows[0][0].ToString();
                }
                else
                {
                    // coloca a mensagem aqui que o device não está cadastrado
                    System.Windows.Forms.MessageBox.Show("O equipamento ainda não está cadastrado. Favor cadastrá-lo.", "Equipamento não cadastrado",
                                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // A plain return ends DoWork without an error, so RunWorkerCompleted shows
                    // nothing more and only closes the form.
                    return;
                }

                sql = "select tipo_equipe from mob_equipe where co_equipe = '" + coEquipe.Replace("'", "''") + "'";
                dtRetorno = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
                if (dtRetorno.Rows.Count > 0)
                {
                    tpEquipe = dtRetorno.Rows[0][0].ToString();
                }
                else
                {
                    // coloca a mensagem aqui que a equipe do device não foi encontrada
                    System.Windows.Forms.MessageBox.Show("Não foi possível determinar a equipe do equipamento.", "Equipamento não cadastrado corretamente",
                                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            }
            else
            {
                // estabelece que sem device conectado não haverá consultas nessa base
                System.Windows.Forms.MessageBox.Show("O equipamento ainda não está conectado. Favor conectá-lo.", "Equipamento não conectado",
                                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 20 percent marks the end of the lookups; the copy loop spreads the remaining 80 over
            // the rows.
            if (bw.WorkerReportsProgress)
            {
                bw.ReportProgress(20);
            }

            // Every row of info_paciente is read from the mobile cache, rebuilt as a Paciente and
            // written to the desktop cache one at a time.
            dt = ModuleConnect.executeSQLiteResult(sqlQuery, ModuleConnect.CACHE_MOBILE, null);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                RAASADMobile.Objects.Paciente pac = FormPrincipal.recuperaPaciente(dt.Rows[i]);
                FormPrincipal.insertUpdatePaciente(pac, ModuleConnect.CACHE_DESKTOP);
                if (bw.WorkerReportsProgress)
                {
                    // The division is done in integers before Convert. With 4 rows the bar goes
                    // 40, 60, 80, 100; with 3 rows it goes 46, 73, 100. With no rows the loop
                    // never runs, so there is no division by zero.
                    bw.ReportProgress(Convert.ToInt32((i + 1) * 80 / dt.Rows.Count) + 20);
                }
            }
        }

        /// <summary>
        /// Starting the work from Shown rather than the constructor lets the window appear before
        /// DoWork begins.
        /// </summary>
        private void SincronizarPacientes_Shown(object sender, EventArgs e)
        {
            sincronizar();
        }
    }
}
