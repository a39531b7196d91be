/*
 * Handles the main window's menu, tree and device events. The patient buttons read or delete rows
 * in the SQL CE cache and open FormPaciente, passing callbacks into this form. USBInserted and
 * USBRemoved are hooked to WMI watchers here and detached from the portable device manager on
 * close. Both marshal onto the UI thread and set the shared MOBILE_STATUS, MOBILE_DB_STATUS and
 * SERIAL_DEVICE_ATIVO fields, and checkBaseMobile maps the device's status row to which buttons
 * are enabled. The SIGTAP import needs btnDirSigtap_Click to set the zip path first; it then
 * extracts the zip, runs nine readers in a fixed order that report through the set*Progress
 * methods, and transfers the result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RAASADMobile.Forms;
using RAASADMobile.Objects;
using System.Devices;
using RAASADMobile.PortableDevice;
using System.Management;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Xml.Serialization;
using RAASADMobile.Module;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo;
using RAASADMobile.Properties;
using Ionic.Zip;
using System.Security.Cryptography;

namespace RAASADMobile
{
    public partial class FormPrincipal : Form
    {
        #region EVENTOS DO MENU

        /// <summary>
        /// Opens FormPaciente in create mode: tipoForm is true and no Paciente is passed. With no
        /// tree selection, coCnes and coEquipe are left unset.
        /// </summary>
        private void btnNovoPaciente_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = treeViewCNES.SelectedNode;
            // The three method groups are handed to the patient form so it can call back into this
            // form; formPrincipal also gives it a direct reference.
            frmPaciente = new FormPaciente(buscarPacientesCadastrados, null, buscarArvore, buscarArquivosExportar);
            frmPaciente.formPrincipal = this;
            if (selectedNode != null)
            {
                // The selected node's Name is used as the team code, whatever kind of node is
                // selected.
                String id = selectedNode.Name.ToString();
                String coCnes = "";
                // Single quotes are doubled so the value stays inside the SQL literal, e.g. O'X
                // becomes O''X.
                String cnesQuery = "select cnes_pai from mob_equipe where co_equipe = '" + id.Replace("'", "''") + "'";

                DataTable dtCnes = ModuleConnect.ReadSQLCEDataTable(cnesQuery, ModuleConnect.LOCAL_DATABASE);
                // Only the first row is read. If no team matches, coCnes stays empty, but coEquipe
                // is still set to the node Name below.
                if (dtCnes.Rows.Count > 0)
                {
                    coCnes = dtCnes.Rows[0][0].ToString();
                }
                frmPaciente.coCnes = coCnes;
                frmPaciente.coEquipe = id;
            }
            frmPaciente.tipoForm = true;
            frmPaciente.BringToFront();
            frmPaciente.Show();
        }

        /// <summary>
        /// Edits the first selected grid row. The row's Tag is taken as the patient cns, the
        /// matching info_paciente row in CACHE_DESKTOP is copied field by field into a Paciente,
        /// and FormPaciente opens in edit mode. If no row matches, nothing opens and no message is
        /// shown.
        /// </summary>
        private void btnEditarPaciente_Click(object sender, EventArgs e)
        {
            if (listaPacientes.SelectedRows.Count >= 1)
            {
                // currentRow ends up holding the selected grid row itself, not a copy, and stays
                // set on the form after this handler returns.
                currentRow = new DataGridViewRow();
                currentRow = listaPacientes.SelectedRows[0];

                Paciente paciente = new Paciente();
                // Convert.ToString turns a null Tag into an empty string, so the query still runs.
                // Quotes are doubled as in the other lookups.
                String query = "select * from info_paciente where cns = '" + Convert.ToString(currentRow.Tag).Replace("'", "''") + "'";
                DataTable dataPacientes = ModuleConnect.ReadSQLCEDataTable(query, ModuleConnect.CACHE_DESKTOP);
                if (dataPacientes.Rows.Count > 0)
                {
                    // Each column is read by name, so a renamed or missing column in info_paciente
                    // throws here rather than leaving the field blank.
                    paciente.cns = dataPacientes.Rows[0]["cns"].ToString();
                    paciente.nome = dataPacientes.Rows[0]["nome"].ToString();
                    paciente.data_nascimento = dataPacientes.Rows[0]["data_nascimento"].ToString();
                    paciente.nacionalidade = dataPacientes.Rows[0]["nacionalidade"].ToString();
                    paciente.raca = dataPacientes.Rows[0]["raca_cor"].ToString();
                    paciente.etnia = dataPacientes.Rows[0]["etnia"].ToString();
                    paciente.nome_mae = dataPacientes.Rows[0]["nome_mae"].ToString();
                    paciente.nome_responsavel = dataPacientes.Rows[0]["nome_responsavel"].ToString();
                    paciente.municipio = dataPacientes.Rows[0]["municipio_residencia"].ToString();
                    paciente.uf = dataPacientes.Rows[0]["uf"].ToString();
                    paciente.codIBGE = dataPacientes.Rows[0]["cd_ibge_municipio"].ToString();
                    paciente.cep = dataPacientes.Rows[0]["cep"].ToString();
                    paciente.endereco = dataPacientes.Rows[0]["endereco"].ToString();
                    paciente.complemento = dataPacientes.Rows[0]["complemento"].ToString();
                    paciente.tel_celular = dataPacientes.Rows[0]["tel_celular"].ToString();
                    paciente.tel_contato = dataPacientes.Rows[0]["tel_contato"].ToString();

                    string sexo = dataPacientes.Rows[0]["sexo"].ToString();
                    if (sexo == "M")
                        sexo = "Masculino";
                    else if (sexo == "F")
                        sexo = "Feminino";

                    paciente.sexo = sexo;
                    paciente.prontuario = dataPacientes.Rows[0]["nu_prontuario"].ToString();
                    paciente.cnes = dataPacientes.Rows[0]["cnes"].ToString();
                    paciente.coEquipe = dataPacientes.Rows[0]["id_equipe"].ToString();

                    // The patient object goes to the form constructor; tipoForm false marks edit
                    // mode, the opposite of btnNovoPaciente_Click.
                    frmPaciente = new FormPaciente(buscarPacientesCadastrados, paciente, buscarArvore, buscarArquivosExportar);
                    frmPaciente.Text = "Edição de paciente";
                    frmPaciente.formPrincipal = this;
                    frmPaciente.tipoForm = false;
                    frmPaciente.BringToFront();
                    frmPaciente.Show();
                }
            }
        }

        /// <summary>
        /// Uses the first cell of the first selected row as the patient key. buscarArvore is called
        /// afterwards whether or not the user confirms the delete.
        /// </summary>
        private void btnExcluirPaciente_Click(object sender, EventArgs e)
        {
            if (listaPacientes.SelectedRows.Count >= 1)
            {
                String selectedCod = null;
                DataGridViewRow cur = listaPacientes.SelectedRows[0];
                selectedCod = cur.Cells[0].Value.ToString();

                deletePacientePorCns(selectedCod);
                buscarArvore();
            }
            else
            {
                MessageBox.Show("Não existe nenhum paciente para excluir.");
            }
        }

        /// <summary>
        /// Asks for confirmation. Only on Yes does it delete every info_paciente row with that cns
        /// from CACHE_DESKTOP and then call buscarPacientesCadastrados; No leaves the cache and the
        /// grid untouched.
        /// </summary>
        private void deletePacientePorCns(String selectedCod)
        {
            if (MessageBox.Show("Tem certeza que deseja excluir o paciente?", "Exclusão de paciente",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // A null code adds nothing to the string, giving cns = ''; otherwise quotes are
                // doubled as in the lookups.
                String deleteCommand = "DELETE FROM info_paciente WHERE cns = '" + (selectedCod == null ? null : selectedCod.Replace("'", "''")) + "'";
                ModuleConnect.DeleteSQLCE(deleteCommand, ModuleConnect.CACHE_DESKTOP);
                buscarPacientesCadastrados();
            }
        }

        /// <summary>
        /// Subscribes USBRemoved to WMI deletion events for Win32_USBControllerdevice instances in
        /// root\CIMV2. Any failure while building or starting the watcher is shown in a message
        /// box, and the watcher held in the field is stopped.
        /// </summary>
        private void AddRemoveUSBHandler()
        {
            ManagementScope scope = new ManagementScope(@"root\CIMV2");
            // Privileges are enabled on the scope before the watcher connects to it.
            scope.Options.EnablePrivileges = true;
            try
            {
                WqlEventQuery query = new WqlEventQuery();
                query.EventClassName = "__InstanceDeletionEvent";
                // WITHIN 3 makes WMI poll every three seconds, so a removal can be reported up to
                // about three seconds after it happens.
                query.WithinInterval = new TimeSpan(0, 0, 3);
                query.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";

                // The watcher is stored in watcherUSB, the same field AddInsertUSBHandler writes.
                // Whichever of the two runs last is the watcher FormPrincipal_FormClosing stops
                // and disposes.
                watcherUSB = new ManagementEventWatcher(scope, query);
                watcherUSB.EventArrived += new EventArrivedEventHandler(USBRemoved);
                watcherUSB.Start();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                if (watcherUSB != null)
                    watcherUSB.Stop();
            }
        }

        /// <summary>
        /// Same setup as AddRemoveUSBHandler, but for creation events, each routed to USBInserted.
        /// </summary>
        private void AddInsertUSBHandler()
        {
            ManagementScope scope = new ManagementScope(@"root\CIMV2");
            scope.Options.EnablePrivileges = true;
            try
            {
                WqlEventQuery query = new WqlEventQuery();
                query.EventClassName = "__InstanceCreationEvent";
                query.WithinInterval = new TimeSpan(0, 0, 3);
                query.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";

                // Overwrites watcherUSB; see the note in AddRemoveUSBHandler about which watcher
                // is later stopped.
                watcherUSB = new ManagementEventWatcher(scope, query);
                watcherUSB.EventArrived += new EventArrivedEventHandler(USBInserted);
                watcherUSB.Start();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                if (watcherUSB != null)
                    watcherUSB.Stop();
            }
        }

        /// <summary>
        /// Handles a device insertion in two passes. WMI raises EventArrived on a worker thread, so
        /// the first pass sleeps and then re-enters through Invoke. The second pass, on the UI
        /// thread, asks PortableDetect for a device: if one is found it shows the connected icon
        /// and reads the device database through checkBaseMobile, otherwise finishSync resets the
        /// display.
        /// </summary>
        public void USBInserted(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // The 10000 ms pause runs on the calling worker thread before marshaling, so the
                // UI thread is not blocked during it.
                System.Threading.Thread.Sleep(10000);
                // Invoke blocks until the UI-thread pass finishes; the return keeps the worker
                // thread from touching any control.
                this.Invoke(new EventHandler(USBInserted), sender, e);
                return;
            }
            PortableDetect pd = new PortableDetect();
            bool foundDevice = pd.detectDevice();
            if (foundDevice)
            {
                imgDispositivoSinc.Image = RAASADMobile.Properties.Resources.ico_device_connected;
                checkBaseMobile();
            }
            else
            {
                finishSync();
            }
        }

        /// <summary>
        /// Resets all device state on removal. The icons and status text change, MOBILE_STATUS
        /// becomes false, MOBILE_DB_STATUS takes the no-data value, the count label shows 0 and the
        /// serial is cleared. It then disables the sync, recharge, device and link buttons and
        /// calls buscarArvore. Unlike USBInserted, it marshals without any delay.
        /// </summary>
        public void USBRemoved(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(USBRemoved), sender, e);
                return;
            }
            imgDispositivoSinc.Image = RAASADMobile.Properties.Resources.ico_device_disconnected;
            imgDatabaseSinc.Image = RAASADMobile.Properties.Resources.ico_database;
            imgDispositivoRec.Image = RAASADMobile.Properties.Resources.ico_device_NOTrecharge;
            this.toolStripStatusLabel1.Text = "Nenhum dispositivo conectado.";
            MOBILE_STATUS = false;
            MOBILE_DB_STATUS = STATUS_DB_MOBILE_NODATA;
            UpdatingLabelQtdMob("0");
            // A null serial makes the tree context menu disable novoDispositivo on team nodes.
            SERIAL_DEVICE_ATIVO = null;
            blockBtnSincronizar();
            blockBtnRecarregar();
            blockBtnsDispositivos();
            blockBtnsVincular();
            buscarArvore();
        }

        /// <summary>
        /// Syncs the device and stores its serial, then reads the first row of the status table on
        /// CACHE_MOBILE and maps id_status to one of four UI states. ZERADO allows only recharge.
        /// SINCRONIZAR allows sync and shows the pending count. SINCRONIZADO allows recharge. Any
        /// other value is treated as having no database and warns the user. buscarArvore runs
        /// afterwards in every case.
        /// </summary>
        private void checkBaseMobile()
        {
            PortableSincronize sync = new PortableSincronize();
            sync.sincronizeDevice();
            PortableDetect detect = new PortableDetect();
            // The serial is stored before the status query, so SERIAL_DEVICE_ATIVO is set even if
            // the query below fails.
            SERIAL_DEVICE_ATIVO = detect.getSerial();


            String upQuery = "SELECT * FROM status";
            DataTable dataStatus = new DataTable();

            try
            {
                // Rows[0] throws on an empty status table and int.Parse throws on a non-numeric
                // id_status. Both go to the catch, which only writes the stack trace, so icons,
                // labels and buttons keep their previous state.
                dataStatus = ModuleConnect.executeSQLiteResult(upQuery, ModuleConnect.CACHE_MOBILE, null);
                // id_status is parsed again in each test; e.g. a value equal to
                // STATUS_DB_MOBILE_SINCRONIZADO fails the first two tests and takes the third
                // branch.
                if (int.Parse(dataStatus.Rows[0]["id_status"].ToString()) == STATUS_DB_MOBILE_ZERADO)
                {
                    MOBILE_STATUS = false;
                    MOBILE_DB_STATUS = STATUS_DB_MOBILE_ZERADO;
                    this.toolStripStatusLabel1.Text = "Dispositivo conectado: Aparelho com base zerada e pronto para uso";
                    imgDatabaseSinc.Image = RAASADMobile.Properties.Resources.ico_database;
                    UpdatingLabelQtdMob("0");
                    blockBtnSincronizar();
                    // Device and link buttons are not touched in this state, so they keep whatever
                    // state the last event left them in.
                    unblockBtnRecarregar();
                }
                else if (int.Parse(dataStatus.Rows[0]["id_status"].ToString()) == STATUS_DB_MOBILE_SINCRONIZAR)
                {
                    MOBILE_STATUS = true;
                    MOBILE_DB_STATUS = STATUS_DB_MOBILE_SINCRONIZAR;
                    this.toolStripStatusLabel1.Text = "Dispositivo conectado: Clique em sincronizar para baixar o conteudo";
                    imgDatabaseSinc.Image = RAASADMobile.Properties.Resources.ico_database_con;
                    // This is the only branch that computes the pending count; the other branches
                    // reset it to 0.
                    UpdatingLabelQtdMob(getQtdAtendimentosUpdate().ToString());
                    unblockBtnSincronizar();
                    blockBtnRecarregar();
                    unblockBtnsDispositivos();
                    unblockBtnsVincular();
                }
                else if (int.Parse(dataStatus.Rows[0]["id_status"].ToString()) == STATUS_DB_MOBILE_SINCRONIZADO)
                {
                    MOBILE_STATUS = false;
                    MOBILE_DB_STATUS = STATUS_DB_MOBILE_SINCRONIZADO;
                    this.toolStripStatusLabel1.Text = "Dispositivo conectado: Aparelho já sincronizado, clique em recarregar para atualizar";
                    imgDatabaseSinc.Image = RAASADMobile.Properties.Resources.ico_database_nodata;
                    UpdatingLabelQtdMob("0");
                    unblockBtnRecarregar();
                    blockBtnSincronizar();
                    unblockBtnsDispositivos();
                    unblockBtnsVincular();
                }
                else
                {
                    MOBILE_STATUS = false;
                    MOBILE_DB_STATUS = STATUS_DB_MOBILE_NODATA;
                    this.toolStripStatusLabel1.Text = "Dispositivo conectado: Banco de dados não detectado.";
                    imgDatabaseSinc.Image = RAASADMobile.Properties.Resources.ico_database_nodata;
                    UpdatingLabelQtdMob("0");
                    blockBtnSincronizar();
                    unblockBtnRecarregar();
                    unblockBtnsDispositivos();
                    unblockBtnsVincular();
                    MessageBox.Show("Dispositivo com banco de dados inativo. Verifique ou efetue o \r\n                cadastro do dispositivo e recarregue para coloca-lo em operação.");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
            // Reached even when the status read threw, because the catch does not return.
            buscarArvore();
        }

        /// <summary>
        /// Each tick repeats the whole checkBaseMobile pass, including the device sync and the
        /// serial lookup.
        /// </summary>
        private void timerConnect_Tick(object sender, EventArgs e)
        {
            checkBaseMobile();
        }

        /// <summary>
        /// Wrap-up after a successful sync. It notifies the user, zeroes the progress bar, clears
        /// MOBILE_STATUS, refreshes the export files, device and questionnaire counts and the
        /// patient list, disables sync and enables recharge. MOBILE_DB_STATUS is left unchanged.
        /// </summary>
        private void finishSyncronize()
        {
            MessageBox.Show("Dispositivo Sincronizado com sucesso.");
            // ProgressBar.Value is set directly with no Invoke check, so this method must run on
            // the UI thread.
            systemProgressBar.Value = 0;
            MOBILE_STATUS = false;
            buscarArquivosExportar();
            atualizarQuantidadeAparelhos();
            atualizarQuantidadeQuestionarios();
            UpdatingLabelQtdMob("0");
            blockBtnSincronizar();
            unblockBtnRecarregar();
            buscarPacientesCadastrados();
        }

        /// <summary>
        /// Puts the UI into the post-recharge state: the recharge icon is shown, the device is
        /// shown as disconnected and MOBILE_DB_STATUS takes the no-data value. It sets controls
        /// directly, so callers must be on the UI thread. Button states are left as they are.
        /// </summary>
        public void finishRecharge()
        {
            imgDispositivoRec.Image = RAASADMobile.Properties.Resources.ico_device_recharge;
            imgDispositivoSinc.Image = RAASADMobile.Properties.Resources.ico_device_disconnected;
            imgDatabaseSinc.Image = RAASADMobile.Properties.Resources.ico_database;
            this.toolStripStatusLabel1.Text = "Dispositivo desconectado: Aparelho com base zerada e pronto para uso";
            MOBILE_STATUS = false;
            MOBILE_DB_STATUS = STATUS_DB_MOBILE_NODATA;
            UpdatingLabelQtdMob("0");
            systemProgressBar.Value = 0;
            MessageBox.Show("Dispositivo recarregado com sucesso.");
        }

        /// <summary>
        /// Same reset as USBRemoved but without blocking buttons or calling buscarArvore.
        /// USBInserted uses it when an insertion finds no device.
        /// </summary>
        private void finishSync()
        {
            imgDispositivoSinc.Image = RAASADMobile.Properties.Resources.ico_device_disconnected;
            imgDatabaseSinc.Image = RAASADMobile.Properties.Resources.ico_database;
            imgDispositivoRec.Image = RAASADMobile.Properties.Resources.ico_device_NOTrecharge;
            this.toolStripStatusLabel1.Text = "Nenhum dispositivo conectado.";
            MOBILE_STATUS = false;
            MOBILE_DB_STATUS = STATUS_DB_MOBILE_NODATA;
            UpdatingLabelQtdMob("0");
            SERIAL_DEVICE_ATIVO = null;
        }

        /// <summary>
        /// Sets labelSincQtd from any thread. Off the UI thread it calls itself again through
        /// Invoke with the same text, and that UI-thread pass takes the else branch. The next two
        /// methods repeat this pattern for the device and questionnaire labels.
        /// </summary>
        private void UpdatingLabelQtdMob(string msg)
        {
            if (labelSincQtd.InvokeRequired)
            {
                labelSincQtd.Invoke(new LabelDelegate(UpdatingLabelQtdMob), new object[] { msg });
            }
            else
            {
                labelSincQtd.Text = msg;
            }
        }

        /// <summary>
        /// Same marshaling pattern as UpdatingLabelQtdMob, for labelSincDisp.
        /// </summary>
        private void UpdatingLabelQtDev(string msg)
        {
            if (labelSincDisp.InvokeRequired)
            {
                labelSincDisp.Invoke(new LabelDelegate(UpdatingLabelQtDev), new object[] { msg });
            }
            else
            {
                labelSincDisp.Text = msg;
            }
        }

        /// <summary>
        /// Same marshaling pattern as UpdatingLabelQtdMob, for labelSincQuest.
        /// </summary>
        private void UpdatingLabelQtQuest(string msg)
        {
            if (labelSincQuest.InvokeRequired)
            {
                labelSincQuest.Invoke(new LabelDelegate(UpdatingLabelQtQuest), new object[] { msg });
            }
            else
            {
                labelSincQuest.Text = msg;
            }
        }

        /// <summary>
        /// Each block and unblock helper checks InvokeRequired on one control. If needed, it runs
        /// itself again on that control's thread through the parameterless ButtonDelegate, and the
        /// second pass sets Enabled.
        /// </summary>
        private void unblockBtnSincronizar()
        {
            if (this.btnSincronize.InvokeRequired)
            {
                this.btnSincronize.Invoke(new ButtonDelegate(unblockBtnSincronizar));
            }
            else
            {
                this.btnSincronize.Enabled = true;
            }
        }

        private void blockBtnSincronizar()
        {
            if (this.btnSincronize.InvokeRequired)
            {
                this.btnSincronize.Invoke(new ButtonDelegate(blockBtnSincronizar));
            }
            else
            {
                this.btnSincronize.Enabled = false;
            }
        }

        /// <summary>
        /// Public, unlike its siblings, so it can be called from outside the form; it marshals the
        /// same way.
        /// </summary>
        public void unblockBtnRecarregar()
        {
            if (this.btnRecarregar.InvokeRequired)
            {
                this.btnRecarregar.Invoke(new ButtonDelegate(unblockBtnRecarregar));
            }
            else
            {
                this.btnRecarregar.Enabled = true;
            }
        }

        private void blockBtnRecarregar()
        {
            if (this.btnRecarregar.InvokeRequired)
            {
                this.btnRecarregar.Invoke(new ButtonDelegate(blockBtnRecarregar));
            }
            else
            {
                this.btnRecarregar.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles four tree-editing buttons together. Only btnNovoDispositivo is checked for
        /// InvokeRequired, which is enough when all four were created on the same thread.
        /// </summary>
        private void unblockBtnsDispositivos()
        {
            if (this.btnNovoDispositivo.InvokeRequired)
            {
                this.btnNovoDispositivo.Invoke(new ButtonDelegate(unblockBtnsDispositivos));
            }
            else
            {
                this.btnNovoDispositivo.Enabled = true;
                this.btnNovoCNES.Enabled = true;
                this.btnNovaEquipe.Enabled = true;
                this.btnExcluirTree.Enabled = true;
            }
        }

        /// <summary>
        /// Mirror of unblockBtnsDispositivos; USBRemoved calls it so these buttons stay off while
        /// no device is connected.
        /// </summary>
        private void blockBtnsDispositivos()
        {
            if (this.btnNovoDispositivo.InvokeRequired)
            {
                this.btnNovoDispositivo.Invoke(new ButtonDelegate(blockBtnsDispositivos));
            }
            else
            {
                this.btnNovoDispositivo.Enabled = false;
                this.btnNovoCNES.Enabled = false;
                this.btnNovaEquipe.Enabled = false;
                this.btnExcluirTree.Enabled = false;
            }
        }

        /// <summary>
        /// Disables both link buttons together, checking only btnVincularUsuario for the thread.
        /// </summary>
        private void blockBtnsVincular()
        {
            if (this.btnVincularUsuario.InvokeRequired)
            {
                this.btnVincularUsuario.Invoke(new ButtonDelegate(blockBtnsVincular));
            }
            else
            {
                this.btnVincularUsuario.Enabled = false;
                this.btnRemoverVinculo.Enabled = false;
            }
        }

        private void unblockBtnsVincular()
        {
            if (this.btnVincularUsuario.InvokeRequired)
            {
                this.btnVincularUsuario.Invoke(new ButtonDelegate(unblockBtnsVincular));
            }
            else
            {
                this.btnVincularUsuario.Enabled = true;
                this.btnRemoverVinculo.Enabled = true;
            }
        }

        /// <summary>
        /// Lets the user pick the SIGTAP zip. Cancel stores null in sigtapDir and clears the text
        /// box, and btnImportar_Click then refuses to run.
        /// </summary>
        private void btnDirSigtap_Click(object sender, EventArgs e)
        {
            OpenFileDialog sigtapDialog = new OpenFileDialog();
            sigtapDialog.Filter = "Arquivos SIGTAP (*.zip)|*.zip|All files (*.*)|*.*";
            sigtapDialog.Title = "Selecione o arquivo";

            sigtapDir = (sigtapDialog.ShowDialog() == DialogResult.OK ? sigtapDialog.FileName : (null));
            dirSigtap.Text = sigtapDir;

            // Both SQLite paths are reset to fixed relative names on every pick, whatever the
            // dialog result. They resolve against the process's current directory.
            arquivoSqliteMobile = "data/base/cachedb.s3db";
            arquivoSqlite = "data/base/cachedb_sigtap.s3db";
        }

        /// <summary>
        /// On close, it detaches USBInserted and USBRemoved from the portable device manager,
        /// disposes the form, stops and disposes the WMI watcher held in watcherUSB, and then ends
        /// the process.
        /// </summary>
        private void FormPrincipal_FormClosing(object sender, FormClosingEventArgs e)
        {
            RemoteDeviceManager portableDeviceManager = PortableDetect.getPortableDeviceManager();
            portableDeviceManager.DeviceConnected -= new EventHandler<RemoteDeviceConnectEventArgs>(USBInserted);
            portableDeviceManager.DeviceDisconnected -= new EventHandler<RemoteDeviceConnectEventArgs>(USBRemoved);
            base.Dispose();
            if (watcherUSB != null)
            {
                watcherUSB.Stop();
                watcherUSB.Dispose();
            }
            // Environment.Exit ends the process with code 0 even if watchers or other foreground
            // threads are still alive, so nothing else runs after this handler.
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Runs the SIGTAP import synchronously on the UI thread. The guard requires a selected zip
        /// and SQLite paths that are not empty; otherwise it only warns.
        /// </summary>
        private void btnImportar_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(sigtapDir) || arquivoSqlite == string.Empty || arquivoSqliteMobile == string.Empty)
                MessageBox.Show("É necessário informar os arquivos SQLite e o diretório onde estão os arquivos a serem importados",
                    "Informações necessárias", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            else
            {
                LeitorArquivo arquivo = new LeitorArquivo();
                String caminhoArquivos = arquivo.extrairArquivos(sigtapDir);
                // A null result is treated as a failed extraction. The import stops here, before
                // the SIGTAP tables are initialised.
                if (caminhoArquivos == null)
                {
                    MessageBox.Show("Não foi possível extrair o arquivo " + sigtapDir, "Erro na importação", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Tables are initialised only after extraction succeeds. The readers then run in
                // this order, each receiving this form, whose public set*Progress methods match
                // them one to one.
                ModuleConnect.IniciaTabelasSIGTAP(ModuleConnect.CACHE_SIGTAP);

                arquivo.lerArquivoCid(caminhoArquivos, this);
                arquivo.lerArquivoProcedimento(caminhoArquivos, this);
                arquivo.lerArquivoOcupacao(caminhoArquivos, this);
                arquivo.lerArquivoProcedimentoCid(caminhoArquivos, this);
                arquivo.lerArquivoProcedimentoOcupacao(caminhoArquivos, this);
                arquivo.lerArquivoProcedimentRegistro(caminhoArquivos, this);
                arquivo.lerArquivoProcedimentServico(caminhoArquivos, this);
                arquivo.lerArquivoServicoClassificacao(caminhoArquivos, this);
                arquivo.lerArquivoServico(caminhoArquivos, this);

                // The transfer uses arquivoSqliteMobile, set by btnDirSigtap_Click, and runs only
                // after all nine readers have finished.
                arquivo.realizaTransferenciaDados(arquivoSqliteMobile, this);
            }
        }

        /// <summary>
        /// Each progress setter writes Value directly and then calls Update to repaint at once, so
        /// the bar moves while the import holds the UI thread. Value must lie between the bar's
        /// Minimum and Maximum, or ProgressBar throws ArgumentOutOfRangeException. There is no
        /// Invoke check, so callers must be on the UI thread.
        /// </summary>
        public void setCidProgress(int progress)
        {
            progressCid.Value = progress;
            this.Update();
        }

        public void setProcedimentoProgress(int progress)
        {
            progressProc.Value = progress;
            this.Update();
        }

        public void setOcupacaoProgress(int progress)
        {
            progressOcupacao.Value = progress;
            this.Update();
        }

        public void setProcedimentoCidProgress(int progress)
        {
            progressProcCid.Value = progress;
            this.Update();
        }

        public void setProcedimentoOcupacaoProgress(int progress)
        {
            progressProcOcupacao.Value = progress;
            this.Update();
        }

        public void setProcedimentoRegistroProgress(int progress)
        {
            progressProcRegistro.Value = progress;
            this.Update();
        }

        public void setProcedimentoServicoProgress(int progress)
        {
            progressProcServico.Value = progress;
            this.Update();
        }

        public void setServicoClassificacaoProgress(int progress)
        {
            progressServicoClass.Value = progress;
            this.Update();
        }

        public void setServicoProgress(int progress)
        {
            progressServico.Value = progress;
            this.Update();
        }

        /// <summary>
        /// Same rules as the other setters, for the final transfer bar.
        /// </summary>
        public void setCargaProgress(int progress)
        {
            cargaProgress.Value = progress;
            this.Update();
        }
        #endregion


        #region OPÇÕES NA ARVORE
        /// <summary>
        /// On right click, selects the node under the cursor and keeps the old selection in
        /// m_OldSelectedNode. It then enables context menu items according to the node's Tag and
        /// shows the menu at the click point. Tags not listed below select the node but show no
        /// menu; a click on empty space does nothing.
        /// </summary>
        private void treeViewCNES_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Point where the mouse is clicked
                Point p = new Point(e.X, e.Y);

                // Get the node that the user has clicked.
                TreeNode node = this.treeViewCNES.GetNodeAt(p);
                if (node != null)
                {
                    m_OldSelectedNode = treeViewCNES.SelectedNode;
                    treeViewCNES.SelectedNode = node;
                    // Convert.ToString turns a null Tag into an empty string, which falls through
                    // to the default branch.
                    switch (System.Convert.ToString(node.Tag))
                    {
                        case "GERAL":
                            {
                                novoCNESToolStripMenuItem.Enabled = true;
                                novaEquipeToolStripMenuItem.Enabled = false;
                                eMAPToolStripMenuItem.Enabled = false;
                                eMADToolStripMenuItem.Enabled = false;
                                novoDispositivoToolStripMenuItem.Enabled = false;
                                novoPacienteToolStripMenuItem.Enabled = false;
                                removerToolStripMenuItem.Enabled = false;
                                editarToolStripMenuItem.Enabled = false;
                                contextMenuTree.Show(this.treeViewCNES, p);
                                break;
                            }

                        case "CNES":
                            {
                                novoCNESToolStripMenuItem.Enabled = false;
                                novaEquipeToolStripMenuItem.Enabled = true;
                                eMAPToolStripMenuItem.Enabled = true;
                                eMADToolStripMenuItem.Enabled = true;
                                novoDispositivoToolStripMenuItem.Enabled = false;
                                novoPacienteToolStripMenuItem.Enabled = false;
                                removerToolStripMenuItem.Enabled = true;
                                editarToolStripMenuItem.Enabled = true;
                                contextMenuTree.Show(this.treeViewCNES, p);
                                break;
                            }

                        case "EQUIPE":
                            {
                                novoCNESToolStripMenuItem.Enabled = false;
                                novaEquipeToolStripMenuItem.Enabled = true;
                                eMAPToolStripMenuItem.Enabled = true;
                                eMADToolStripMenuItem.Enabled = true;
                                editarToolStripMenuItem.Enabled = false;
                                removerToolStripMenuItem.Enabled = true;
                                // novoDispositivo is offered only while a device serial is known,
                                // i.e. after checkBaseMobile set SERIAL_DEVICE_ATIVO and before a
                                // removal or finishSync cleared it.
                                if (SERIAL_DEVICE_ATIVO != null && SERIAL_DEVICE_ATIVO != string.Empty)
                                {
                                    novoDispositivoToolStripMenuItem.Enabled = true;
                                }
                                else
                                {
                                    novoDispositivoToolStripMenuItem.Enabled = false;
                                }
                                novoPacienteToolStripMenuItem.Enabled = true;
                                contextMenuTree.Show(this.treeViewCNES, p);
                                break;
                            }

                        // EMAP nodes allow adding an EMAD but not another EMAP; EMAD nodes below
                        // allow neither and no new plain team.
                        case "EQUIPE EMAP":
                            {
                                novoCNESToolStripMenuItem.Enabled = false;
                                novaEquipeToolStripMenuItem.Enabled = true;
                                eMAPToolStripMenuItem.Enabled = false;
                                eMADToolStripMenuItem.Enabled = true;
                                editarToolStripMenuItem.Enabled = true;
                                removerToolStripMenuItem.Enabled = true;
                                if (SERIAL_DEVICE_ATIVO != null && SERIAL_DEVICE_ATIVO != string.Empty)
                                {
                                    novoDispositivoToolStripMenuItem.Enabled = true;
                                }
                                else
                                {
                                    novoDispositivoToolStripMenuItem.Enabled = false;
                                }
                                novoPacienteToolStripMenuItem.Enabled = true;
                                contextMenuTree.Show(this.treeViewCNES, p);
                                break;
                            }
                        case "EQUIPE EMAD":
                            {
                                novoCNESToolStripMenuItem.Enabled = false;
                                novaEquipeToolStripMenuItem.Enabled = false;
                                eMAPToolStripMenuItem.Enabled = false;
                                eMADToolStripMenuItem.Enabled = false;
                                editarToolStripMenuItem.Enabled = true;
                                removerToolStripMenuItem.Enabled = true;
                                if (SERIAL_DEVICE_ATIVO != null && SERIAL_DEVICE_ATIVO != string.Empty)
                                {
                                    novoDispositivoToolStripMenuItem.Enabled = true;
                                }
                                else
                                {
                                    novoDispositivoToolStripMenuItem.Enabled = false;
                                }
                                novoPacienteToolStripMenuItem.Enabled = true;
                                contextMenuTree.Show(this.treeViewCNES, p);
                                break;
                            }

                        // Device nodes offer only removal and a new patient; they cannot be edited
                        // from the menu.
                        case "DEVICE":
                            {
                                novoCNESToolStripMenuItem.Enabled = false;
                                novaEquipeToolStripMenuItem.Enabled = false;
                                eMAPToolStripMenuItem.Enabled = false;
                                eMADToolStripMenuItem.Enabled = false;
                                removerToolStripMenuItem.Enabled = true;
                                novoDispositivoToolStripMenuItem.Enabled = false;
                                editarToolStripMenuItem.Enabled = false;
                                novoPacienteToolStripMenuItem.Enabled = true;
                                contextMenuTree.Show(this.treeViewCNES, p);
                                break;
                            }

                        // Patient nodes allow only edit and removal.
                        case "PACIENTE":
                            {
                                novoCNESToolStripMenuItem.Enabled = false;
                                novaEquipeToolStripMenuItem.Enabled = false;
                                eMAPToolStripMenuItem.Enabled = false;
                                eMADToolStripMenuItem.Enabled = false;
                                removerToolStripMenuItem.Enabled = true;
                                novoDispositivoToolStripMenuItem.Enabled = false;
                                editarToolStripMenuItem.Enabled = true;
                                novoPacienteToolStripMenuItem.Enabled = false;
                                contextMenuTree.Show(this.treeViewCNES, p);
                                break;
                            }

                        default:
                            {
                                break;
                            }
                    }
                }
            }
        }

        private void editarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            editarElementoArvore();
        }

        /// <summary>
        /// Opens the edit form that matches the selected node's Tag, using node.Name as the key:
        /// cns for PACIENTE, establishment id for CNES and team id for EMAD or EMAP. Any other tag
        /// does nothing, with no message.
        /// </summary>
        private void editarElementoArvore()
        {
            TreeNode node = treeViewCNES.SelectedNode;
            if (node == null)
            {
                MessageBox.Show("É necessário selecionar um elemento a ser editado.");
                return;
            }
            else if (node.Tag.ToString() == "PACIENTE")
            {
                String id = node.Name.ToString();
                // The patient form gets cnes and team from the loaded record, not from the node's
                // position in the tree.
                Paciente paciente = recuperarPacientePorCNS(id);

                frmPaciente = new FormPaciente(buscarPacientesCadastrados, paciente, buscarArvore, buscarArquivosExportar);
                frmPaciente.formPrincipal = this;
                frmPaciente.coCnes = paciente.cnes;
                frmPaciente.coEquipe = paciente.coEquipe;
                frmPaciente.BringToFront();
                frmPaciente.Show();
            }
            else if (node.Tag.ToString() == "CNES")
            {
                String id = node.Name.ToString();
                FormNovoCNES frm = new FormNovoCNES(buscarArvore, buscarPacientesCadastrados);
                Estabelecimento estabelecimento = recuperarEstabelecimento(id);
                // The loaded establishment is passed with the flag true; teams below get the same
                // call.
                frm.setAlteracao(estabelecimento, true);
                frm.Show();

            }
            else if (node.Tag.ToString() == "EQUIPE EMAD" || node.Tag.ToString() == "EQUIPE EMAP")
            {
                String id = node.Name.ToString();
                FormNovaEquipe frm = new FormNovaEquipe(buscarArvore);
                Equipe equipe = recuperarEquipe(id);
                frm.setAlteracao(equipe, true);
                frm.Show();
            }
        }

        #endregion

        /// <summary>
        /// Each hover handler creates a ToolTip and sets its text on one button. The handlers below
        /// repeat this for the other buttons.
        /// </summary>
        private void btnSincronize_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnSincronize, "Recupera os atendimentos do dispositivo móvel");

        }

        private void btnRecarregar_MouseHover(object sender, EventArgs e)
        {

            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnRecarregar, "Envia as informações dos atendimentos em \n aberto e dos pacientes para o dispositivo móvel");

        }

        private void label15_Click(object sender, EventArgs e)
        {

        }

        private void btnRemoverUser_Click_1(object sender, EventArgs e)
        {

        }

        private void btnSelecionar_Click_1(object sender, EventArgs e)
        {

        }

        private void btnExcluirTree_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnExcluirTree, "Exclui elemento selecionado");

        }

        private void btnNovaEquipe_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnNovaEquipe, "Adiciona equipe");

        }

        private void btnNovoCNES_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnNovoCNES, "Adiciona CNES");

        }

        private void btnNovoDispositivo_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnNovoDispositivo, "Adiciona dispositivo");

        }

        private void btnRealizaBackup_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnRealizaBackup, "Realiza backup da estrutura organizacional");
        }

        private void btnRestauraBackup_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnRestauraBackup, "Restaura o backup da estrutura organizacional");
        }

        private void btnRealizaBackup_Click(object sender, EventArgs e)
        {
            realizaBackupInformacoes();
        }

        /// <summary>
        /// Shows the wait cursor while BackupBancoXML.realizarNovoBackup runs on the UI thread,
        /// then restores the cursor that was current before. If the backup throws, the restore line
        /// is skipped and the wait cursor stays.
        /// </summary>
        private static void realizaBackupInformacoes()
        {
            BackupBancoXML backupBanco = new BackupBancoXML();
            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            backupBanco.realizarNovoBackup(null, true);

            System.Windows.Forms.Cursor.Current = cursor;
        }
    }


}
