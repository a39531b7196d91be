/*
 * Runs the main form's maintenance actions: restoring a backup, unmarking exported attendances,
 * consolidating attendances by period, updating or wiping the mobile device, plus tooltips and a
 * date-aware sort for the patient grid. The restore, cleanup, consolidation and wipe handlers each
 * ask for confirmation and act only on OK or Yes. The two device handlers first check through
 * PortableDetect that a device is attached. Data moves between the desktop SQL CE databases
 * (LOCAL_DATABASE, CACHE_DESKTOP) and the device cache (CACHE_MOBILE), and SERIAL_DEVICE_ATIVO
 * picks which registered device's rows are used. After changing data, handlers reload the export
 * grid or re-check the mobile base so the screen matches the stored state.
 */
using RAASADMobile.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util;
using System.Globalization;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo;
using System.Management;
using RAASADMobile.PortableDevice;
using RAASADMobile.Module;

namespace RAASADMobile
{
    public partial class FormPrincipal : Form
    {
        /// <summary>
        /// Folder the application started from, read once when the class is first initialised and
        /// shared by every instance.
        /// </summary>
        private static string directory = Application.StartupPath;

        /// <summary>
        /// Static, so one value is shared across all FormPrincipal instances; it starts null.
        /// </summary>
        public static string TEXT_COMPETENCIA = null;
        /// <summary>
        /// Serial of the device the form is working with, shared statically. recarregarCompetencia
        /// does nothing while it is null, and the wipe and reload queries filter mob_dispositivo
        /// and usuario_mobile_vinculado by it.
        /// </summary>
        public static string SERIAL_DEVICE_ATIVO = null;

        /// <summary>
        /// Restores a .bck backup chosen by the user, then asks for a restart and closes the form,
        /// because restored data is only picked up on the next start.
        /// </summary>
        private void btnRestauraBackup_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("Você está prestes a restaurar um backup. \r\n" +
                "Alguns dos dados atuais serão sobrescritos. Você tem certeza que deseja continuar com o procedimento?",
                "Restauração de backup", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            // Cancel leaves the current data untouched and opens no file dialog.
            if (dialogResult == DialogResult.OK)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Arquivos de backup (*.bck)|*.bck";
                openFileDialog.InitialDirectory = Application.StartupPath + @"\backup";
                openFileDialog.Title = "Selecione o arquivo";
                // Cancelling the dialog stores null in sigtapDir, so the length check below skips
                // the restore.
                sigtapDir = openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : null;
                if (sigtapDir != null && sigtapDir.Length > 0)
                {
                    BackupBancoXML backupBancoXML = new BackupBancoXML();
                    // The wait cursor is shown only while realizaRestauracao runs, and the
                    // previous cursor is put back afterwards.
                    Cursor cursorAnterior = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    backupBancoXML.realizaRestauracao(sigtapDir, null);
                    Cursor.Current = cursorAnterior;
                    dialogResult = MessageBox.Show("Backup restaurado com sucesso. É necessário reiniciar o RAASAD Mobile para recuperar alterações.", "Backup restaurado com sucesso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.OK)
                    {
                        // The form closes once the restart warning is acknowledged, so the user
                        // cannot keep working on data the restore has overwritten.
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Each hover builds a new ToolTip and binds its text to the button. The same pattern
        /// repeats for every tooltip handler below.
        /// </summary>
        private void btnRemoverVinculo_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnRemoverVinculo, "Remove vínculo do usuário com o dispositivo móvel");
        }

        private void btnVincularUsuario_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnVincularUsuario, "Vincula usuário ao dispositivo móvel");
        }

