using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util;
using RAASADMobile.Forms;
using RAASADMobile.Module;
using Testes;
using Xunit;
using static RAASADMobile.Tests.Programa;

namespace RAASADMobile.Tests
{
    // Atendimentos: lista, edição, exclusão, exportação, backup e restauração, consolidação.
    public class AtendimentoTests : IDisposable
    {
        private const string CNS = "898001234567890";
        private readonly string pasta = criarPasta();

        public void Dispose()
        {
            Directory.Delete(pasta, true);
        }

        // Um atendimento como o dispositivo o grava: respostas com linha -1, contêineres com componente 0
        // ("c"), um procedimento na linha 1 ("p").
        private static string atendimento(int id, int status, string criacao, string mes = "01/2015")
        {
            string sql = "INSERT INTO form_instancia (id, dh_criacao, status, usuario_id, co_equipe, cnes, competencia, equipamento) VALUES (" +
                id + ", '" + criacao + "', " + status + ", 1, '0001', '1234567', '201501', 'SERIAL-1');";
            foreach (string par in ("c4=Sim;c5=Alta clínica;c6=Atenção básica;c8=Masculino;1=HOSPITAL CENTRAL;2=1234567;3=" + mes +
                ";4=05/01/2015;5=20/01/2015;6=B01;7=P1;8=7654321;9=A00;25=CASA 1;26=3550308;27=BRANCA;28=;29=01/02/1950;30=1133334444;" +
                "31=MARIA SOUZA;32=" + CNS + ";33=11999998888;34=RUA A, 10;35=JOSE DA SILVA;38=;39=ANA DA SILVA;40=01001000;p43=001;" +
                "p44=0301050104;p45=135;p46=B01;p47=700000000000001;p48=223505;p49=10/01/2015;p50=12345678;p51=1;p52=-23.5;p53=-46.6").Split(';'))
            {
                string[] cv = par.Split('=');
                bool conteiner = cv[0][0] == 'c', procedimento = cv[0][0] == 'p';
                string numero = conteiner || procedimento ? cv[0].Substring(1) : cv[0];
                sql += "INSERT INTO form_valor (instancia_id, componente_id, container_id, linha, valor, dh_criacao) VALUES (" + id + ", " +
                    (conteiner ? "0, " + numero : numero + ", 0") + ", " + (procedimento ? 1 : -1) + ", '" + cv[1] + "', '" + criacao + "');";
            }
            return sql;
        }

        private void local(string sql)
        {
            executar(Path.Combine(pasta, "data", "base", "local.sdf"), sql);
        }

        private static FormPrincipal abrir()
        {
            typeof(BackupBancoXML).GetField("diretorioSaida", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(Environment.CurrentDirectory, "backup"));
            FormPrincipal principal = new FormPrincipal();
            principal.Show();
            return principal;
        }

        private static DataGridView lista(FormPrincipal principal)
        {
            return campo<DataGridView>(principal, "listaDadosExportar");
        }

