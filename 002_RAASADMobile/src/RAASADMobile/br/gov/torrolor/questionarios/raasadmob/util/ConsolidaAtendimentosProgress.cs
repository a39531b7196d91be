/*
 * Runs a background pass that repairs the local questionnaire database while a progress dialog is
 * shown. Showing the form calls consolidar, whose BackgroundWorker runs consolidaAtendimentos.
 * When the static readinFirstTime flag is set, that method recovers old tables (only when the
 * resource version is 1.2.0), then backs up and restores the data; otherwise it only takes a
 * backup. Next, realizaConsistenciaBanco merges duplicate form instances, and
 * realizarConsistenciaCNES carries CNES codes down through teams, devices, instances and patient
 * rows. The static form field and the flag are shared with callers, and completion resets both.
 */
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;
using System.Data;
using RAASADMobile.Module;
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
namespace RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util
{
    /// <summary>
    /// ControlBox is false, so there is no close box and the dialog goes away only when the
    /// worker's completion handler calls Close.
    /// </summary>
    public class ConsolidaAtendimentosProgress : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelInfo;
        /// <summary>
        /// Static so that it can be set before the dialog exists. True selects the
        /// recover-and-restore branch of consolidaAtendimentos and false selects the plain backup
        /// branch. It is reset to false after every run.
        /// </summary>
        private static bool readinFirstTime = false;
        // Set when this pass finds the flag at 0, so the other instances of the pass also receive the rows.
        private bool incluirLatitudeLongitude = false;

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
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(29, 67);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(364, 16);
            this.progressBar1.TabIndex = 0;
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(29, 37);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(205, 13);
            this.labelInfo.TabIndex = 1;
            this.labelInfo.Text = "Aguarde, consolidando os atendimentos...";
            // 
            // ConsolidaAtendimentosProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 110);
            this.ControlBox = false;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.progressBar1);
            this.Name = "ConsolidaAtendimentosProgress";
            this.Text = "Consolidando os atendimentos";
            this.Shown += new System.EventHandler(this.ConsolidaAtendimentosProgress_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        /// <summary>
        /// Holds the most recently constructed dialog. The worker sends label changes through this
        /// reference rather than through its own instance, and the field is null again once a run
        /// completes.
        /// </summary>
        public static ConsolidaAtendimentosProgress form;

        public ConsolidaAtendimentosProgress()
        {
            InitializeComponent();
            // Registers this instance as the one the worker will Invoke on.
            form = this;
        }

        /// <summary>
        /// Must be called before the dialog is shown, because the worker reads the flag as soon as
        /// Shown starts it.
        /// </summary>
        public static void setReadingFirstTime(bool flag)
        {
            readinFirstTime = flag;
        }

        /// <summary>
        /// Raised on the thread that started the worker, so setting the bar here needs no Invoke.
        /// For example, it gets 33 after a skipped recovery and 100 at the end.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs whether the work finished or threw, because e.Error is not read. It closes the
        /// dialog and clears the shared static state, so the next run starts as not-first-time with
        /// a fresh form reference.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Close();
            form = null;
            readinFirstTime = false;
        }

        /// <summary>
        /// Set by realizaBackupInformacoes and read by restauraBackupInformacoes, so a restore
        /// depends on a backup having run earlier in the same pass.
        /// </summary>
        private String arquivoBackupFullname;

        /// <summary>
        /// Creates a new worker on every call. Progress reporting must be enabled because the work
        /// methods call ReportProgress, which throws on a worker that does not report progress.
        /// </summary>
        public void consolidar()
        {
            var backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(consolidaAtendimentos);
            backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Shows the wait cursor during the backup and then puts back the previous cursor. baseNova
        /// is passed to BackupBancoXML unchanged.
        /// </summary>
        private void realizaBackupInformacoes(System.ComponentModel.BackgroundWorker worker, bool baseNova)
        {
            BackupBancoXML backupBanco = new BackupBancoXML();
            var cursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            arquivoBackupFullname = backupBanco.realizarNovoBackup(worker, baseNova);
            System.Windows.Forms.Cursor.Current = cursor;
        }

        /// <summary>
        /// Restores from the file recorded by the last backup. If no backup has run on this
        /// instance, arquivoBackupFullname is still null.
        /// </summary>
        private void restauraBackupInformacoes(System.ComponentModel.BackgroundWorker worker)
        {
            BackupBancoXML backupBanco = new BackupBancoXML();
            var cursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            backupBanco.realizaRestauracao(arquivoBackupFullname, worker);
            System.Windows.Forms.Cursor.Current = cursor;
        }

        /// <summary>
        /// This is the target of form.Invoke from the worker. It sets a control property, so it has
        /// to run on the UI thread.
        /// </summary>
        public void alteraLabel(String newLabel)
        {
            labelInfo.Text = newLabel;
        }

        private void consolidaAtendimentos(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;

            // Old-table recovery needs both the 1.2.0 resource version and the first-time flag. It
            // reports 2 through 33 percent on its own.
            if (RAASADMobile.Properties.Resources.versao_sist.Equals("1.2.0") && readinFirstTime)
            {
                form.Invoke(new System.Action<string>(form.alteraLabel), "Recuperando dados armazenados....");
                RecuperaDadosTabelasAntigas(worker);
            } else
            {
                // When this is not the first time, the recovery stage is skipped and the bar is
                // set straight to 33, the value the recovery stage would have ended on.
                if (readinFirstTime == false)
                {
                    worker.ReportProgress(33);
                }
            }

            // A first-time run backs up the current data with baseNova false and immediately
            // restores it. The restore reads the path the backup has just stored, so these two
            // calls cannot be swapped.
            if (readinFirstTime)
            {
                form.Invoke(new System.Action<string>(form.alteraLabel), "Recuperando dados armazenados....");
                realizaBackupInformacoes(worker, false);
                restauraBackupInformacoes(worker);
            }
            else
            {
                form.Invoke(new System.Action<string>(form.alteraLabel), "Realizando backup das informações....");
                // Later runs only take a backup, with baseNova true, and restore nothing.
                realizaBackupInformacoes(worker, true);
            }

            // Both branches end with the consistency pass. It reports 67 to 99 percent, and a
            // final 100 follows.
            form.Invoke(new System.Action<string>(form.alteraLabel), "Realizando consistência das informações....");
            realizaConsistenciaBanco(worker);

            worker.ReportProgress(100);

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. For example,
        /// a'b becomes a''b.
        /// </summary>
        private static String escapaSql(String valor)
        {
            return valor.Replace("'", "''");
        }

        /// <summary>
        /// Merges form instances that share a component 32 value and a component 3 value. The
        /// oldest instance by dh_criacao survives. Each later instance has its rows copied in after
        /// the survivor's highest line and is then deleted, and the survivor then gets any missing
        /// latitude/longitude rows. CNES propagation runs after all groups are done.
        /// </summary>
        private void realizaConsistenciaBanco(System.ComponentModel.BackgroundWorker worker)
        {
            // Selects the component 32 values that appear in more than one form_valor row. COUNT
            // counts rows, so two rows inside one instance also qualify.
            String sqlGroupCns = "select vlrs.cns from " +
                                        "(SELECT        COUNT(instancia_id) AS qtd, valor AS cns\r\n" + 
                                        "FROM            FORM_VALOR AS vlr\r\n" + 
                                        "WHERE        (componente_id = 32)\r\n" + 
                                        "GROUP BY valor) vlrs\r\n" + 
                                        "where vlrs.qtd > 1   ";

            DataTable dtGroupCns = ModuleConnect.ReadSQLCEDataTable(sqlGroupCns, ModuleConnect.LOCAL_DATABASE);
            for (int i = 0; i < dtGroupCns.Rows.Count; i++)
            {

                String cns = dtGroupCns.Rows[i][0].ToString();

                // For one such value, this lists each distinct component 3 value found in the
                // instances where that value occurs. The vlr1 side is matched on value only, with
                // no component filter.
                String sqlGroupAtend = "select vlr1.[valor] as cns, vlr2.[valor] as atendimento, count(vlr1.[instancia_id]) as qtd\r\n" + 
                                            "from form_valor vlr1, form_valor vlr2\r\n" + 
                                            "where vlr1.[instancia_id] = vlr2.[instancia_id] and\r\n" + 
                                            "vlr2.[componente_id] = 3 and\r\n" + 
                                            "vlr1.[valor] = '" + escapaSql(cns) + "'" + 
                                            "group by  vlr1.valor, vlr2.valor";

                DataTable dtGroupAtend = ModuleConnect.ReadSQLCEDataTable(sqlGroupAtend, ModuleConnect.LOCAL_DATABASE);
                for(int j = 0; j < dtGroupAtend.Rows.Count; j++)
                {
                    String atendimento = dtGroupAtend.Rows[j]["atendimento"].ToString();

                    // Lists the ids of instances holding both values, oldest row first, so row 0
                    // decides which instance survives.
                    String sqlRow = "select vlr1.instancia_id as instancia_id\r\n" + 
                                        "from form_valor vlr1, form_valor vlr2\r\n" + 
                                        "where vlr2.componente_id = 3 and\r\n" + 
                                        "vlr1.[instancia_id] = vlr2.instancia_id and\r\n" + 
                                        "vlr2.valor = '" + escapaSql(atendimento) + "' and vlr1.valor = '" + escapaSql(cns) + "'" + 
                                        " order by vlr1.dh_criacao";

                    DataTable dtRow = ModuleConnect.ReadSQLCEDataTable(sqlRow, ModuleConnect.LOCAL_DATABASE);
                    // Stays 0 when no rows match, and that 0 is then passed to the
                    // latitude/longitude step.
                    Int64 instanciaAnterior = 0;
                    for (int k = 0; k < dtRow.Rows.Count; k++)
                    {
                        Int64 instancia = Int64.Parse(dtRow.Rows[k]["instancia_id"].ToString());
                        if (k == 0)
                        {
                            instanciaAnterior = instancia;
                            continue;
                        }

                        // Recomputed for every merged instance, because earlier merges in this
                        // loop have already raised the survivor's top line.
                        String sqlMaxLinha = "select max(vlr1.linha)\r\n" +
                                                    "from form_valor vlr1\r\n" +
                                                    "where vlr1.instancia_id = " + instanciaAnterior + " and vlr1.linha >= 0;";
                        DataTable dtMaxLinha = ModuleConnect.ReadSQLCEDataTable(sqlMaxLinha, ModuleConnect.LOCAL_DATABASE);
                        // A null MAX, which means the survivor has no line at 0 or above, comes
                        // back as an empty string and becomes 0.
                        int linha = dtMaxLinha.Rows.Count > 0 && !dtMaxLinha.Rows[0][0].ToString().Equals("") ? int.Parse(dtMaxLinha.Rows[0][0].ToString()): 0;
                        
                        String pesquisaLinhasArrumar = "select * \r\n" +
                                            "from form_valor vlr1\r\n" +
                                            "where vlr1.instancia_id = " + instancia + " and vlr1.linha >= 0 order by vlr1.linha;";

                        Int32 linhaArrumar = linha;
                        Int32 linhaAtual = -1;
                        DataTable dtLinha = ModuleConnect.ReadSQLCEDataTable(pesquisaLinhasArrumar, ModuleConnect.LOCAL_DATABASE);
                        for (int l = 0; l < dtLinha.Rows.Count; l++)
                        {
                            Int32 novaLinha = Int32.Parse(dtLinha.Rows[l]["linha"].ToString());
                            if (novaLinha > linhaAtual)
                            {
                                linhaAtual = novaLinha;
                                linhaArrumar++;
                            }

                            // Copies the row into the survivor under its new line number. The
                            // source rows stay in place until the whole instance is deleted below.
                            insereLinha(dtLinha, l, linhaArrumar, instanciaAnterior);
                        }

                        apagarInstancia(instancia);
                    }

                    // Runs once for each component 3 value, on the survivor of that group.
                    inserirLatitudeLongitudeLinhasFaltantes(instanciaAnterior);
                }

                if (worker.WorkerReportsProgress)
                {
                    // Uses integer math over the number of duplicated values. With 4 values, the
                    // reports are 74, 82, 90 and 99.
                    worker.ReportProgress(System.Convert.ToInt32(((i + 1) * (33) / dtGroupCns.Rows.Count)) + 66);
                }

            }

            // Runs even when no duplicates were found.
            realizarConsistenciaCNES();
        }

        /// <summary>
        /// Copies 16 tables into the new schema through ModuleConnect and reports progress after
        /// each one. The first nine use the local database and the other seven use the desktop
        /// cache.
        /// </summary>
        public static void RecuperaDadosTabelasAntigas(System.ComponentModel.BackgroundWorker worker)
        {
            int qtdProcessos = 1;
            // 16 matches the number of tables below. As qtdProcessos goes from 1 to 16, the
            // reports run 2, 4, 6, 8 and so on up to 33.
            int totalProcessos = 16;
            int percentualFeito = 33;

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_FORM_INSTANCIA, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_FORM_INSTANCIA);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * 33/totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_FORM_VALOR, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_FORM_VALOR);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_MOB_CNES, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_MOB_CNES);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_MOB_DISPOSITIVO, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_MOB_DISPOSITIVO);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_MOB_EMAD_EMAP, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_MOB_EMAD_EMAP);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_MOB_EQUIPE, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_MOB_EQUIPE);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_USUARIO_LOCAL, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_USUARIO_LOCAL);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_USUARIO_MOBILE, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_USUARIO_MOBILE);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_LOCAL_USUARIO_MOBILE_VINCULADO, ModuleConnect.LOCAL_DATABASE, ModuleConnect.LOCAL_DATABASE, DBHelper.COLS_TB_LOCAL_USUARIO_MOBILE_VINCULADO);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_CACHE_INFO_PACIENTE, ModuleConnect.CACHE_DESKTOP, ModuleConnect.CACHE_DESKTOP, DBHelper.COLS_TB_CACHE_INFO_PACIENTE);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_CACHE_INFO_APARELHO, ModuleConnect.CACHE_DESKTOP, ModuleConnect.CACHE_DESKTOP, DBHelper.COLS_TB_CACHE_INFO_APARELHO);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_CACHE_STATUS, ModuleConnect.CACHE_DESKTOP, ModuleConnect.CACHE_DESKTOP, DBHelper.COLS_TB_CACHE_STATUS);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraDadosNovoBanco(DBHelper.DB_TABLE_CACHE_CONFIG, ModuleConnect.CACHE_DESKTOP, ModuleConnect.CACHE_DESKTOP, DBHelper.COLS_TB_CACHE_CONFIG);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            // The container table is cleared before it is refilled, which is not done for the
            // tables above. The two tables after it also go through restauraContainerNovoBanco.
            ModuleConnect.ClearTable(DBHelper.DB_TABLE_CACHE_CONTAINER, ModuleConnect.CACHE_DESKTOP);
            ModuleConnect.restauraContainerNovoBanco(DBHelper.DB_TABLE_CACHE_CONTAINER, ModuleConnect.CACHE_DESKTOP, ModuleConnect.CACHE_DESKTOP, DBHelper.COLS_TB_CACHE_CONTAINER);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraContainerNovoBanco(ModuleConnect.DB_TABLE_SGAS_NACIONALIDADE, ModuleConnect.CACHE_DESKTOP, ModuleConnect.CACHE_DESKTOP, ModuleConnect.COLS_TABLE_SGAS_NACIONALIDADE);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }

            ModuleConnect.restauraContainerNovoBanco(ModuleConnect.DB_TABLE_SGAS_TRIBO_INDIGENA, ModuleConnect.CACHE_DESKTOP, ModuleConnect.CACHE_DESKTOP, ModuleConnect.COLS_TABLE_SGAS_TRIBO_INDIGENA);
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(System.Convert.ToInt32(qtdProcessos++ * percentualFeito / totalProcessos));
            }
        }

        /// <summary>
        /// Adds missing latitude/longitude rows to every instance in form_instancia. Returns true
        /// when any instance received rows.
        /// </summary>
        public bool inserirLatitudeLongitudeLinhasFaltantes()
        {
            String sql = "select id from form_instancia";
            DataTable dt = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

            bool retorno = false;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (inserirLatitudeLongitudeLinhasFaltantes(Int64.Parse(dt.Rows[i]["id"].ToString())))
                {
                    retorno = true;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Decides from ConsolidacaoAtendimentosRes.txt, next to the executable, whether to insert.
        /// Then, for each line above 0 of the instance that has no component 52 row, it inserts an
        /// empty component 52 row titled Latitude and an empty component 53 row titled Longitude.
        /// Returns true when at least one line got rows.
        /// </summary>
        private bool inserirLatitudeLongitudeLinhasFaltantes(Int64 instanciaId)
        {
            StreamReader file = null;
            bool precisaInserir = false;
            bool vaiInserir = false;
            String path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

            try
            {
                file = new StreamReader(path + "\\ConsolidacaoAtendimentosRes.txt");
            }
            catch
            {
                // If the file cannot be opened, a message box is shown and the insertion goes
                // ahead anyway.
                MessageBox.Show("Erro ao acessar arquivo de configuração.");
                precisaInserir = true;
            }

            if (file != null)
            {
                try
                {
                    String line1 = file.ReadLine();
                    String line2 = file.ReadLine();
                    char[] sepChar = { '=' };
                    String[] line2Arr = line2.Split(sepChar);
                    if (line2Arr[1].Equals("0"))
                    {
                        precisaInserir = true;
                        incluirLatitudeLongitude = true;
                        file.Close();
                        StreamWriter sw = new StreamWriter(path + "\\ConsolidacaoAtendimentosRes.txt", false);
                        sw.WriteLine(line1);
                        sw.WriteLine("incluir_latitude_longitude=1");
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch
                {
                    precisaInserir = true;
                }
                file.Close();
            }

            // True when either the file asked for insertion on this call or an earlier call on
            // this dialog already did.
            if (precisaInserir || incluirLatitudeLongitude)
            {
                // Lists lines of this instance above 0 that lack a component 52 row. A line that
                // has 52 but not 53 is not listed, and GROUP BY returns each line once.
                String sqlLinhas = "select vlr1.linha linha from form_valor vlr1 \r\n" +
                                "where vlr1.instancia_id = "+instanciaId+" and vlr1.linha > 0 \r\n" +
                                "and vlr1.linha not in (select vlr2.linha from form_valor vlr2 \r\n" +
                                                       "where vlr1.instancia_id = vlr2.instancia_id \r\n" +
                                                       "and vlr2.linha = vlr1.linha \r\n" +
                                                       "and vlr2.componente_id = 52) \r\n" +
                                "group by linha";
                DataTable dtLinhas = ModuleConnect.ReadSQLCEDataTable(sqlLinhas, ModuleConnect.LOCAL_DATABASE);
                for (int i = 0; i < dtLinhas.Rows.Count; i++)
                {
                    String linha = dtLinhas.Rows[i]["linha"].ToString();

                    Dictionary<String, Object> dicLatitude = new Dictionary<String, Object>();
                    dicLatitude.Add("valor", "");
                    // Timestamps use the fixed pattern yyyyMMdd HH:mm:ss in the invariant culture,
                    // so they do not vary with regional settings.
                    dicLatitude.Add("dh_criacao", DateTime.Now.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                    dicLatitude.Add("dh_alteracao", "");
                    dicLatitude.Add("linha", linha);
                    dicLatitude.Add("instancia_id", instanciaId);
                    // 52 is the id the query above looks for, so a second call for the same
                    // instance finds nothing left to insert.
                    dicLatitude.Add("componente_id", 52);
                    dicLatitude.Add("container_id", 0);
                    dicLatitude.Add("container_repetivel_id", 0);
                    dicLatitude.Add("titulo_container", "");
                    dicLatitude.Add("titulo_componente", "Latitude");
                    ModuleConnect.InsertSQLCE("form_valor", dicLatitude, ModuleConnect.LOCAL_DATABASE);
                    dicLatitude.Clear();

                    Dictionary<String, Object> dicLongitude = new Dictionary<String, Object>();
                    dicLongitude.Add("valor", "");
                    dicLongitude.Add("dh_criacao", DateTime.Now.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                    dicLongitude.Add("dh_alteracao", "");
                    dicLongitude.Add("linha", linha);
                    dicLongitude.Add("instancia_id", instanciaId);
                    dicLongitude.Add("componente_id", 53);
                    dicLongitude.Add("container_id", 0);
                    dicLongitude.Add("container_repetivel_id", 0);
                    dicLongitude.Add("titulo_container", "");
                    dicLongitude.Add("titulo_componente", "Longitude");
                    ModuleConnect.InsertSQLCE("form_valor", dicLongitude, ModuleConnect.LOCAL_DATABASE);

                    vaiInserir = true;
                }
            }

            return vaiInserir;
        }

        /// <summary>
        /// The steps must run in this order, because each one reads cnes_pai values written by the
        /// one before. The CNES is carried from EMAP teams through EMAD links, EMAD teams, devices
        /// and instances into component 2 values, and from teams into patient cache rows.
        /// </summary>
        private void realizarConsistenciaCNES()
        {
            passo1();
            passo2();
            passo3();
            passo4();
            passo5();
            passo6();        
            passo7();
        }

        /// <summary>
        /// Removes EMAP teams whose parent CNES is not in MOB_CNES, so passo2 skips their links.
        /// </summary>
        private void passo1()
        {
            String sqlDeleteEquipe = "delete from mob_equipe where tipo_equipe = 'EMAP' AND CNES_PAI NOT IN (SELECT NUM_CNES FROM MOB_CNES)";
            ModuleConnect.DeleteSQLCE(sqlDeleteEquipe, ModuleConnect.LOCAL_DATABASE);
        }

        /// <summary>
        /// For each link whose EMAP team still exists, this writes that team's cnes_pai onto every
        /// link row of the same EMAD team. When an EMAD team has several links, the last one read
        /// decides the value.
        /// </summary>
        private void passo2()
        {
            String sqlTableEMAPEMAD = "select * from mob_emad_emap";
            DataTable dtTableEMAPEMAD = ModuleConnect.ReadSQLCEDataTable(sqlTableEMAPEMAD, ModuleConnect.LOCAL_DATABASE);
            for (int i = 0; i < dtTableEMAPEMAD.Rows.Count; i++)
            {
                String coEquipeEMAP = dtTableEMAPEMAD.Rows[i]["id_equipe_emap"].ToString();
                String sqlEquipeEMAP = "select * from mob_equipe where co_equipe = '"+escapaSql(coEquipeEMAP)+"'";
                DataTable dtEquipeEMAP = ModuleConnect.ReadSQLCEDataTable(sqlEquipeEMAP, ModuleConnect.LOCAL_DATABASE);
                if (dtEquipeEMAP.Rows.Count == 0)
                {
                    continue;
                }
                String cnesPai = dtEquipeEMAP.Rows[0]["cnes_pai"].ToString();

                Dictionary<String, Object> dicEMAPEMAD = new Dictionary<string, object>();
                dicEMAPEMAD.Add("cnes_pai", cnesPai);

                String wheres = " id_equipe_emad = '" + escapaSql(dtTableEMAPEMAD.Rows[i]["id_equipe_emad"].ToString()) + "'";

                ModuleConnect.UpdateSQLCE("mob_emad_emap", dicEMAPEMAD, ModuleConnect.LOCAL_DATABASE, wheres);
            }
        }

        /// <summary>
        /// Gives each EMAD team the cnes_pai of its first link row. Once passo2 has updated any
        /// link of an EMAD team, all of its link rows share one value, so which row comes first
        /// does not matter.
        /// </summary>
        private void passo3()
        {
            String sqlEquipe = "select * from mob_equipe where tipo_equipe = 'EMAD'";
            DataTable dtEquipe = ModuleConnect.ReadSQLCEDataTable(sqlEquipe, ModuleConnect.LOCAL_DATABASE);
            for (int i = 0; i < dtEquipe.Rows.Count; i++)
            {
                String coEquipe = dtEquipe.Rows[i]["co_equipe"].ToString();
                String sqlEMAPEMAD = "select * from mob_emad_emap where id_equipe_emad = '" + escapaSql(coEquipe) + "'";
                DataTable dtEMAPEMAD = ModuleConnect.ReadSQLCEDataTable(sqlEMAPEMAD, ModuleConnect.LOCAL_DATABASE);
                if (dtEMAPEMAD.Rows.Count > 0)
                { 
                    String cnesPai = dtEMAPEMAD.Rows[0]["cnes_pai"].ToString();

                    Dictionary<String, Object> dicEquipe = new Dictionary<string, object>();
                    dicEquipe.Add("cnes_pai", cnesPai);

                    ModuleConnect.UpdateSQLCE("mob_equipe", dicEquipe, ModuleConnect.LOCAL_DATABASE, " co_equipe = '" + escapaSql(coEquipe) + "'");
                }
            }
        }

        /// <summary>
        /// Copies every team's cnes_pai onto the devices that have the same co_equipe.
        /// </summary>
        private void passo4()
        {
            String sqlEquipes = "select * from mob_equipe";
            DataTable dtEquipes = ModuleConnect.ReadSQLCEDataTable(sqlEquipes, ModuleConnect.LOCAL_DATABASE);
            for (int i = 0; i < dtEquipes.Rows.Count; i++)
            {
                Dictionary<String, Object> dicDispositivo = new Dictionary<string, object>();
                dicDispositivo.Add("cnes_pai", dtEquipes.Rows[i]["cnes_pai"].ToString());
                ModuleConnect.UpdateSQLCE("mob_dispositivo", dicDispositivo, ModuleConnect.LOCAL_DATABASE, " co_equipe = '" + escapaSql(dtEquipes.Rows[i]["co_equipe"].ToString()) + "' ");
            }
        }

        /// <summary>
        /// Sets cnes on each instance recorded from a device, matching the instance's equipamento
        /// to the device's serial_equip.
        /// </summary>
        private void passo5()
        {
            String sqlDispositivos = "select * from mob_dispositivo";
            DataTable dtDispositivos = ModuleConnect.ReadSQLCEDataTable(sqlDispositivos, ModuleConnect.LOCAL_DATABASE);
            for (int i = 0; i < dtDispositivos.Rows.Count; i++)
            {
                Dictionary<String, Object> dicInstancia = new Dictionary<string, object>();
                dicInstancia.Add("cnes", dtDispositivos.Rows[i]["cnes_pai"].ToString());
                ModuleConnect.UpdateSQLCE("form_instancia", dicInstancia, ModuleConnect.LOCAL_DATABASE, " equipamento = '" + escapaSql(dtDispositivos.Rows[i]["serial_equip"].ToString()) + "'");
            }
        }

        /// <summary>
        /// Writes each instance's cnes into its component 2 value rows, comparing instancia_id as a
        /// quoted string.
        /// </summary>
        private void passo6()
        {
            String sqlInstancias = "select * from form_instancia";
            DataTable dtInstancias = ModuleConnect.ReadSQLCEDataTable(sqlInstancias, ModuleConnect.LOCAL_DATABASE);
            for (int i = 0; i < dtInstancias.Rows.Count; i++)
            {
                Dictionary<String, Object> dicValor = new Dictionary<string, object>();
                dicValor.Add("valor", dtInstancias.Rows[i]["cnes"].ToString());
                ModuleConnect.UpdateSQLCE("form_valor", dicValor, ModuleConnect.LOCAL_DATABASE, " instancia_id = '" + escapaSql(dtInstancias.Rows[i]["id"].ToString()) + "' and componente_id = 2");
            }
        }
        /// <summary>
        /// Updates patient rows in the desktop cache, not the local database, with the cnes_pai of
        /// their team.
        /// </summary>
        private void passo7()
        {
            String sqlEquipes = "select * from mob_equipe";
            DataTable dtEquipes = ModuleConnect.ReadSQLCEDataTable(sqlEquipes, ModuleConnect.LOCAL_DATABASE);
            for (int i = 0; i < dtEquipes.Rows.Count; i++)
            {
                Dictionary<String, Object> dicInformacao = new Dictionary<string, object>();
                dicInformacao.Add("cnes", dtEquipes.Rows[i]["cnes_pai"].ToString());
                ModuleConnect.UpdateSQLCE("info_paciente", dicInformacao, ModuleConnect.CACHE_DESKTOP, "  id_equipe = '" + escapaSql(dtEquipes.Rows[i]["co_equipe"].ToString()) + "' ");
            }
        }

        /// <summary>
        /// Builds a literal INSERT from row idx of dtLinha and keeps every column except linha and
        /// instancia_id, which take nuLinha and idInstancia. Every value, numbers included, is
        /// written as a quoted string.
        /// </summary>
        private void insereLinha(DataTable dtLinha, int idx,  int nuLinha, Int64 idInstancia)
        {
            String sqlInsertsValor = "INSERT INTO form_valor"
                    + "(valor,dh_criacao,dh_alteracao,linha,instancia_id,"
                    + "componente_id,container_id,container_repetivel_id,"
                    + "titulo_container,titulo_componente) "
                    + "VALUES('" + escapaSql(dtLinha.Rows[idx]["valor"].ToString())
                    + "','" + escapaSql(dtLinha.Rows[idx]["dh_criacao"].ToString())
                    + "','" + escapaSql(dtLinha.Rows[idx]["dh_alteracao"].ToString())
                    + "','" + nuLinha
                    + "','" + idInstancia
                    + "','" + escapaSql(dtLinha.Rows[idx]["componente_id"].ToString())
                    + "','" + escapaSql(dtLinha.Rows[idx]["container_id"].ToString())
                    + "','" + escapaSql(dtLinha.Rows[idx]["container_repetivel_id"].ToString())
                    + "','" + escapaSql(dtLinha.Rows[idx]["titulo_container"].ToString())
                    + "','" + escapaSql(dtLinha.Rows[idx]["titulo_componente"].ToString()) + "')";

            ModuleConnect.InsertOrUpdateSQLCE(sqlInsertsValor, ModuleConnect.LOCAL_DATABASE);
        }

        /// <summary>
        /// Removes the header row of the instance and then every one of its value rows.
        /// </summary>
        private void apagarInstancia(long instanciaId)
        {
            String sqlDropInstancia = "delete from form_instancia where id = " + instanciaId;
            String sqlDropValor = "delete from form_valor where instancia_id = " + instanciaId;

            ModuleConnect.DeleteSQLCE(sqlDropInstancia, ModuleConnect.LOCAL_DATABASE);
            ModuleConnect.DeleteSQLCE(sqlDropValor, ModuleConnect.LOCAL_DATABASE);
        }

        /// <summary>
        /// Work starts on the Shown event, so the dialog is already on screen when the first
        /// progress report arrives.
        /// </summary>
        private void ConsolidaAtendimentosProgress_Shown(object sender, EventArgs e)
        {
            consolidar();
        }
    }
}
