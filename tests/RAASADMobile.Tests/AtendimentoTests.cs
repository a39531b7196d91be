/*
 * Tests of the main form's attendance list. Each test has two halves. A [Fact] seeds local.sdf,
 * and sometimes cachedb.sdf, in the test folder with SQL, then passes rodar that folder and the
 * name of an internal static method. That method opens FormPrincipal through abrir and drives it
 * by invoking private click handlers and reading private controls through Ajuda. Message boxes are
 * answered by Dialogos. Windows that the form shows and waits on are driven by a timer that polls
 * until they are visible. Results are checked in the databases through consulta and in the
 * exported text files.
 */
using System;
using System.ComponentModel;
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
using static Testes.Ajuda;
using static RAASADMobile.Tests.Programa;

namespace RAASADMobile.Tests
{
    // Atendimentos: lista, edição, exclusão, exportação, backup e restauração, consolidação.
    public class AtendimentoTests : TesteNaPasta
    {
        private const string CNS = "898001234567890";

        // Um atendimento como o dispositivo o grava: respostas com linha -1, contêineres com componente 0
        // ("c"), um procedimento na linha 1 ("p").
        private static string atendimento(int id, int status, string criacao, string mes = "01/2015")
        {
            // status, the creation time and the month vary per call. Team 0001, CNES 1234567 and
            // device SERIAL-1 are fixed and match the rows of ESTRUTURA.
            string sql = "INSERT INTO form_instancia (id, dh_criacao, status, usuario_id, co_equipe, cnes, competencia, equipamento) VALUES (" +
                id + ", '" + criacao + "', " + status + ", 1, '0001', '1234567', '201501', 'SERIAL-1');";
            // Each pair is key=value. A key starting with c names a container, one starting with p
            // a component on the procedure line, and a bare number a component. The month goes to
            // component 3 and the patient's CNS to component 32.
            foreach (string par in ("c4=Sim;c5=Alta clínica;c6=Atenção básica;c8=Masculino;1=HOSPITAL CENTRAL;2=1234567;3=" + mes +
                ";4=05/01/2015;5=20/01/2015;6=B01;7=P1;8=7654321;9=A00;25=CASA 1;26=3550308;27=BRANCA;28=BRASILEIRO;29=01/02/1950;30=1133334444;" +
                "31=MARIA SOUZA;32=" + CNS + ";33=11999998888;34=RUA A, 10;35=JOSE DA SILVA;38=;39=ANA DA SILVA;40=01001000;p43=001;" +
                "p44=0301050104;p45=135;p46=B01;p47=700000000000001;p48=223505;p49=10/01/2015;p50=12345678;p51=1;p52=-23.5;p53=-46.6").Split(';'))
            {
                string[] cv = par.Split('=');
                bool conteiner = cv[0][0] == 'c', procedimento = cv[0][0] == 'p';
                string numero = conteiner || procedimento ? cv[0].Substring(1) : cv[0];
                // Values are inlined between quotes and split on ';' and '=', so none may contain
                // a quote, a ';' or an '='; text after a second '=' would be lost.
                sql += "INSERT INTO form_valor (instancia_id, componente_id, container_id, linha, valor, dh_criacao) VALUES (" + id + ", " +
                    (conteiner ? "0, " + numero : numero + ", 0") + ", " + (procedimento ? 1 : -1) + ", '" + cv[1] + "', '" + criacao + "');";
            }
            return sql;
        }

        /// <summary>
        /// Seeds or changes the local database of this test's folder.
        /// </summary>
        private void local(string sql)
        {
            executar(Path.Combine(pasta, "data", "base", "local.sdf"), sql);
        }

        private static DataGridView lista(FormPrincipal principal)
        {
            return campo<DataGridView>(principal, "listaDadosExportar");
        }

