/*
 * Tests filling in, editing and checking instances of the desktop questionnaire on the device.
 * Each test owns an AcessoTests, which provides the temporary folder, the database and the current
 * directory. A test logs in through entrar, replaces the stored structure with xml_container.xml,
 * and seeds the device row and the SIGTAP look-up tables. Fields are found by control name, compN
 * for a component and contN for a container, and set directly. Icons are clicked by raising
 * Control's protected OnClick. Results are checked in the database with consulta, where the new
 * instance is id 4 because entrar seeds ids 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuestionariosTorroLor;
using RASAD_Mob;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas;
using RASAD_Mob.Properties;
using Testes;
using Xunit;
using static Testes.Ajuda;
using static RASADMob.Tests.AcessoTests;

namespace RASADMob.Tests
{
    // Filling in the questionnaire (the desktop's xml_container) on the device database of AcessoTests.
    [Collection("Dispositivo")]
    public class InstanciaTests : IDisposable
    {
        /// <summary>
        /// As a field initializer, this runs AcessoTests' constructor before every test, giving
        /// each test its own folder and database.
        /// </summary>
        private readonly AcessoTests dispositivo = new AcessoTests();

        public void Dispose()
        {
            dispositivo.Dispose();
        }

        /// <summary>
        /// The device row's values reappear in the new form: 1234567 and UBS CENTRO as written,
        /// 201501 as 01/2015, and 0001 as a column of every procedure row.
        /// </summary>
        private const string APARELHO = "INSERT INTO info_aparelho VALUES ('1234567', '201501', 'UBS CENTRO', '', '', '', '0001', '', '5300108', 'BRASILIA', 'DF');";

        /// <summary>
        /// An empty aparelho leaves info_aparelho without rows, which NovaInstanciaSalvaEListada
        /// relies on. The UPDATE replaces the structure entrar stored. sigtap_procedimento gets two
        /// procedures, and only 0301050074 is also in sigtap_procedimento_raasad. That is the code
        /// the procedure look-up's first row gives in PesquisasPreenchemCampoERotulo.
        /// </summary>
        private static ListagemFormularios entrarComQuestionario(string aparelho = APARELHO)
        {
            ListagemFormularios formularios = entrar();
            executar(aparelho + "UPDATE container SET estrutura = @estrutura;" +
                "INSERT INTO sigtap_cid VALUES ('A00', 'COLERA', '', '');" +
                "INSERT INTO sigtap_ocupacao VALUES ('225125', 'MEDICO CLINICO');" +
                "INSERT INTO sigtap_servico VALUES ('101', 'ATENCAO DOMICILIAR', '201501');" +
                "INSERT INTO sigtap_procedimento (co_procedimento, no_procedimento, tp_complexidade, tp_sexo) VALUES ('0301010030', 'CONSULTA', '1', 'I'), ('0301050074', 'VISITA DOMICILIAR', '1', 'I');" +
                "INSERT INTO sigtap_procedimento_raasad VALUES ('0301050074', 'VISITA DOMICILIAR');",
                File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xml_container.xml")));
            return formularios;
        }

        private static NovaInstanciaForm cadastrar(ListagemFormularios formularios)
        {
            clicar(formularios, "btnCadastrar_Click");
            return aberto<NovaInstanciaForm>();
        }

        private static Control achar(Form form, string nome)
        {
            // Find searches all nested controls. Single throws when the name matches no control or
            // more than one.
            return form.Controls.Find(nome, true).Single();
        }

        private static IEnumerable<Control> todos(Control c)
        {
            // The order is depth-first, with each control before its own children. repetivel
            // counts icons in this order.
            return c.Controls.Cast<Control>().SelectMany(f => new[] { f }.Concat(todos(f)));
        }

        /// <summary>
        /// A DateTimePicker takes the value as dd/MM/yyyy, so 05/01/2015 is 5 January 2015. A Panel
        /// is taken as a radio group, and the button whose text equals the value is checked; Single
        /// throws if no button or several match. Any other control gets the value as its Text.
        /// </summary>
        private static void preencher(Form form, string nome, string valor)
        {
            Control c = achar(form, nome);
            if (c is DateTimePicker)
            {
                ((DateTimePicker)c).Value = DateTime.ParseExact(valor, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            else if (c is Panel)
            {
                c.Controls.OfType<RadioButton>().Single(r => r.Text == valor).Checked = true;
            }
            else
            {
                c.Text = valor;
            }
        }

        private static void disparar(Control c, string evento)
        {
            // The protected On method is found on Control and invoked with empty arguments. Invoke
            // dispatches virtually, so overrides in the picture-box subclasses run too.
            typeof(Control).GetMethod(evento, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        // the required answers that the device's constants don't give
        private static void preencherObrigatorios(NovaInstanciaForm form)
        {
            // With these pairs and the device's values, saving passes validation and closes the
            // form.
            foreach (string[] par in new[] { new[] { "comp7", "123" }, new[] { "comp4", "05/01/2015" }, new[] { "comp6", "A00" }, new[] { "cont6", "Atenção básica" },
                new[] { "cont5", "Permanência" }, new[] { "comp32", "898001160000003" }, new[] { "comp35", "PEDRO" }, new[] { "comp29", "01/02/1950" }, new[] { "cont8", "Masculino" } })
            {
                preencher(form, par[0], par[1]);
            }
        }

        // picks the first row that CidListForm lists after a click on the look-up icon
        private static void escolher(PictureBox pesquisa)
        {
            disparar(pesquisa, "OnClick");
            Form lista = aberto<CidListForm>();
            // The first row of lvCids is selected before btnSelect_Click, which copies it back and
            // closes the list.
            campo<ListView>(lista, "lvCids").Items[0].Selected = true;
            clicar(lista, "btnSelect_Click");
        }

        // the add (0), edit (1) and delete (2) icons beside the procedure rows
        private static PictureBoxRepetivel repetivel(Form form, int i)
        {
            // ElementAt throws if the form has fewer icons than the index asks for.
            return todos(form).OfType<PictureBoxRepetivel>().ElementAt(i);
        }

        private static ValoresRepetiveisForm adicionarLinha(NovaInstanciaForm form, string quantidade)
        {
            // The add icon opens a row form. Every field gets fixed values except the quantity,
            // comp51, so tests can tell rows apart by it.
            disparar(repetivel(form, 0), "OnClick");
            ValoresRepetiveisForm linha = aberto<ValoresRepetiveisForm>();
            foreach (string[] par in new[] { new[] { "comp44", "0301050074" }, new[] { "comp51", quantidade }, new[] { "comp49", "06/01/2015" }, new[] { "comp46", "A00" },
                new[] { "comp48", "225125" }, new[] { "comp47", "898001160000009" } })
            {
                preencher(linha, par[0], par[1]);
            }
            // The row is written to the database on save, before the instance itself is saved.
            clicar(linha, "menuItemSalvar_Click");
            return linha;
        }

        [Fact]
        public void NovaInstanciaSalvaEListada()
        {
            ListagemFormularios formularios = entrarComQuestionario("");
            using (Dialogos dialogos = new Dialogos())
            {
                // With no device row, Cadastrar shows only this message and opens no form. After
                // APARELHO is inserted, cadastrar finds the form.
                clicar(formularios, "btnCadastrar_Click");
                Assert.Equal("Não há CNES cadastrado.", dialogos.textos.Single());
            }
            executar(APARELHO);

            NovaInstanciaForm form = cadastrar(formularios);
            Assert.Equal(new[] { "1234567", "UBS CENTRO", "01/2015" }, new[] { "comp2", "comp1", "comp3" }.Select(n => achar(form, n).Text));
            Assert.Equal(new[] { "BRASILIA", "DF", "5300108" }, new[] { "comp36", "comp37", "comp26" }.Select(n => achar(form, n).Text));
            preencherObrigatorios(form);
            clicar(form, "menuItemSalvar_Click");

            Assert.True(form.IsDisposed);
            // The new instance, id 4, is stored with 29 values outside the repeatable rows, which
            // is row 0. Component 9 is kept even though it is empty.
            Assert.Equal("29", consulta(BANCO, "SELECT COUNT(*) FROM valor WHERE instancia_id = 4 AND linha = 0"));
            Assert.Equal("", consulta(BANCO, "SELECT valor FROM valor WHERE instancia_id = 4 AND componente_id = 9"));
            Assert.Equal("Não", consulta(BANCO, "SELECT valor FROM valor WHERE instancia_id = 4 AND container_id = 4"));
            Assert.Equal("01/02/1950", consulta(BANCO, "SELECT valor FROM valor WHERE instancia_id = 4 AND componente_id = 29"));
            // Saving also writes the patient record under the CNS typed in comp32.
            Assert.Equal("PEDRO", consulta(BANCO, "SELECT nome FROM info_paciente WHERE cns = '898001160000003'"));
            Assert.Contains(listar(formularios).Items.Cast<ListViewItem>(), i => i.Text == "4" && i.SubItems[1].Text == "PEDRO");
        }

        [Fact]
        public void EditaInstancia()
        {
            ListagemFormularios formularios = entrarComQuestionario();
            // This patient row has only cns and nome, so the edit must work on a record with no
            // other data.
            executar("INSERT INTO info_paciente (cns, nome) VALUES ('898001160000003', 'PEDRO');"); // as the desktop loads it, with no address
            NovaInstanciaForm form = cadastrar(formularios);
            preencherObrigatorios(form);
            clicar(form, "menuItemSalvar_Click");
            ListView lista = listar(formularios);

            lista.Items.Cast<ListViewItem>().Single(i => i.Text == "4").Selected = true;
            // Reopening the instance restores the text, the checked radio button and the date.
            clicar(lista.Parent, "btnEditar_Click_1");
            form = aberto<NovaInstanciaForm>();
            Assert.Equal("PEDRO", achar(form, "comp35").Text);
            Assert.True(achar(form, "cont8").Controls.OfType<RadioButton>().Single(r => r.Text == "Masculino").Checked);
            Assert.Equal(new DateTime(1950, 2, 1), ((DateTimePicker)achar(form, "comp29")).Value);
            preencher(form, "comp35", "PEDRO ALVES");
            clicar(form, "menuItemSalvar_Click");

            // group_concat returning the new name alone shows the edit replaced the old value
            // rather than adding a second row. The instance gets a change time, and the patient's
            // name follows the edit.
            Assert.Equal("PEDRO ALVES", consulta(BANCO, "SELECT group_concat(valor) FROM valor WHERE instancia_id = 4 AND componente_id = 35"));
            Assert.NotEqual("", consulta(BANCO, "SELECT dh_alteracao FROM instancia WHERE id = 4"));
            Assert.Equal("PEDRO ALVES", consulta(BANCO, "SELECT nome FROM info_paciente WHERE cns = '898001160000003'"));
        }

        [Fact]
        public void LinhaRepetivelComLatitudeELongitude()
        {
            NovaInstanciaForm form = cadastrar(entrarComQuestionario());
            ValoresRepetiveisForm linha = adicionarLinha(form, "2");

            // Saving the row disposes its form and leaves the instance form shown.
            Assert.True(linha.IsDisposed);
            Assert.True(form.Visible);
            ListViewItem item = ((ListView)achar(form, "cont10")).Items.Cast<ListViewItem>().Single();
            // The list row starts with the row number 1, then the typed values with two empty
            // columns, then the device's 0001 and two zeros.
            Assert.Equal(new[] { "1", "0301050074", "2", "06/01/2015", "A00", "", "", "225125", "898001160000009", "0001", "0", "0" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            // Components after 51 in row 1 of container 10 are stored with the titles Latitude and
            // Longitude.
            Assert.Equal("Latitude,Longitude", consulta(BANCO, "SELECT group_concat(titulo_componente) FROM valor WHERE instancia_id = 4 AND linha = 1 AND container_repetivel_id = 10 AND componente_id > 51"));

            // leaving the new record removes what its row saved
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                clicar(form, "menuItemCancelar_Click");
                Assert.Equal(rasadmob.msg_confirmar_sair_inclusao_instancia, dialogos.textos.Single());
            }
            // Cancelling with Yes deletes every value of instance 4, including the row values that
            // were saved before the instance existed.
            Assert.Equal("0", consulta(BANCO, "SELECT COUNT(*) FROM valor WHERE instancia_id = 4"));
        }

        // a questionnaire whose row date has a maximum length
        [Fact]
        public void LinhaComDataDeTamanhoMaximo()
        {
            ListagemFormularios formularios = entrarComQuestionario();
            // The same structure is loaded with tamanhoMaximo="10" on the row's date field. The
            // full ten-character date 06/01/2015 is still stored.
            executar("UPDATE container SET estrutura = @estrutura;", Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xml_container.xml"))
                .Replace("nome=\"Data\" tipo=\"CampoData\"", "nome=\"Data\" tipo=\"CampoData\" tamanhoMaximo=\"10\"")));
            adicionarLinha(cadastrar(formularios), "2");
            Assert.Equal("06/01/2015", consulta(BANCO, "SELECT valor FROM valor WHERE instancia_id = 4 AND componente_id = 49"));
        }

        // a new instance with two repeatable rows (51 = 2 and 3), on the page of their list
        private static NovaInstanciaForm comDuasLinhas()
        {
            NovaInstanciaForm form = cadastrar(entrarComQuestionario());
            // The rows get numbers 1 and 2, with quantities 2 and 3.
            adicionarLinha(form, "2");
            adicionarLinha(form, "3");
            clicar(form, "btnProximo_Click");
            clicar(form, "btnProximo_Click");
            return form;
        }

        [Fact]
        public void EditaLinhaRepetivelNoLugar()
        {
            NovaInstanciaForm form = comDuasLinhas();
            ListView lista = (ListView)achar(form, "cont10");
            // List index 0 is row 1. The edit icon opens that row's form with its stored quantity.
            lista.Items[0].Selected = true;
            disparar(repetivel(form, 1), "OnClick");
            ValoresRepetiveisForm linha = aberto<ValoresRepetiveisForm>();
            Assert.Equal("2", achar(linha, "comp51").Text);
            preencher(linha, "comp51", "5");
            clicar(linha, "menuItemSalvar_Click");

            // Only row 1 changes, to 5, while row 2 keeps 3. Row 1's date stays a single value, so
            // saving in place adds no duplicate rows.
            Assert.Equal("1:5,2:3", consulta(BANCO, "SELECT group_concat(linha || ':' || valor) FROM valor WHERE instancia_id = 4 AND componente_id = 51"));
            Assert.Equal("06/01/2015", consulta(BANCO, "SELECT group_concat(valor) FROM valor WHERE instancia_id = 4 AND linha = 1 AND componente_id = 49"));
            Assert.Equal(new[] { "5", "3" }, lista.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));

            // the instance saved and reopened from the list, the row's form shows the row's values
            preencherObrigatorios(form);
            clicar(form, "menuItemSalvar_Click");
            // comDuasLinhas doesn't return the forms list, so it is taken from OpenForms.
            ListView instancias = listar(Application.OpenForms.OfType<ListagemFormularios>().First());
            instancias.Items.Cast<ListViewItem>().Single(i => i.Text == "4").Selected = true;
            clicar(instancias.Parent, "btnEditar_Click_1");
            form = aberto<NovaInstanciaForm>();
            // After reopening, the same two page steps are needed to reach the row list again.
            clicar(form, "btnProximo_Click");
            clicar(form, "btnProximo_Click");
            ((ListView)achar(form, "cont10")).Items[0].Selected = true;
            disparar(repetivel(form, 1), "OnClick");
            Assert.Equal("5", achar(aberto<ValoresRepetiveisForm>(), "comp51").Text);
        }

        [Fact]
        public void ApagaLinhaRepetivelDepoisDaPergunta()
        {
            NovaInstanciaForm form = comDuasLinhas();
            ListView lista = (ListView)achar(form, "cont10");
            using (Dialogos dialogos = new Dialogos(DialogResult.No))
            {
                // With nothing selected, the delete icon only asks for a selection. With row 2
                // selected, it asks for confirmation, and the No leaves both rows.
                disparar(repetivel(form, 2), "OnClick");
                lista.Items[1].Selected = true;
                disparar(repetivel(form, 2), "OnClick");
                Assert.Equal(new[] { rasadmob.msg_selecionar_registro, rasadmob.msg_confirmar_exclusao_campo_repetivel }, dialogos.textos);
            }
            Assert.Equal(2, lista.Items.Count);
            using (new Dialogos(DialogResult.Yes))
            {
                // The Yes deletes the selected row 2 from the list and all of its values from the
                // database.
                disparar(repetivel(form, 2), "OnClick");
            }
            Assert.Equal("1", lista.Items.Cast<ListViewItem>().Single().Text);
            Assert.Equal("1", consulta(BANCO, "SELECT group_concat(DISTINCT linha) FROM valor WHERE instancia_id = 4"));

            // a new row takes the deleted row's number and is saved all the same
            adicionarLinha(form, "4");
            // The new row is numbered 2 again, so row 1 keeps quantity 2 and the new row has 4.
            Assert.Equal("1:2,2:4", consulta(BANCO, "SELECT group_concat(linha || ':' || valor) FROM valor WHERE instancia_id = 4 AND componente_id = 51"));
        }

        [Fact]
        public void ClassificacaoDoServicoDaLinha()
        {
            NovaInstanciaForm form = cadastrar(entrarComQuestionario());
            executar("INSERT INTO sigtap_servico_classificacao VALUES ('135', '001', 'INTERNACAO DOMICILIAR', '201501');");
            disparar(repetivel(form, 0), "OnClick");
            ValoresRepetiveisForm linha = aberto<ValoresRepetiveisForm>();
            // The classification look-up depends on the service typed in comp45: with 135, it
            // lists the one classification seeded for that service.
            preencher(linha, "comp45", "135");
            PictureBoxClassificacao classificacao = todos(linha).OfType<PictureBoxClassificacao>().Single();
            escolher(classificacao);

            // Choosing it fills comp43 with the classification code and the icon's label with its
            // name, and the list form closes.
            Assert.Equal("001", achar(linha, "comp43").Text);
            Assert.Equal("INTERNACAO DOMICILIAR", classificacao.lblCid.Text);
            Assert.Empty(Application.OpenForms.OfType<CidListForm>());
        }

        [Fact]
        public void CampoObrigatorioVazioListadoNosErros()
        {
            NovaInstanciaForm form = cadastrar(entrarComQuestionario());
            // A three-digit CNS and this situation leave several required fields empty, so saving
            // shows the required-fields message.
            preencher(form, "comp32", "123");
            preencher(form, "cont5", "Óbito");
            using (Dialogos dialogos = new Dialogos(DialogResult.Yes))
            {
                clicar(form, "menuItemSalvar_Click");
                Assert.Equal(rasadmob.msg_campos_obrigatorios, dialogos.textos.Single());
            }

            Form telaErros = aberto<ListagemErrosForm>();
            // Keys are the field titles. Each value joins the second and third columns, for
            // example "1 preenchimento obrigatório".
            Dictionary<string, string> erros = campo<ListView>(telaErros, "lvErros").Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.SubItems[1].Text + " " + i.SubItems[2].Text);
            Assert.Equal("1 preenchimento obrigatório", erros["Nº do prontuário"]);
            Assert.Equal("1 preenchimento obrigatório", erros["Data de conclusão"]);
            Assert.Equal("2 preenchimento obrigatório", erros["Sexo"]);
            Assert.Equal("2 valor não satisfaz à mascara 15 dígitos", erros["Cartão Nacional Saúde"]);
            // CNES is absent from the errors because the device row fills it. Nothing is saved
            // while errors remain.
            Assert.False(erros.ContainsKey("CNES"));
            Assert.Equal("0", consulta(BANCO, "SELECT COUNT(*) FROM instancia WHERE id > 3"));

            // Closing the error list returns to the instance form, which is still open.
            clicar(telaErros, "menuItem1_Click");
            Assert.True(form.Visible);
        }

        [Fact]
        public void PesquisasPreenchemCampoERotulo()
        {
            NovaInstanciaForm form = cadastrar(entrarComQuestionario());
            PictureBoxCid cid = todos(form).OfType<PictureBoxCid>().First();
            escolher(cid);
            Assert.Equal("A00", achar(form, "comp6").Text);
            Assert.Equal("COLERA", cid.lblCid.Text);

            disparar(repetivel(form, 0), "OnClick");
            ValoresRepetiveisForm linha = aberto<ValoresRepetiveisForm>();
            PictureBoxCid10 cidProcedimento = todos(linha).OfType<PictureBoxCid10>().Single();
            using (Dialogos dialogos = new Dialogos())
            {
                // The procedure row's CID look-up refuses to open while no procedure code is set.
                disparar(cidProcedimento, "OnClick");
                Assert.Equal("É necessário indicar o código da ação realizada", dialogos.textos.Single());
            }
            PictureBoxProcedimento procedimento = todos(linha).OfType<PictureBoxProcedimento>().Single();
            PictureBoxCbo cbo = todos(linha).OfType<PictureBoxCbo>().Single();
            PictureBoxServico servico = todos(linha).OfType<PictureBoxServico>().Single();
            // The procedure is chosen first so that the CID look-up after it is allowed. Each
            // choice fills its field and the icon's label.
            foreach (PictureBox pesquisa in new PictureBox[] { procedimento, cidProcedimento, cbo, servico })
            {
                escolher(pesquisa);
            }
            Assert.Equal(new[] { "0301050074", "A00", "225125", "101" }, new[] { "comp44", "comp46", "comp48", "comp45" }.Select(n => achar(linha, n).Text));
            Assert.Equal(new[] { "VISITA DOMICILIAR", "COLERA", "MEDICO CLINICO", "ATENCAO DOMICILIAR" }, new[] { procedimento.lblCid, cidProcedimento.lblCid, cbo.lblCid, servico.lblCid }.Select(l => l.Text));
        }

        [Fact]
        public void PacientePeloCns()
        {
            NovaInstanciaForm form = cadastrar(entrarComQuestionario());
            // This is a patient with every column the form reads. The birth date is stored as
            // dd/MM/yyyy, so 03/04/2010 is 3 April 2010, and sexo F selects Feminino.
            executar("INSERT INTO info_paciente (cns, nome, data_nascimento, nacionalidade, raca_cor, etnia, nome_mae, nome_responsavel, municipio_residencia, uf, cd_ibge_municipio, cep, endereco, complemento, tel_celular, tel_contato, sexo) " +
                "VALUES ('898001160000005', 'ANA LIMA', '03/04/2010', 'BRASILEIRA', 'PARDA', '', 'MARIA LIMA', 'MARIA LIMA', '', '', '5300108', '70000000', 'RUA A, 1', '', '', '', 'F')");
            preencher(form, "comp32", "898001160000005");
            // Leaving the CNS field looks the patient up and fills the form's fields from the
            // record.
            disparar(achar(form, "comp32"), "OnLostFocus");

            Assert.Equal(new[] { "ANA LIMA", "MARIA LIMA", "PARDA", "BRASILEIRA", "70000000" }, new[] { "comp35", "comp39", "comp27", "comp28", "comp40" }.Select(n => achar(form, n).Text));
            Assert.Equal(new DateTime(2010, 4, 3), ((DateTimePicker)achar(form, "comp29")).Value);
            Assert.True(achar(form, "cont8").Controls.OfType<RadioButton>().Single(r => r.Text == "Feminino").Checked);

            // a second patient's CNS after the first one's: the second keeps its own record number
            executar("UPDATE info_paciente SET nu_prontuario = '11'; CREATE TEMP TABLE t AS SELECT * FROM info_paciente; UPDATE t SET cns = '898001160000006', nu_prontuario = '22'; INSERT INTO info_paciente SELECT * FROM t;");
            preencherObrigatorios(form);
            foreach (string cns in new[] { "898001160000005", "898001160000006" })
            {
                preencher(form, "comp32", cns);
                disparar(achar(form, "comp32"), "OnLostFocus");
            }
            clicar(form, "menuItemSalvar_Click");
            // After the first patient is looked up and then the second, saving leaves the second
            // patient's record number at 22 instead of the first's 11.
            Assert.Equal("22", consulta(BANCO, "SELECT nu_prontuario FROM info_paciente WHERE cns = '898001160000006'"));
        }
    }
}
