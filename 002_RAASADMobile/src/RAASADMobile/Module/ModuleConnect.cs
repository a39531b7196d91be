/*
 * Provides static helpers for two database engines. SQL Server Compact files are reached through
 * connections cached in static fields, while each SQLite call opens and closes its own connection.
 * An integer code picks the file: the SQL CE side knows codes 0, 3 and 4, the SQLite side maps 0
 * to 4, and the same code names a different file on each side. Insert and update helpers build
 * parameterized statements from a column-to-value dictionary, and read helpers return a reader, a
 * DataTable or a found/not-found flag. The restore helpers join the two sides by reading a whole
 * SQLite table and inserting its rows one at a time into SQL CE.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.SQLite;
using System.Windows.Forms;

namespace RAASADMobile.Module
{
    /* Classe que contém as funções de manipulação de banco de dados */

    class ModuleConnect
    {
        /// <summary>
        /// Folder of the running executable. Every SQLite path built in checkLocalSQLite sits under
        /// it, while the SQL CE connection strings use relative paths instead.
        /// </summary>
        private static string directory = Application.StartupPath;
        public static String DB_TABLE_SIGTAP_PROCEDIMENTO_RAASAD = "sigtap_procedimento_raasad";
        public static String DB_TABLE_SIGTAP_CID = "sigtap_cid";
        public static String DB_TABLE_SIGTAP_OCUPACAO = "sigtap_ocupacao";
        public static String DB_TABLE_SIGTAP_SERVICO = "sigtap_servico";
        public static String DB_TABLE_SIGTAP_PROCEDIMENTO = "sigtap_procedimento";
        public static String DB_TABLE_SERVICO_CLASSIFICACAO = "sigtap_servico_classificacao";
        public static String DB_TABLE_SGAS_NACIONALIDADE = "sgas_nacionalidade";
        public static String DB_TABLE_SGAS_TRIBO_INDIGENA = "sgas_tribo_indigena";
        /// <summary>
        /// Each column array pairs with the table constant of the same suffix, for example
        /// COLS_TABLE_SIGTAP_CID with DB_TABLE_SIGTAP_CID. The arrays have the shape that
        /// restauraContainerNovoBanco and restauraDadosNovoBanco take as colunas, and those methods
        /// copy only the columns listed.
        /// </summary>
        public static String[] COLS_TABLE_PROCEDIMENTO_RAASAD = { "co_procedimento", "no_procedimento" };
        public static String[] COLS_TABLE_SIGTAP_CID = { "co_cid", "no_cid", "tp_agravo", "tp_sexo" };
        public static String[] COLS_TABLE_SIGTAP_OCUPACAO = { "co_ocupacao", "no_ocupacao" };
        public static String[] COLS_TABLE_SIGTAP_SERVICO = { "co_servico", "no_servico", "dt_competencia" };
        public static String[] COLS_TABLE_SIGTAP_PROCEDIMENTO = { "co_procedimento", "no_procedimento", "tp_complexidade", "tp_sexo",
                                                                  "qt_maxima_execucao", "qt_dias_permanencia", "qt_pontos","vl_idade_minima",
                                                                  "vl_idade_maxima","vl_sh","vl_sa","vl_sp","co_financiamento","co_rubrica","dt_competencia"};
        public static String[] COLS_TABLE_SERVICO_CLASSIFICACAO = {"co_servico","co_classificacao","no_classificacao","dt_competencia"};
        public static String[] COLS_TABLE_SGAS_NACIONALIDADE = { "co_nacionalidade", "ds_nacionalidade" };
        public static String[] COLS_TABLE_SGAS_TRIBO_INDIGENA = { "co_tribo_indigena", "no_tribo_indigena" };
        /// <summary>
        /// One lazily created SQL CE connection per database code, kept for the life of the
        /// process. Every caller gets the same object, so closing it affects all other users until
        /// the next getConnectionSQLCE call reopens it.
        /// </summary>
        private static SqlCeConnection CACHE_LOCAL_CONN = null;
        private static SqlCeConnection LOCAL_DATABASE_CONN = null;
        private static SqlCeConnection CACHE_SIGTAP_CONN = null;
        /// <summary>
        /// Database codes shared by both engines. SQL CE accepts CACHE_DESKTOP, LOCAL_DATABASE and
        /// CACHE_SIGTAP, while the SQLite helpers accept all five, so CACHE_MOBILE and
        /// LOCAL_RECEIVE work only there.
        /// </summary>
        public const int CACHE_DESKTOP = 0;
        public const int CACHE_MOBILE = 1;
        public const int CACHE_SIGTAP = 4;
        public const int LOCAL_RECEIVE = 2;
        public const int LOCAL_DATABASE = 3;

        // Funções para Mobile
        public static SqlCeConnection getConnectionSQLCE(int database)
        {
            // Codes other than 0, 3 and 4 match no branch, so null is returned.
            SqlCeConnection conn = null;
            if (database == CACHE_DESKTOP)
            {
                if (CACHE_LOCAL_CONN != null)
                {
                    conn = CACHE_LOCAL_CONN;
                    // A cached connection may have been closed elsewhere, so it is reopened before
                    // being handed out; an already open one is returned as is.
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                }
                else
                {
                    // First request for this code: the connection is created, opened and stored in
                    // the field, so later calls reuse it.
                    CACHE_LOCAL_CONN = new SqlCeConnection();
                    CACHE_LOCAL_CONN.ConnectionString = @"Persist Security Info = False; Data Source = 'data\base\cachedb.sdf'; 
                                              Max Buffer Size = 1024";
                    CACHE_LOCAL_CONN.Open();
                    conn = CACHE_LOCAL_CONN;
                }
            }
            else if (database == LOCAL_DATABASE) {
                if (LOCAL_DATABASE_CONN != null)
                {
                    conn = LOCAL_DATABASE_CONN;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                }
                else
                {
                    LOCAL_DATABASE_CONN = new SqlCeConnection();
                    LOCAL_DATABASE_CONN.ConnectionString = @"Persist Security Info = False; Data Source = 'data\base\local.sdf'; 
                                              Max Buffer Size = 1024";
                    LOCAL_DATABASE_CONN.Open();
                    conn = LOCAL_DATABASE_CONN;
                }
            }
            else if (database == CACHE_SIGTAP)
            {
                if (CACHE_SIGTAP_CONN != null)
                {
                    conn = CACHE_SIGTAP_CONN;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                }
                else
                {
                    CACHE_SIGTAP_CONN = new SqlCeConnection();
                    CACHE_SIGTAP_CONN.ConnectionString = @"Persist Security Info = False; Data Source = 'data\base\cachedb_sigtap.sdf'; 
                                              Max Buffer Size = 1024";
                    CACHE_SIGTAP_CONN.Open();
                    conn = CACHE_SIGTAP_CONN;
                }
            }
            return conn;
        }

        public static long InsertSQLCE(string tableName, Dictionary<string, object> data, int local)
        {
            // Dictionary keys become both the column list and the @-named parameters. For {nome:
            // "A", idade: 3} the statement is "insert into T ( nome, idade) values ( @nome,
            // @idade)".
            string columns = "";
            string values = "";
            foreach (KeyValuePair<string, object> val in data)
            {
                columns += String.Format(" {0},", val.Key.ToString());
                values += String.Format(" @{0},", val.Key.ToString());
            }
            // Cuts the trailing comma left by the loop. An empty dictionary gives length zero, and
            // Substring then throws ArgumentOutOfRangeException.
            columns = columns.Substring(0, columns.Length - 1);
            values = values.Substring(0, values.Length - 1);
            string sql = "insert into " + tableName + " (" + columns + ") values (" + values + ")";

            // inserting is true, so the result is the identity of the new row, or 0 when the table
            // produces none.
            return ExecuteNonQuerySQLCE(tableName, sql, data, local, true);
        }

        /// <summary>
        /// Runs any statement through a data adapter, so one call serves for inserts, updates or
        /// anything else. The result is true unless execution throws, and the error text is only
        /// written to the console.
        /// </summary>
        public static Boolean InsertOrUpdateSQLCE(string querySQL, int local = CACHE_DESKTOP)
        {
            Boolean retorno = false;
            SqlCeConnection conn;
            conn = getConnectionSQLCE(local);
            SqlCeCommand cmd = new SqlCeCommand(querySQL, conn);
            SqlCeDataAdapter adapter = new SqlCeDataAdapter(cmd);
            DataTable retornoTable = new DataTable();
            try
            {
                // Fill executes the command even when it returns no result set, which is how a
                // non-query runs here.
                adapter.Fill(retornoTable);
                retorno = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                retorno = false;
                adapter.Dispose();
            }
            finally
            {
                cmd.Dispose();
            }
            return retorno;
        }

        public static Boolean InsertOrUpdate(string updt, int database)
        {
            Boolean retorno = false;
            // Only CACHE_MOBILE goes to SQLite. Every other code, whatever its value, goes to the
            // SQL CE desktop cache.
            if (database == CACHE_MOBILE)
            {
                retorno = ModuleConnect.executeSQLiteInsert(updt, CACHE_MOBILE, null); ;
            }
            else
            {
                retorno = InsertOrUpdateSQLCE(updt, CACHE_DESKTOP);
            }
            return retorno;
        }

        public static void UpdateSQLCE(string tableName, Dictionary<string, object> data, int local, string where)
        {
            string values = "";
            foreach (KeyValuePair<string, object> val in data)
            {
                // Builds "col = @col" pairs, e.g. " nome = @nome, idade = @idade" before the last
                // comma is cut. The where text is inserted verbatim, so it must be a complete
                // condition with any literals already quoted.
                values += String.Format(" {0} = @{0},", val.Key.ToString(), val.Key.ToString());
            }
            // An empty dictionary makes this Substring throw, as in InsertSQLCE.
            values = values.Substring(0, values.Length - 1);
            string sql = String.Format("update {0} set {1} where {2}", tableName, values, where);
            // inserting is false, so the affected-row count is computed but not passed back.
            ExecuteNonQuerySQLCE(tableName, sql, data, local, false);
        }

        // Mantem a conexão aberta, por isso não pode o using aqui.
        public static SqlCeDataReader ReadSQLCE(String querySQL, int local)
        {
            // The shared connection stays open for the reader's lifetime. On a failing query the
            // error is printed and null is returned, so callers must check for null before
            // reading.
            SqlCeConnection conn = ModuleConnect.getConnectionSQLCE(local);
            SqlCeCommand command = new SqlCeCommand(querySQL, conn);
            SqlCeDataReader returnDataReader = null;
            try
            {
                returnDataReader = command.ExecuteReader();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                command.Dispose();
            }
            return returnDataReader;
        }

        // Executa Select e Preenche o Data Table
        public static DataTable ReadSQLCEDataTable(String querySQL, int local = CACHE_DESKTOP)
        {
            // On failure the error is printed and an empty table is returned, so a broken query
            // looks the same as one with no rows.
            SqlCeConnection conn = ModuleConnect.getConnectionSQLCE(local);
            SqlCeCommand command = new SqlCeCommand(querySQL, conn);
            SqlCeDataAdapter adapter = new SqlCeDataAdapter(command);
            DataTable returnDataTable = new DataTable();
            try
            {
                adapter.Fill(returnDataTable);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                adapter.Dispose();
            }
            finally
            {
                command.Dispose();
            }
            return returnDataTable;
        }

        // Verifica se algum registro foi encontrado, retorna true se sim e false caso contrario
        public static bool ReadSQLCEBoolean(String querySQL, int local)
        {
            SqlCeConnection conn = ModuleConnect.getConnectionSQLCE(local);
            SqlCeCommand command = new SqlCeCommand(querySQL, conn);
            SqlCeDataAdapter adapter = new SqlCeDataAdapter(command);
            DataTable returnDataTable = new DataTable();
            bool returnValue = false;
            try
            {
                adapter.Fill(returnDataTable);
                // Any row gives true; zero rows and a failing query both give false.
                if (returnDataTable.Rows.Count > 0)
                {
                    returnValue = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                adapter.Dispose();
            }
            finally
            {
                command.Dispose();
            }
            return returnValue;
        }

        // Query com inserção no banco
        public static long ExecuteNonQuerySQLCE(string tableName, string comando, Dictionary<string, object> valores, int local, Boolean inserting)
        {
            // Each dictionary key becomes a parameter named "@key", matching the placeholders
            // built by InsertSQLCE and UpdateSQLCE.
            SqlCeConnection conn = ModuleConnect.getConnectionSQLCE(local);
            SqlCeCommand cmd = new SqlCeCommand(comando, conn);
            foreach (KeyValuePair<string, object> val in valores)
            {
                String key = String.Format("@{0}", val.Key);
                // Values are bound as their ToString text, so the int 5 goes in as the string "5".
                // Null and DBNull are both mapped to DBNull.Value.
                cmd.Parameters.AddWithValue(key, (val.Value == null || val.Value is DBNull) ? (object)DBNull.Value : val.Value.ToString());
            }
            int returnValue = 0;
            if (inserting)
            {
                cmd.ExecuteNonQuery();
                // Reuses the same command on the same open connection to read the identity
                // produced by the insert that just ran. Because the connection is the shared
                // cached one, both statements run in the same session.
                cmd.CommandText = "SELECT @@IDENTITY AS TEMPVALUE";

                var ret = cmd.ExecuteScalar();
                // A null or DBNull result, as when the table has no identity column, becomes 0.
                returnValue = Convert.ToInt32((ret != null && !(ret is DBNull))?ret:0);
            }
            else
            {
                // Update path: the number of affected rows is returned.
                returnValue = cmd.ExecuteNonQuery();
            }
            return returnValue;
        }

        /// <summary>
        /// Copies every row of a table from a SQLite database (bancoOrigem, resolved by
        /// checkLocalSQLite) into the table of the same name in a SQL CE database (bancoDestino,
        /// resolved by getConnectionSQLCE). The destination is not cleared first.
        /// </summary>
        public static void restauraContainerNovoBanco(String nomeTabela, int bancoOrigem, int bancoDestino, String[] colunas) {

            // If the read fails, executeSQLiteResult shows a message and returns an empty table,
            // so the loop copies nothing.
            DataTable dadosBanco = ModuleConnect.executeSQLiteResult("select * from " + nomeTabela, bancoOrigem, null);

            for (int i = 0; i < dadosBanco.Rows.Count; i++)
            {
                Dictionary<string, object> container = new Dictionary<string, object>();
                foreach (String coluna in colunas)
                {
                    // A listed name missing from the source table makes the row indexer throw. The
                    // column "estrutura" gets a fixed text instead of its data, and DBNull in any
                    // other column becomes an empty string.
                    if (!coluna.Equals("estrutura"))
                    {
                        container.Add(coluna, dadosBanco.Rows[i][coluna] is DBNull ? "" : dadosBanco.Rows[i][coluna]);
                    }
                    else {
                        container.Add(coluna, "Está em resources");
                    }
                }
                // One insert per row; the identity it returns is ignored here.
                ModuleConnect.InsertSQLCE(nomeTabela, container, bancoDestino);
            }
        }

        /// <summary>
        /// Same copy as restauraContainerNovoBanco, except the destination is emptied first and
        /// values go across unchanged, so DBNull reaches the insert as a database null.
        /// </summary>
        public static void restauraDadosNovoBanco(String nomeTabela, int bancoOrigem, int bancoDestino, String[] colunas)
        {
            // Clearing runs before the read, so if the read then fails the destination is left
            // empty.
            ModuleConnect.ClearTable(nomeTabela, bancoDestino);
            DataTable dadosBanco = ModuleConnect.executeSQLiteResult("select * from " + nomeTabela, bancoOrigem, null);

            for (int i = 0; i < dadosBanco.Rows.Count; i++)
            {
                Dictionary<string, object> container = new Dictionary<string, object>();
                foreach (String coluna in colunas)
                {
                    container.Add(coluna, dadosBanco.Rows[i][coluna]);
                }
                ModuleConnect.InsertSQLCE(nomeTabela, container, bancoDestino);
            }
        }

        /// <summary>
        /// Empties the nine SIGTAP tables named by DBHelper in the SQL CE database chosen by
        /// databaseSigtap, with one delete each. These deletes do not reset identity counters.
        /// </summary>
        public static void IniciaTabelasSIGTAP(int databaseSigtap)
        {
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_CID, databaseSigtap);
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_OCUPACAO, databaseSigtap);
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_PROCEDIMENTO, databaseSigtap);
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_PROCEDIMENTO_CID, databaseSigtap);
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_PROCEDIMENTO_OCUPACAO, databaseSigtap);
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_PROCEDIMENTO_REGISTRO, databaseSigtap);
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_PROCEDIMENTO_SERVICO, databaseSigtap);
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_SERVICO, databaseSigtap);
            ModuleConnect.ClearTable(ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db.DBHelper.DB_TABLE_SERVICO_CLASSIFICACAO, databaseSigtap);
        }

        /// <summary>
        /// Runs the given statement on the shared SQL CE connection. Unlike the read helpers,
        /// nothing is caught, so errors reach the caller.
        /// </summary>
        public static void DeleteSQLCE(string comando, int database = CACHE_DESKTOP)
        {
            SqlCeConnection conn = ModuleConnect.getConnectionSQLCE(database);
            SqlCeCommand cmd = new SqlCeCommand(comando, conn);
            cmd.ExecuteNonQuery();
            cmd.Dispose();            
        }

        public static void ClearTable(String tableName, int database)
        {
            SqlCeConnection conn = ModuleConnect.getConnectionSQLCE(database);
            // The table name is concatenated into the SQL, so it must be a plain valid table name.
            SqlCeCommand cmd = new SqlCeCommand("delete from " + tableName, conn);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /*/////////////////////////////////////  INICIO Funções para Desktop ////////////////////////////////////////////////////////
         */

        // FUNÇÕES SQLITE
        public static long Insert(string tableName, Dictionary<string, object> data, int local, String nameFile = null)
        {
            string columns = "";
            SQLiteParameter[] sqlValores = new SQLiteParameter[data.Count];
            string values = "";
            foreach (KeyValuePair<string, object> val in data)
            {
                columns += String.Format(" {0},", val.Key.ToString());
                // Same statement shape as InsertSQLCE, but placeholders are "@v" plus the key, so
                // key nome gives @vnome.
                values += String.Format(" @v{0},", val.Key.ToString());
            }

            int i = 0;
            // The second pass walks the same dictionary in the same order, so each parameter lines
            // up with its placeholder.
            foreach (KeyValuePair<string, object> val in data)
            {
                sqlValores[i++] = new SQLiteParameter("@v" + val.Key.ToString(), val.Value);
            }
            // This runs outside the try, so an empty dictionary's Substring exception reaches the
            // caller.
            columns = columns.Substring(0, columns.Length - 1);
            values = values.Substring(0, values.Length - 1);

            long result = 0;
            try
            {
                string sql = String.Format("insert into {0} ({1}) values ({2}); ", tableName, columns, values);
                // Returns the new rowid when exactly one row was inserted. Any exception thrown by
                // ExecuteNonQuery, such as one from an unknown database code, yields 0.
                result = ModuleConnect.ExecuteNonQuery(sql, sqlValores, local, nameFile);
            }
            catch (Exception ex)
            {
                result = 0;
            }
            return result;
        }

        public static Boolean Update(string tableName, Dictionary<string, object> data, string where, int local, String nameFile)
        {
            string values = "";
            SQLiteParameter[] sqlValores = new SQLiteParameter[data.Count];
            Boolean retorno = true;
            // With an empty dictionary no pairs are built and values stays empty, leaving nothing
            // after "set" in the statement.
            if (data.Count >= 1)
            {
                int i = 0;
                foreach (KeyValuePair<string, object> val in data)
                {
                    sqlValores[i++] = new SQLiteParameter("@v" + val.Key.ToString(), val.Value);
                    values += String.Format(" {0} = @v{1},", val.Key.ToString(), val.Key.ToString());
                }
                values = values.Substring(0, values.Length - 1);
            }
            try
            {
                // where is inserted verbatim, as in UpdateSQLCE.
                string sql = String.Format("update {0} set {1} where {2};", tableName, values, where);
                // The returned count is not checked, and ExecuteNonQuery catches statement errors
                // itself and returns 0. So retorno turns false only when that call throws, for
                // instance while opening the connection.
                ModuleConnect.ExecuteNonQuery(sql, sqlValores, local, nameFile);
            }
            catch (Exception ex)
            {
                retorno = false;
            }
            return retorno;
        }

        public static int ExecuteNonQuery(string sql, SQLiteParameter[] valores, int local, String nameFile)
        {
            string connString = checkLocalSQLite(local, nameFile);
            // Opens a fresh SQLite connection for this single statement and closes it in finally,
            // so nothing carries over between calls.
            SQLiteConnection conn = new SQLiteConnection(connString);

            int returnValue = 0;
            // Open is outside the try, so a failure to open throws to the caller instead of
            // returning 0.
            conn.Open();
            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = sql;
            foreach (SQLiteParameter val in valores)
            {
                cmd.Parameters.Add(val);
            }
            try
            {
                returnValue = cmd.ExecuteNonQuery();


                // When exactly one row is affected, the result becomes last_insert_rowid(). A
                // one-row insert returns its rowid, say 42, while a one-row update returns 0,
                // because nothing was inserted on this fresh connection. Any other count, such as
                // 3 for a three-row update, is returned unchanged.
                if (returnValue == 1)
                {
                    // Parameters are cleared because the rowid query has no placeholders.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select last_insert_rowid()";
                    returnValue = Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                returnValue = 0;
            }
            finally
            {
                conn.Close();
            }
            return returnValue;
        }

        public static Boolean ClearSQLiteTable(string nomeTabela, int database)
        {
            string connString = checkLocalSQLite(database, null);
            // Empties a SQLite table, then removes its row from sqlite_sequence so an
            // AUTOINCREMENT key starts again from 1 on the next insert.
            SQLiteConnection conn = new SQLiteConnection(connString);
            DataTable returnValue = new DataTable();
            Boolean retorno = false;
            try
            {
                conn.Open();
                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter("delete from " + nomeTabela, conn);
                // Fill runs the delete; the DataTable only receives the empty result.
                dataAdapter.Fill(returnValue);
                SQLiteCommand sequenceCmd = new SQLiteCommand("delete from sqlite_sequence where name=@nome", conn);
                sequenceCmd.Parameters.AddWithValue("@nome", nomeTabela);
                dataAdapter = new SQLiteDataAdapter(sequenceCmd);
                dataAdapter.Fill(returnValue);
                retorno = true;
            }
            catch (Exception e)
            {
                // Here and in the SQLite helpers below, errors are shown to the user in a message
                // box rather than written to the console.
                MessageBox.Show("Erro ao acessar o banco de dados: " + e.Message);
                retorno = false;
            }
            finally
            {
                conn.Close();
            }
            return retorno;
        }

        public static Boolean executeSQLiteInsert(String querySQL, int local, String nameFile = null)
        {
            Boolean retorno = false;
            // Runs any SQL text, not only inserts, on the chosen SQLite file; true means it ran
            // without an exception.
            string connString = checkLocalSQLite(local, nameFile);
            SQLiteConnection conn = new SQLiteConnection(connString);
            DataTable returnValue = new DataTable();
            try
            {
                conn.Open();
                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(querySQL, conn);
                dataAdapter.Fill(returnValue);
                retorno = true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao acessar o banco de dados: " + e.Message);
                retorno = false;
            }
            finally
            {
                conn.Close();
            }
            return retorno;
        }

        public static Boolean executeSQLiteBoolean(String querySQL, int local, String nameFile)
        {
            Boolean retorno = false;
            string connString = checkLocalSQLite(local, nameFile);
            SQLiteConnection conn = new SQLiteConnection(connString);
            DataTable returnValue = new DataTable();
            try
            {
                conn.Open();
                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(querySQL, conn);
                dataAdapter.Fill(returnValue);
                // Any returned row gives true; no rows and errors both give false.
                if (returnValue.Rows.Count != 0)
                {
                    retorno = true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao acessar o banco de dados: " + e.Message);
                retorno = false;
            }
            finally
            {
                conn.Close();
            }
            return retorno;
        }

        public static DataTable executeSQLiteResult(String querySQL, int local, String nameFile = null)
        {
            // Returns the rows read, or an empty table after showing the error. The connection is
            // closed either way, and the filled DataTable stays usable because it is disconnected
            // from it.
            string connString = checkLocalSQLite(local, nameFile);
            SQLiteConnection conn = new SQLiteConnection(connString);
            DataTable returnValue = new DataTable();
            try
            {
                conn.Open();
                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(querySQL, conn);
                dataAdapter.Fill(returnValue);
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao acessar o banco de dados: " + e.Message);
            }
            finally
            {
                conn.Close();
            }
            return returnValue;
        }

        private static String checkLocalSQLite(int local, String nameFile)
        {
            string connString = null;

            // Maps a database code to a connection string under directory. CACHE_DESKTOP,
            // CACHE_MOBILE and CACHE_SIGTAP map to fixed .s3db files, LOCAL_DATABASE to a .db3
            // file, and LOCAL_RECEIVE to a file named by nameFile.
            if (local == CACHE_DESKTOP)
            {
                connString = "Data Source=" + directory + "\\data\\base\\cachedb.s3db;Version=3;Compress=True;";
            }
            else if (local == CACHE_MOBILE)
            {
                connString = "Data Source=" + directory + "\\data\\tmp\\cachedb.s3db;Version=3;Compress=True;";
            }
            else if (local == LOCAL_RECEIVE)
            {
                // For nameFile "abc" the source becomes directory\data\receive\abc.s3db; nameFile
                // is read only for this code.
                connString = "Data Source=" + directory + "\\data\\receive\\" + nameFile + ".s3db;Version=3;Compress=True;";
            }
            else if (local == CACHE_SIGTAP)
            {
                connString = "Data Source=" + directory + "\\data\\base\\cachedb_sigtap.s3db;Version=3;Compress=True;";
            }
            // A separate if rather than another else if, but the codes are distinct, so at most
            // one branch sets the string.
            if (local == LOCAL_DATABASE) {
                connString = "Data Source=" + directory + "\\data\\base\\cachebasedb.db3;Version=3;Compress=True;";
            }

            // A code outside the five leaves connString null, and Replace then throws
            // NullReferenceException. Otherwise backslashes become the platform separator, which
            // on Windows leaves the path unchanged.
            return connString.Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }

        /*/////////////////////////////////////  FIM Funções para Desktop ////////////////////////////////////////////////////////*/

    }

    /* Seletor do banco SQLite copiado do dispositivo */
    class CreateConnectionEnum
    {
        /// <summary>
        /// Holds 1, which only the SQLite helpers accept; getConnectionSQLCE returns null for it.
        /// </summary>
        public const int DATABASE_SQLITE = ModuleConnect.CACHE_MOBILE;
    }
}