        /// <summary>
        /// Sets the dialog's file name and calls the form's private handler, named after the dialog
        /// field plus _FileOk, so the export runs without showing the dialog.
        /// </summary>
        private static void salvarComo(FormPrincipal principal, string dialogo, string arquivo)
        {
            campo<SaveFileDialog>(principal, dialogo).FileName = arquivo;
            principal.GetType().GetMethod(dialogo + "_FileOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(principal, new object[] { principal, new CancelEventArgs() });
        }

        [Fact]
        public void ExcluiAtendimentoEDesmarcaExportados()
        {
            // Two instances already exported (status 3, the value that export sets) in different
            // months.
            local(atendimento(1, 3, "20150110 10:00:00") + atendimento(2, 3, "20150111 10:00:00", "02/2015"));
            rodar(pasta, nameof(atendimentoExcluiEDesmarca));
        }

        internal static void atendimentoExcluiEDesmarca()
        {
            using FormPrincipal principal = abrir();
            // Deletion acts on the selected row, here the first instance's.
            lista(principal).Rows[0].Selected = true;
            using (new Dialogos(DialogResult.Yes))
            {
                clicar(principal, "btnExcluirArquivoLocal_Click");
            }
            // Only the answers of instance 1 are gone, and instance 2 is the single row left in
            // the list.
            Assert.Equal("0", consulta(LOCAL, "select count(*) from form_valor where instancia_id = 1"));
            Assert.Equal("2", lista(principal).Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);

            using (new Dialogos(DialogResult.OK))
            {
                clicar(principal, "btnCleanup_Click");
            }
            // A single 1 shows that only one instance row is left and that cleanup turned its
            // status from 3 back to 1.
            Assert.Equal("1", consulta(LOCAL, "select status from form_instancia"));
            // Green marks exported rows, so cleanup also resets the row's colour.
            Assert.NotEqual(Color.Green, lista(principal).Rows[0].Cells[1].Style.ForeColor);

            lista(principal).Rows[0].Selected = true;
            using (new Dialogos(DialogResult.Yes))
            {
                clicar(principal, "btnExcluirArquivoLocal_Click");
            }
            // After the last instance is deleted, the list has no rows at all.
            Assert.Empty(lista(principal).Rows);
        }

        [Fact]
        public void EditaAtendimento()
        {
            local(atendimento(1, 2, "20150110 10:00:00") +
                "INSERT INTO form_valor (instancia_id, componente_id, container_id, linha, valor) VALUES (1, 44, 0, 2, '0301050105'), (1, 46, 0, 2, 'A00'), " +
                "(1, 47, 0, 2, '700000000000002'), (1, 48, 0, 2, '225125'), (1, 49, 0, 2, '11/01/2015'), (1, 51, 0, 2, '2');" +
                "UPDATE form_valor SET valor = '' WHERE componente_id = 8;");
            // The CID combos list their items from sigtap_cid in the cache database.
            executar(Path.Combine(pasta, "data", "base", "cachedb.sdf"), "INSERT INTO sigtap_cid (co_cid, no_cid) VALUES ('A00', 'COLERA'), ('B01', 'VARICELA');");
            rodar(pasta, nameof(atendimentoEdita));
        }

        internal static void atendimentoEdita()
        {
            using FormPrincipal principal = abrir();
            lista(principal).Rows[0].Selected = true;
            Exception erro = null;
            // The edit window is driven from this timer, which looks for it every 50 ms once the
            // click has opened it; the timer disposes itself on first finding it, so the body runs
            // once.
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
                    // The month saved as 01/2015 is shown as 201501.
                    Assert.Equal("201501", campo<TextBox>(atendimento, "txtMesAtendimento").Text);
                    Assert.Equal("B01", ((ComboCIDItem)campo<ComboBox>(atendimento, "cmbCid10Principal").SelectedItem).codCid);
                    Assert.Equal("A00", ((ComboCIDItem)campo<ComboBox>(atendimento, "cmbCID10CausasAss").SelectedItem).codCid);
                    DataGridView procedimentos = campo<DataGridView>(atendimento, "dtProcedimentos");
                    Assert.Equal(new object[] { "0301050104", "0301050105" }, procedimentos.Rows.Cast<DataGridViewRow>().Take(2).Select(r => r.Cells[0].Value));

                    procedimentos.Rows[0].Selected = true;
                    using (new Dialogos(DialogResult.Yes))
                    {
                        clicar(atendimento, "btnExcluirProcedimento_Click");
                    }
                    Assert.Equal(2, procedimentos.Rows.Count);
                    Assert.Equal(2, campo<ComboBox>(atendimento, "cmbCID10CausasAss").Items.Count);
                    Assert.Equal(new object[] { "0301050105", "A00 ", "225125", "700000000000002" }, new[] { 0, 3, 4, 5 }.Select(c => procedimentos.Rows[0].Cells[c].Value));
                    campo<TextBox>(atendimento, "txtProntuario").Text = "P2";
                    procedimentos.Rows[0].Cells[1].Value = "3";
                    // Component 8 was blanked when seeding, so appending gives exactly 7654321.
                    campo<TextBox>(atendimento, "txtCNES").AppendText("7654321");
                    campo<ComboBox>(atendimento, "cmbCid10Principal").SelectedIndex = 0; // A00, o primeiro da lista
                    clicar(atendimento, "btnSalvar_Click");
                }
                catch (Exception x)
                {
                    // A failed assertion is kept and the window disposed, so the click returns and
                    // Assert.Null below reports the failure.
                    erro = x;
                    atendimento.Dispose();
                }
            };
            usuario.Start();
            clicar(principal, "btnEditarAtendimento_Click");
            Assert.Null(erro);

