/*
 * Each test gets a fresh temporary folder that becomes the current directory, holding a device
 * database built from the shipped cachedb.sql. The tests drive the log-in form, the forms list and
 * the instances list by setting fields and calling their handlers through the shared helpers
 * (campo, clicar, consulta, Dialogos). entrar seeds a user, the stored questionnaire and three
 * instances, then logs in, and listar opens the instances list from there; InstanciaTests reuses
 * both. The constructor must change the directory before the script runs, because BANCO is
 * relative. Dispose must restore the directory before deleting the folder.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using QuestionariosTorroLor;
using RASAD_Mob.Properties;
using Testes;
using Xunit;
using static Testes.Ajuda;

namespace RASADMob.Tests
{
    // Log-in, the forms list, the instances list, delete and leave, on a device database made from the
    // shipped script in a temporary folder that becomes the current directory.
    [Collection("Dispositivo")]
    public class AcessoTests : IDisposable
    {
        /// <summary>
        /// The output folder holds the questionnaire, the database script and the server's data.
        /// Dispose returns the current directory here.
        /// </summary>
        private static readonly string pastaSaida = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string questionario = Path.Combine(pastaSaida, "dados", "containeres", "1.xml");
        /// <summary>
        /// This is read once for the type from the titulo attribute of the root element of 1.xml.
        /// The tests compare the screen and the stored container against it.
        /// </summary>
        private static readonly string TITULO = (string)XElement.Load(questionario).Attribute("titulo");
        private readonly string pasta;
        /// <summary>
        /// The path is relative, so it resolves inside whichever folder is current, which is the
        /// temporary folder during a test.
        /// </summary>
        internal const string BANCO = "Program Files/raasad_mob/db/cachedb.s3db";

        public AcessoTests()
        {
            pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The db folder has to exist before SQLite can create the database file in it.
            Directory.CreateDirectory(Path.Combine(pasta, "Program Files", "raasad_mob", "db"));
            // This must come before executar, since BANCO only points into the temporary folder
            // once that folder is current.
            Directory.SetCurrentDirectory(pasta);
            executar(File.ReadAllText(Path.Combine(pastaSaida, "db", "cachedb.sql")));
        }

        /// <summary>
        /// The open forms are copied to a list before disposing, because disposing a form removes
        /// it from OpenForms while the loop would still be reading it.
        /// </summary>
        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Dispose();
            }
            // The current directory goes back to the output folder before the recursive delete, so
            // later relative paths don't point into a removed folder.
            Directory.SetCurrentDirectory(pastaSaida);
            Directory.Delete(pasta, true);
        }

        internal static void executar(string sql, byte[] estrutura = null)
        {
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + BANCO))
            {
                c.Open();
                SQLiteCommand cmd = new SQLiteCommand(sql, c);
                cmd.Parameters.AddWithValue("@estrutura", estrutura);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// This polls up to 500 times with 20 ms pauses, which is about ten seconds plus handler
        /// time. DoEvents runs before each try so pending window events can produce the awaited
        /// result. It returns the first non-null value and otherwise throws TimeoutException.
        /// </summary>
        internal static T esperar<T>(Func<T> achar) where T : class
        {
            for (int i = 0; i < 500; i++)
            {
                Application.DoEvents();
                T achado = achar();
                if (achado != null)
                {
                    return achado;
                }
                Thread.Sleep(20);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// Only a visible form counts, so a hidden form of the same type is not returned.
        /// </summary>
        internal static T aberto<T>() where T : Form
        {
            return esperar(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible));
        }

        private static RAASADMob autenticar(string usuario, string senha, RAASADMob login = null)
        {
            // Passing an existing form lets a retry happen on the same window, whose status bar
            // still shows the last answer.
            login = login ?? new RAASADMob();
            login.Show();
            campo<TextBox>(login, "txtUsuario").Text = usuario;
            campo<TextBox>(login, "txtSenha").Text = senha;
            clicar(login, "btnLogar_Click");
            return login;
        }

        // A device user with the questionnaire stored as the server gives it, and three instances: one
        // with name and CNS, one already sent to the server, one with no answers yet.
        internal static ListagemFormularios entrar()
        {
            // The questionnaire element is serialized with all its children inside the wrapper and
            // stored as UTF-8 bytes through @estrutura.
            string xml = "<info_container codigo=\"0\">" + XElement.Load(questionario) + "</info_container>";
            executar("INSERT INTO usuario (id, login, senha, dh_atualizacao, cns, cbo) VALUES (5, 'MARIA', '123', '20150101 00:00:00', '', '');" +
                "INSERT INTO container (id, titulo, obrigatorio, tipo, descricao, ordem, repetivel, estrutura) VALUES (1, '" + TITULO + "', 1, 0, '', 1, 0, @estrutura);" +
                "INSERT INTO user_container VALUES (5, 1);" +
                "INSERT INTO instancia (id, id_server, dh_criacao, usuario_id, container_id) VALUES (1, 0, '20150110 09:00:00', 5, 1), (2, 99, '20150105 09:00:00', 5, 1), (3, 0, '20150112 09:00:00', 5, 1);" +
                "INSERT INTO valor (valor, instancia_id, componente_id) VALUES ('JOSE', 1, 35), ('898001160000001', 1, 32), ('ANA', 2, 35), ('898001160000002', 2, 32);", Encoding.UTF8.GetBytes(xml));
            // The login is typed in lower case while the seeded row is upper case, and the forms
            // list still opens.
            autenticar("maria", "123");
            return aberto<ListagemFormularios>();
        }

        internal static ListView listar(ListagemFormularios formularios)
        {
            clicar(formularios, "btnListar_Click");
            return campo<ListView>(aberto<ListagemInstanciasForm>(), "lstView");
        }

        [Fact]
        public void EntraComUsuarioDoDispositivo()
        {
            ListagemFormularios formularios = entrar();

            // Xvfb has no window manager to activate the form
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(formularios, new object[] { EventArgs.Empty });
            Assert.Equal(TITULO, campo<Label>(formularios, "lblFormulario").Text);
        }

        /// <summary>
        /// This ResourceManager answers url_servidor_web_inquiry with the local server's address
        /// and every other name from the real resources.
        /// </summary>
        private class EnderecoServidor : ResourceManager
        {
            private readonly string url;

            public EnderecoServidor(string url) : base("RASAD_Mob.Properties.rasadmob", typeof(rasadmob).Assembly)
            {
                this.url = url;
            }

            public override string GetString(string name, CultureInfo culture)
            {
                return name == "url_servidor_web_inquiry" ? url : base.GetString(name, culture);
            }
        }

        [Fact]
        public void UsuarioNovoEntraPeloServidor()
        {
            // Port 0 lets the system pick a free port. The listener is stopped right away so the
            // server can bind that port.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            string porta = ((IPEndPoint)livre.LocalEndpoint).Port.ToString();
            livre.Stop();
            // the server's users and one more, with no forms and a password with characters that a URL reserves
            string dados = Path.Combine(pasta, "dados");
            Directory.CreateDirectory(Path.Combine(dados, "containeres"));
            File.Copy(questionario, Path.Combine(dados, "containeres", "1.xml"));
            XElement usuarios = XElement.Load(Path.Combine(pastaSaida, "dados", "usuarios.xml"));
            usuarios.Add(new XElement("usuario", new XAttribute("id", 8), new XAttribute("login", "sem.formulario"), new XAttribute("senha", "a#1?b%")));
            usuarios.Save(Path.Combine(dados, "usuarios.xml"));
            // The server runs on a background thread, so it doesn't keep the test process alive
            // when the test ends.
            new Thread(() => ServidorWebInquiry.Program.Main(new[] { porta, dados })) { IsBackground = true }.Start();
            string url = "http://127.0.0.1:" + porta;
            // A WebException gives null, so polling continues until the server answers its first
            // request.
            esperar(() => { try { return new WebClient().DownloadString(url + "/containerService/containerIdMaterializado/0"); } catch (WebException) { return null; } });
            // The generated resource class keeps its manager in this static field, so setting it
            // swaps the server address for all later lookups. Setting it back to null in finally
            // lets the default manager be rebuilt on next use.
            FieldInfo recursos = typeof(rasadmob).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            recursos.SetValue(null, new EnderecoServidor(url));
            try
            {
                RAASADMob login = autenticar("usuario.exemplo", "errada");
                StatusBar status = campo<StatusBar>(login, "statusBar1");
                // The status text is polled because the failure message appears only after the
                // log-in request has been handled.
                esperar(() => status.Text == rasadmob.msg_erro_autenticacao_usuario_senha_invalido ? status : null);

                autenticar("usuario.exemplo", "SENHA_PLACEHOLDER", login);
                // A user unknown to the device is stored from the server with id 7 and an
                // upper-case login. The user is linked to container 1, and the container's
                // structure is fetched with its components.
                Assert.Equal(TITULO, aberto<ListagemFormularios>().containerSel.titulo);
                Assert.Equal("USUARIO.EXEMPLO", consulta(BANCO, "SELECT login FROM usuario WHERE id = 7"));
                Assert.Equal("1", consulta(BANCO, "SELECT id_container FROM user_container WHERE id_usuario = 7"));
                Assert.Contains("componente id=\"35\"", consulta(BANCO, "SELECT CAST(estrutura AS TEXT) FROM container WHERE id = 1"));

                // The password holds characters that a URL reserves, so the log-in only succeeds
                // if the program sends it intact.
                autenticar("sem.formulario", "a#1?b%", login);
                // This user has no forms, so the list opens with no selected container.
                esperar(() => Application.OpenForms.OfType<ListagemFormularios>().FirstOrDefault(f => f.containerSel == null));
                Assert.Equal("SEM.FORMULARIO", consulta(BANCO, "SELECT login FROM usuario WHERE id = 8"));
            }
            finally
            {
                recursos.SetValue(null, null);
            }
        }

        [Fact]
        public void ListaEOrdenaInstancias()
        {
            ListView lista = listar(entrar());

            // The row columns are id, the value of component 35, the creation date as dd/MM/yyyy,
            // and the value of component 32.
            Assert.Equal(new[] { "1", "JOSE", "10/01/2015", "898001160000001" }, lista.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal(3, lista.Items.Count);

            // A first click on column 1 orders the names descending by text, leaving the
            // unanswered instance's empty name last.
            clicar(lista.Parent, "listView1_ColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "JOSE", "ANA", "" }, lista.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        }

        [Fact]
        public void ApagaSoInstanciaNaoEnviada()
        {
            ListView lista = listar(entrar());
            Form form = (Form)lista.Parent;
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                // Row index 2 is instance 3, which has id_server 0. Confirming with Yes removes it
                // from the list and from the database.
                lista.Items[2].Selected = true;
                clicar(form, "btnApagar_Click");
                Assert.Equal(rasadmob.msg_confirmar_exclusao_instancia, dialogos.textos.Single());
                Assert.Equal(new[] { "1", "2" }, lista.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("0", consulta(BANCO, "SELECT COUNT(*) FROM instancia WHERE id = 3"));

                // Row index 1 is instance 2, which already has id_server 99. The same Yes leaves
                // both its row and its database record in place.
                lista.Items[1].Selected = true;
                clicar(form, "btnApagar_Click");
                Assert.Equal(new[] { "1", "2" }, lista.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("1", consulta(BANCO, "SELECT COUNT(*) FROM instancia WHERE id = 2"));
            }
        }

        [Fact]
        public void VoltaESai()
        {
            ListagemFormularios formularios = entrar();
            // This raises Deactivate on the static log-in form, as a real loss of focus would.
            Action desativar = () => typeof(Form).GetMethod("OnDeactivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(RAASADMob.formLogin, new object[] { EventArgs.Empty });
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                // the forms list takes the focus from the log-in form
                desativar();
                Assert.Empty(dialogos.textos);
            }
            Form instancias = listar(formularios).FindForm();

            // Leaving the instances list disposes it and shows the forms list again. Going back
            // from the forms list then disposes that list and shows the log-in form.
            clicar(instancias, "menuItem1_Click");
            Assert.True(instancias.IsDisposed);
            Assert.True(formularios.Visible);

            clicar(formularios, "menuItemVoltar_Click");
            Assert.True(formularios.IsDisposed);
            Assert.True(RAASADMob.formLogin.Visible);

            // the exit question's box takes the focus; No keeps the program open
            using (System.Windows.Forms.Timer foco = new System.Windows.Forms.Timer { Interval = 20 })
            {
                // A Windows Forms timer keeps ticking inside the message box's modal loop. Each
                // tick finds the box by its type name, deactivates the log-in form as the box's
                // focus would, and answers No.
                foco.Tick += (s, e) => { foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) { desativar(); caixa.DialogResult = DialogResult.No; } };
                foco.Start();
                clicar(RAASADMob.formLogin, "btnSair_Click");
                Assert.False(RAASADMob.formLogin.IsDisposed);
            }
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                // Answering Yes to the exit question, which is the only dialog shown, disposes the
                // log-in form.
                clicar(RAASADMob.formLogin, "btnSair_Click");
                Assert.Equal(rasadmob.msg_confirmar_sair_aplicacao, dialogos.textos.Single());
                Assert.True(RAASADMob.formLogin.IsDisposed);
            }
        }
    }
}
