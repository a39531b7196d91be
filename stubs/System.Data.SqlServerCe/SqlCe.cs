/*
 * Stand-in for SQL Server Compact (System.Data.SqlServerCe), a Windows-only engine.
 * The .sdf file named by "Data Source" is a SQLite database file; every call hands on to
 * System.Data.SQLite. "SELECT @@IDENTITY" answers the last inserted row id.
 */
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection
    {
        internal SQLiteConnection conexao;

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return conexao == null ? ConnectionState.Closed : conexao.State; }
        }

        public void Open()
        {
            if (conexao == null)
            {
                Match arquivo = Regex.Match(ConnectionString, @"Data Source\s*=\s*'?([^';]+)'?", RegexOptions.IgnoreCase);
                string caminho = arquivo.Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar);
                conexao = new SQLiteConnection("Data Source=" + caminho + ";FailIfMissing=True");
            }
            if (conexao.State != ConnectionState.Open)
            {
                conexao.Open();
            }
        }
    }

    public class SqlCeCommand : IDisposable
    {
        internal SQLiteCommand comando;

        public SqlCeCommand(string sql, SqlCeConnection conn)
        {
            // Here the constructor opens the connection itself. SQL Server Compact does not do
            // this: its commands need a connection the caller has already opened.
            conn.Open();
            // Only text set through CommandText has @@IDENTITY rewritten. Text given to this
            // constructor reaches SQLite unchanged, whereas SQL Server Compact accepts SELECT
            // @@IDENTITY as written.
            comando = new SQLiteCommand(sql, conn.conexao);
        }

        public string CommandText
        {
            get { return comando.CommandText; }
            set { comando.CommandText = Regex.Replace(value, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase); }
        }

        public SQLiteParameterCollection Parameters
        {
            get { return comando.Parameters; }
        }

        public int ExecuteNonQuery()
        {
            return comando.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return comando.ExecuteScalar();
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(comando.ExecuteReader());
        }

        public void Dispose()
        {
            comando.Dispose();
        }
    }

    public class SqlCeDataReader : IDisposable
    {
        private readonly SQLiteDataReader leitor;

        internal SqlCeDataReader(SQLiteDataReader leitor)
        {
            this.leitor = leitor;
        }

        public bool Read()
        {
            return leitor.Read();
        }

        public int GetOrdinal(string nome)
        {
            return leitor.GetOrdinal(nome);
        }

        public object GetValue(int indice)
        {
            return leitor.GetValue(indice);
        }

        public void Dispose()
        {
            leitor.Dispose();
        }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        private readonly SQLiteDataAdapter adaptador;

        public SqlCeDataAdapter(SqlCeCommand cmd)
        {
            adaptador = new SQLiteDataAdapter(cmd.comando);
        }

        public int Fill(DataTable tabela)
        {
            return adaptador.Fill(tabela);
        }

        public void Dispose()
        {
            adaptador.Dispose();
        }
    }
}
