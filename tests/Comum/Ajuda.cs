using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;

namespace Testes
{
    // What the tests of both programs read of a form (its private fields and handlers) and of a SQLite database.
    public static class Ajuda
    {
        public static T campo<T>(object dono, string nome)
        {
            return (T)dono.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dono);
        }

        public static void clicar(object dono, string metodo, EventArgs e = null)
        {
            dono.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dono, new object[] { dono, e ?? EventArgs.Empty });
        }

        // The rows of the query on the database file, joined by '|', and their columns by the separator.
        public static string consulta(string banco, string sql, string separador = ",")
        {
            using (SQLiteConnection conexao = new SQLiteConnection("Data Source=" + banco))
            {
                conexao.Open();
                using (SQLiteDataReader leitor = new SQLiteCommand(sql, conexao).ExecuteReader())
                {
                    return string.Join("|", leitor.Cast<IDataRecord>().Select(r => string.Join(separador, Enumerable.Range(0, r.FieldCount).Select(r.GetValue))));
                }
            }
        }
    }
}
