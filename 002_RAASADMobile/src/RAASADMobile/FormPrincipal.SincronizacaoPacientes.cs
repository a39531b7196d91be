/*
 * Moves patient records and their open form answers between three stores addressed through
 * ModuleConnect: the SQLite store `CACHE_MOBILE`, and the SQL CE stores `LOCAL_DATABASE` and
 * `CACHE_DESKTOP`. `sincronizarPacientes` is the entry point for patients. It first checks the
 * connected device and its team, then either merges mobile patients into the desktop cache
 * (download), or wipes the mobile `instancia`, `valor` and `info_paciente` tables and refills
 * them. The refill writes each patient of the team through `insertUpdatePaciente` and their open
 * attendance through `insertAtendimentos`. The remaining methods copy mobile `valor` rows into
 * local `form_valor`: a whole instance under a new id, only changed values, or only missing
 * procedure lines. Every statement is built by string concatenation, with each text value passed
 * through `escapaSql`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using RAASADMobile.PortableDevice;
using RAASADMobile.Module;
using RAASADMobile.Objects;

namespace RAASADMobile
{
    public partial class FormPrincipal : Form
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b. A null input returns null, and concatenating null into the SQL yields
        /// nothing, so a null value ends up as an empty literal ''.
        /// </summary>
        private static string escapaSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Pushes edited answers from a mobile instance into the matching local instance. Only
        /// mobile rows with a non-null dh_alteracao are read, and each one overwrites valor and
        /// dh_alteracao of the local form_valor row with the same field key and the same dh_criacao
        /// text.
        /// </summary>
        private void atualizaValoresAtendimento(string instanciaIdLocal, 
                                                    string instanciaIdMobile){

            // SELECIONA OS VALORES QUE SAO DIFERENTES
            string sql = "select * from valor where instancia_id = '" + escapaSql(instanciaIdMobile) + "' and dh_alteracao is not null";
            DataTable dt = ModuleConnect.executeSQLiteResult(sql,ModuleConnect.CACHE_MOBILE); //MOBILE

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Dictionary<string, object> inserirValor = new Dictionary<string, object>();

                // valor is sent as text while dh_alteracao is passed as the raw cell object, so
                // its type is whatever the SQLite read produced.
                inserirValor.Add("valor", dt.Rows[i]["valor"].ToString());
                inserirValor.Add("dh_alteracao",  dt.Rows[i]["dh_alteracao"]);

                // The field key is componente_id when it parses to a number above zero, otherwise
                // container_id. For example, an empty or "0" componente_id matches on container_id
                // instead. A non-empty, non-numeric componente_id makes Int32.Parse throw and
                // stops the loop.
                System.String componenteId = dt.Rows[i]["componente_id"].ToString();
                System.String containerId = dt.Rows[i]["container_id"].ToString();

                // ATUALIZA QUANDO É COMPONENTE
                string sqlUpdateCondition = (componenteId != "" && System.Int32.Parse(componenteId) > 0) ?
                                                " componente_id = '" + escapaSql(componenteId) + "'" : " container_id = '" + escapaSql(containerId) + "'";

                // dh_criacao is matched as text, so both stores must hold the creation time in the
                // same textual form for a row to be found.
                String dhCriacao = dt.Rows[i]["dh_criacao"].ToString();

                // The WHERE clause combines local instance id, field key and creation time, so
                // each mobile row targets only the local row(s) that share all three.
                ModuleConnect.UpdateSQLCE("form_valor", inserirValor,
                    ModuleConnect.LOCAL_DATABASE, " instancia_id = '" + escapaSql(instanciaIdLocal) + "' and " +
                    sqlUpdateCondition + " and dh_criacao = '" + escapaSql(dhCriacao) + "'");
            }
            
        }


        /// <summary>
        /// Copies procedure lines that exist on the mobile instance but not on the local one. Both
        /// sides are restricted to linha &gt; 0 and componente_id 49. A mobile row counts as
        /// already present when any local row has the same dh_criacao text. Each absent one has its
        /// whole linha copied by salvarProcedimentoBanco.
        /// </summary>
        private static void syncProcedimentos(String instanciaIdLocal, String instanciaIdMobile) {

            string sql = "SELECT linha, valor, dh_criacao FROM form_valor WHERE linha > 0 and componente_id = 49 AND instancia_id = '" + escapaSql(instanciaIdLocal) + "'";
            DataTable dataTableLocal = new DataTable();
            // The local side is read from SQL CE and the mobile side from SQLite. The two queries
            // select the same columns so the loops below can compare them directly.
            dataTableLocal = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE); //LOCAL

            string sqlMobile = "SELECT linha, valor, dh_criacao FROM valor WHERE linha > 0 and componente_id = 49 AND instancia_id = '" + escapaSql(instanciaIdMobile) + "'";
            DataTable dataTableMobile = new DataTable();
            dataTableMobile = ModuleConnect.executeSQLiteResult(sqlMobile, ModuleConnect.CACHE_MOBILE); //MOBILE

            for (int i = 0; i < dataTableMobile.Rows.Count; i++) {

                // Starts as true and flips to false at the first local row with an equal
                // dh_criacao; the inner loop then stops early.
                Boolean insert = true;

                for (int j = 0; j < dataTableLocal.Rows.Count; j++) {
                    // ToString is compared, so a DBNull on both sides gives "" == "" and counts as
                    // a match.
                    if (dataTableMobile.Rows[i]["dh_criacao"].ToString() == 
                        dataTableLocal.Rows[j]["dh_criacao"].ToString()) {
                        insert = false;
                        break;
                    }
                }

                // Only mobile rows with no creation-time match reach the copy. The linha passed is
                // the mobile line number, which salvarProcedimentoBanco renumbers on the local
                // side.
                if (insert) {
                    // INSERIR

                    salvarProcedimentoBanco(instanciaIdMobile, instanciaIdLocal, 
                        dataTableMobile.Rows[i]["linha"].ToString());

                }


            }


        }

        /// <summary>
        /// Copies every mobile valor row of one linha into local form_valor under a fresh line
        /// number. The number is one more than the highest positive linha already in the local
        /// instance. All other columns are kept, and instancia_id is replaced with the local id.
        /// </summary>
        private static void salvarProcedimentoBanco(String instanciaIdMobile, String instanciaIdLocal, String linha) {

            // PEGA UM NOVO VALOR DE LINHA
            String sqlLinha = "select max(linha) linha from form_valor where linha > 0 and instancia_id = '" + escapaSql(instanciaIdLocal) + "'";
            System.Data.DataTable dtLinha = ModuleConnect.ReadSQLCEDataTable(sqlLinha, ModuleConnect.LOCAL_DATABASE);

            int numeroLinha = 1;
            // MAX over no matching rows still returns one row whose value is NULL, which reads as
            // "", so numeroLinha stays 1. If the local max is 3, the copied rows get linha 4.
            if (dtLinha.Rows.Count > 0 && dtLinha.Rows[0]["linha"].ToString().Trim() != "") {
                numeroLinha = int.Parse(dtLinha.Rows[0]["linha"].ToString()) + 1;
            }

            // The mobile rows are selected by the mobile line number and mobile instance, with no
            // componente filter, so every field of that line is copied, not only the componente 49
            // row.
            string sqlProcLocal = "SELECT *  FROM valor  WHERE linha = '" + escapaSql(linha) + "' AND instancia_id = '" + escapaSql(instanciaIdMobile) + "'";
            DataTable dadosProc = new DataTable();
            dadosProc = ModuleConnect.executeSQLiteResult(sqlProcLocal, ModuleConnect.CACHE_MOBILE); //MOBILE
            // Each copied row keeps its own dh_criacao, dh_alteracao, componente, container and
            // titles. Only linha and instancia_id differ from the mobile row, and every row of the
            // line gets the same new numeroLinha.
            for (int kProc = 0; kProc < dadosProc.Rows.Count; kProc++)
            {

                String valor = dadosProc.Rows[kProc]["valor"].ToString();
                String dhCriacao = dadosProc.Rows[kProc]["dh_criacao"].ToString();
                String dhAlteracao = dadosProc.Rows[kProc]["dh_alteracao"].ToString();
                String componenteId = dadosProc.Rows[kProc]["componente_id"].ToString();
                String containerId = dadosProc.Rows[kProc]["container_id"].ToString();
                String containerRepetivelId = dadosProc.Rows[kProc]["container_repetivel_id"].ToString();
                String tituloContainer = dadosProc.Rows[kProc]["titulo_container"].ToString();
                String tituloComponente = dadosProc.Rows[kProc]["titulo_componente"].ToString();

                String sqlInserirProcedimento = "INSERT INTO form_valor(valor,dh_criacao,dh_alteracao,linha,instancia_id,componente_id,container_id,container_repetivel_id,titulo_container,titulo_componente) VALUES('" + escapaSql(valor) +
                                                    "','" + escapaSql(dhCriacao) + "','" + escapaSql(dhAlteracao) + "','" + numeroLinha + "','" +
                                                    escapaSql(instanciaIdLocal) + "','" + escapaSql(componenteId) + "','" + escapaSql(containerId) + "','" + escapaSql(containerRepetivelId) + "','" +
                                                    escapaSql(tituloContainer) + "','" + escapaSql(tituloComponente) + "')";
                ModuleConnect.InsertOrUpdateSQLCE(sqlInserirProcedimento, ModuleConnect.LOCAL_DATABASE); //LOCAL
            }

        }

        /// <summary>
        /// Receives an InstanciaId as a plain object and copies all mobile valor rows of
        /// instanciaIdOld into local form_valor, re-keyed to instanciaIdNew. If obj is not an
        /// InstanciaId, `as` yields null and reading instanciaIdOld throws NullReferenceException.
        /// </summary>
        private static void syncTabValor(Object obj)
        {
            RAASADMobile.Objects.InstanciaId instanciaIdEnvio = obj as Objects.InstanciaId;

            // Atributos da tabela valor
            String strSql = "SELECT * FROM valor WHERE instancia_id = '" + escapaSql(instanciaIdEnvio.instanciaIdOld) + "'";
            DataTable dt = new DataTable();

            // Locking on the passed InstanciaId makes callers that share the same object run this
            // read-and-insert one at a time. Calls with different objects are not serialized.
            lock (instanciaIdEnvio)
            {
                dt = ModuleConnect.executeSQLiteResult(strSql, ModuleConnect.CACHE_MOBILE);
                if (dt != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        String valor = dt.Rows[i]["valor"].ToString();
                        String dhCriacao = dt.Rows[i]["dh_criacao"].ToString();
                        // DBNull.ToString() is empty, so a NULL cell and empty text both arrive
                        // here as "" and are handled alike.
                        if (dhCriacao == "")
                        {
                            dhCriacao = null;
                        }
                        String dhAlteracao = dt.Rows[i]["dh_alteracao"].ToString();
                        if (dhAlteracao == "")
                        {
                            dhAlteracao = null;
                        }

                        String linha = dt.Rows[i]["linha"].ToString();
                        if (linha == "")
                        {
                            linha = null;
                        }
                        // The only column not taken from the mobile row: the instance id comes
                        // from instanciaIdNew, so the copy belongs to the local instance.
                        String instanciaId = instanciaIdEnvio.instanciaIdNew;
                        String componenteId = dt.Rows[i]["componente_id"].ToString();
                        if (componenteId == "")
                        {
                            componenteId = null;
                        }
                        String containerId = dt.Rows[i]["container_id"].ToString();
                        if (containerId == "")
                        {
                            containerId = null;
                        }
                        String containerRepetivelId = dt.Rows[i]["container_repetivel_id"].ToString();
                        if (containerRepetivelId == "")
                        {
                            containerRepetivelId = null;
                        }
                        String tituloContainer = dt.Rows[i]["titulo_container"].ToString();
                        if (tituloContainer == "")
                        {
                            tituloContainer = null;
                        }
                        String tituloComponente = dt.Rows[i]["titulo_componente"].ToString();
                        if (tituloComponente == "")
                        {
                            tituloComponente = null;
                        }

                        // Every column, numeric ids and linha included, is written as a quoted
                        // text literal.
                        String strValor = "INSERT INTO form_valor(valor,dh_criacao,dh_alteracao,linha,"
                                                +"instancia_id,componente_id,container_id,container_repetivel_id,"
                                                +"titulo_container,titulo_componente) VALUES('"
                                            + escapaSql(valor) + "','"
                                            + escapaSql(dhCriacao) + "','"
                                            + escapaSql(dhAlteracao) + "','"
                                            + escapaSql(linha) + "','"
                                            + escapaSql(instanciaId) + "','"
                                            + escapaSql(componenteId) + "','"
                                            + escapaSql(containerId) + "','"
                                            + escapaSql(containerRepetivelId) + "','"
                                            + escapaSql(tituloContainer) + "','"
                                            + escapaSql(tituloComponente) + "')";

                        // A failed insert shows a message box for that row and the loop continues
                        // with the next row, so a partial copy is possible.
                        if (!ModuleConnect.InsertOrUpdateSQLCE(strValor, ModuleConnect.LOCAL_DATABASE))//LOCAL
                        {
                            MessageBox.Show("Erro ao INSERIR procedimentos.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns competencia, cnes, equipe and serial, in that order, taken from the first
        /// info_aparelho row. When the query returns null or no rows, all four entries stay null,
        /// and callers must expect that.
        /// </summary>
        private String[] syncGetDispositivoInfo()
        {
            String[] dispositivoInfo = new String[4];

            String strSql = "SELECT * FROM info_aparelho";
            DataTable dt = new DataTable();
            dt = ModuleConnect.executeSQLiteResult(strSql, ModuleConnect.CACHE_MOBILE);
            if (dt != null && dt.Rows.Count > 0)
            {
                dispositivoInfo[0] = dt.Rows[0]["competencia"].ToString();
                dispositivoInfo[1] = dt.Rows[0]["cnes"].ToString();
                dispositivoInfo[2] = dt.Rows[0]["equipe"].ToString();
                dispositivoInfo[3] = dt.Rows[0]["serial"].ToString();
            }

            return dispositivoInfo;
        }

        //Atualiza o status da sincronização na tabela status
        public void AtualizaStatusSincronizacaoDevice()
        {
            // Moves every status row marked STATUS_DB_MOBILE_SINCRONIZAR to
            // STATUS_DB_MOBILE_SINCRONIZADO in the mobile store.
            string sqlUpdateDevice = "UPDATE status SET id_status=" + STATUS_DB_MOBILE_SINCRONIZADO + " WHERE id_status=" + STATUS_DB_MOBILE_SINCRONIZAR;
            if (ModuleConnect.executeSQLiteInsert(sqlUpdateDevice, ModuleConnect.CACHE_MOBILE))
            {

                // The recharge runs only when executeSQLiteInsert reports success for the status
                // update.
                PortableRecharge portable = new PortableRecharge();
                portable.rechargeDevice(RECHARGE_TMP);

            }

            // Runs whether or not the status update succeeded, so the sync is finished in both
            // cases.
            finishSyncronize();
        }

        /// <summary>
        /// Returns false after showing a warning when no device serial is active, the serial has no
        /// mob_dispositivo row, or the team has no mob_equipe row. Otherwise it performs the
        /// download or upload and returns true. download true merges mobile patients into
        /// CACHE_DESKTOP; download false rebuilds the mobile patient tables.
        /// </summary>
        public static bool sincronizarPacientes(bool download) {
            DataTable pacientes = new DataTable();
            // Every path that reaches the sync below reassigns this from tipo_equipe; the initial
            // true is never used for the decision.
            bool ehEMAD = true;
            String coEquipe = "";

            //Valida se o device está conectado e qual o co_equipe
            if (SERIAL_DEVICE_ATIVO != null && SERIAL_DEVICE_ATIVO != string.Empty)
            {
                // Only the first mob_dispositivo row for the serial is used to decide the team.
                String sql = "select co_equipe from mob_dispositivo where serial_equip = '" + escapaSql(SERIAL_DEVICE_ATIVO) + "'";
                String tipoEquipe = "";
                DataTable dados = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
                if (dados.Rows.Count > 0)
                {
                    coEquipe = dados.Rows[0][0].ToString();
                } else
                {
                    MessageBox.Show("O equipamento ainda não está cadastrado. Favor cadastrá-lo.",  
                        "Equipamento não cadastrado", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                sql = "select tipo_equipe from mob_equipe where co_equipe = '" + escapaSql(coEquipe) + "'";
                dados = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
                if (dados.Rows.Count > 0)
                {
                    tipoEquipe = dados.Rows[0][0].ToString();
                }
                else
                {
                    MessageBox.Show("Não foi possível determinar a equipe do equipamento.",
                        "Equipamento não cadastrado corretamente",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // Exact, case-sensitive comparison, so any other tipo_equipe, including "emad" in
                // lower case, takes the non-EMAD branch.
                ehEMAD = tipoEquipe.Equals("EMAD");
            } else
            {
                MessageBox.Show("O equipamento ainda não está conectado. Favor conectá-lo.",
                        "Equipamento não conectado",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (download)
            {
                //Faz a comparação remótamente
                String sql = "SELECT * FROM info_paciente";
                // Each mobile patient goes through insertUpdatePaciente, which inserts unknown CNS
                // values and overwrites known ones only when the mobile copy is newer.
                pacientes = ModuleConnect.executeSQLiteResult(sql, ModuleConnect.CACHE_MOBILE);

                for (int i = 0; i < pacientes.Rows.Count; i++)
                {
                    Paciente p = recuperaPaciente(pacientes.Rows[i]);
                    insertUpdatePaciente(p, ModuleConnect.CACHE_DESKTOP);
                }

            }
            else
            {
                // Insere as tabelas de instância e valor mas limpa antes para não dar falha no CNS
                ModuleConnect.ClearSQLiteTable("instancia", ModuleConnect.CACHE_MOBILE);
                // Because these tables are emptied first, insertUpdatePaciente starts from an
                // empty mobile info_paciente. insertAtendimentos only finds mobile instances
                // created earlier in this same run.
                ModuleConnect.ClearSQLiteTable("valor", ModuleConnect.CACHE_MOBILE);
                ModuleConnect.ClearSQLiteTable("info_paciente", ModuleConnect.CACHE_MOBILE);

                //Verifica se é EMAD ou EMAP para saber quais pacientes vai relacionar
                if (ehEMAD)
                {
                    // An EMAD device receives only patients whose id_equipe is its own team code.
                    String sql = "select * from info_paciente where id_equipe = '" + escapaSql(coEquipe) + "'";
                    DataTable dados = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.CACHE_DESKTOP);
                    for (int i = 0; i < dados.Rows.Count; i++)
                    {
                        Paciente p = recuperaPaciente(dados.Rows[i]);
                        insertUpdatePaciente(p, ModuleConnect.CACHE_MOBILE);
                        insertAtendimentos(p);
                    }
                }
                else
                {
                    String sql = "select id_equipe_emad from mob_emad_emap where id_equipe_emap = '" + escapaSql(coEquipe) + "'";
                    DataTable dados = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
                    // The IN list always starts with the device's own team and then adds each
                    // linked EMAD team, e.g. own A linked to B and C gives ('A','B','C'). With no
                    // links it is just ('A').
                    String coEquipes = "'" + escapaSql(coEquipe) + "'";
                    for (int i = 0; i < dados.Rows.Count; i++)
                    {
                        coEquipes += ",'" + escapaSql(dados.Rows[i][0].ToString()) + "'";
                    }
                    
                    sql = "select * from info_paciente where id_equipe in (" + coEquipes + ")";
                    dados = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.CACHE_DESKTOP);

                    for (int i = 0; i < dados.Rows.Count; i++)
                    {
                        Paciente p = recuperaPaciente(dados.Rows[i]);
                        insertUpdatePaciente(p, ModuleConnect.CACHE_MOBILE);
                        insertAtendimentos(p);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Copies one open attendance of a patient from local form_instancia/form_valor to the
        /// mobile instancia/valor tables. Open means the instance has a componente 32 value equal
        /// to the patient's cns and a componente 5 value that is empty or null. If the mobile store
        /// already has an instance for that cns, its rows are updated in place. Otherwise a new
        /// mobile instance and its values are inserted.
        /// </summary>
        private static void insertAtendimentos(Paciente paciente) {
            String sql = @"select inst.*
                                                    from form_instancia inst
                                                    inner join form_valor vlr
                                                    on vlr.instancia_id = inst.id
                                                    inner join form_valor vlr2
                                                    on vlr2.instancia_id = inst.id
                                                    where vlr.[componente_id] = 32 
                                                    and vlr2.componente_id = 5
                                                    and (vlr2.valor = '' or vlr2.valor is null)
                                                    and vlr.[valor] = '" + escapaSql(paciente.cns) + "'";

            DataTable inst = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
            // Patients with no open local instance are left without attendance on the mobile side.
            if (inst.Rows.Count > 0) {

                //Verifica se o atendimento existe na base mobile, se existir apagar e inserir novamente.
                // A criação de atendimento no mobile é feita com o cns
                String sqlInst = "select instancia_id from valor where componente_id = 32 and valor = '" + escapaSql(paciente.cns) + "'";
                DataTable dados = ModuleConnect.executeSQLiteResult(sqlInst, ModuleConnect.CACHE_MOBILE);
                String instanciaId = "";
                if (dados.Rows.Count > 0) {
                    // Only the first mobile instance holding the cns is used; an empty instanciaId
                    // selects the insert branch below.
                    instanciaId = dados.Rows[0]["instancia_id"].ToString();
                }

                // Only the first matching local instance is copied, even if the query returns
                // several.
                String instanciaIdLocal = inst.Rows[0]["id"].ToString();
                String sqlVal = "select * from form_valor where instancia_id = '" + escapaSql(instanciaIdLocal) + "'";
                DataTable vals = ModuleConnect.ReadSQLCEDataTable(sqlVal, ModuleConnect.LOCAL_DATABASE);

                // Filled by the instancia insert on the first iteration and reused as instancia_id
                // for every valor row inserted afterwards.
                long id = 0;

                for (int i = 0; i < vals.Rows.Count; i++)
                {
                    if (instanciaId != "")
                    {
                        // The instancia row is touched once, on the first value row. If the local
                        // instance has no form_valor rows, neither branch runs and the instancia
                        // is not updated or inserted.
                        if (i == 0)
                        {
                            Dictionary<string, object> upd = new Dictionary<string, object>();
                            upd.Add("dh_criacao", inst.Rows[0]["dh_criacao"]);
                            // A DBNull dh_alteracao becomes "", and missing coordinates become
                            // "0", before the update.
                            upd.Add("dh_alteracao", inst.Rows[0]["dh_alteracao"] != null &&
                                   !(inst.Rows[0]["dh_alteracao"] is DBNull) ? inst.Rows[0]["dh_alteracao"].ToString() : "");
                            upd.Add("latitude", (inst.Rows[0]["latitude"] is DBNull || inst.Rows[0]["latitude"] == null) ?
                                                        "0" : inst.Rows[0]["latitude"]);
                            upd.Add("longitude", (inst.Rows[0]["longitude"] is DBNull || inst.Rows[0]["longitude"] == null) ?
                                                        "0" : inst.Rows[0]["longitude"]);


                            ModuleConnect.Update("instancia", upd, "id = '" + escapaSql(instanciaId) + "'", ModuleConnect.CACHE_MOBILE, null);
                        }

                        String key = "";
                        // Same key rule as atualizaValoresAtendimento: componente_id "0" or blank
                        // selects the row by container_id, otherwise by componente_id.
                        if (vals.Rows[i]["componente_id"].ToString() == "0" || vals.Rows[i]["componente_id"].ToString().Trim() == "")
                        {
                            key = " container_id = '" + escapaSql(vals.Rows[i]["container_id"].ToString()) + "'";
                        }
                        else
                        {
                            key = " componente_id = '" + escapaSql(vals.Rows[i]["componente_id"].ToString()) + "'";
                        }

                        Dictionary<string, object> upd1 = new Dictionary<string, object>();
                        upd1.Add("valor", vals.Rows[i]["valor"]);

                        String dh = vals.Rows[i]["dh_criacao"].ToString();

                        // A mobile value row is updated only when its creation-time text, field
                        // key and mobile instance all match the local row. Rows that match nothing
                        // stay as they were.
                        String condition = "dh_criacao = '" + escapaSql(dh) + "' and "
                                            + key + " and instancia_id = '" + escapaSql(instanciaId) + "'";

                        ModuleConnect.Update("valor", upd1, condition,
                            ModuleConnect.CACHE_MOBILE, null);
                    }
                    else
                    {
                        // No mobile instance exists yet, so one is created from the local
                        // instancia columns and all its values are inserted fresh.
                        if (i == 0)
                        {
                            Dictionary<string, object> ins = new Dictionary<string, object>();
                            ins.Add("dh_criacao", inst.Rows[0]["dh_criacao"]);
                            ins.Add("dh_alteracao", (inst.Rows[0]["dh_alteracao"] == null ||
                                   inst.Rows[0]["dh_alteracao"] is DBNull) ? "" : inst.Rows[0]["dh_alteracao"]);
                            ins.Add("latitude", (inst.Rows[0]["latitude"] == null || inst.Rows[0]["latitude"] is DBNull) ?
                                                        (object)0 : inst.Rows[0]["latitude"]);
                            ins.Add("longitude", (inst.Rows[0]["longitude"] == null || inst.Rows[0]["longitude"] is DBNull) ?
                                                        (object)0 : inst.Rows[0]["longitude"]);
                            ins.Add("descricao", (inst.Rows[0]["descricao"] == null || inst.Rows[0]["descricao"] is DBNull) ?
                                                        "" : inst.Rows[0]["descricao"]);
                            ins.Add("identificacao", (inst.Rows[0]["identificacao"] == null || inst.Rows[0]["identificacao"] is DBNull) ?
                                                        "" : inst.Rows[0]["identificacao"]);
                            ins.Add("status", inst.Rows[0]["status"]);
                            ins.Add("usuario_id", inst.Rows[0]["usuario_id"]);
                            ins.Add("container_id", inst.Rows[0]["container_id"]);
                            ins.Add("id_server", inst.Rows[0]["id_server"]);
                            ins.Add("enviado", inst.Rows[0]["enviado"]);
                            // The new mobile id returned here becomes the instancia_id of each
                            // valor row inserted in this and later iterations.
                            id = ModuleConnect.Insert("instancia", ins, ModuleConnect.CACHE_MOBILE, null);
                        }

                        Dictionary<string, object> ins2 = new Dictionary<string, object>();
                        ins2.Add("valor", (vals.Rows[i]["valor"] == null || vals.Rows[i]["valor"] is DBNull) ?
                                                    "" : vals.Rows[i]["valor"]);
                        ins2.Add("dh_criacao", vals.Rows[i]["dh_criacao"]);
                        ins2.Add("dh_alteracao", (vals.Rows[i]["dh_alteracao"] == null || vals.Rows[i]["dh_alteracao"] is DBNull) ?
                                                    "" : vals.Rows[i]["dh_alteracao"]);
                        ins2.Add("linha", vals.Rows[i]["linha"]);
                        // id is the mobile instance created at i == 0, not the local
                        // instanciaIdLocal, so the values attach to the mobile copy.
                        ins2.Add("instancia_id", id);
                        ins2.Add("componente_id", vals.Rows[i]["componente_id"]);
                        ins2.Add("container_id", vals.Rows[i]["container_id"]);
                        ins2.Add("container_repetivel_id", vals.Rows[i]["container_repetivel_id"]);
                        ins2.Add("titulo_container", (vals.Rows[i]["titulo_container"] == null ||
                                    vals.Rows[i]["titulo_container"] is DBNull) ? "" : vals.Rows[i]["titulo_container"]);
                        ins2.Add("titulo_componente", (vals.Rows[i]["titulo_componente"] == null ||
                                    vals.Rows[i]["titulo_componente"] is DBNull) ? "" : vals.Rows[i]["titulo_componente"]);

                        ModuleConnect.Insert("valor", ins2, ModuleConnect.CACHE_MOBILE, null);
                    }
                }
            }
        }

        /// <summary>
        /// database must be CACHE_DESKTOP (read and written as SQL CE) or CACHE_MOBILE (SQLite).
        /// Any other value leaves dados null, and the Rows access below throws. An existing patient
        /// is found by cns and updated; an unknown cns is inserted.
        /// </summary>
        public static void insertUpdatePaciente(Paciente paciente, int database) {
            String sql = "SELECT dh_atualizacao FROM info_paciente WHERE cns = '" + escapaSql(paciente.cns) + "'";
            DataTable dados = null;
            if (database == ModuleConnect.CACHE_DESKTOP) {
                dados = ModuleConnect.ReadSQLCEDataTable(sql, database);
            } else if (database == ModuleConnect.CACHE_MOBILE) {
                dados = ModuleConnect.executeSQLiteResult(sql, database);
            }

            

            if (dados.Rows.Count > 0) {
                Object dh_atualizacao = dados.Rows[0][0];
                // With a blank stored timestamp, the update happens unless paciente.dhAlteracao is
                // DateTime.MinValue. Otherwise the stored text is parsed as "yyyyMMdd HH:mm:ss"
                // and the update happens only when it is strictly earlier than
                // paciente.dhAlteracao. An equal or later stored time skips the write, so
                // repeating the same sync changes nothing. Stored text in another format makes
                // ParseExact throw FormatException.
                Boolean insert = (dh_atualizacao is DBNull || dh_atualizacao == null || dh_atualizacao.ToString().Trim().Length == 0) ?
                        paciente.dhAlteracao != DateTime.MinValue :
                        DateTime.ParseExact(dados.Rows[0][0].ToString(), "yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).CompareTo(paciente.dhAlteracao) < 0;
                if (insert)
                {

                    //Atualiza o paciente
                    sql = "UPDATE info_paciente SET cns ='"
                        + escapaSql(paciente.cns) + "',nome ='"
                        + escapaSql(paciente.nome) + "',data_nascimento ='"
                        + escapaSql(paciente.data_nascimento) + "',nacionalidade ='"
                        + escapaSql(paciente.nacionalidade) + "',raca_cor ='"
                        + escapaSql(paciente.raca) + "',etnia ='"
                        + escapaSql(paciente.etnia) + "',nome_mae ='"
                        + escapaSql(paciente.nome_mae) + "',nome_responsavel ='"
                        + escapaSql(paciente.nome_responsavel) + "',municipio_residencia ='"
                        + escapaSql(paciente.municipio) + "',uf ='"
                        + escapaSql(paciente.uf) + "',cd_ibge_municipio ='"
                        + escapaSql(paciente.codIBGE) + "',cep ='"
                        + escapaSql(paciente.cep) + "',endereco ='"
                        + escapaSql(paciente.endereco) + "',complemento ='"
                        + escapaSql(paciente.complemento) + "',tel_celular ='"
                        + escapaSql(paciente.tel_celular) + "',tel_contato ='"
                        + escapaSql(paciente.tel_contato) + "',sexo ='"
                        + escapaSql(paciente.sexo) + "',nu_prontuario ='"
                        + escapaSql(paciente.prontuario) + "',cnes ='"
                        + escapaSql(paciente.cnes) + "', id_equipe ='"
                        + escapaSql(paciente.coEquipe) + "', dh_atualizacao = '"
                        + paciente.dhAlteracao.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)
                        + "' WHERE cns = '" + escapaSql(paciente.cns) + "'";
                    // The write goes through the call that matches the store chosen above,
                    // mirroring the earlier read.
                    if (database == ModuleConnect.CACHE_DESKTOP) {
                        ModuleConnect.InsertOrUpdateSQLCE(sql, database);
                    } else if (database == ModuleConnect.CACHE_MOBILE) {
                        ModuleConnect.executeSQLiteInsert(sql, database);
                    }
                }

            }
            else
            {
                // dh_atualizacao is written in the same invariant "yyyyMMdd HH:mm:ss" format that
                // the comparison above parses, so later syncs can read it back.
                sql = @"INSERT INTO 
                                            info_paciente(cns,nome,data_nascimento,nacionalidade,raca_cor,etnia,
                                            nome_mae,nome_responsavel,municipio_residencia,uf,cd_ibge_municipio,
                                            cep,endereco,complemento,tel_celular,tel_contato,sexo,nu_prontuario,cnes,id_equipe, dh_atualizacao) 
                                            VALUES('" + escapaSql(paciente.cns) + "','" + escapaSql(paciente.nome) + "','" + escapaSql(paciente.data_nascimento) +
                            "','" + escapaSql(paciente.nacionalidade) + "','" + escapaSql(paciente.raca) + "','" + escapaSql(paciente.etnia) +
                            "','" + escapaSql(paciente.nome_mae) + "','" + escapaSql(paciente.nome_responsavel) +
                            "','" + escapaSql(paciente.municipio) + "','" + escapaSql(paciente.uf) +
                            "','" + escapaSql(paciente.codIBGE) + "','" + escapaSql(paciente.cep) + "','" + escapaSql(paciente.endereco) +
                            "','" + escapaSql(paciente.complemento) +
                            "','" + escapaSql(paciente.tel_celular) + "','" + escapaSql(paciente.tel_contato) + "','" + escapaSql(paciente.sexo) +
                            "','" + escapaSql(paciente.prontuario) + "','" + escapaSql(paciente.cnes) + "','" + escapaSql(paciente.coEquipe) + 
                            "', '" + paciente.dhAlteracao.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "')";

                // The INSERT is executed through the same read call used for SELECT on each store.
                if (database == ModuleConnect.CACHE_DESKTOP)
                {
                    dados = ModuleConnect.ReadSQLCEDataTable(sql, database);
                }
                else if (database == ModuleConnect.CACHE_MOBILE)
                {
                    dados = ModuleConnect.executeSQLiteResult(sql, database);
                }
            }
        }
    }
}
