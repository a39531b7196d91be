/*
 * Runs SQL against a SQLite database through one lazily created connection per helper, which each
 * query method opens at its start and closes in its finally block. The constructors only build the
 * connection string, and the connection object is made on first use. Insert and Update turn a
 * column-to-value dictionary into a parameterized statement for ExecuteNonQuery, while Delete,
 * ClearTable and ClearDB splice table names and where clauses in as text. The three low-level
 * methods rethrow failures, and the methods built on them turn failures into false or 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SQLite;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade
{
    class DBOpenHelper
    {
        public string dbConnection;

        /// <summary>
        /// One connection object per helper, reused by every call after the first.
        /// </summary>
        private SQLiteConnection cnn = null;

        // creates this helper's connection, to its own database file, if none exists
        private SQLiteConnection getConnection()
        {
            if (cnn == null)
                cnn = new SQLiteConnection(dbConnection);

            return cnn;
        }

        public DBOpenHelper()
        {
            // The Programs folder path is only checked for the word Programas, to choose between
            // the two folder names; the path itself is then replaced.
            string specialPath = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
            if (specialPath.Contains("Programas"))
            {
                specialPath = "Arquivos de Programas";
            }
            else
            {
                specialPath = "Program Files";
            }
            // The Data Source has no drive or leading separator, so it begins with the chosen
            // folder name.
            dbConnection = @"Data Source=" + specialPath + "/raasad_mob/db/cachedb.s3db;Version=3;";
        }

        public DBOpenHelper(string inputFile)
        {
            dbConnection = String.Format("Data Source={0}", inputFile);
        }

        public DBOpenHelper(Dictionary<string, string> connectionOpts)
        {
            
            String str = "";
            foreach (KeyValuePair<string, string> row in connectionOpts)
            {
                // Each pair becomes "key=value; "; for example {Data Source: x.db} gives "Data
                // Source=x.db; ", 18 characters.
                str += String.Format("{0}={1}; ", row.Key, row.Value);
            }
            // Trim drops the trailing space but the length passed is the untrimmed one, so the
            // example keeps all 17 trimmed characters, final semicolon included; an empty
            // dictionary gives length -1 and Substring throws.
            str = str.Trim().Substring(0, str.Length - 1);
            dbConnection = str;
        }

        public DataTable GetDataTable(string sql)
        {
            DataTable dt = new DataTable();

            try {

                // This local hides the field, but getConnection stores the same object in the
                // field, so the finally block closes the connection opened here.
                SQLiteConnection cnn = getConnection();
                cnn.Open();
                SQLiteCommand mycommand = new SQLiteCommand(cnn);
                mycommand.CommandText = sql;
                SQLiteDataReader reader = mycommand.ExecuteReader();
                // Load reads every row the reader returns, so the whole result set is held in
                // memory.
                dt.Load(reader);
                reader.Close();
            
            }
            catch(Exception e)
            {
                Console.WriteLine(e.StackTrace);
                throw;
            }
            finally
            {                            
                cnn.Close();
            }
            return dt;
        }

        

        /// <summary>
        /// valores is enumerated directly, so it must not be null; callers with no parameters pass
        /// an empty array.
        /// </summary>
        public int ExecuteNonQuery(string sql, SQLiteParameter[] valores)
        {
            int result = 0;
            SQLiteConnection cnn = getConnection();
            cnn.Open();
            SQLiteCommand mycommand = new SQLiteCommand(cnn);
            mycommand.CommandText = sql;
            foreach (SQLiteParameter sqlParam in valores)
            {
                mycommand.Parameters.Add(sqlParam);
            }

            try
            {

                // executamos o comando
                result = mycommand.ExecuteNonQuery();
                // Any statement reporting exactly one affected row returns last_insert_rowid
                // instead of the count: inserting one row yields its rowid, say 42, and a one-row
                // update or delete yields the connection's last inserted rowid rather than 1;
                // counts of 0 or more than 1 come back unchanged.
                if (result == 1)
                {
                    // primeiro removemos os parâmetros usados anteriormente pela consulta atual
                    mycommand.Parameters.Clear();
                    // configuramos a consulta para obter o last_insert_rowid
                    mycommand.CommandText = "select last_insert_rowid()";
                    // o resultado corresponderá ao rowid do INSERT da consulta atual
                    result = Convert.ToInt32(mycommand.ExecuteScalar());

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                throw; // falha na execução do comando: Update, Delete, Insert e ClearTable a tratam
            }
            finally
            {
                cnn.Close();
            }


            return result;
        }

        public string ExecuteScalar(String sql)
        {
            object obj = null;
            try
            {
                SQLiteConnection cnn = getConnection();
                cnn.Open();
                SQLiteCommand mycommand = new SQLiteCommand(cnn);
                mycommand.CommandText = sql;
                obj = mycommand.ExecuteScalar();
            }
            catch
            {
                throw;
            }
            finally
            {
                cnn.Close();
            }
            // A query with no rows gives null and a NULL column gives DBNull, whose ToString is
            // empty, so both come back as an empty string.
            if (obj != null)
            {
                return obj.ToString();
            }
            else
            {
                return "";
            }
        }

        public bool Update(String tableName, Dictionary<String, Object> data, String where)
        {
            String vals = "";
            SQLiteParameter[] prms = new SQLiteParameter[data.Count];
            Boolean returnCode = true;
            if (data.Count >= 1)
            {
                int i = 0;
                foreach (KeyValuePair<string, object> val in data)
                {
                    // Each key yields parameter @v plus the key and one set item; {nome: x, ordem:
                    // 3} becomes " nome = @vnome, ordem = @vordem" once the trailing comma is
                    // removed.
                    prms[i++] = new SQLiteParameter("@v" + val.Key.ToString(), val.Value);
                    vals += String.Format(" {0} = @v{1},", val.Key.ToString(), val.Key.ToString());
                }
                vals = vals.Substring(0, vals.Length - 1);
            }
            // With an empty dictionary vals stays empty, the statement has no set items, SQLite
            // rejects it and the method returns false.
            try
            {
                // The where text goes in as is; true means only that the statement ran, not that
                // any row matched.
                this.ExecuteNonQuery(String.Format("update {0} set {1} where {2};", tableName, vals, where), prms);
            }
            catch
            {
                returnCode = false;
            }
            return returnCode;
        }

        public Boolean Delete(String tableName, String where)
        {
            Boolean returnCode = true;
            try
            {
                this.ExecuteNonQuery(String.Format("delete from {0} where {1};", tableName, where), new SQLiteParameter[] { });
            }
            catch
            {
                returnCode = false;
            }
            return returnCode;
        }

        /// <summary>
        /// Returns the new row's rowid, or 0 if the statement fails; an empty dictionary is not
        /// caught, because Substring(0, -1) throws before the try.
        /// </summary>
        public long Insert(String tableName, Dictionary<String, Object> data)
        {
            String columns = "";
            String values = "";
            SQLiteParameter[] prms = new SQLiteParameter[data.Count];
            long pkID;
            int i = 0;
            foreach (KeyValuePair<string, object> val in data)
            {
                columns += String.Format(" {0},", val.Key.ToString());
                values += String.Format(" @v{0},", val.Key.ToString());
                prms[i++] = new SQLiteParameter("@v" + val.Key.ToString(), val.Value);
            }
            columns = columns.Substring(0, columns.Length - 1);
            values = values.Substring(0, values.Length - 1);
            try
            {
                // For {nome: x, ordem: 3} into T this runs "insert into T ( nome, ordem) values (
                // @vnome, @vordem); ".
                pkID = this.ExecuteNonQuery(String.Format("insert into {0} ({1}) values ({2}); ", tableName, columns, values), prms);
            }
            catch
            {
                pkID = 0;
            }
            return pkID;
        }

        public Boolean ClearDB()
        {
            DataTable tables;            
            Boolean returnCode = true;
            try
            {
                // Every entry of type table in SQLITE_MASTER is emptied in name order; the tables
                // themselves stay.
                tables = this.GetDataTable("select NAME from SQLITE_MASTER where type='table' order by NAME;");
                
                foreach (DataRow table in tables.Rows)
                {
                    // ClearTable sits left of && so every table is attempted even after one fails,
                    // while returnCode stays false once any delete fails.
                    returnCode = this.ClearTable(table["NAME"].ToString()) && returnCode;
                }
            }
            catch
            {
                returnCode = false;
            }

            return returnCode;
        }

        public Boolean ClearTable(String table)
        {
            try
            {
                // No where clause, so every row goes; any error becomes false instead of
                // propagating.
                this.ExecuteNonQuery(String.Format("delete from {0};", table), new SQLiteParameter[] { });

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
