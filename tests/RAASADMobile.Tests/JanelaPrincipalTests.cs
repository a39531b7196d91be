/*
 * Covers the login form and the main window of the desktop program. The login scenario checks the
 * form's messages. The tabs scenario seeds local.sdf and cachedb.sdf and reads back the tree,
 * grids and status bar with no device present. The exit scenario runs the real Program.Main while
 * a helper thread plays the user. Controls and handlers are reached by name through campo and
 * clicar, and message box texts are gathered by Dialogos.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RAASADMobile.Forms;
using Testes;
using Xunit;
using static Testes.Ajuda;
using static RAASADMobile.Tests.Programa;

namespace RAASADMobile.Tests
{
    // Os [Fact] preparam os bancos e rodam no processo filho o cenário de mesmo nome, que usa a pasta atual.
    public class JanelaPrincipalTests : TesteNaPasta
    {
        /// <summary>
        /// The administrator's login and password; listaUsuariosAdmin must also list this login.
        /// </summary>
        private const string LOGIN = "admin";
        private const string SENHA = "admin";

        [Fact]
        public void EntraComOAdministrador()
        {
            rodar(pasta, nameof(entraComOAdministrador));
        }

        internal static void entraComOAdministrador()
        {
            FormLogin login = new FormLogin();
            login.Show();
            using (Dialogos dialogos = new Dialogos())
            {
                // Clicking with empty fields gives the first message and a wrong password the
                // second; neither opens the main form.
                clicar(login, "btnLoginEntrar_Click");
                campo<TextBox>(login, "textLogin").Text = LOGIN;
                campo<TextBox>(login, "textSenha").Text = "errada";
                clicar(login, "btnLoginEntrar_Click");
                Assert.Empty(Application.OpenForms.OfType<FormPrincipal>());

                campo<TextBox>(login, "textLogin").Text = LOGIN;
                campo<TextBox>(login, "textSenha").Text = SENHA;
                clicar(login, "btnLoginEntrar_Click");

                // These two messages, in this order, are the only dialogs allowed.
                Assert.Equal(new[] { "Digite um nome de usuário.", "Usuário ou Senha inválido!" }, dialogos.textos);
            }
            // Checked after Dialogos is disposed: a valid login shows the main window and hides
            // the login form.
            Assert.True(Application.OpenForms.OfType<FormPrincipal>().Single().Visible);
            Assert.False(login.Visible);
        }

        [Fact]
        public void AbreComAsAbasPreenchidasSemDispositivo()
        {
            // One CNES, team, registered serial SERIAL-1, mobile user ANA, and one status-3
            // attendance with answers for components 32, 35, 7, 6, 5 and 3.
            executar(Path.Combine(pasta, "data", "base", "local.sdf"),
                "INSERT INTO mob_cnes (num_cnes, descricao_cnes, co_ibge, uf) VALUES ('1234567', 'Hospital Central', '3550308', 'SP');" +
                "INSERT INTO mob_equipe (cnes_pai, nome_equipe, tipo_equipe, co_equipe) VALUES ('1234567', 'Equipe Um', 'EMAD', '0001');" +
                "INSERT INTO mob_dispositivo (cnes_pai, id_equipe, serial_equip, co_equipe) VALUES ('1234567', 1, 'SERIAL-1', '0001');" +
                "INSERT INTO usuario_mobile (nome_completo, login, senha, cns, cbo) VALUES ('Ana Souza', 'ANA', '1', '700000000000001', '223505');" +
                "INSERT INTO form_instancia (dh_criacao, status) VALUES ('20150102 10:00:00', 3);" +
                "INSERT INTO form_valor (instancia_id, componente_id, valor) VALUES (1, 32, '898001'), (1, 35, 'JOSE DA SILVA'), (1, 7, 'P1'), " +
                "(1, 6, 'A00'), (1, 5, '02/01/2015'), (1, 3, '01/2015');");
            // Two patients of team 0001 feed both the tree and the patient grid.
            executar(Path.Combine(pasta, "data", "base", "cachedb.sdf"),
                "INSERT INTO info_paciente (cns, nome, data_nascimento, sexo, cnes, tel_contato, id_equipe) VALUES " +
                "('898001', 'JOSE DA SILVA', '01/02/1950', 'M', '1234567', '1199999999', '0001'), ('898002', 'MARIA LIMA', '03/04/1960', 'F', '1234567', '', '0001');");
            rodar(pasta, nameof(abreComAsAbasPreenchidasSemDispositivo));
        }

        internal static void abreComAsAbasPreenchidasSemDispositivo()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();

                // The team node sits two levels below the first root node. Its children list each
                // patient as NAME - CNS, followed by the device serial.
                TreeNode equipe = campo<TreeView>(principal, "treeViewCNES").Nodes[0].Nodes[0].Nodes[0];
                Assert.Equal("Hospital Central", equipe.Parent.Text);
                Assert.Equal(new[] { "JOSE DA SILVA - 898001", "MARIA LIMA - 898002", "SERIAL-1" }, equipe.Nodes.Cast<TreeNode>().Select(n => n.Text));

                DataGridView pacientes = campo<DataGridView>(principal, "listaPacientes");
                Assert.Equal(new object[] { "898001", "898002" }, pacientes.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                // Setting the filter text alone must narrow the grid to MARIA LIMA, without any
                // button press.
                campo<TextBox>(principal, "textFiltroPacientes").Text = "MARIA";
                Assert.Equal("MARIA LIMA", pacientes.Rows.Cast<DataGridViewRow>().Single().Cells["nome"].Value);

                DataGridViewRow atendimento = campo<DataGridView>(principal, "listaDadosExportar").Rows.Cast<DataGridViewRow>().Single();
                // The stored month 01/2015 is shown as 2015/01; the other cells are the stored
                // answers, and the CNS cell must be green.
                Assert.Equal(new object[] { "1", "898001", "JOSE DA SILVA", "P1", "2015/01", "A00", "02/01/2015" }, atendimento.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                Assert.Equal(Color.Green, atendimento.Cells[1].Style.ForeColor);

                Assert.Equal("ANA", campo<DataGridView>(principal, "listaMobileUsers").Rows[0].Cells[3].Value);
                Assert.Equal(LOGIN, campo<DataGridView>(principal, "listaUsuariosAdmin").Rows[0].Cells[3].Value);
                // With no device connected the status bar says so, and no dialog appears.
                Assert.Equal("Nenhum dispositivo conectado.", campo<ToolStripStatusLabel>(principal, "toolStripStatusLabel1").Text);
                Assert.Empty(dialogos.textos);
            }
        }

        [Fact]
        public void SairDaJanelaPrincipalEncerraOPrograma()
        {
            rodar(pasta, nameof(sairDaJanelaPrincipal));
        }

        // Roda Program.Main e, como um usuário, entra com o administrador e sai pela janela principal;
        // só o Environment.Exit(0) do fechamento termina o processo com sucesso.
        internal static void sairDaJanelaPrincipal()
        {
            // Runs beside Main's message loop: every 300 ms it finds the visible login or main
            // form and acts on it through Invoke on the UI thread.
            Thread usuario = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(300);
                    try
                    {
                        // ToArray copies OpenForms before filtering because the UI thread may open
                        // or close forms meanwhile. An InvalidOperationException from that, or
                        // from Invoke on a form without a handle, is caught and retried on the
                        // next pass.
                        Form aberta = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.Visible && (f is FormLogin || f is FormPrincipal));
                        aberta?.Invoke(new Action(() =>
                        {
                            if (aberta is FormLogin)
                            {
                                campo<TextBox>(aberta, "textLogin").Text = LOGIN;
                                campo<TextBox>(aberta, "textSenha").Text = SENHA;
                                clicar(aberta, "btnLoginEntrar_Click");
                            }
                            else
                            {
                                clicar(aberta, "btnAppExit_Click");
                            }
                        }));
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            });
            // Background, so this endless loop never keeps the process alive by itself.
            usuario.IsBackground = true;
            usuario.Start();
            // Program.Main is private and static, so it is fetched by reflection and invoked
            // without arguments.
            typeof(FormLogin).Assembly.GetType("RAASADMobile.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // If Main returns instead of exiting, the scenario fails with this exception.
            throw new Exception("Program.Main voltou sem encerrar o processo");
        }
    }
}