            // Component 7 held P1 and component 6 held B01 in atendimento; ordering by id
            // descending puts 7 first.
            Assert.Equal("P2|A00", consulta(LOCAL, "select valor from form_valor where componente_id in (7, 6) order by componente_id desc"));
            Assert.Equal("3", consulta(LOCAL, "select valor from form_valor where componente_id = 51"));
            Assert.Equal("11/01/2015", consulta(LOCAL, "select valor from form_valor where componente_id = 49"));
            Assert.Equal("P2", lista(principal).Rows[0].Cells[3].Value);
            Assert.True(principal.Enabled);
            Assert.Equal("7654321", consulta(LOCAL, "select valor from form_valor where componente_id = 8"));
            lista(principal).Rows[0].Selected = true;
            // Exporting the edited instance must still give a 304-character 04 record, with the
            // remaining procedure in its 05 record at columns 40 to 49.
            salvarComo(principal, "saveTxtOne", Path.Combine(Environment.CurrentDirectory, "um.txt"));
            string[] linhas = File.ReadAllLines("um.txt");
            Assert.Equal(304, linhas[1].Length);
            Assert.Equal("0301050105", linhas.Single(l => l.StartsWith("05")).Substring(40, 10));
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
            // Dates given as dd/MM/yyyy appear as yyyyMMdd: 05/01/2015 becomes 20150105. The name
            // is padded to 30 characters, and the prontuário P1 is zero-filled on the left to ten.
            Assert.Equal("0435201501" + "1234567" + CNS + "2015010520150120" + "JOSE DA SILVA".PadRight(30) + "00000000P1", linhas[1].Substring(0, 88));
            Assert.Equal("010", linhas[1].Substring(219, 3));
            // The 56 characters from column 248 carry the discharge date again, CID B01 padded to
            // 16, CID A00 padded to 4 and the CNES 7654321 of component 8.
            Assert.Equal("01" + "20150120" + "B01".PadRight(16) + "A00 " + "  " + "02" + "S" + "7654321" + "00001" + "01MOB    ", linhas[1].Substring(248));
            Assert.Equal(114, linhas[2].Length);
            // From column 40 the 05 record holds the procedure, the CBO, the professional's CNS,
            // the date 10/01/2015 as 20150110 and the other procedure components in the file's
            // fixed widths.
            Assert.Equal("0301050104" + "223505" + "700000000000001" + "20150110" + "135" + "001" + "5678    1234" + "000001" + "MOB" + "B01 " + "    ", linhas[2].Substring(40));
            // Exporting sets status 3 and colours the row green.
            Assert.Equal("3", consulta(LOCAL, "select status from form_instancia"));
            Assert.Equal(Color.Green, lista(principal).Rows[0].Cells[1].Style.ForeColor);
        }

