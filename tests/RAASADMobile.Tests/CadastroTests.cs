/*
 * Drives the main window's registration screens through their own click handlers and checks the
 * results in the two SQLite databases. Each [Fact] seeds local.sdf, and cachedb.sdf when given,
 * under the test folder with SQL, then passes that folder and a static scenario method's name to
 * rodar. The scenario opens the main form, fills child-form fields found by name, invokes their
 * handlers, and compares "|"-joined query results and the message texts captured by Dialogos with
 * expected strings. Each click acts on whatever tree node or grid row the previous step selected,
 * so the steps must run in their written order.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Devices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RAASADMobile.Forms;
using Testes;
using Xunit;
using static Testes.Ajuda;
using static RAASADMobile.Tests.Programa;

namespace RAASADMobile.Tests
{
    // Cadastros da janela principal: árvore CNES/equipe/dispositivo, usuários, vínculos e pacientes.
    public class CadastroTests : TesteNaPasta
    {
        /// <summary>
        /// Seeding happens in the [Fact], before rodar, so the rows already exist when the scenario
        /// opens the main window; cachedb.sdf is touched only when a script for it is given.
        /// </summary>
        private void preparar(string local, string cachedb = null)
        {
            executar(Path.Combine(pasta, "data", "base", "local.sdf"), local);
            if (cachedb != null)
            {
                executar(Path.Combine(pasta, "data", "base", "cachedb.sdf"), cachedb);
            }
        }

        /// <summary>
        /// Last throws when no visible form of type T exists, so a click that fails to open the
        /// expected dialog fails the scenario here; when several match, the last entry in OpenForms
        /// is taken.
        /// </summary>
        private static T aberta<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Last(f => f.Visible);
        }

        // Seleciona na árvore o nó de texto dado, como um clique do usuário.
        private static TreeNode selecionar(FormPrincipal principal, string texto)
        {
            TreeView arvore = campo<TreeView>(principal, "treeViewCNES");
            // The lambda is declared as null first so its body can call itself; it flattens the
            // tree depth-first, each node followed by all its descendants.
            Func<TreeNodeCollection, IEnumerable<TreeNode>> todos = null;
            todos = nos => nos.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(todos(n.Nodes)));
            // Single throws on zero or several matches, so any node text a scenario selects must
            // be unique across the whole tree.
            return arvore.SelectedNode = todos(arvore.Nodes).Single(n => n.Text == texto);
        }

        private static void selecionarLinha(FormPrincipal principal, string grade, int linha)
        {
            DataGridView lista = campo<DataGridView>(principal, grade);
            // Clearing first leaves only the given zero-based row selected, so a handler reading
            // the selected rows sees exactly one.
            lista.ClearSelection();
            lista.Rows[linha].Selected = true;
        }

        // Liga o dispositivo (a pasta do System.Devices) antes de a janela abrir; devolve o seu serial.
        private static string conectarDispositivo()
        {
            // CreateDirectory returns the existing folder when it is already there, and the
            // relative name resolves against the current directory.
            Environment.SetEnvironmentVariable("RAASAD_DISPOSITIVO", Directory.CreateDirectory("dispositivo").FullName);
            // The serial is uppercased, and tree nodes, form fields and query results are compared
            // against this uppercase form.
            return new RemoteDeviceManager().Devices.FirstConnectedDevice.DeviceId.ToString().ToUpper();
        }

        [Fact]
        public void CadastraEAlteraCNES()
        {
            // mob_cnes starts empty while a team, a device, an EMAD/EMAP link, a form instance, a
            // form value and a patient already carry CNES 1234567; the scenario creates that CNES
            // through the form and later changes its number.
            preparar("INSERT INTO mob_equipe (cnes_pai, nome_equipe, tipo_equipe, co_equipe) VALUES ('1234567', 'Equipe Um', 'EMAD', '0001');" +
                "INSERT INTO mob_dispositivo (cnes_pai, id_equipe, serial_equip, co_equipe) VALUES ('1234567', 1, 'S1', '0001');" +
                "INSERT INTO mob_emad_emap VALUES ('0002', '0009', '1234567');" +
                "INSERT INTO form_instancia (cnes) VALUES ('1234567'); INSERT INTO form_valor (instancia_id, componente_id, valor) VALUES (1, 2, '1234567');",
                "INSERT INTO info_paciente (cns, nome, cnes, id_equipe) VALUES ('898001', 'JOSE', '1234567', '0001');");
            rodar(pasta, nameof(cadastroCadastraEAlteraCNES));
        }

        internal static void cadastroCadastraEAlteraCNES()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                clicar(principal, "btnNovoCNES_Click");
                FormNovoCNES cnes = aberta<FormNovoCNES>();
                campo<MaskedTextBox>(cnes, "txtCNES").Text = "1234567";
                campo<MaskedTextBox>(cnes, "txtCoIbge").Text = "3550308";
                campo<ComboBox>(cnes, "comboUF").SelectedItem = "São Paulo (SP)";
                clicar(cnes, "btnSalvarMob_Click");
                // The first save has no description, so it shows the required-fields warning and
                // writes no row.
                Assert.Equal("", consulta(LOCAL, "SELECT * FROM mob_cnes", "|"));

                campo<TextBox>(cnes, "txtDescricaoCNES").Text = "Hospital Central";
                clicar(cnes, "btnSalvarMob_Click");
                // The trailing separator stands for an empty municipio column, as no field for it
                // is filled.
                Assert.Equal("1234567|Hospital Central|3550308|São Paulo (SP)|", consulta(LOCAL, "SELECT num_cnes, descricao_cnes, co_ibge, uf, municipio FROM mob_cnes", "|"));
                // The new CNES node already holds the seeded team as its child; this selection is
                // also the one the edit click acts on.
                Assert.Equal("Equipe Um (EMAD)", selecionar(principal, "Hospital Central").Nodes[0].Text);

                clicar(principal, "btnEditarElemento_Click");
                cnes = aberta<FormNovoCNES>();
                Assert.Equal("Hospital Central", campo<TextBox>(cnes, "txtDescricaoCNES").Text);
                campo<MaskedTextBox>(cnes, "txtCNES").Text = "7654321";
                clicar(cnes, "btnSalvarMob_Click");

                // Three texts in order: the warning from the incomplete save, then the create and
                // the edit.
                Assert.Equal(new[] { "Todos os campos são de preenchimento obrigatório.", "CNES salvo com sucesso.", "CNES salvo com sucesso." }, dialogos.textos);
                Assert.Equal("7654321|Hospital Central", consulta(LOCAL, "SELECT num_cnes, descricao_cnes FROM mob_cnes", "|"));
                // A cross join of five one-row tables yields one line, so this checks that each
                // table still has exactly one row and that every stored copy of the number moved
                // from 1234567 to 7654321.
                Assert.Equal("7654321|7654321|7654321|7654321|7654321", consulta(LOCAL, "SELECT e.cnes_pai, d.cnes_pai, m.cnes_pai, i.cnes, v.valor FROM mob_equipe e, mob_dispositivo d, mob_emad_emap m, form_instancia i, form_valor v", "|"));
                Assert.Equal("7654321", consulta(CACHEDB, "SELECT cnes FROM info_paciente", "|"));
                // The node's Text stays the description while its Name holds the CNES number.
                Assert.Equal("7654321", selecionar(principal, "Hospital Central").Name);
            }
        }

        private const string CNES = "INSERT INTO mob_cnes (num_cnes, descricao_cnes) VALUES ('1234567', 'Hospital Central');";
        /// <summary>
        /// Seeds and assertions elsewhere refer to this team as id_equipe 1 and co_equipe '0001'.
        /// </summary>
        private const string EQUIPE = "INSERT INTO mob_equipe (cnes_pai, nome_equipe, tipo_equipe, co_equipe) VALUES ('1234567', 'Equipe Um', 'EMAD', '0001');";

        [Fact]
        public void CadastraEAlteraEquipes()
        {
            preparar(CNES);
            rodar(pasta, nameof(cadastroCadastraEAlteraEquipes));
        }

        // Uma EMAP sob o CNES, uma EMAD sob a EMAP, e a EMAD renomeada com outro código.
        internal static void cadastroCadastraEAlteraEquipes()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                // Each entry is parent node text, team name, team code and radio button; the
                // second parent is the EMAP made in the first pass, whose node text is its name
                // with the type in parentheses.
                foreach (string[] nova in new[] { new[] { "Hospital Central", "Apoio", "0002", "radioEMAP" }, new[] { "Apoio (EMAP)", "Domiciliar", "0003", "radioEMAD" } })
                {
                    selecionar(principal, nova[0]);
                    clicar(principal, "btnNovaEquipe_Click");
                    FormNovaEquipe equipe = aberta<FormNovaEquipe>();
                    campo<TextBox>(equipe, "txtNomeEquipe").Text = nova[1];
                    campo<TextBox>(equipe, "txtCoEquipe").Text = nova[2];
                    campo<RadioButton>(equipe, nova[3]).Checked = true;
                    clicar(equipe, "btnSalvarMob_Click");
                }
                Assert.Equal("Domiciliar (EMAD)", selecionar(principal, "Apoio (EMAP)").Nodes.Cast<TreeNode>().Single().Text);

                selecionar(principal, "Domiciliar (EMAD)");
                clicar(principal, "btnEditarElemento_Click");
                FormNovaEquipe edicao = aberta<FormNovaEquipe>();
                campo<TextBox>(edicao, "txtNomeEquipe").Text = "Domiciliar Sul";
                campo<TextBox>(edicao, "txtCoEquipe").Text = "0004";
                clicar(edicao, "btnSalvarMob_Click");

                // Two creations and one edit, each with the same success text.
                Assert.Equal(Enumerable.Repeat("Equipe salva com sucesso.", 3), dialogos.textos);
                Assert.Equal("1234567|Apoio|EMAP|0002|1234567|Domiciliar Sul|EMAD|0004", consulta(LOCAL, "SELECT cnes_pai, nome_equipe, tipo_equipe, co_equipe FROM mob_equipe", "|"));
                // The link row holds EMAD code, EMAP code and CNES, and follows the EMAD's code
                // change from 0003 to 0004.
                Assert.Equal("0004|0002|1234567", consulta(LOCAL, "SELECT * FROM mob_emad_emap", "|"));
                Assert.Equal("Domiciliar Sul (EMAD)", selecionar(principal, "Apoio (EMAP)").Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void CadastraODispositivoConectadoSoUmaVez()
        {
            preparar(CNES + EQUIPE);
            rodar(pasta, nameof(cadastroDispositivoConectado));
        }

        internal static void cadastroDispositivoConectado()
        {
            // Called before Dialogos and abrir so the device folder is set when the window starts.
            string serial = conectarDispositivo();
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                dialogos.textos.Clear(); // os avisos do dispositivo conectado sem cadastro nem banco
                // The same connected device is saved twice; the second attempt must be rejected.
                for (int i = 0; i < 2; i++)
                {
                    selecionar(principal, "Equipe Um (EMAD)");
                    clicar(principal, "btnNovoDispositivo_Click");
                    FormNovoDispositivo dispositivo = aberta<FormNovoDispositivo>();
                    Assert.Equal(serial, campo<TextBox>(dispositivo, "txtSerial").Text);
                    clicar(dispositivo, "btnSalvarMob_Click");
                }
                Assert.Equal(new[] { "Dispositivo cadastrado com sucesso.", "Dispositivo já cadastrado." }, dialogos.textos);
                // One row: CNES, team id 1, the serial and the team code.
                Assert.Equal("1234567|1|" + serial + "|0001", consulta(LOCAL, "SELECT * FROM mob_dispositivo", "|"));
                // The device node is placed under the team it was saved to.
                Assert.Equal("Equipe Um (EMAD)", selecionar(principal, serial).Parent.Text);

                // de novo, escolhendo nos combos a equipe de mesmo nome de outro CNES
                executar(LOCAL, "DELETE FROM mob_dispositivo; INSERT INTO mob_cnes (num_cnes, descricao_cnes) VALUES ('7654321', 'Clinica Norte');" +
                    "INSERT INTO mob_equipe (cnes_pai, nome_equipe, tipo_equipe, co_equipe) VALUES ('7654321', 'Equipe Um', 'EMAD', '0002');");
                // Single still succeeds because the tree is not reloaded after the direct inserts,
                // though the new CNES also has an 'Equipe Um' EMAD team.
                selecionar(principal, "Equipe Um (EMAD)");
                clicar(principal, "btnNovoDispositivo_Click");
                FormNovoDispositivo outro = aberta<FormNovoDispositivo>();
                campo<ComboBox>(outro, "comboCNES").SelectedIndex = 0;
                campo<ComboBox>(outro, "comboEquipe").SelectedIndex = 0;
                clicar(outro, "btnSalvarMob_Click");
                // Index 0 in both combos resolves to the second CNES and its team id 2, so the
                // saved device takes the team chosen in the combos, not the one selected in the
                // tree.
                Assert.Equal("7654321|2|" + serial + "|0002", consulta(LOCAL, "SELECT * FROM mob_dispositivo", "|"));
            }
        }

        [Fact]
        public void RemoveNosDaArvore()
        {
            // Team 3 (EMAD 0003) sits under EMAP 0002, owns device S1 with user 1 linked to it,
            // and has a patient in cachedb.
            preparar(CNES + EQUIPE +
                "INSERT INTO mob_equipe (cnes_pai, nome_equipe, tipo_equipe, co_equipe) VALUES ('1234567', 'Apoio', 'EMAP', '0002'), ('1234567', 'Domiciliar', 'EMAD', '0003');" +
                "INSERT INTO mob_emad_emap VALUES ('0003', '0002', '1234567');" +
                "INSERT INTO mob_dispositivo VALUES ('1234567', 3, 'S1', '0003'); INSERT INTO usuario_mobile_vinculado VALUES (1, 'S1');",
                "INSERT INTO info_paciente (cns, nome, id_equipe) VALUES ('898000000000001', 'JOSE', '0003');");
            rodar(pasta, nameof(cadastroRemoveNosDaArvore));
        }

        internal static void cadastroRemoveNosDaArvore()
        {
            // Built with DialogResult.Yes, so each deletion below goes ahead after its
            // confirmation.
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                FormPrincipal principal = abrir();
                // Patient nodes read as name, dash and CNS.
                selecionar(principal, "JOSE - 898000000000001");
                clicar(principal, "btnExcluirTree_Click");
                Assert.Equal("", consulta(CACHEDB, "SELECT * FROM info_paciente", "|"));

                selecionar(principal, "S1");
                clicar(principal, "btnExcluirTree_Click");
                // Removing the device also removes the user links on its serial, so both halves of
                // the UNION ALL are empty.
                Assert.Equal("", consulta(LOCAL, "SELECT serial_equip FROM mob_dispositivo UNION ALL SELECT serial_equip FROM usuario_mobile_vinculado", "|"));

                selecionar(principal, "Apoio (EMAP)");
                clicar(principal, "btnExcluirTree_Click");
                // Removing the EMAP also removes the EMAD under it and their link row; only the
                // seeded team remains and mob_emad_emap returns nothing.
                Assert.Equal("Equipe Um", consulta(LOCAL, "SELECT nome_equipe FROM mob_equipe UNION ALL SELECT cnes_pai FROM mob_emad_emap", "|"));

                selecionar(principal, "Hospital Central");
                clicar(principal, "btnExcluirTree_Click");
                // Removing the CNES removes its remaining team, and the tree's first top-level
                // node is left without children.
                Assert.Equal("", consulta(LOCAL, "SELECT num_cnes FROM mob_cnes UNION ALL SELECT nome_equipe FROM mob_equipe", "|"));
                Assert.Empty(campo<TreeView>(principal, "treeViewCNES").Nodes[0].Nodes);
            }
        }

        [Fact]
        public void CadastraAlteraERemoveUsuarioMobile()
        {
            // Occupations are seeded in cachedb in reverse code order.
            preparar("", "INSERT INTO sigtap_ocupacao VALUES ('225125', 'MEDICO CLINICO'), ('223505', 'ENFERMEIRO');");
            rodar(pasta, nameof(cadastroUsuarioMobile));
        }

        internal static void cadastroUsuarioMobile()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                clicar(principal, "btnNovoUserMob_Click");
                FormUserMobile usuario = aberta<FormUserMobile>();
                // The combo shows code and description sorted by code, so 223505 comes first.
                Assert.Equal(new[] { "223505 - ENFERMEIRO", "225125 - MEDICO CLINICO" }, campo<ComboBox>(usuario, "comboCboMob").Items.Cast<string>());
                campo<TextBox>(usuario, "txtNomeMob").Text = "Ana Souza";
                campo<TextBox>(usuario, "txtEmailMob").Text = "ana@x";
                campo<TextBox>(usuario, "txtLoginMob").Text = "ana";
                campo<TextBox>(usuario, "txtSenhaMob").Text = "1";
                campo<MaskedTextBox>(usuario, "txtCNSMob").Text = "700000000000001";
                campo<ComboBox>(usuario, "comboCboMob").SelectedIndex = 0;
                clicar(usuario, "btnSalvarMob_Click");
                // Stored with id 1, the login uppercased and only the occupation code in the cbo
                // column.
                Assert.Equal("1|Ana Souza|ana@x|ANA|1|700000000000001|223505", consulta(LOCAL, "SELECT * FROM usuario_mobile", "|"));

                selecionarLinha(principal, "listaMobileUsers", 0);
                clicar(principal, "btnEditUserMob_Click");
                usuario = aberta<FormUserMobile>();
                Assert.Equal("ana@x", campo<TextBox>(usuario, "txtEmailMob").Text);
                // Editing restores the combo item from the stored code.
                Assert.Equal("223505 - ENFERMEIRO", campo<ComboBox>(usuario, "comboCboMob").SelectedItem);
                campo<TextBox>(usuario, "txtNomeMob").Text = "Ana Lima";
                clicar(usuario, "btnSalvarMob_Click");
                Assert.Equal("1|Ana Lima|ANA|223505", consulta(LOCAL, "SELECT id, nome_completo, login, cbo FROM usuario_mobile", "|"));

                selecionarLinha(principal, "listaMobileUsers", 0);
                clicar(principal, "btnExcUserMob_Click");
                Assert.Equal("", consulta(LOCAL, "SELECT * FROM usuario_mobile", "|"));
                // Only the save and the edit show the success text; the deletion adds no message.
                Assert.Equal(Enumerable.Repeat("Usuário salvo com sucesso.", 2), dialogos.textos);
            }
        }

        [Fact]
        public void CadastraAlteraERemoveAdministradorQueEntra()
        {
            // No seeding: the local base already holds the user 'admin' with id 1.
            rodar(pasta, nameof(cadastroAdministrador));
        }

        internal static void cadastroAdministrador()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                clicar(principal, "btnUserAdminNovo_Click");
                FormUserAdmin admin = aberta<FormUserAdmin>();
                admin.txtNome.Text = "Beatriz";
                admin.txtEmail.Text = "bia@x";
                admin.txtLogin.Text = "bia";
                admin.txtSenha.Text = "s1";
                clicar(admin, "btnSalvarUserAdmin_Click");

                // Row 1 is the new user because row 0 is the existing 'admin'.
                selecionarLinha(principal, "listaUsuariosAdmin", 1);
                clicar(principal, "btnUserAdminEdit_Click");
                admin = aberta<FormUserAdmin>();
                Assert.Equal("bia", admin.txtLogin.Text);
                admin.txtSenha.Text = "s2";
                clicar(admin, "btnSalvarUserAdmin_Click");
                // The password column holds the new value and the first user is untouched.
                Assert.Equal("admin|bia|s2|Beatriz", consulta(LOCAL, "SELECT login FROM usuario_local WHERE id = 1 UNION ALL SELECT login || '|' || senha || '|' || nome_completo FROM usuario_local WHERE id = 2", "|"));

                FormLogin login = new FormLogin();
                login.Show();
                campo<TextBox>(login, "textLogin").Text = "bia";
                campo<TextBox>(login, "textSenha").Text = "s2";
                clicar(login, "btnLoginEntrar_Click");
                // Logging in with the new credentials opens a second visible main window beside
                // the scenario's own.
                Assert.Equal(2, Application.OpenForms.OfType<FormPrincipal>().Count(f => f.Visible));

                selecionarLinha(principal, "listaUsuariosAdmin", 1);
                clicar(principal, "btnUserAdminExcluir_Click");
                Assert.Equal("admin", consulta(LOCAL, "SELECT login FROM usuario_local", "|"));
                Assert.Equal(Enumerable.Repeat("Usuário salvo com sucesso.", 2), dialogos.textos);
            }
        }

        [Fact]
        public void VinculaEDesvinculaUsuariosDoDispositivo()
        {
            // User 2 is already linked to another device, S2.
            preparar(CNES + EQUIPE + "INSERT INTO usuario_mobile (nome_completo, login) VALUES ('Ana Souza', 'ANA'), ('Bruno Lima', 'BRUNO');" +
                "INSERT INTO usuario_mobile_vinculado VALUES (2, 'S2');");
            rodar(pasta, nameof(cadastroVinculaUsuarios));
        }

        internal static void cadastroVinculaUsuarios()
        {
            string serial = conectarDispositivo();
            // The device row is added before the window opens; the path is relative, so it must
            // reach the same file preparar seeded under the test folder.
            executar(Path.Combine("data", "base", "local.sdf"), "INSERT INTO mob_dispositivo VALUES ('1234567', 1, '" + serial + "', '0001');");
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                selecionar(principal, serial);
                // The link button is enabled once the connected device's node is selected.
                Assert.True(campo<Button>(principal, "btnVincularUsuario").Enabled);
                foreach (string nome in new[] { "Ana Souza", "Bruno Lima" })
                {
                    clicar(principal, "btnVincularUsuario_Click");
                    FormVincularUsuario vincular = aberta<FormVincularUsuario>();
                    campo<ComboBox>(vincular, "comboNomeVinc").SelectedItem = nome;
                    clicar(vincular, "btnSalvarVinc_Click");
                }
                // The old link stays and both users are linked to the serial, so a user already on
                // S2 can also be linked here.
                Assert.Equal("2|S2|1|" + serial + "|2|" + serial, consulta(LOCAL, "SELECT * FROM usuario_mobile_vinculado", "|"));
                // The grid lists only users linked to the selected device, not the S2 link.
                Assert.Equal(2, campo<DataGridView>(principal, "listaMobileUsersSelect").Rows.Count);

                // Row 1 is Bruno, the second user linked.
                selecionarLinha(principal, "listaMobileUsersSelect", 1);
                clicar(principal, "btnRemoverVinculo_Click");
                Assert.Equal("2|S2|1|" + serial, consulta(LOCAL, "SELECT * FROM usuario_mobile_vinculado", "|"));
                // Column 1 of the grid holds the user's name.
                Assert.Equal("Ana Souza", campo<DataGridView>(principal, "listaMobileUsersSelect").Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
            }
        }

        [Fact]
        public void ListaFiltraOrdenaCadastraAlteraERemovePacientes()
        {
            // Components 32 and 35 of the form instance hold the first patient's CNS and name,
            // which editing that patient must update.
            preparar(CNES + EQUIPE + "INSERT INTO form_instancia (status) VALUES (1);" +
                "INSERT INTO form_valor (instancia_id, componente_id, valor) VALUES (1, 32, '898000000000001'), (1, 35, 'JOSE DA SILVA');",
                "INSERT INTO info_paciente (cns, nome, data_nascimento, nacionalidade, raca_cor, nome_mae, nome_responsavel, sexo, nu_prontuario, tel_celular, cnes, id_equipe) VALUES " +
                "('898000000000001', 'JOSE DA SILVA', '15/12/1940', 'BRASILEIRO', 'BRANCA', 'RITA', 'RITA', 'M', '0000000001', '11987654321', '1234567', '0001')," +
                "('898000000000002', 'MARIA LIMA', '01/02/1990', 'BRASILEIRO', 'PARDA', 'ROSA', 'ROSA', 'F', '0000000002', '11987654322', '1234567', '0001');");
            rodar(pasta, nameof(cadastroPacientes));
        }

        internal static void cadastroPacientes()
        {
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                FormPrincipal principal = abrir();
                DataGridView lista = campo<DataGridView>(principal, "listaPacientes");
                // Reads the names in the order the grid currently displays them.
                Func<object[]> nomes = () => lista.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["nome"].Value).ToArray();
                campo<TextBox>(principal, "textFiltroPacientes").Text = "MARIA";
                // The grid narrows on the text change alone, without any button click.
                Assert.Equal(new object[] { "MARIA LIMA" }, nomes());
                campo<TextBox>(principal, "textFiltroPacientes").Text = "";
                // O Mono ordena a grade sem o evento SortCompare; aqui cada comparação passa por ele, como no .NET.
                DataGridViewColumn nascimento = lista.Columns["dataNascimento"];
                // Descending by birth date: 01/02/1990 sorts before 15/12/1940 only when compared
                // as dates, since as text "15/12/1940" would come first.
                lista.Sort(Comparer<object>.Create((a, b) =>
                {
                    DataGridViewRow x = (DataGridViewRow)a, y = (DataGridViewRow)b;
                    DataGridViewSortCompareEventArgs e = new DataGridViewSortCompareEventArgs(nascimento, x.Cells[nascimento.Index].Value, y.Cells[nascimento.Index].Value, x.Index, y.Index);
                    // OnSortCompare is protected, so it is called by reflection; it raises
                    // SortCompare, whose handler leaves its result in e.SortResult.
                    typeof(DataGridView).GetMethod("OnSortCompare", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lista, new object[] { e });
                    return -e.SortResult;
                }));
                Assert.Equal(new object[] { "MARIA LIMA", "JOSE DA SILVA" }, nomes());

                selecionar(principal, "Equipe Um (EMAD)");
                clicar(principal, "btnNovoPaciente_Click");
                FormPaciente paciente = aberta<FormPaciente>();
                campo<MaskedTextBox>(paciente, "txtP_cns").Text = "898000000000003";
                campo<TextBox>(paciente, "txtP_nome").Text = "ANA PAZ";
                campo<MaskedTextBox>(paciente, "txtP_data_nascimento").Text = "01/01/2000";
                campo<ComboBox>(paciente, "comboP_nacionalidade").SelectedItem = "BRASILEIRO";
                campo<ComboBox>(paciente, "comboP_raca").SelectedItem = "INDIGENA";
                campo<ComboBox>(paciente, "comboP_etnia").SelectedItem = "ACONA";
                campo<TextBox>(paciente, "txtP_nome_mae").Text = "LUZIA";
                campo<ComboBox>(paciente, "comboP_sexo").SelectedItem = "Feminino";
                campo<TextBox>(paciente, "txtP_prontuario").Text = "3";
                // Phone typed with mask punctuation, expected back as digits only.
                campo<MaskedTextBox>(paciente, "txtP_tel_celular").Text = "(11)98765-4323";
                clicar(paciente, "btnSalvarPaciente_Click");
                // The responsible name defaults to the mother's, Feminino becomes F, the record
                // number 3 is padded to ten digits, and CNES and team come from the selected tree
                // node.
                Assert.Equal("ANA PAZ|01/01/2000|BRASILEIRO|INDIGENA|ACONA|LUZIA|LUZIA|F|0000000003|11987654323|1234567|0001", consulta(CACHEDB, "SELECT nome, data_nascimento, nacionalidade, raca_cor, etnia, nome_mae, nome_responsavel, sexo, nu_prontuario, tel_celular, cnes, id_equipe FROM info_paciente WHERE cns = '898000000000003'", "|"));

                // Rows carry the patient's CNS in Tag, so the row is chosen by identity rather
                // than position after the sort.
                lista.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Tag == "898000000000001").Selected = true;
                clicar(principal, "btnEditarPaciente_Click");
                paciente = aberta<FormPaciente>();
                campo<TextBox>(paciente, "txtP_nome").Text = "JOSE DA SILVA SANTOS";
                campo<MaskedTextBox>(paciente, "txtP_cns").Text = "898000000000009";
                clicar(paciente, "btnSalvarPaciente_Click");
                // Fields left untouched keep their old values under the new CNS.
                Assert.Equal("JOSE DA SILVA SANTOS|15/12/1940|BRANCA|M|11987654321", consulta(CACHEDB, "SELECT nome, data_nascimento, raca_cor, sexo, tel_celular FROM info_paciente WHERE cns = '898000000000009'", "|"));
                // The form values follow the edit: component 32 gets the new CNS and 35 the new
                // name.
                Assert.Equal("898000000000009|JOSE DA SILVA SANTOS", consulta(LOCAL, "SELECT valor FROM form_valor ORDER BY componente_id", "|"));

                // Clears the row left selected by the edit so only MARIA's row is deleted.
                lista.ClearSelection();
                lista.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Tag == "898000000000002").Selected = true;
                clicar(principal, "btnExcluirPaciente_Click");
                Assert.Equal("ANA PAZ|JOSE DA SILVA SANTOS", consulta(CACHEDB, "SELECT nome FROM info_paciente ORDER BY nome", "|"));
                Assert.Equal(new object[] { "ANA PAZ", "JOSE DA SILVA SANTOS" }, nomes());
                // Two saves, then the confirmation question asked before the deletion.
                Assert.Equal(new[] { "Paciente salvo com sucesso.", "Paciente salvo com sucesso.", "Tem certeza que deseja excluir o paciente?" }, dialogos.textos);
            }
        }
    }
}
