/*
 * Progress form that starts a background sync as soon as it is shown. The worker first checks that
 * the device serial exists in the local mob_dispositivo table, then reloads device info, linked
 * users, form containers and patients through FormPrincipal static calls, and moves the bar to 33,
 * 66, 98 and 100. It asks the parent form to refresh itself on the UI thread. When the worker
 * finishes, it offers to push a newer mobile app version and then closes. Both setters must be
 * called before the form is shown.
 */
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo;
using RAASADMobile.Module;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using RAASADMobile.PortableDevice;
using RAASADMobile.Forms;

namespace RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util
{
    public partial class SubirInformacoes : Form
    {
        /// <summary>
        /// Read on the worker thread, so it must be set before Shown fires.
        /// </summary>
        private String serialMobile;
        /// <summary>
        /// Parent form that is called through Invoke from the worker and focused after this form
        /// closes. A null value would fail in both places.
        /// </summary>
        private FormPrincipal formPai;

        public SubirInformacoes()
        {
            InitializeComponent();
        }

        public void setSerialMobile(String serial)
        {
            this.serialMobile = serial;
        }

        public void setFormPrincipal(FormPrincipal formPrincipal)
        {
            this.formPai = formPrincipal;
        }

        public void sincronizar()
        {
            BackgroundWorker bw = new BackgroundWorker();

            // define the event handlers
            bw.DoWork += new DoWorkEventHandler(subirInformacoes); ;
            // Runs on the UI thread once DoWork returns, whether the work succeeded, stopped early
            // or threw.
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            bw.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);

            bw.WorkerReportsProgress = true;
            // start the asynchronous operation
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread, so the bar can be updated directly. Every
        /// reported value stays within the bar's default 0–100 range.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown inside subirInformacoes arrives here as e.Error instead of
            // crashing the worker thread.
            if (e.Error != null)
            {
                MessageBox.Show("Erro ao recarregar o dispositivo: " + e.Error.Message);
                this.Close();
                return;
            }
            // The version check runs after every error-free run, including when the device was not
            // registered or the linked-user reload returned false.
            this.subirVersaoNovaMobile();
            this.Close();
            formPai.Focus();
        }

        public void subirInformacoes(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker w = sender as BackgroundWorker;
            // A null serial passes this test, but dispositivoCadastrado then returns false, so the
            // "not registered" message is shown.
            if (serialMobile != String.Empty)
            {
                bool resultado = this.dispositivoCadastrado();

                if (resultado)
                {
                    String filePath = RAASADMobile.FormPrincipal.recarregaInfoAparelho();
                    bool retorno = RAASADMobile.FormPrincipal.recarregarMobileUsuariosVinculados(serialMobile);
                    if (!retorno)
                    {
                        // Leaving here skips the remaining progress reports and the parent refresh
                        // calls, but the completion handler still runs.
                        return; //Se não trouxer o usuário cadastrado no celular, não libera para trazer os demais
                    }
                    if (w.WorkerReportsProgress)
                    {
                        w.ReportProgress(33);
                    }
                    FormPrincipal.recarregarContaineresFormularios(filePath);
                    if (w.WorkerReportsProgress)
                    {
                        w.ReportProgress(66);
                    }

                    RAASADMobile.FormPrincipal.sincronizarPacientes(false);
                    if (w.WorkerReportsProgress)
                    {
                        w.ReportProgress(98);
                    }
                    if (w.WorkerReportsProgress)
                    {
                        w.ReportProgress(100);
                    }

                    // DoWork runs off the UI thread, so the parent form's methods are called
                    // through Invoke, which waits until each one has finished.
                    this.formPai.Invoke(new Action(this.formPai.finishRecharge));
                    this.formPai.Invoke(new Action(this.formPai.buscarArquivosExportar));
                    this.formPai.Invoke(new Action(this.formPai.recarregarCompetencia));
                }
                else
                {
                    this.formPai.Invoke(new Action<String>(this.formPai.showMessage), "Dispositivo não cadastrado. Favor cadastrá-lo.");
                }
            }
        }

        public bool subirVersaoNovaMobile()
        {
            bool atualizado = false;
            PortableSincronize psync = new PortableSincronize();
            var escolha = DialogResult.No;
            // The user is prompted when no version file is found or when its recorded version
            // differs from the bundled resource value.
            if (!psync.verificaExistenciaArquivoVersao() || psync.getVersaoAplicacaoMobile() != Properties.Resources.versao_sist_mobile)
            {
                escolha = MessageBox.Show("Existe uma nova versão da aplicação para o dispositivo móvel. \r\nDeseja atualizá-la?",
                    "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if (escolha == DialogResult.Yes)
            {
                // The new version is recorded before the files are copied.
                psync.setVersaoAplicacaoMobile(Properties.Resources.versao_sist_mobile);
                PortableRecharge portableRecharge = new PortableRecharge();
                bool success = portableRecharge.copiaArquivosConfigExecMobile();

                if (success)
                {
                    MessageBox.Show("Dispositivo atualizado com sucesso");
                    atualizado = true;
                }
                else
                {
                    // The version file is removed after a failed copy, so the existence check
                    // above fails on the next run and the prompt is offered again.
                    psync.removeArquivoVersao();
                    MessageBox.Show("Erro ao subir nova versão. Favor fechar o RAASAD_Mob no dispositivo.");
                    atualizado = true;
                }
            }

            return atualizado;
        }

        public bool dispositivoCadastrado()
        {
            bool enviar = false;
            if (serialMobile != null && serialMobile != String.Empty)
            {
                // Single quotes are doubled so the serial stays inside the SQL literal. For
                // example, AB'1 becomes 'AB''1'.
                String sql2 = "SELECT serial_equip FROM mob_dispositivo WHERE serial_equip = '" + serialMobile.Replace("'", "''") + "'";
                DataTable dtDisp = ModuleConnect.ReadSQLCEDataTable(sql2, ModuleConnect.LOCAL_DATABASE);

                if (dtDisp.Rows.Count > 0)
                {
                    enviar = true;
                }
            }
            return enviar;
        }

        private void SubirInformacoes_Shown(object sender, EventArgs e)
        {
            // Starting the sync here, rather than in the constructor, means the form and its
            // progress bar are already visible when the work begins.
            this.sincronizar();
        }
    }
}
