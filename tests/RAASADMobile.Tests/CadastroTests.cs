using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Devices;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RAASADMobile.Forms;
using Testes;
using Xunit;
using static RAASADMobile.Tests.Programa;

namespace RAASADMobile.Tests
{
    // Cadastros da janela principal: árvore CNES/equipe/dispositivo, usuários, vínculos e pacientes.
    public class CadastroTests : IDisposable
    {
        private const string OBRIGATORIO = "Todos os campos são de preenchimento obrigatório.";
        private readonly string pasta = criarPasta();

        public void Dispose()
        {
            Directory.Delete(pasta, true);
        }

        private void preparar(string local, string cachedb = null)
        {
            executar(Path.Combine(pasta, "data", "base", "local.sdf"), local);
            if (cachedb != null)
            {
                executar(Path.Combine(pasta, "data", "base", "cachedb.sdf"), cachedb);
            }
        }

        // As linhas da consulta, com as colunas unidas por '|', no banco da pasta atual.
        private static string[] linhas(string banco, string sql)
        {
            using (SQLiteConnection conexao = new SQLiteConnection("Data Source=" + Path.Combine("data", "base", banco + ".sdf")))
            {
                conexao.Open();
                using (SQLiteDataReader leitor = new SQLiteCommand(sql, conexao).ExecuteReader())
                {
                    return leitor.Cast<System.Data.IDataRecord>().Select(r => string.Join("|", Enumerable.Range(0, r.FieldCount).Select(r.GetValue))).ToArray();
                }
            }
        }

        private static T aberta<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Last(f => f.Visible);
        }

        // Seleciona na árvore o nó de texto dado, como um clique do usuário.
        private static TreeNode selecionar(FormPrincipal principal, string texto)
        {
            TreeView arvore = campo<TreeView>(principal, "treeViewCNES");
            Func<TreeNodeCollection, IEnumerable<TreeNode>> todos = null;
            todos = nos => nos.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(todos(n.Nodes)));
            return arvore.SelectedNode = todos(arvore.Nodes).Single(n => n.Text == texto);
        }

        private static void selecionarLinha(FormPrincipal principal, string grade, int linha)
        {
            DataGridView lista = campo<DataGridView>(principal, grade);
            lista.ClearSelection();
            lista.Rows[linha].Selected = true;
        }

        // Liga o dispositivo (a pasta do System.Devices) antes de a janela abrir; devolve o seu serial.
        private static string conectarDispositivo()
        {
            Environment.SetEnvironmentVariable("RAASAD_DISPOSITIVO", Directory.CreateDirectory("dispositivo").FullName);
            return new RemoteDeviceManager().Devices.FirstConnectedDevice.DeviceId.ToString().ToUpper();
        }

        // Um erro num evento de janela só seria escrito pelo Mono; aqui encerra o filho com falha.
        private static FormPrincipal abrir()
        {
            Application.ThreadException += (s, e) =>
            {
                Console.Error.WriteLine(e.Exception);
                Environment.Exit(1);
            };
            FormPrincipal principal = new FormPrincipal();
            principal.Show();
            return principal;
        }

        [Fact]
        public void CadastraEAlteraCNES()
        {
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
                Assert.Empty(linhas("local", "SELECT * FROM mob_cnes"));

                campo<TextBox>(cnes, "txtDescricaoCNES").Text = "Hospital Central";
                clicar(cnes, "btnSalvarMob_Click");
                Assert.Equal(new[] { "1234567|Hospital Central|3550308|São Paulo (SP)|" }, linhas("local", "SELECT num_cnes, descricao_cnes, co_ibge, uf, municipio FROM mob_cnes"));
                Assert.Equal("Equipe Um (EMAD)", selecionar(principal, "Hospital Central").Nodes[0].Text);

                clicar(principal, "btnEditarElemento_Click");
                cnes = aberta<FormNovoCNES>();
                Assert.Equal("Hospital Central", campo<TextBox>(cnes, "txtDescricaoCNES").Text);
                campo<MaskedTextBox>(cnes, "txtCNES").Text = "7654321";
                clicar(cnes, "btnSalvarMob_Click");

                Assert.Equal(new[] { OBRIGATORIO, "CNES salvo com sucesso.", "CNES salvo com sucesso." }, dialogos.textos);
                Assert.Equal(new[] { "7654321|Hospital Central" }, linhas("local", "SELECT num_cnes, descricao_cnes FROM mob_cnes"));
                Assert.Equal(new[] { "7654321|7654321|7654321|7654321|7654321" }, linhas("local",
                    "SELECT e.cnes_pai, d.cnes_pai, m.cnes_pai, i.cnes, v.valor FROM mob_equipe e, mob_dispositivo d, mob_emad_emap m, form_instancia i, form_valor v"));
                Assert.Equal(new[] { "7654321" }, linhas("cachedb", "SELECT cnes FROM info_paciente"));
                Assert.Equal("7654321", selecionar(principal, "Hospital Central").Name);
            }
        }
    }
}