        [Fact]
        public void ExportaTodosOsConcluidos()
        {
            local(atendimento(1, 1, "20150110 10:00:00") + atendimento(2, 0, "20150111 10:00:00", "02/2015") + atendimento(3, 2, "20150112 10:00:00", "03/2015") +
                "INSERT INTO form_valor (instancia_id, componente_id, container_id, linha, valor) SELECT 1, componente_id, 0, column1, valor FROM form_valor, " +
                "(VALUES (2), (3), (4), (5), (6), (7), (8)) WHERE instancia_id = 1 AND linha = 1; DELETE FROM form_valor WHERE instancia_id = 3 AND componente_id = 9;");
            rodar(pasta, nameof(atendimentoExportaTodos));
        }

        internal static void atendimentoExportaTodos()
        {
            using FormPrincipal principal = abrir();
            string arquivo = Path.Combine(Environment.CurrentDirectory, "todos.txt");
            // "Exportar todos" duas vezes como o usuário: o nome digitado no diálogo de arquivo e "Salvar".
            SaveFileDialog dialogo = campo<SaveFileDialog>(principal, "saveTxtExportado");
            // Reads the save dialog's private window and controls by reflection on FileDialog, so
            // the test can type into it and press its button as a user would.
            Func<string, object> controle = nome => typeof(FileDialog).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialogo);
            foreach (string nome in new[] { arquivo, arquivo + ".2" })
            {
                Timer usuario = new Timer { Interval = 50 };
                usuario.Tick += (s, e) =>
                {
                    if (((Form)controle("form")).Visible)
                    {
                        usuario.Dispose();
                        ((ComboBox)controle("fileNameComboBox")).Text = nome;
                        ((Button)controle("openSaveButton")).PerformClick();
                    }
                };
                usuario.Start();
                clicar(principal, "btnExportarAll_Click");
                Assert.True(principal.Enabled);
            }

