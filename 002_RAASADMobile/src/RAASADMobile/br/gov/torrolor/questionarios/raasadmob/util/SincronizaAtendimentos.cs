/*
 * Form that, once shown, merges attendance records from the collector's SQLite cache
 * (CACHE_MOBILE) into the local SQL CE database (LOCAL_DATABASE) on a BackgroundWorker. Each
 * mobile record is matched to local ones by its cns and mes_atendimento values. It is inserted
 * when no local match exists. When a local match exists and has no conclusion date, it is updated
 * if the mobile copy was changed more recently, and new procedure lines are appended. Local
 * matches that are already concluded are left alone. Callers must call setInfoAparelho, setFormPai
 * and setSerialDevice before showing the form, because the worker and the completion handler read
 * those fields. SQL is built as text, with escapaSql and numeroSql producing the literals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using RAASADMobile.Module;
using RAASADMobile.PortableDevice;

namespace RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util
{
    public partial class SincronizaAtendimentos : Form
    {

        /// <summary>
        /// Four entries from the collector's info_aparelho row, in order: competencia, cnes, equipe
        /// and serial. insereAtendimento reads all four.
        /// </summary>
        public String[] infoAparelho;
        /// <summary>
        /// Refreshed through Invoke after a successful sync, and owns the SincronizarPacientes form
        /// opened next; it must be set before the worker finishes.
        /// </summary>
        public FormPrincipal formPai;
        public string serialDevice;

        public SincronizaAtendimentos()
        {
            // The designer code hooks Shown to SoncronizaAtendimentos_Shown, so showing the form
            // starts the sync right away.
            InitializeComponent();
        }

        /// <summary>
        /// seta as informacoes do aparelho
        /// </summary>
        public void setInfoAparelho()
        {
                // Reads the mobile cache, so the collector database must already be reachable
                // through ModuleConnect.CACHE_MOBILE.
                infoAparelho = syncGetDispositivoInfo();
        }

        /// <summary>
        /// seta o formulario Principal do aplicativo para posterior atualizacao
        /// </summary>
        /// <param name="formPai"></param>
        public void setFormPai(FormPrincipal formPai)
        {
            this.formPai = formPai;
        }

        public void setSerialDevice(String serialDevice)
        {
            this.serialDevice = serialDevice;
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised on the thread that started the worker, so the bar can be set directly; values
            // run from 0 to 100 as computed in sincronizarAtendimentos.
            progressBar.Value = e.ProgressPercentage;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker stores any exception thrown in DoWork in e.Error. On failure the
            // form closes without opening the patient sync or refreshing the parent.
            if (e.Error != null)
            {
                MessageBox.Show("Erro ao sincronizar os atendimentos: " + e.Error.Message);
                Close();
                return;
            }
            // The patient sync is shown before this form closes, owned by the parent. The parent's
            // refresh steps then run in this order on the parent's UI thread.
            SincronizarPacientes pac = new SincronizarPacientes();
            pac.setSerialDeviceAtivo(this.serialDevice);
            pac.Show(formPai);

            formPai.Invoke(new Action(formPai.AtualizaStatusSincronizacaoDevice));
            formPai.Invoke(new Action(formPai.buscarArvore));
            formPai.Invoke(new Action(formPai.buscarArquivosExportar));
            formPai.Invoke(new Action(formPai.unblockBtnRecarregar));
            Close();
            formPai.Focus();
        }

        /// <summary>
        /// sincroniza os atendimentos do Coletor com o computador
        /// </summary>
        public void sincronizarAtendimentos(Object sender, DoWorkEventArgs e)
        {
            // sender is the worker created in sincronizar; the cast is needed only to report
            // progress.
            BackgroundWorker worker = sender as BackgroundWorker;
            //obter todos os atendimentos do Coletor
            string sqlMob = @"SELECT a.[instancia_id] as instancia_id, a.[valor] as cns, b.[valor] as cnes, 
c.[dh_criacao] as dh_criacao ,c.[valor] as dt_conclusao, d.[valor] as mes_atendimento,
i.dh_criacao as inst_dh_criacao, i.[dh_alteracao] as inst_dh_alteracao
FROM valor a 
JOIN valor b ON b.[instancia_id] = a.[instancia_id]
JOIN valor c ON c.[instancia_id] = a.[instancia_id]                                                     
JOIN valor d on d.[instancia_id] = a.instancia_id
join instancia i on i.id = a.instancia_id
WHERE a.[componente_id] = 32 
AND b.[componente_id] = 2 
AND c.[componente_id] = 5
and d.[componente_id] = 3";
            DataTable dtAtMob = ModuleConnect.executeSQLiteResult(sqlMob, ModuleConnect.CACHE_MOBILE, null);

            //para cada atendimento obtido do Coletor
            for (int i = 0; i < dtAtMob.Rows.Count; i++)
            {
                //obtenho o atendimento do computador
                string sqlLocal = @"select a.valor cns, b.valor mes_atendimento, inst.dh_criacao as dh_criacao, 
                        inst.dh_alteracao dh_alteracao, inst.id id, c.valor dt_conclusao
from form_valor a
join form_valor b on a.[instancia_id] = b.instancia_id
join form_valor c on c.instancia_id = b.instancia_id
join form_instancia inst on a.[instancia_id] = inst.id                                                                                                       
where a.[componente_id] = 32 and
c.componente_id = 5 and
b.[componente_id] = 3 and
a.[valor] = '" + escapaSql(dtAtMob.Rows[i]["cns"].ToString()) + @"' and b.[valor] = '" + escapaSql(dtAtMob.Rows[i]["mes_atendimento"].ToString()) + "'";
                // Matches the local record by cns (component 32) and mes_atendimento (component
                // 3). Because component 5 is inner-joined too, a local instance without a
                // conclusion value is not found and is treated as missing.
                DataTable dtAtLocal = ModuleConnect.ReadSQLCEDataTable(sqlLocal, ModuleConnect.LOCAL_DATABASE);

                //se o atendimento existe no computador e nao esta concluido => verificar se necessita de atualizacao
                if (dtAtLocal.Rows.Count > 0
                    && (dtAtLocal.Rows[0]["dt_conclusao"] is DBNull || dtAtLocal.Rows[0]["dt_conclusao"] == null
                       || dtAtLocal.Rows[0]["dt_conclusao"].ToString().Trim().Length == 0))
                {
                        // Only the first local match is compared. If the local match is concluded,
                        // neither branch runs; if none exists, the mobile instance is inserted
                        // with its conclusion value.
                        atualizarAtendimento(dtAtMob, i, dtAtLocal, 0);
                }
                else if (dtAtLocal.Rows.Count == 0) //se nao existe no computador => inserir; se ja esta concluido, fica como esta
                    insereAtendimento(dtAtMob.Rows[i]["instancia_id"].ToString(), dtAtMob.Rows[i]["dt_conclusao"].ToString());

                if (worker.WorkerReportsProgress)
                {
                    // Integer percentage after each row: with 3 rows this reports 33, 66 and then
                    // 100. With no rows the loop never runs, so no division by zero occurs.
                    worker.ReportProgress(Convert.ToInt32((i + 1) * 100 / dtAtMob.Rows.Count));
                }
            } 
        }

        /// <summary>
        /// insere no banco de dados a instancia do Coletor
        /// </summary>
        /// <param name="idInstanciaMobile"></param>
        /// <param name="dtConclusao"></param>
        private void insereAtendimento(string idInstanciaMobile, string dtConclusao)
        {

            //obtem a instancia no mobile
            string sqlInstanciaMob = "SELECT * FROM instancia WHERE id = " + numeroSql(idInstanciaMobile);
            // The id comes from a row joined with instancia, so Rows[0] exists for ids reached
            // through sincronizarAtendimentos.
            DataTable dtInstMob = ModuleConnect.executeSQLiteResult(sqlInstanciaMob, ModuleConnect.CACHE_MOBILE, null);
            string id_server = dtInstMob.Rows[0]["id_server"].ToString();
           // DataRow.ToString gives "" for DBNull, so each check in effect maps an empty column to
           // a default: null for ids, dates and status, "" for dh_alteracao, descricao and
           // identificacao, and "0" for coordinates.
           if(id_server == "" || id_server == null){id_server = null;} 
            string dh_criacao = dtInstMob.Rows[0]["dh_criacao"].ToString();
            if(dh_criacao == "" || dh_criacao == null){dh_criacao = null;} 
            string dh_alteracao = dtInstMob.Rows[0]["dh_alteracao"].ToString();
            if(dh_alteracao == "" || dh_alteracao == null){dh_alteracao = "";} 
            string enviado = dtInstMob.Rows[0]["enviado"].ToString();
            if(enviado == "" || enviado == null){enviado = null;} 
            string latitude = dtInstMob.Rows[0]["latitude"].ToString();
            if(latitude == "" || latitude == null){latitude = "0";}
            string longitude = dtInstMob.Rows[0]["longitude"].ToString();
            if(longitude == "" || longitude == null){longitude = "0";}
            string descricao = dtInstMob.Rows[0]["descricao"].ToString();
            if(descricao == "" || descricao == null){descricao = "";} 
            string identificacao = dtInstMob.Rows[0]["identificacao"].ToString();
            if(identificacao == "" || identificacao == null){identificacao = "";} 
            string status = dtInstMob.Rows[0]["status"].ToString();
            // dtConclusao is the mobile component 5 value from the main query, so any non-empty
            // conclusion overrides the mobile status here.
            if(status == "" || status == null){status = null;}
            //Se a FAA está sendo enviada como concluída para o computador(a base preferencial), a FAA passa a ser gravada como concluída.
            if (dtConclusao != "")
                status = "2";
            string usuario_id = dtInstMob.Rows[0]["usuario_id"].ToString();
            if(usuario_id == "" || usuario_id == null){usuario_id = null;} 
            string container_id = dtInstMob.Rows[0]["container_id"].ToString();
            if(container_id == "" || container_id == null){container_id = null;} 

            // Every inserted instance is stamped with the collector's device info; the serial goes
            // into the equipamento column.
            String competencia = infoAparelho[0];
            String cnes = infoAparelho[1];
            String co_equipe = infoAparelho[2];
            String equipamento = infoAparelho[3];

            Dictionary<string, object> values = new Dictionary<string, object>();
                                                                                      
            values.Add("id_server", id_server); 
						values.Add("dh_criacao", dh_criacao); 
						values.Add("dh_alteracao", dh_alteracao); 
						values.Add("enviado", enviado); 
						values.Add("latitude", latitude); 
						values.Add("longitude", longitude); 
						values.Add("descricao", descricao); 
						values.Add("identificacao", identificacao); 
						values.Add("status", status); 
						values.Add("usuario_id", usuario_id); 
						values.Add("container_id", container_id);                                       
            // These four columns come from the device info, not from the mobile instance row.
            // InsertSQLCE returns the new row's id, which becomes the instancia_id of every copied
            // value.
            values.Add("co_equipe", co_equipe);
            values.Add("cnes", cnes);
            values.Add("competencia", competencia);
            values.Add("equipamento", equipamento);

            //executa a insercao no banco
            long idInstanciaLocal = ModuleConnect.InsertSQLCE("form_instancia", values, ModuleConnect.LOCAL_DATABASE);

            //inserindo os valores da instancia
            inserirNovosValores(idInstanciaMobile, idInstanciaLocal);
            
        }

        private void inserirNovosValores(String instIdMobile, long instanciaId)
        {
            // Copies every value of the mobile instance, whatever its component, re-pointing
            // instancia_id to the local instance. dh_criacao is kept as is, which later lets
            // updates match rows by creation stamp.
            string sqlValorMob = "SELECT * FROM valor WHERE instancia_id = " + numeroSql(instIdMobile);
            DataTable dtValorMob = ModuleConnect.executeSQLiteResult(sqlValorMob, ModuleConnect.CACHE_MOBILE, null);
            for (int i = 0; i < dtValorMob.Rows.Count; i++)
            {
                string valor = dtValorMob.Rows[i]["valor"].ToString();
                string dh_criacao = dtValorMob.Rows[i]["dh_criacao"].ToString();
                // Empty text becomes null for each column except valor, which is copied as it
                // stands.
                if (dh_criacao == "")
                    dh_criacao = null;
                string dh_alteracao = dtValorMob.Rows[i]["dh_alteracao"].ToString();
                if (dh_alteracao == "")
                    dh_alteracao = null;
                string linha = dtValorMob.Rows[i]["linha"].ToString();
                if (linha == "")
                    linha = null;
                string componente_id = dtValorMob.Rows[i]["componente_id"].ToString();
                if (componente_id == "")
                    componente_id = null;
                string container_id = dtValorMob.Rows[i]["container_id"].ToString();
                if (container_id == "")
                    container_id = null;
                string container_repetivel_id = dtValorMob.Rows[i]["container_repetivel_id"].ToString();
                if (container_repetivel_id == "")
                    container_repetivel_id = null;
                string titulo_container = dtValorMob.Rows[i]["titulo_container"].ToString();
                if (titulo_container == "")
                    titulo_container = null;
                string titulo_componente = dtValorMob.Rows[i]["titulo_componente"].ToString();
                if (titulo_componente == "")
                    titulo_componente = null;


                Dictionary<string, object> valoresInsere = new Dictionary<string, object>();
                valoresInsere.Add("valor", valor);
                valoresInsere.Add("dh_criacao", dh_criacao);
                valoresInsere.Add("dh_alteracao", dh_alteracao);
                valoresInsere.Add("linha", linha);
                valoresInsere.Add("instancia_id", instanciaId);
                valoresInsere.Add("componente_id", componente_id);
                valoresInsere.Add("container_id", container_id);
                valoresInsere.Add("container_repetivel_id", container_repetivel_id);
                valoresInsere.Add("titulo_container", titulo_container);
                valoresInsere.Add("titulo_componente", titulo_componente);
                ModuleConnect.InsertSQLCE("form_valor", valoresInsere, ModuleConnect.LOCAL_DATABASE);

            }   
        }

        /// <summary>
        /// atualiza no banco de dados o atendimento local com os dados do Coletor
        /// </summary>
        /// <param name="dtAtMob"></param>
        /// <param name="idxAtMob"></param>
        /// <param name="dtAtLocal"></param>
        /// <param name="idxAtLocal"></param>
        private void atualizarAtendimento(DataTable dtAtMob, int idxAtMob, DataTable dtAtLocal, int idxAtLocal)
        {
            // Both stamps use the format yyyyMMdd HH:mm:ss. A missing or blank stamp becomes the
            // 19010101 00:00:00 fallback, so a real mobile stamp beats a blank local one. Text in
            // any other format throws, and the error reaches RunWorkerCompleted.
            DateTime d1 = DateTime.ParseExact( dtAtMob.Rows[idxAtMob]["inst_dh_alteracao"] == null || dtAtMob.Rows[idxAtMob]["inst_dh_alteracao"] is DBNull 
                                               || dtAtMob.Rows[idxAtMob]["inst_dh_alteracao"].ToString().Trim().Length == 0 
                                               ? "19010101 00:00:00" : dtAtMob.Rows[idxAtMob]["inst_dh_alteracao"].ToString(), 
                                               "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
            DateTime d2 = DateTime.ParseExact( dtAtLocal.Rows[idxAtLocal]["dh_alteracao"] == null || dtAtLocal.Rows[idxAtLocal]["dh_alteracao"] is DBNull 
                                               || dtAtLocal.Rows[idxAtLocal]["dh_alteracao"].ToString().Trim().Length == 0
                                               ? "19010101 00:00:00" : dtAtLocal.Rows[idxAtLocal]["dh_alteracao"].ToString(), 
                                               "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);

            //se a instanciaMob for mais recente que a instanciaLocal => atualizar           
            if ( d1.CompareTo(d2) > 0 )
            {
                //informa que a instancia foi atualizada
                Dictionary<string, object> values = new Dictionary<string, object>();
                // Stores the mobile stamp unchanged, so the next sync compares against it. Status
                // is forced to 2 whatever the mobile status was.
                values.Add("dh_alteracao", dtAtMob.Rows[idxAtMob]["inst_dh_alteracao"].ToString());
                values.Add("status", 2);    //as FAA's passam a ser gravadas como concluídas

                // Order matters: the instance row is updated first, then its existing values, and
                // then procedure lines not yet present locally are appended.
                ModuleConnect.UpdateSQLCE( "form_instancia", values, ModuleConnect.LOCAL_DATABASE, "id = " + numeroSql(dtAtLocal.Rows[idxAtLocal]["id"].ToString()) );

                
                //atualizando os valores da instancia
                string idInstLocal = dtAtLocal.Rows[idxAtLocal]["id"].ToString();
                string idInstMob = dtAtMob.Rows[idxAtMob]["instancia_id"].ToString();
                atualizaValoresAtendimento(idInstLocal, idInstMob);

                //tratamento de procedimentos
                syncProcedimentos(idInstLocal, idInstMob);
            }
        }

        private void atualizaValoresAtendimento(string instanciaIdLocal, string instanciaIdMobile)
        {
            // Only mobile values carrying an alteration stamp are pushed; values never changed on
            // the collector leave their local copies untouched.
            string sqlValorMob = "select * from valor where instancia_id = " + numeroSql(instanciaIdMobile) +
                                 " and dh_alteracao is not null";
            DataTable dtValorMob = ModuleConnect.executeSQLiteResult(sqlValorMob, ModuleConnect.CACHE_MOBILE, null);

            for (int i = 0; i < dtValorMob.Rows.Count; i++)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("valor", dtValorMob.Rows[i]["valor"].ToString());
                values.Add("dh_alteracao", dtValorMob.Rows[i]["dh_alteracao"]);

                string componente_id = dtValorMob.Rows[i]["componente_id"].ToString();
                string container_id = dtValorMob.Rows[i]["container_id"].ToString();
                // A positive componente_id selects the local row by component; an empty or
                // non-positive one, such as "0", falls back to container_id. Non-numeric text
                // makes int.Parse throw.
                string filtro_componente_ou_container = componente_id != "" && int.Parse(componente_id) > 0 ?
                                                        " componente_id = " + numeroSql(componente_id) : " container_id = " + numeroSql(container_id);
                string dh_criacao = dtValorMob.Rows[i]["dh_criacao"].ToString();

                // Local rows are also matched on dh_criacao, so only a local copy with the same
                // creation stamp as the mobile value receives the new text.
                ModuleConnect.UpdateSQLCE("form_valor", values, ModuleConnect.LOCAL_DATABASE, " instancia_id = " + numeroSql(instanciaIdLocal) +
                                                                 " and " + filtro_componente_ou_container +
                                                                 " and dh_criacao = '" + escapaSql(dh_criacao) + "'");
            }   
        }

        private static void syncProcedimentos(string instanciaIdLocal, string instanciaIdMobile)
        {
            // Procedure lines are component 49 rows with a positive linha; here instancia_id is
            // compared as a quoted literal.
            string sqlLocal = "SELECT linha, valor, dh_criacao FROM form_valor WHERE linha > 0 and componente_id = 49 AND instancia_id = '" + escapaSql(instanciaIdLocal) + "'";
            DataTable dtProcedLocal = new DataTable();
            dtProcedLocal = ModuleConnect.ReadSQLCEDataTable(sqlLocal, ModuleConnect.LOCAL_DATABASE);

            string sqlMobile = "SELECT linha, valor, dh_criacao FROM valor WHERE linha > 0 and componente_id = 49 AND instancia_id = '" + escapaSql(instanciaIdMobile) + "'";
            DataTable dtProcedMob = new DataTable();
            dtProcedMob = ModuleConnect.executeSQLiteResult(sqlMobile, ModuleConnect.CACHE_MOBILE, null);
            for (int i = 0; i < dtProcedMob.Rows.Count; i++)
            {
                // A mobile procedure counts as new when no local component 49 row of the instance
                // has the same dh_criacao.
                bool proced_novo = true;
                for (int j = 0; j < dtProcedLocal.Rows.Count; j++)
                {
                    if (dtProcedMob.Rows[i]["dh_criacao"].ToString() == dtProcedLocal.Rows[j]["dh_criacao"].ToString()){
                        proced_novo = false;
                        break;
                    }
                }
                if(proced_novo){
                    // Passes the mobile linha so that every value on that line is copied, not only
                    // the component 49 row.
                    salvarProcedimentoBanco(instanciaIdMobile, instanciaIdLocal, dtProcedMob.Rows[i]["linha"].ToString());
                }
                
            }
        }

        private static void salvarProcedimentoBanco(string instanciaIdMobile, string instanciaIdLocal, string linha)
        {
            #region NProcedimento

            // The maximum is taken over all components of the local instance. Each call reads it
            // again after earlier calls have inserted rows, so successive new procedures get
            // consecutive lines: a maximum of 3 yields 4, then 5.
            string sqlContLocal = "select max(linha) linha from form_valor where linha > 0 and instancia_id = " + numeroSql(instanciaIdLocal);

            DataTable dtMaxLinhaLocal = ModuleConnect.ReadSQLCEDataTable(sqlContLocal, ModuleConnect.LOCAL_DATABASE);
            int linhaNova = 1;
            if (dtMaxLinhaLocal.Rows.Count > 0 && dtMaxLinhaLocal.Rows[0]["linha"].ToString().Trim().Length > 0)
            {
                linhaNova = int.Parse(dtMaxLinhaLocal.Rows[0]["linha"].ToString()) + 1;
            }

            #endregion





            string sqlBuscaProcedimento;
            // Selects every mobile value on that line of the instance, so the whole procedure row
            // moves together under linhaNova.
            sqlBuscaProcedimento = "SELECT * "
                +" FROM valor "
                +" WHERE linha = "+ numeroSql(linha) +" AND instancia_id = '" + escapaSql(instanciaIdMobile) + "'";
            
            DataTable dtBuscaProcedimento = new DataTable();
            dtBuscaProcedimento = ModuleConnect.executeSQLiteResult(sqlBuscaProcedimento, ModuleConnect.CACHE_MOBILE, null);

            for (int i = 0; i < dtBuscaProcedimento.Rows.Count; i++)
            {
                
                    string valor_procedimento = dtBuscaProcedimento.Rows[i]["valor"].ToString();
                    string dh_criacao_procedimento = dtBuscaProcedimento.Rows[i]["dh_criacao"].ToString();
                    string dh_alteracao_procedimento = dtBuscaProcedimento.Rows[i]["dh_alteracao"].ToString();
                    string componente_id_procedimento = dtBuscaProcedimento.Rows[i]["componente_id"].ToString();
                    string container_id_procedimento = dtBuscaProcedimento.Rows[i]["container_id"].ToString();
                    string container_repetivel_id_procedimento = dtBuscaProcedimento.Rows[i]["container_repetivel_id"].ToString();
                    string titulo_container_procedimento = dtBuscaProcedimento.Rows[i]["titulo_container"].ToString();
                    string titulo_componente_procedimento = dtBuscaProcedimento.Rows[i]["titulo_componente"].ToString();


                    string sqlInsereProcedimento;
                    // Every column, including linhaNova and the ids, is written as a quoted
                    // literal. Empty mobile fields are stored as '' here, not as null as in
                    // inserirNovosValores.
                    sqlInsereProcedimento = "INSERT INTO form_valor(valor,dh_criacao,dh_alteracao,linha,instancia_id,componente_id,container_id,container_repetivel_id,titulo_container,titulo_componente) VALUES('" + escapaSql(valor_procedimento)
                                    + "','" + escapaSql(dh_criacao_procedimento)
                                    + "','" + escapaSql(dh_alteracao_procedimento)
                                    + "','" + linhaNova
                                    + "','" + escapaSql(instanciaIdLocal)
                                    + "','" + escapaSql(componente_id_procedimento)
                                    + "','" + escapaSql(container_id_procedimento)
                                    + "','" + escapaSql(container_repetivel_id_procedimento)
                                    + "','" + escapaSql(titulo_container_procedimento)
                                    + "','" + escapaSql(titulo_componente_procedimento) + "')";
                    ModuleConnect.InsertOrUpdateSQLCE(sqlInsereProcedimento, ModuleConnect.LOCAL_DATABASE);
            }

            
            

            
        }

        private void SoncronizaAtendimentos_Shown(object sender, EventArgs e)
        {
            // Starts the worker; this handler runs on the UI thread and returns at once.
            sincronizar();
        }

        public void sincronizar() {
            // A new worker is created on each call. DoWork runs sincronizarAtendimentos off the UI
            // thread, and WorkerReportsProgress is set so that the progress check in the loop
            // passes.
            BackgroundWorker bgWorker = new BackgroundWorker();

            bgWorker.DoWork += sincronizarAtendimentos;
            bgWorker.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            bgWorker.ProgressChanged += backgroundWorker1_ProgressChanged;
            bgWorker.WorkerReportsProgress = true;
            bgWorker.RunWorkerAsync();
        }

        private String[] syncGetDispositivoInfo() {

            // Entries stay null when the query returns no table. An empty table makes Rows[0]
            // throw.
            String[] retorno = new String[4];

            string sql = "SELECT * FROM info_aparelho";
            DataTable dtValor = ModuleConnect.executeSQLiteResult(sql, ModuleConnect.CACHE_MOBILE, null);
            if ( dtValor != null ) {
                retorno[ 0 ] = dtValor.Rows[ 0 ][ "competencia" ].ToString();
                retorno[ 1 ] = dtValor.Rows[ 0 ][ "cnes" ].ToString();
                retorno[ 2 ] = dtValor.Rows[ 0 ][ "equipe" ].ToString();
                retorno[ 3 ] = dtValor.Rows[ 0 ][ "serial" ].ToString();
            }

            return retorno;

        }

        private static string escapaSql(string valor)
        {
            // Doubles single quotes for use inside a quoted SQL literal, so d'agua becomes
            // d''agua; null is returned unchanged.
            return valor == null ? null : valor.Replace("'", "''");
        }

        private static string numeroSql(string valor)
        {
            // Parses the text as a long and prints it back in invariant culture, so only an
            // optional sign and digits reach the SQL: " 42" gives "42", while "" or "12a" throws
            // FormatException.
            return long.Parse(valor, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

    }
}
