/*
 * Tests for the instance listing: sorting of list rows by a date column, comparison of instance
 * records under the static sort mode, and the listing form. The listing-form test checks three
 * things: the list shows only the user's instances, a locked database shows an error, and a
 * listing interrupted by closing the form still finishes. The "Dispositivo" collection runs these
 * tests one after another, which matters because InstanciaVO.SORT_TYPE is static and the database
 * file is shared.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuestionariosTorroLor;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using Xunit;
using static Testes.Ajuda;
using static RASADMob.Tests.AcessoTests;

namespace RASADMob.Tests
{
    [Collection("Dispositivo")]
    public class ListagemTests
    {
        /// <summary>
        /// Builds a row whose column 1 holds the given date and wraps it for sorting on that column
        /// as a date.
        /// </summary>
        private static SortWrapper item(string data)
        {
            return new SortWrapper(new ListViewItem(new[] { "Maria", data }), 1, ColHeader.TIPO_DATA);
        }

        [Fact]
        public void OrdenaInstanciasPorData()
        {
            // As plain strings "02/01/2015" < "05/01/2015" < "10/12/2014", so only a
            // day/month/year date comparison puts 10 Dec 2014 first.
            ArrayList lista = new ArrayList { item("02/01/2015"), item("10/12/2014"), item("05/01/2015") };

            lista.Sort(new SortWrapper.SortComparer(true, ColHeader.TIPO_DATA));
            Assert.Equal("10/12/2014", ((SortWrapper)lista[0]).Text);
            Assert.Equal("05/01/2015", ((SortWrapper)lista[2]).Text);

            // Passing false reverses the order, so the latest date, 5 Jan 2015, comes first.
            lista.Sort(new SortWrapper.SortComparer(false, ColHeader.TIPO_DATA));
            Assert.Equal("05/01/2015", ((SortWrapper)lista[0]).Text);
        }

        // records of the same location, status or sent flag compare equal
        [Fact]
        public void InstanciasIguaisComparamZero()
        {
            InstanciaVO a = new InstanciaVO { latitude = 10, longitude = 20, enviado = true }, b = new InstanciaVO { latitude = 20, longitude = 10, enviado = true };
            foreach (SORT_TYPES tipo in new[] { SORT_TYPES.LOCALIZACAO, SORT_TYPES.STATUS, SORT_TYPES.ENVIADO })
            {
                // Comparer.Default goes through the records' own comparison, which reads this
                // static mode; the two records differ only in location.
                InstanciaVO.SORT_TYPE = tipo;
                Assert.Equal(0, Comparer<InstanciaVO>.Default.Compare(a, b));
            }
            // Restores the storage-date mode so later tests see the usual ordering.
            InstanciaVO.SORT_TYPE = SORT_TYPES.DATA_ARMAZENAMENTO;
        }

        // the list holds the user's own instances only, and a listing still running when the form closes ends quietly
        [Fact]
        public void ListaSoInstanciasDoUsuario()
        {
            using (new AcessoTests())
            {
                ListagemFormularios formularios = entrar();
                // Instance 4 belongs to user 6, so it must be left out; only instances 1 to 3 are
                // expected.
                executar("INSERT INTO instancia (id, dh_criacao, usuario_id, container_id) VALUES (4, '20150111 09:00:00', 6, 1);");
                Assert.Equal(new[] { "1", "2", "3" }, listar(formularios).Items.Cast<ListViewItem>().Select(i => i.Text));

                // a database that another program holds locked gives an error, not an empty list
                using (SQLiteConnection trava = new SQLiteConnection("Data Source=" + BANCO))
                {
                    trava.Open();
                    // An exclusive transaction locks the whole SQLite file until this connection
                    // is disposed at the end of the block.
                    new SQLiteCommand("BEGIN EXCLUSIVE", trava).ExecuteNonQuery();
                    clicar(formularios, "btnListar_Click");
                    StatusBar status = campo<StatusBar>(formularios, "statusBar1");
                    // The lambda yields null until the status bar shows the error text.
                    esperar(() => status.Text.StartsWith("Erro recuperando instâncias") ? status : null);
                }

                // a listing that is still running (stillRun false) when the user closes the form
                clicar(formularios, "btnListar_Click");
                formularios.Close();
                // For about one second (50 × 20 ms), keeps stillRun false while DoEvents runs
                // pending form messages.
                for (int i = 0; i < 50; i++)
                {
                    formularios.stillRun = false;
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                formularios.stillRun = true;
                // Gives the listing thread time to end once stillRun is true again.
                Thread.Sleep(400);
                Assert.False(campo<Thread>(formularios, "infoThread").IsAlive);
                Assert.False(formularios.running);
            }
        }
    }
}