            string[] linhas = File.ReadAllLines(arquivo);
            // The header, then instance 1's 04 and eight 05 records, then instance 3's 04 and one
            // 05; instance 2, with status 0, is left out.
            Assert.Equal("01,04,05,05,05,05,05,05,05,05,04,05", string.Join(",", linhas.Select(l => l.Substring(0, 2))));
            // Oito procedimentos 0301050104 somam mais que um Int32; o 04 sem CID de causas associadas guarda a largura.
            Assert.StartsWith("01#RAS#2015010000011977ASD", linhas[0]);
            Assert.Equal(new[] { 304, 304 }, linhas.Where(l => l.StartsWith("04")).Select(l => l.Length));
            // The competence at columns 4 to 9 comes from each instance's month: 01/2015 and
            // 03/2015.
            Assert.Equal(new[] { "201501", "201503" }, linhas.Where(l => l.StartsWith("04")).Select(l => l.Substring(4, 6)));
            // The two exported instances move to 3 and the status-0 one stays 0.
            Assert.Equal("3,0,3", string.Join(",", consulta(LOCAL, "select status from form_instancia order by id").Split('|')));
            Assert.True(lista(principal).Rows.Cast<DataGridViewRow>().All(r => r.Cells[1].Style.ForeColor == Color.Green));
            Assert.Empty(Application.OpenForms.OfType<ExportarArquivoInformacoes>());
            // The second run, after every exportable instance was marked, writes an empty file.
            Assert.Empty(File.ReadAllLines(arquivo + ".2"));
        }

        /// <summary>
        /// One CNES, team 0001 of type EMAD, device SERIAL-1 in that team and the user ANA linked
        /// to the device; atendimento's rows point at these codes.
        /// </summary>
        private const string ESTRUTURA =
            "INSERT INTO mob_cnes (num_cnes, descricao_cnes, co_ibge, uf) VALUES ('1234567', 'Hospital Central', '3550308', 'SP');" +
            "INSERT INTO mob_equipe (id_equipe, cnes_pai, nome_equipe, tipo_equipe, co_equipe) VALUES (4, '1234567', 'Equipe Um', 'EMAD', '0001');" +
            "INSERT INTO mob_dispositivo (cnes_pai, id_equipe, serial_equip, co_equipe) VALUES ('1234567', 4, 'SERIAL-1', '0001');" +
            "INSERT INTO usuario_mobile (nome_completo, login, senha, cns, cbo) VALUES ('Ana Souza', 'ANA', '1', '700000000000001', '223505');" +
            "INSERT INTO usuario_mobile_vinculado (id_user_mobile, serial_equip) VALUES (1, 'SERIAL-1');";

        private const string PACIENTE = "INSERT INTO info_paciente (cns, nome, data_nascimento, sexo, cnes, id_equipe) VALUES ('" + CNS + "', 'JOSE DA SILVA', '01/02/1950', 'M', '1234567', '0001');";

        // Os dados de local.sdf e cachedb.sdf pelos vínculos entre as linhas, sem os ids.
        private static string dados()
        {
            // Rows are joined by '|' and queries by a newline, so any value that changes,
            // disappears or moves changes the string.
            return consulta(LOCAL, "select c.num_cnes, c.descricao_cnes, c.co_ibge, c.uf, e.nome_equipe, e.tipo_equipe, e.co_equipe, e.cnes_pai, d.serial_equip, d.cnes_pai " +
                "from mob_cnes c, mob_equipe e join mob_dispositivo d on d.id_equipe = e.id_equipe and d.co_equipe = e.co_equipe") + "\n" +
                consulta(LOCAL, "select u.nome_completo, u.login, u.senha, u.cns, u.cbo, v.serial_equip from usuario_mobile u join usuario_mobile_vinculado v on v.id_user_mobile = u.id") + "\n" +
                consulta(LOCAL, "select nome_completo, login, senha from usuario_local") + "\n" +
                consulta(LOCAL, "select u.login, i.dh_criacao, i.status, i.cnes, i.competencia, i.equipamento, v.componente_id, v.container_id, v.linha, v.valor " +
                "from form_instancia i join usuario_mobile u on u.id = i.usuario_id join form_valor v on v.instancia_id = i.id order by i.dh_criacao, v.linha, v.componente_id, v.container_id") + "\n" +
                consulta(CACHEDB, "select * from info_paciente");
        }

        [Fact]
        public void BackupRestauradoDevolveOsMesmosDados()
        {
            local(ESTRUTURA + atendimento(5, 3, "20150110 10:00:00"));
            executar(Path.Combine(pasta, "data", "base", "cachedb.sdf"), PACIENTE);
            rodar(pasta, nameof(atendimentoBackupERestauracao));
        }

        internal static void atendimentoBackupERestauracao()
        {
            using FormPrincipal principal = abrir();
            string antes = dados();
            // The backup goes to a single file in the backup folder, named by its date and time.
            clicar(principal, "btnRealizaBackup_Click");
            string arquivo = Directory.GetFiles("backup").Single();
            Assert.Matches(@"backup_\d{8}_\d{6}\.bck$", arquivo);
            // Um backup truncado não é restaurado e deixa o banco como estava.
            File.WriteAllText("truncado.bck", File.ReadAllText(arquivo).Substring(0, 400));
            Assert.ThrowsAny<System.Xml.XmlException>(() => new BackupBancoXML().realizaRestauracao("truncado.bck", null));
            Assert.Equal(antes, dados());

            new BackupBancoXML().realizaRestauracao(arquivo, null);
            Assert.Equal(antes, dados());
            Assert.Contains("JOSE DA SILVA", antes);
            // Seeded as 5, the instance comes back as 6 after the restore; dados leaves ids out,
            // so the comparison above still holds.
            Assert.Equal("6", consulta(LOCAL, "select id from form_instancia"));
        }

        [Fact]
        public void ConsolidaOsAtendimentosDoPacienteNoMes()
        {
            // O atendimento 2 tem a linha 1 gravada depois da 2; o 3, uma linha sem latitude/longitude, que o arquivo (0) pede;
            // um vínculo EMAD/EMAP aponta uma EMAP que não existe.
            local(ESTRUTURA + "UPDATE mob_equipe SET cnes_pai = '7654321';" + atendimento(1, 2, "20150110 10:00:00") + atendimento(2, 2, "20150111 10:00:00") + atendimento(3, 2, "20150112 10:00:00", "02/2015") +
                "UPDATE form_valor SET linha = 2 WHERE instancia_id = 2 AND linha = 1; INSERT INTO form_valor (instancia_id, componente_id, container_id, linha, valor) " +
                "SELECT 2, componente_id, 0, 1, valor FROM form_valor WHERE instancia_id = 2 AND linha = 2; INSERT INTO form_valor (instancia_id, componente_id, container_id, linha, valor) " +
                "VALUES (3, 44, 0, 2, '0301050105'); INSERT INTO mob_emad_emap VALUES ('0001', '0009', '7654321');");
            // Consistency is to be run and latitude/longitude are not to be included in the file.
            File.WriteAllText(Path.Combine(pasta, "ConsolidacaoAtendimentosRes.txt"), "realizar_consistencia=1\nincluir_latitude_longitude=0\n");
            rodar(pasta, nameof(atendimentoConsolida));
        }

        internal static void atendimentoConsolida()
        {
            using FormPrincipal principal = abrir();
            using (new Dialogos(DialogResult.OK))
            {
                clicar(principal, "btnConsolidacaoAtendimentos_Click");
            }
            Assert.True(principal.Enabled);
            // Instances 1 and 2 share the patient and the month 01/2015, so they are merged into
            // 1; instance 3 is in 02/2015 and stays.
            Assert.Equal("1|3", consulta(LOCAL, "select id from form_instancia order by id"));
            Assert.Equal(2, lista(principal).Rows.Count);
            Assert.Equal("1,1|1,2|1,3|3,1|3,2", consulta(LOCAL, "select instancia_id, linha from form_valor where componente_id = 44 order by instancia_id, linha"));
            Assert.Equal("1,1|1,2|1,3|3,1|3,2", consulta(LOCAL, "select instancia_id, linha from form_valor where componente_id = 53 order by instancia_id, linha"));
            // Component 2 held 1234567 and now takes 7654321, the cnes_pai set on the team above.
            Assert.Equal("7654321|7654321", consulta(LOCAL, "select valor from form_valor where componente_id = 2"));
            // The consolidation leaves a backup of the databases before changing them.
            Assert.NotEmpty(Directory.GetFiles("backup"));
        }

        // Primeira execução após uma versão antiga (o arquivo de consolidação em 0): os bancos dela ficam fora da
        // pasta do teste e faltam; o programa avisa, consolida os atendimentos e volta o arquivo a 1.
        [Fact]
        public void PrimeiraExecucaoConsolidaEMarcaOArquivo()
        {
            File.WriteAllText(Path.Combine(pasta, "ConsolidacaoAtendimentosRes.txt"), "realizar_consistencia=0\nincluir_latitude_longitude=1\n");
            local(ESTRUTURA + atendimento(1, 2, "20150110 10:00:00") + atendimento(2, 2, "20150111 10:00:00"));
            rodar(pasta, nameof(atendimentoPrimeiraExecucao));
            Assert.Equal("realizar_consistencia=1", File.ReadLines(Path.Combine(pasta, "ConsolidacaoAtendimentosRes.txt")).First());
        }

        internal static void atendimentoPrimeiraExecucao()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                // Opening the main form is enough to run the consolidation; the single message box
                // is answered and its text kept.
                abrir().Dispose();
                Assert.StartsWith("Não foi possível encontrar o banco de dados da versão anterior.", dialogos.textos.Single());
            }
            Assert.Equal("1", consulta(LOCAL, "select id from form_instancia"));
            // The two seeded instances are merged into instance 1, whose procedure lines become 1
            // and 2.
            Assert.Equal("1,1|1,2", consulta(LOCAL, "select instancia_id, linha from form_valor where componente_id = 44 order by linha"));
        }
    }
}