        private void btnExportarAll_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnExportarAll, "Exporta todos atendimentos");
        }

        private void btnExportarOne_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnExportarOne, "Exporta atendimento selecionado");
        }

        private void btnExcluirArquivoLocal_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnExcluirArquivoLocal, "Exclui atendimento selecionado");
        }

        private void btnExcluirPaciente_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnExcluirPaciente, "Exclui paciente selecionado");
        }

        private void btnEditarPaciente_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnEditarPaciente, "Editar paciente selecionado");
        }

        /// <summary>
        /// Delegates to editarElementoArvore, so the button and any other caller share one edit
        /// path for the selected tree element.
        /// </summary>
        private void btnEditarElemento_Click(object sender, EventArgs e)
        {
            this.editarElementoArvore();
        }


        private void btnEditarElemento_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnEditarElemento, "Editar elemento selecionado");
        }

        private void btnEditarAtendimento_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnEditarAtendimento, "Edita o atendimento selecionado");
        }

        private void btnEditarAtendimento_Click(object sender, EventArgs e)
        {
            this.editaAtendimento();
        }

        /// <summary>
        /// Opens the attendance editor for the first selected grid row, whose Tag holds the
        /// attendance uuid. With no selection it does nothing and shows no message.
        /// </summary>
        private void editaAtendimento()
        {
            if (listaDadosExportar.SelectedRows.Count >= 1)
            {
                String uuid_atendimento = listaDadosExportar.SelectedRows[0].Tag.ToString();
                // buscarPacientesCadastrados is handed in with the uuid, and formPrincipal is set
                // before showing, so the dialog can call back into this form while it is open.
                FormAtendimento formAtendimento = new FormAtendimento(buscarPacientesCadastrados, uuid_atendimento);
                formAtendimento.formPrincipal = this;
                formAtendimento.ShowDialog(this);
                // A form shown with ShowDialog is hidden rather than disposed when it closes, so
                // it is disposed here by hand.
                formAtendimento.Dispose();
            }
        }

        /// <summary>
        /// A double-click on any cell content takes the same path as the edit button.
        /// </summary>
        private void listaDadosExportar_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.editaAtendimento();
        }

        private void btnCleanup_MouseHover(object sender, EventArgs e)
        {
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnCleanup, "Desmarca os registros em verde (exportados)");
        }

        /// <summary>
        /// Unmarks exported attendances: rows with status 3 are the green ones the prompt mentions,
        /// and setting them back to 1 removes the mark.
        /// </summary>
        private void btnCleanup_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("Você está prestes a desmarcar os atendimentos em verde (exportados). \r\n" +
                "Tem certeza que deseja continuar?",
                "Aviso", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (dialogResult == DialogResult.OK)
            {
                String sqlCleanup = "update form_instancia set status = 1 where status = 3";
                ModuleConnect.InsertOrUpdateSQLCE(sqlCleanup, ModuleConnect.LOCAL_DATABASE);
                // Reloading the grid makes the unmarked rows lose their green colour at once.
                this.buscarArquivosExportar();
            }
        }

        /// <summary>
        /// Sorts the dataNascimento column by real date instead of text. The cells hold dd/MM/yyyy,
        /// so a text sort would order by day first and mix years together. Null or blank cells
        /// become DateTime.MinValue and sort first in ascending order. Any other format makes
        /// ParseExact throw. Other columns are left to the grid's default comparison.
        /// </summary>
        private void listaPacientes_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Name == "dataNascimento")
            {
                DateTime data1 = DateTime.MinValue;
                DateTime data2 = DateTime.MinValue;
                if (e.CellValue1 != null && e.CellValue1.ToString().Trim().Length > 0)
                {
                    data1 = DateTime.ParseExact(e.CellValue1.ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture); ;
                }
                if (e.CellValue2 != null && e.CellValue2.ToString().Trim().Length > 0)
                {
                    data2 = DateTime.ParseExact(e.CellValue2.ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture); ;
                }

                e.SortResult = data1.CompareTo(data2);
                // Without Handled set, the grid ignores SortResult and falls back to comparing the
                // cell text.
                e.Handled = true;
            }
        }

        private void btnConsolidacaoAtendimentos_MouseHover(Object sender, EventArgs e)
        {
            var toolTip = new ToolTip();
            toolTip.SetToolTip(this.btnConsolidacaoAtendimentos, "Consolida os atendimentos por competência");
        }

        /// <summary>
        /// Consolidates attendances by period. A backup is always taken first so the data can be
        /// restored, then the modal progress form does the work, and the export grid is reloaded
        /// once it closes.
        /// </summary>
        private void btnConsolidacaoAtendimentos_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("Vocês está prestes a consolidar as informações dos atendimentos por competência. " +
                "Tem certeza que deseja continuar? Isso pode levar alguns minutos. Por precaução, um backup será realizado.",
                "Aviso", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (dialogResult == DialogResult.OK)
            {
                realizaBackupInformacoes();
                ConsolidaAtendimentosProgress consolidaAtendimentosProgress = new ConsolidaAtendimentosProgress();
                // setReadingFirstTime is called on the class rather than the instance, and it is
                // set before the dialog opens so the run starts with that flag.
                ConsolidaAtendimentosProgress.setReadingFirstTime(false);
                consolidaAtendimentosProgress.ShowDialog(this);
                this.buscarArquivosExportar();
            }
        }


        private void btnAtualizarMobile_MouseHover(object sender, EventArgs e)
        {
            var toolTip = new ToolTip();
            toolTip.SetToolTip(this.btnAtualizarMobile, "Atualiza versão do software no dispositivo móvel");
        }

        /// <summary>
        /// Offers a mobile software update when a device is attached. subirVersaoNovaMobile returns
        /// false both when the versions already match and when the user declines its prompt, and
        /// both cases show the "already latest" message.
        /// </summary>
        private void btnAtualizarMobile_Click(object sender, EventArgs e)
        {
            PortableDetect portableDetect = new PortableDetect();
            bool deviceIsAttached = portableDetect.detectDevice();
            if (deviceIsAttached)
            {
                bool versaoAtualizada = subirVersaoNovaMobile(true);
                if (!versaoAtualizada)
                {
                    MessageBox.Show("O dispositivo já está com a última versão");
                    return;
                }
            }
            else
            {
                MessageBox.Show("É necessário que o dispositivo esteja conectado");
            }
        }

        private void btnLimparBaseMobile_MouseHover(object sender, EventArgs e)
        {
            var toolTip = new ToolTip();
            toolTip.SetToolTip(this.btnLimparBaseMobile, "Limpa a base de dados do dispositivo móvel");
        }

        /// <summary>
        /// Wipes the device's data tables and reseeds them with the device's registration, a reset
        /// status and one form container, then recharges the device. The device must be attached
        /// and registered in mob_dispositivo.
        /// </summary>
        private void btnLimparBaseMobile_Click(object sender, EventArgs e)
        {
            PortableDetect portableDetect = new PortableDetect();
            bool deviceIsAttached = portableDetect.detectDevice();
            if (!deviceIsAttached)
            {
                MessageBox.Show("Não há um dispositivo conectado.");
                return;
            }

            DialogResult dialogResult = MessageBox.Show("Você deseja limpar a base do dispositivo móvel?" +
                      "\n\rCom a subida das informações, esses dados serão repostos.", "Aviso",
                      MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dialogResult == DialogResult.Yes)
            {
                // Joins the device to its establishment through cnes_pai and to its team through
                // co_equipe, limited to SERIAL_DEVICE_ATIVO. When there is no match, no mobile
                // table is touched.
                String sql = "select cnes.*, equipe.*\r\n                            from mob_cnes cnes, mob_dispositivo disp, " +
                            "mob_equipe equipe\r\n                            where disp.cnes_pai = cnes.num_cnes\r\n                " +
                            "            and equipe.[co_equipe] = disp.[co_equipe]\r\n                            and disp.[serial_equip] = '" +
                            escapaAspas(SERIAL_DEVICE_ATIVO) + "'";

                DataTable dt = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

                if (dt.Rows.Count > 0)
                {
                    // Only the first row is used, even if the join returns several.
                    String cnes = dt.Rows[0]["num_cnes"].ToString();
                    String nome = dt.Rows[0]["descricao_cnes"].ToString();
                    String codMunicipio = dt.Rows[0]["co_ibge"].ToString();
                    String uf = dt.Rows[0]["uf"].ToString();
                    String idEquipe = dt.Rows[0]["id_equipe"].ToString();
                    String nomeEquipe = dt.Rows[0]["nome_equipe"].ToString();
                    String tipoEquipe = dt.Rows[0]["tipo_equipe"].ToString();
                    String coEquipe = dt.Rows[0]["co_equipe"].ToString();
                    // Team types other than EMAD and EMAP leave the subtype empty in
                    // info_aparelho.
                    String subTipoEquipe = "";
                    if (tipoEquipe == "EMAD")
                    {
                        subTipoEquipe = FormPrincipal.TIPO_EQUIPE_EMAD;
                    }
                    if (tipoEquipe == "EMAP")
                    {
                        subTipoEquipe = FormPrincipal.TIPO_EQUIPE_EMAP;
                    }

                    // All five mobile tables are emptied before anything is inserted, so no rows
                    // from the old base survive.
                    String sqlInstancia = "delete from instancia";
                    String sqlValor = "delete from valor";
                    String sqlInfoPaciente = "delete from info_paciente";
                    String sqlInfoAparelho = "delete from info_aparelho";
                    String sqlContainer = "delete from container";

                    ModuleConnect.executeSQLiteInsert(sqlInstancia, ModuleConnect.CACHE_MOBILE);
                    ModuleConnect.executeSQLiteInsert(sqlValor, ModuleConnect.CACHE_MOBILE);
                    ModuleConnect.executeSQLiteInsert(sqlInfoPaciente, ModuleConnect.CACHE_MOBILE);
                    ModuleConnect.executeSQLiteInsert(sqlInfoAparelho, ModuleConnect.CACHE_MOBILE);
                    ModuleConnect.executeSQLiteInsert(sqlContainer, ModuleConnect.CACHE_MOBILE);

                    // Rebuilds info_aparelho as a single row. Each column is matched by position
                    // to the values list that follows.
                    String sqlInsertInfoAparelho = "insert into info_aparelho (cnes, estabelecimento, tipo_equipe, " +
                        "subtipo_equipe, equipe, co_equipe, serial, cod_ibge, uf) values ('" + escapaAspas(cnes) + "', '" + escapaAspas(nome) + "', '" +
                               113 + "', '" + escapaAspas(subTipoEquipe) + "', '" + escapaAspas(nomeEquipe) + "', '" + escapaAspas(coEquipe) + "', '" +
                              escapaAspas(SERIAL_DEVICE_ATIVO) + "', '" + escapaAspas(codMunicipio) + "', '" + escapaAspas(uf) + "')";
                    ModuleConnect.executeSQLiteInsert(sqlInsertInfoAparelho, ModuleConnect.CACHE_MOBILE);

                    // Marks the mobile base as reset by setting every status row to
                    // STATUS_DB_MOBILE_ZERADO.
                    String sqlInsertStatus = "update status set id_status = " + STATUS_DB_MOBILE_ZERADO;
                    ModuleConnect.executeSQLiteInsert(sqlInsertStatus, ModuleConnect.CACHE_MOBILE);


                    // The container table was just emptied, so the first container row from the
                    // desktop cache is copied back. Only row 0 is copied, and estrutura is passed
                    // as the raw cell object rather than text so its stored content goes across
                    // unchanged.
                    String sSelCampos = "select * from container";
                    DataTable dtResult = ModuleConnect.ReadSQLCEDataTable(sSelCampos, ModuleConnect.CACHE_DESKTOP);
                    if (dtResult.Rows.Count > 0)
                    {
                        Dictionary<string, Object> vals = new Dictionary<string, Object>();

                        vals.Add("id", dtResult.Rows[0]["id"].ToString());
                        vals.Add("titulo", dtResult.Rows[0]["titulo"].ToString());
                        vals.Add("obrigatorio", dtResult.Rows[0]["obrigatorio"].ToString());
                        vals.Add("tipo", dtResult.Rows[0]["tipo"].ToString());
                        vals.Add("descricao", dtResult.Rows[0]["descricao"].ToString());
                        vals.Add("ordem", dtResult.Rows[0]["ordem"].ToString());
                        vals.Add("repetivel", dtResult.Rows[0]["repetivel"].ToString());
                        vals.Add("estrutura", dtResult.Rows[0]["estrutura"]);

                        ModuleConnect.Insert("CONTAINER", vals, ModuleConnect.CACHE_MOBILE);
                    }

                    // The device is recharged only after the cache is rebuilt, and checkBaseMobile
                    // then refreshes the form's view of the mobile base.
                    PortableRecharge portableRecharge = new PortableRecharge();
                    portableRecharge.rechargeDevice(RECHARGE_NEW);

                    this.checkBaseMobile();
                    MessageBox.Show("Base do dispositivo limpa com sucesso");
                }
                else
                {
                    MessageBox.Show("O aparelho ainda não está cadastrado.");
                }
            }
        }

        private delegate void ButtonDelegate();
        private delegate void LabelDelegate(String message);
        /// <summary>
        /// System.Management watcher for WMI events, static so all instances share it, and null
        /// until assigned.
        /// </summary>
        private static ManagementEventWatcher watcherUSB = null;
    }
}