        private static string valor(string sql)
        {
            return string.Join("|", ModuleConnect.ReadSQLCEDataTable(sql, 3).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        private static void salvarComo(FormPrincipal principal, string dialogo, string arquivo)
        {
            campo<SaveFileDialog>(principal, dialogo).FileName = arquivo;
            principal.GetType().GetMethod(dialogo + "_FileOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(principal, new object[] { principal, new CancelEventArgs() });
        }

        [Fact]
        public void ExcluiAtendimentoEDesmarcaExportados()
        {
            local(atendimento(1, 3, "20150110 10:00:00") + atendimento(2, 3, "20150111 10:00:00", "02/2015"));
            rodar(pasta, nameof(atendimentoExcluiEDesmarca));
        }

        internal static void atendimentoExcluiEDesmarca()
        {
            using FormPrincipal principal = abrir();
            lista(principal).Rows[0].Selected = true;
            using (new Dialogos(DialogResult.Yes))
            {
                clicar(principal, "btnExcluirArquivoLocal_Click");
            }
            Assert.Equal("0", valor("select count(*) from form_valor where instancia_id = 1"));
            Assert.Equal("2", lista(principal).Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);

            using (new Dialogos(DialogResult.OK))
            {
                clicar(principal, "btnCleanup_Click");
            }
            Assert.Equal("1", valor("select status from form_instancia"));
            Assert.NotEqual(Color.Green, lista(principal).Rows[0].Cells[1].Style.ForeColor);

            lista(principal).Rows[0].Selected = true;
            using (new Dialogos(DialogResult.Yes))
            {
                clicar(principal, "btnExcluirArquivoLocal_Click");
            }
            Assert.Empty(lista(principal).Rows);
        }

        [Fact]
        public void EditaAtendimento()
        {
            local(atendimento(1, 2, "20150110 10:00:00") +
                "INSERT INTO form_valor (instancia_id, componente_id, container_id, linha, valor) VALUES (1, 44, 0, 2, '0301050105'), (1, 51, 0, 2, '2');");
            executar(Path.Combine(pasta, "data", "base", "cachedb.sdf"), "INSERT INTO sigtap_cid (co_cid, no_cid) VALUES ('A00', 'COLERA'), ('B01', 'VARICELA');");
            rodar(pasta, nameof(atendimentoEdita));
        }

        internal static void atendimentoEdita()
        {
            using FormPrincipal principal = abrir();
            lista(principal).Rows[0].Selected = true;
            Exception erro = null;
            Timer usuario = new Timer { Interval = 50 };
            usuario.Tick += (s, e) =>
            {
                FormAtendimento atendimento = Application.OpenForms.OfType<FormAtendimento>().FirstOrDefault(f => f.Visible);
                if (atendimento == null)
                {
                    return;
                }
                usuario.Dispose();
                try
                {
                    Assert.Equal(CNS, campo<TextBox>(atendimento, "txtCNS").Text);
                    Assert.Equal("201501", campo<TextBox>(atendimento, "txtMesAtendimento").Text);
                    Assert.Equal("B01", ((ComboCIDItem)campo<ComboBox>(atendimento, "cmbCid10Principal").SelectedItem).codCid);
                    Assert.Equal("A00", ((ComboCIDItem)campo<ComboBox>(atendimento, "cmbCID10CausasAss").SelectedItem).codCid);
                    DataGridView procedimentos = campo<DataGridView>(atendimento, "dtProcedimentos");
                    Assert.Equal(new object[] { "0301050104", "0301050105" }, procedimentos.Rows.Cast<DataGridViewRow>().Take(2).Select(r => r.Cells[0].Value));

                    procedimentos.Rows[1].Selected = true;
                    using (new Dialogos(DialogResult.Yes))
                    {
                        clicar(atendimento, "btnExcluirProcedimento_Click");
                    }
                    Assert.Equal(2, procedimentos.Rows.Count);
                    campo<TextBox>(atendimento, "txtProntuario").Text = "P2";
                    procedimentos.Rows[0].Cells[1].Value = "3";
                    clicar(atendimento, "btnSalvar_Click");
                }
                catch (Exception x)
                {
                    erro = x;
                    atendimento.Dispose();
                }
            };
            usuario.Start();
            clicar(principal, "btnEditarAtendimento_Click");
            Assert.Null(erro);

            Assert.Equal("P2", valor("select valor from form_valor where componente_id = 7"));
            Assert.Equal("3", valor("select valor from form_valor where componente_id = 51"));
            Assert.Equal("10/01/2015", valor("select valor from form_valor where componente_id = 49"));
            Assert.Equal("P2", lista(principal).Rows[0].Cells[3].Value);
        }

        [Fact]
        public void ExportaOSelecionado()
        {
            local(atendimento(1, 2, "20150110 10:00:00"));
            rodar(pasta, nameof(atendimentoExportaUm));
        }

        internal static void atendimentoExportaUm()
        {
            using FormPrincipal principal = abrir();
            lista(principal).Rows[0].Selected = true;
            string arquivo = Path.Combine(Environment.CurrentDirectory, "um.txt");
            salvarComo(principal, "saveTxtOne", arquivo);

            string[] linhas = File.ReadAllLines(arquivo);
            Assert.Equal(3, linhas.Length);
            Assert.StartsWith("01#RAS#2015010000011604ASD", linhas[0]);
            Assert.Equal(304, linhas[1].Length);
            Assert.Equal("0435201501" + "1234567" + CNS + "2015010520150120" + "JOSE DA SILVA".PadRight(30) + "00000000P1", linhas[1].Substring(0, 88));
            Assert.Equal("01" + "20150120" + "B01".PadRight(16) + "A00 " + "  " + "02" + "S" + "7654321" + "00001" + "01MOB    ", linhas[1].Substring(248));
            Assert.Equal(114, linhas[2].Length);
            Assert.Equal("0301050104" + "223505" + "700000000000001" + "20150110" + "135" + "001" + "5678    1234" + "000001" + "MOB" + "B01 " + "    ", linhas[2].Substring(40));
            Assert.Equal("3", valor("select status from form_instancia"));
            Assert.Equal(Color.Green, lista(principal).Rows[0].Cells[1].Style.ForeColor);
        }

        [Fact]
        public void ExportaTodosOsConcluidos()
        {
            local(atendimento(1, 1, "20150110 10:00:00") + atendimento(2, 0, "20150111 10:00:00", "02/2015") + atendimento(3, 2, "20150112 10:00:00", "03/2015"));
            rodar(pasta, nameof(atendimentoExportaTodos));
        }

        internal static void atendimentoExportaTodos()
        {
            using FormPrincipal principal = abrir();
            string arquivo = Path.Combine(Environment.CurrentDirectory, "todos.txt");
            salvarComo(principal, "saveTxtExportado", arquivo);

            string[] linhas = File.ReadAllLines(arquivo);
            Assert.Equal(new[] { "01", "04", "05", "04", "05" }, linhas.Select(l => l.Substring(0, 2)));
            Assert.Equal(new[] { "201501", "201503" }, linhas.Where(l => l.StartsWith("04")).Select(l => l.Substring(4, 6)));
            Assert.Equal("3,0,3", string.Join(",", valor("select status from form_instancia order by id").Split('|')));
            Assert.True(lista(principal).Rows.Cast<DataGridViewRow>().All(r => r.Cells[1].Style.ForeColor == Color.Green));
            Assert.Empty(Application.OpenForms.OfType<ExportarArquivoInformacoes>());
        }
    }
}
