/*
 * Exercises the main window against a simulated device. Each [Fact] seeds the device SQLite
 * database (banco) and the local databases under data/base, passes the scenario of the same name
 * to rodar, and then queries the databases. The constructor builds banco from db/cachedb.sql. The
 * scenarios use relative paths such as "dispositivo" and data/base, so they land inside pasta.
 * Each scenario opens FormPrincipal through abrir, which first registers the detected serial,
 * presses handlers through clicar and compares the message texts collected by Dialogos. Every
 * scenario shares the constructor's CNES, team and mobile user rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuestionariosTorroLor;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util;
using RAASADMobile.Module;
using RAASADMobile.PortableDevice;
using RAASADMobile.Properties;
using Testes;
using Xunit;
using static Testes.Ajuda;
using static RAASADMobile.Tests.Programa;

namespace RAASADMobile.Tests
{
    // O dispositivo é a pasta "dispositivo" da pasta do teste, com a base feita do db/cachedb.sql do programa de campo.
    public class DispositivoTests : TesteNaPasta
    {
        /// <summary>
        /// Root of the simulated device. The scenarios reach the same folder as the relative
        /// "dispositivo", and moving it away is how they disconnect it.
        /// </summary>
        private string dispositivo => Path.Combine(pasta, "dispositivo");
        /// <summary>
        /// Device database file inside the device's program folder; the Facts seed it before rodar
        /// and query it afterwards.
        /// </summary>
        private string banco => Path.Combine(dispositivo, "Arquivos de Programas", "RAASAD_Mob", "db", "cachedb.s3db");

        public DispositivoTests()
        {
            // Both folders are created before any database is written; banco's folder comes from
            // GetDirectoryName, so it is the db folder inside the device tree.
            Directory.CreateDirectory(Path.Combine(pasta, "data", "tmp"));
            Directory.CreateDirectory(Path.GetDirectoryName(banco));
            // The schema script sits beside the test binaries, so every test starts from a device
            // database freshly built by that script.
            executar(banco, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db", "cachedb.sql")));
            // Seeds one CNES, one team under it and the mobile user ANA with password 1; abrir's
            // registration rows and the "ANA 1|1" expected in RecarregaODispositivo build on these
            // rows.
            executar(Path.Combine(pasta, "data", "base", "local.sdf"),
                "INSERT INTO mob_cnes (num_cnes, descricao_cnes, co_ibge, uf, municipio) VALUES ('1234567', 'Hospital Central', '3550308', 'SP', 'São Paulo');" +
                "INSERT INTO mob_equipe (cnes_pai, nome_equipe, tipo_equipe, co_equipe) VALUES ('1234567', 'Equipe Um', 'EMAD', '0001');" +
                "INSERT INTO usuario_mobile (nome_completo, login, senha, cns, cbo) VALUES ('Ana Souza', 'ANA', '1', '700000000000001', '223505');");
        }

        // As respostas de um atendimento (CNS, CNES, conclusão, mês, nome), em valor (dispositivo) ou form_valor (local).
        private static string atendimento(string tabela, int id, string cns, string nome, string alteracao)
        {
            // Builds one INSERT of five rows, for component ids 32, 2, 5, 3 and 35. Each array
            // item opens a quoted value that the Select closes. For tabela valor, id 1 and cns
            // 898001 the first row is (1,32,'898001','20150101 08:00:00',''). Component 5 always
            // gets an empty value and component 2 the fixed CNES 1234567.
            return "INSERT INTO " + tabela + " (instancia_id, componente_id, valor, dh_criacao, dh_alteracao) VALUES " +
                string.Join(",", new[] { "32,'" + cns, "2,'1234567", "5,'", "3,'01/2015", "35,'" + nome }.Select(v => "(" + id + "," + v + "','20150101 08:00:00','" + alteracao + "')")) + ";";
        }

        private static FormPrincipal abrir(bool cadastrado = true)
        {
            // With cadastrado false nothing is registered, which the unregistered-device scenario
            // depends on.
            if (cadastrado)
            {
                // The serial is whatever PortableDetect reports at run time, so the registration
                // matches the device the program will detect.
                string serial = new PortableDetect().getSerial();
                // id_equipe 1 and id_user_mobile 1 point at the team and mobile user the
                // constructor inserted as the first rows of their tables.
                executar(Path.Combine("data", "base", "local.sdf"), "INSERT INTO mob_dispositivo (cnes_pai, id_equipe, serial_equip, co_equipe) VALUES ('1234567', 1, '" + serial + "', '0001');" +
                    "INSERT INTO usuario_mobile_vinculado (id_user_mobile, serial_equip) VALUES (1, '" + serial + "');");
            }
            // Qualified as Programa.abrir because this method hides the statically imported method
            // of the same name.
            return Programa.abrir();
        }

        [Fact]
        public void DetectaODispositivoEMostraSeuEstado()
        {
            // Status 2 plus one instance is what the scenario expects to see as "Clique em
            // sincronizar" with a pending count of 1.
            executar(banco, "UPDATE status SET id_status = 2; INSERT INTO instancia (dh_criacao) VALUES ('20150102 10:00:00');");
            rodar(pasta, nameof(dispositivoDetectado), dispositivo);
        }

        internal static void dispositivoDetectado()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                // Joins the status text, a space, the pending count and the Enabled flags of
                // Sincronizar and Recarregar. "... 1TrueFalse" therefore means one pending item,
                // sync on and reload off.
                Func<string> estado = () => campo<ToolStripStatusLabel>(principal, "toolStripStatusLabel1").Text + " " +
                    principal.labelSincQtd.Text + campo<Button>(principal, "btnSincronize").Enabled + campo<Button>(principal, "btnRecarregar").Enabled;
                Assert.Equal("Dispositivo conectado: Clique em sincronizar para baixar o conteudo 1TrueFalse", estado());

                // tirar a pasta do dispositivo é desconectá-lo, e os eventos chegam por outra thread
                Control.CheckForIllegalCrossThreadCalls = true;
                // Moving the folder out of the current directory disconnects the device; esperar
                // waits for the buttons to change before the state is read.
                Directory.Move("dispositivo", "fora");
                esperar(() => !campo<Button>(principal, "btnSincronize").Enabled);
                // Disconnected, the count reads 0 and both buttons are off.
                Assert.Equal("Nenhum dispositivo conectado. 0FalseFalse", estado());
                // Moving the folder back must restore exactly the first state.
                Directory.Move("fora", "dispositivo");
                esperar(() => campo<Button>(principal, "btnSincronize").Enabled);
                Assert.Equal("Dispositivo conectado: Clique em sincronizar para baixar o conteudo 1TrueFalse", estado());
                // Neither disconnecting nor reconnecting may raise a dialog.
                Assert.Empty(dialogos.textos);
            }
        }

        // Um atendimento novo entra; um mais novo que o local em aberto o atualiza; um mais velho, não; um já concluído no local não entra de novo.
        [Fact]
        public void RecebeOsAtendimentosDoDispositivo()
        {
            // Device side has four instances. Instance 1 is new, with an empty dh_alteracao.
            // Instance 2 changed on 20150120, instance 3 on 20150105 and instance 4 on 20150121.
            executar(banco, "UPDATE status SET id_status = 2;" +
                "INSERT INTO info_aparelho (cnes, competencia, equipe, serial) VALUES ('1234567', '201501', '0001', 'S');" +
                "INSERT INTO info_paciente (cns, nome, id_equipe, dh_atualizacao) VALUES ('898001', 'JOSE DA SILVA', '0001', '20150110 10:00:00');" +
                "INSERT INTO instancia (id, dh_criacao, dh_alteracao) VALUES (1, '20150102 10:00:00', ''), (2, '20150101 08:00:00', '20150120 10:00:00'), (3, '20150101 09:00:00', '20150105 10:00:00'), (4, '20150101 10:00:00', '20150121 10:00:00');" +
                atendimento("valor", 1, "898001", "JOSE DA SILVA", "") + atendimento("valor", 2, "898002", "MARIA LIMA", "20150120 10:00:00") +
                atendimento("valor", 3, "898003", "PEDRO SOUZA", "20150105 10:00:00") + atendimento("valor", 4, "898004", "ANA LIMA", "20150121 10:00:00") +
                "INSERT INTO valor (instancia_id, container_id, linha, valor) VALUES (1, 8, -1, 'Masculino');"); // resposta do próprio container, sem componente
            string local = Path.Combine(pasta, "data", "base", "local.sdf");
            // Local side: 1 is MARIA (changed 20150115, status 1), 2 is PEDRO (20150115, status 1)
            // and 3 is ANA LIMA (status 2, conclusion 16/01/2015). Against the device, 20150120 >
            // 20150115 updates MARIA, and 20150105 < 20150115 leaves PEDRO alone.
            executar(local, "INSERT INTO form_instancia (id, dh_criacao, dh_alteracao, status) VALUES (1, '20150101 08:00:00', '20150115 10:00:00', 1), (2, '20150101 09:00:00', '20150115 10:00:00', 1), (3, '20150101 10:00:00', '20150116 10:00:00', 2);" +
                atendimento("form_valor", 1, "898002", "MARIA", "20150115 10:00:00") + atendimento("form_valor", 2, "898003", "PEDRO", "20150115 10:00:00") +
                atendimento("form_valor", 3, "898004", "ANA LIMA", "20150116 10:00:00") + "UPDATE form_valor SET valor = '16/01/2015' WHERE instancia_id = 3 AND componente_id = 5;");

            rodar(pasta, nameof(atendimentosRecebidos), dispositivo);

            // Trace: MARIA becomes MARIA LIMA, PEDRO keeps the short local name, ANA LIMA stays
            // untouched and JOSE DA SILVA is appended as a fourth instance.
            Assert.Equal("MARIA LIMA,PEDRO,ANA LIMA,JOSE DA SILVA", consulta(local, "SELECT group_concat(valor) FROM form_valor WHERE componente_id = 35"));
            // Statuses in row order: the updated instance 2, the untouched open one 1, the
            // concluded one 2 and the received one 3.
            Assert.Equal("2,1,2,3", consulta(local, "SELECT group_concat(status) FROM form_instancia"));
            Assert.Equal("0", consulta(local, "SELECT count(*) FROM form_valor WHERE linha = '' OR container_id = ''")); // vazios do dispositivo ficam nulos
            // The device's patient row must reach cachedb.sdf.
            Assert.Equal("JOSE DA SILVA", consulta(Path.Combine(pasta, "data", "base", "cachedb.sdf"), "SELECT nome FROM info_paciente WHERE cns = '898001'"));
            // After the sync the device status moves from 2 to 3.
            Assert.Equal("3", consulta(banco, "SELECT id_status FROM status"));
        }

        internal static void atendimentosRecebidos()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                // The sync runs in SincronizarPacientes forms, so the checks wait until none of
                // them is open.
                clicar(principal, "btnSincronize_Click");
                esperar(() => !Application.OpenForms.OfType<SincronizarPacientes>().Any());
                Assert.True(principal.Enabled);
                Assert.Equal(new[] { "Dispositivo Sincronizado com sucesso." }, dialogos.textos);
                // O atendimento recebido é exportado com o sexo respondido no dispositivo (sem componente).
                List<string> linhas = new List<string>();
                // Instance 4 is the one JOSE DA SILVA got locally, since local.sdf already held 1
                // to 3. His export line starting with 04 carries the padded name, the zeros and
                // the sex M.
                principal.exportarAtendimento(4, false, linhas);
                Assert.Contains("JOSE DA SILVA                 0000000000            M", linhas.Single(l => l.StartsWith("04")));
            }
        }

        [Fact]
        public void RecarregaODispositivo()
        {
            // Status 3 and a stale A00 row: after the reload only COLERA from cachedb.sdf may
            // remain in the device's sigtap_cid.
            executar(banco, "UPDATE status SET id_status = 3; INSERT INTO sigtap_cid VALUES ('A00', 'DE UMA RECARGA ANTERIOR', '', '');");
            executar(Path.Combine(pasta, "data", "base", "cachedb.sdf"), "INSERT INTO sigtap_cid VALUES ('A00', 'COLERA', '0', 'I');" +
                "INSERT INTO sigtap_procedimento (co_procedimento, no_procedimento, tp_complexidade, tp_sexo) VALUES ('0301100039', 'AFERICAO DE PRESSAO ARTERIAL', '1', 'I');" +
                "INSERT INTO info_paciente (cns, nome, id_equipe, dh_atualizacao) VALUES ('898001', 'JOSE DA SILVA', '0001', '20150110 10:00:00');");
            // An open local attendance (status 1) that the reload is expected to push to the
            // device with CNS 898001.
            executar(Path.Combine(pasta, "data", "base", "local.sdf"), "INSERT INTO form_instancia (id, dh_criacao, status, usuario_id, container_id) VALUES (1, '20150101 08:00:00', 1, 1, 1);" +
                atendimento("form_valor", 1, "898001", "JOSE DA SILVA", ""));

            rodar(pasta, nameof(dispositivoRecarregado), dispositivo);

            // The user, password and container link come from the local mobile user that abrir
            // linked to the serial.
            Assert.Equal("ANA 1|1", consulta(banco, "SELECT login || ' ' || senha || '|' || id_container FROM usuario, user_container WHERE id = id_usuario"));
            // The container structure written to the device must equal the program's xml_container
            // resource when read as text.
            Assert.Equal(Resources.xml_container, consulta(banco, "SELECT CAST(estrutura AS TEXT) FROM container WHERE id = 1"));
            Assert.Equal("1234567 JOSE DA SILVA", consulta(banco, "SELECT info_aparelho.cnes || ' ' || nome FROM info_aparelho, info_paciente"));
            Assert.Equal("898001", consulta(banco, "SELECT valor FROM instancia JOIN valor ON instancia_id = instancia.id WHERE componente_id = 32"));
            // group_concat yields only COLERA, so the earlier A00 row was replaced, not kept next
            // to the new one.
            Assert.Equal("COLERA", consulta(banco, "SELECT group_concat(no_cid) FROM sigtap_cid"));
            // The procedure from cachedb.sdf lands in the device's sigtap_procedimento_raasad
            // table.
            Assert.Equal("0301100039", consulta(banco, "SELECT group_concat(co_procedimento) FROM sigtap_procedimento_raasad"));
        }

        // Depois, o programa de campo entra na base recarregada com o usuário vinculado, lista o questionário e acha o CID do SIGTAP.
        internal static void dispositivoRecarregado()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                FormPrincipal principal = abrir();
                clicar(principal, "btnRecarregar_Click");
                Assert.Contains("Dispositivo recarregado com sucesso.", dialogos.textos);
                Assert.True(principal.Enabled);
            }
            // A copy of the reloaded device database goes under Program Files/raasad_mob/db in the
            // current folder, where the field program's login then runs.
            string pastaCampo = Path.Combine("Program Files", "raasad_mob", "db");
            Directory.CreateDirectory(pastaCampo);
            File.Copy(Path.Combine("dispositivo", "Arquivos de Programas", "RAASAD_Mob", "db", "cachedb.s3db"), Path.Combine(pastaCampo, "cachedb.s3db"));
            RAASADMob login = new RAASADMob();
            login.Show();
            // Typing "ana" while the stored login is ANA means the login is expected to ignore
            // case.
            campo<TextBox>(login, "txtUsuario").Text = "ana";
            campo<TextBox>(login, "txtSenha").Text = "1";
            clicar(login, "btnLogar_Click");
            esperar(() => Application.OpenForms.OfType<ListagemFormularios>().Any(f => f.Visible));
            ListagemFormularios formularios = Application.OpenForms.OfType<ListagemFormularios>().First();
            Assert.Equal("RAAS-AD", formularios.containerSel.titulo);
            // The user's update time must be today, set by this reload.
            Assert.Equal(DateTime.Today, formularios.usuario.dhAtualizacao.Date);
            QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.DBHelper db = QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.DBHelper.getInstance();
            // Lookups through the field program's DBHelper singleton: lowercase a00 finds A00, and
            // the partial name AFERICAO finds the procedure.
            Assert.Equal("COLERA", db.getListaCidsPorCodigo("a00").Single().noCid);
            Assert.Equal("0301100039", db.getListaProcedimentosPorCodigo("AFERICAO").Single().coProcedimento);
            // The competence is expected to be the current month as MM/yyyy; InvariantCulture
            // keeps the comparison independent of the machine's culture.
            Assert.Equal(DateTime.Today.ToString("MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), db.getInfoAparelho().getCompetenciaFormatada());
        }

        [Fact]
        public void AtualizaOProgramaDeCampoNoDispositivo()
        {
            // An outdated container, version 0.1 on the device and a new RASADMob.exe under
            // mobile; the update must replace all three.
            executar(banco, "INSERT INTO container (titulo, estrutura) VALUES ('RAAS-AD', 'antiga');");
            File.WriteAllText(Path.Combine(dispositivo, "Arquivos de Programas", "RAASAD_Mob", "versao_aplicacao.txt"), "versao_sist_mobile=0.1\n");
            Directory.CreateDirectory(Path.Combine(pasta, "mobile"));
            File.WriteAllText(Path.Combine(pasta, "mobile", "RASADMob.exe"), "programa novo");
            // o programa aberto no dispositivo, que não se deixa escrever
            System.Diagnostics.Process.Start("ln", "-s /nao/existe \"" + Path.Combine(dispositivo, "Arquivos de Programas", "RAASAD_Mob", "RASADMob.exe") + "\"").WaitForExit();

            rodar(pasta, nameof(programaDeCampoAtualizado), dispositivo);

            string aplicacao = Path.Combine(dispositivo, "Arquivos de Programas", "RAASAD_Mob");
            Assert.Equal("programa novo", File.ReadAllText(Path.Combine(aplicacao, "RASADMob.exe")));
            // Only the first line of the version file is checked.
            Assert.Equal("versao_sist_mobile=" + Resources.versao_sist_mobile, File.ReadAllLines(Path.Combine(aplicacao, "versao_aplicacao.txt"))[0]);
            Assert.Equal(Resources.xml_container, consulta(banco, "SELECT CAST(estrutura AS TEXT) FROM container"));
        }

        internal static void programaDeCampoAtualizado()
        {
            // Constructed with DialogResult.Yes, unlike the sync scenarios, so the update prompts
            // are answered yes.
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                // a cópia falha ao fim da recarga e no botão, e a atualização volta a ser oferecida até dar certo
                FormPrincipal principal = abrir();
                clicar(principal, "btnRecarregar_Click");
                clicar(principal, "btnAtualizarMobile_Click");
                // Exactly two failures are expected, one at the end of the reload and one from the
                // button, both while the link is in place.
                Assert.Equal(2, dialogos.textos.Count(t => t.StartsWith("Erro ao subir nova versão")));
                // Deleting the link lets the third attempt write the new program.
                File.Delete(Path.Combine("dispositivo", "Arquivos de Programas", "RAASAD_Mob", "RASADMob.exe"));
                clicar(principal, "btnAtualizarMobile_Click");
                Assert.Equal("Dispositivo atualizado com sucesso", dialogos.textos.Last());
            }
        }

        [Fact]
        public void LimpaABaseDoDispositivo()
        {
            // Device state to be wiped: another CNES 7654321, a patient, an instance with its
            // values, and status 3.
            executar(banco, "UPDATE status SET id_status = 3; INSERT INTO info_aparelho (cnes) VALUES ('7654321');" +
                "INSERT INTO info_paciente (cns, nome) VALUES ('898001', 'JOSE'); INSERT INTO instancia (dh_criacao) VALUES ('20150102 10:00:00');" +
                atendimento("valor", 1, "898001", "JOSE", ""));

            rodar(pasta, nameof(baseDoDispositivoLimpa), dispositivo);

            // Expected "0 0 0 1234567 1 RAAS-AD": no instances, values or patients; info_aparelho
            // holds the registered CNES; status is back to 1; and the RAAS-AD container remains.
            Assert.Equal("0 0 0 1234567 1 RAAS-AD", consulta(banco, "SELECT (SELECT count(*) FROM instancia) || ' ' || (SELECT count(*) FROM valor) || ' ' || " +
                "(SELECT count(*) FROM info_paciente) || ' ' || (SELECT group_concat(cnes) FROM info_aparelho) || ' ' || (SELECT id_status FROM status) || ' ' || (SELECT group_concat(titulo) FROM container)"));
        }

        internal static void baseDoDispositivoLimpa()
        {
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                FormPrincipal principal = abrir();
                clicar(principal, "btnLimparBaseMobile_Click");
                Assert.Equal("Base do dispositivo limpa com sucesso", dialogos.textos.Last());
                // After cleaning, the status bar reports a zeroed device that is ready for use.
                Assert.Equal("Dispositivo conectado: Aparelho com base zerada e pronto para uso", campo<ToolStripStatusLabel>(principal, "toolStripStatusLabel1").Text);
            }
        }

        [Fact]
        public void DispositivoNaoCadastradoNaoERecarregado()
        {
            rodar(pasta, nameof(dispositivoNaoCadastrado), dispositivo);

            // With the device unregistered, the reload must write no user to the device.
            Assert.Equal("0", consulta(banco, "SELECT count(*) FROM usuario"));
        }

        internal static void dispositivoNaoCadastrado()
        {
            using (Dialogos dialogos = new Dialogos())
            {
                // abrir(false) skips the mob_dispositivo row and the user link, so the reload is
                // refused with the registration message.
                clicar(abrir(false), "btnRecarregar_Click");
                Assert.Contains("Dispositivo não cadastrado. Favor cadastrá-lo.", dialogos.textos);
            }
        }
    }
}
