/*
 * Runs the patient form for both creating and editing a patient. The caller sets tipoForm before
 * the form is shown; on Load the state and nationality lists are filled, then the fields are
 * either cleared for a new record or copied from the shared static paciente. Saving checks the
 * required fields and builds one INSERT or UPDATE string for info_paciente. When editing, it first
 * rewrites matching values in form_valor. After the write succeeds, the form disposes itself and
 * calls the refresh callbacks it was given in the constructor. Cancel only disposes the form.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using RAASADMobile.Module;
using System.Globalization;
using Ionic.Zip;
using System.Data.Common;
using System.Data.SQLite;
using System.Management;
using RAASADMobile.Objects;

namespace RAASADMobile.Forms
{
    public partial class FormPaciente : Form
    {
        /// <summary>
        /// True selects new-patient mode, which means CleanForm on Load and an INSERT on save.
        /// False selects edit mode, which means UpdateForm and an UPDATE keyed by the loaded CNS.
        /// It is read in FormPaciente_Load, so it must be set before the form is shown.
        /// </summary>
        public bool tipoForm;
        public string[] editForm = new string[20];
        private readonly Action buscarArvore;
        /// <summary>
        /// Used by CleanForm to prefill the team field of a new patient; an empty value leaves that
        /// field blank.
        /// </summary>
        public string coEquipe = "";
        /// <summary>
        /// Used by CleanForm to prefill the CNES field of a new patient; an empty value leaves that
        /// field blank.
        /// </summary>
        public string coCnes = "";
        /// <summary>
        /// Only checked for null after a save; the tree-view refresh callback runs only when this
        /// is set.
        /// </summary>
        public FormPrincipal formPrincipal;
        /// <summary>
        /// Set by txtP_data_nascimento_Leave and read by txtP_nome_mae_TextChanged to choose whose
        /// name is copied into the responsible-person field.
        /// </summary>
        private Boolean marioridade = false;
        private readonly Action buscarPacientes;
        private readonly Action buscarArquivosExportar;
        /// <summary>
        /// Static, so one value is shared by every FormPaciente instance. UpdateForm, the UPDATE's
        /// WHERE clause and corrigeValoresAtendimentos all read it, and the last constructor call
        /// decides its value.
        /// </summary>
        private static Paciente paciente;
        /// <summary>
        /// Keeps the three refresh callbacks and the record to edit. All three callbacks are
        /// invoked after a successful save.
        /// </summary>
        public FormPaciente(Action buscarPacientesCadastrados, Paciente pacienteEdit, Action buscarTreeView, Action buscarArquivosExportar)
        {
            this.InitializeComponent();
            this.buscarPacientes = buscarPacientesCadastrados;
            this.buscarArquivosExportar = buscarArquivosExportar;
            paciente = new Paciente();
            paciente = pacienteEdit;
            this.buscarArvore = buscarTreeView;

        }
        private void FormPaciente_Load(object sender, EventArgs e)
        {
            // Filling both combos before the fields are assigned matters. UpdateForm sets combo
            // Text values, and for these drop-down lists the text can only land on an existing
            // item.
            this.TopMost = true;
            preenchecomboP_uf();
            // This replaces the placeholder items the designer put into the nationality combo with
            // the rows from sgas_nacionalidade.
            buscarNacionalidade();

            if (tipoForm)
            {
                this.CleanForm();
            }
            else
            {
                this.UpdateForm();
            }

        }
        /// <summary>
        /// Resets every input for a new entry. CNES and team are the exceptions: they take coCnes
        /// and coEquipe when those are non-empty.
        /// </summary>
        private void CleanForm()
        {
            this.txtP_cns.Text = "";
            this.txtP_nome.Text = null;
            this.txtP_data_nascimento.Text = "";
            this.comboP_nacionalidade.Text = null;
            this.comboP_raca.Text = null;
            this.comboP_etnia.Text = null;
            this.txtP_nome_mae.Text = null;
            this.txtP_nome_responsavel.Text = null;
            this.comboP_sexo.Text = null;
            this.txtP_prontuario.Text = null;
            this.txtP_cnes.Text = this.coCnes == string.Empty ? "" : this.coCnes;
            this.equipeResponsavelTxt.Text = this.coEquipe == string.Empty ? "" : this.coEquipe;
            this.txtP_codIBGE.Text = "";
            this.comboP_uf.Text = null;
            this.txtP_cep.Text = null;
            this.txtP_endereco.Text = null;
            this.txtP_complemento.Text = null;
            this.txtP_tel_celular.Text = "";
            this.txtP_tel_contato.Text = "";
        }

        /// <summary>
        /// Copies the static paciente into the controls, and the order of assignments matters.
        /// Setting comboP_raca.Text can fire comboP_raca_SelectedIndexChanged, which loads the
        /// ethnicity list before comboP_etnia.Text is set on the next line. Setting
        /// txtP_nome_mae.Text fires txtP_nome_mae_TextChanged, which overwrites the
        /// responsible-person field, so the stored responsible name is written after it.
        /// </summary>
        public void UpdateForm()
        {
            this.txtP_cns.Text = paciente.cns;
            this.txtP_nome.Text = paciente.nome;
            this.txtP_data_nascimento.Text = paciente.data_nascimento;
            this.comboP_nacionalidade.Text = paciente.nacionalidade;
            this.comboP_raca.Text = paciente.raca;
            this.comboP_etnia.Text = paciente.etnia;
            this.txtP_nome_mae.Text = paciente.nome_mae;
            this.txtP_nome_responsavel.Text = paciente.nome_responsavel;
            this.comboP_sexo.Text = paciente.sexo;
            // Left-pads with zeros to the 10-character field length, e.g. "123" becomes
            // "0000000123". paciente.prontuario must not be null here.
            this.txtP_prontuario.Text = paciente.prontuario.PadLeft(10, '0');
            this.txtP_cnes.Text = paciente.cnes;
            this.txtP_codIBGE.Text = paciente.codIBGE;
            this.comboP_uf.Text = paciente.uf;
            this.equipeResponsavelTxt.Text = paciente.coEquipe;
            this.txtP_cep.Text = paciente.cep;
            this.txtP_endereco.Text = paciente.endereco;
            this.txtP_complemento.Text = paciente.complemento;
            // Adjusts a stored phone value before it goes into the mask. A 10-character value gets
            // a space after the two-digit area code ("1133334444" becomes "11 33334444"). A null
            // or shorter value is left-padded with spaces to 11 characters. Any longer value is
            // used unchanged.
            this.txtP_tel_celular.Text = paciente.tel_celular != null && paciente.tel_celular.Trim().Length == 10 ? paciente.tel_celular.Substring(0, 2) + " " + paciente.tel_celular.Substring(2) : (paciente.tel_celular == null || paciente.tel_celular.Trim().Length < 10 ? (paciente.tel_celular ?? "").PadLeft(11, ' ') : paciente.tel_celular);
            this.txtP_tel_contato.Text = paciente.tel_contato != null && paciente.tel_contato.Trim().Length == 10 ? paciente.tel_contato.Substring(0, 2) + " " + paciente.tel_contato.Substring(2) : (paciente.tel_contato == null || paciente.tel_contato.Trim().Length < 10 ? (paciente.tel_contato ?? "").PadLeft(11, ' ') : paciente.tel_contato);
            this.equipeResponsavelTxt.Text = paciente.coEquipe;
        }
        /// <summary>
        /// Fills the state list with fixed "Name (XX)" entries. That exact text is what gets saved
        /// in the uf column and matched back by UpdateForm.
        /// </summary>
        private void preenchecomboP_uf()
        {
            comboP_uf.Items.Clear();
            comboP_uf.Items.Add("Acre (AC)");
            comboP_uf.Items.Add("Alagoas (AL)");
            comboP_uf.Items.Add("Amazonas (AM)");
            comboP_uf.Items.Add("Amapá (AP)");
            comboP_uf.Items.Add("Bahia (BA)");
            comboP_uf.Items.Add("Ceará (CE)");
            comboP_uf.Items.Add("Distrito Federal (DF)");
            comboP_uf.Items.Add("Espírito Santo (ES)");
            comboP_uf.Items.Add("Goiás (GO)");
            comboP_uf.Items.Add("Maranhão (MA)");
            comboP_uf.Items.Add("Mato Grosso (MT)");
            comboP_uf.Items.Add("Mato Grosso do Sul (MS)");
            comboP_uf.Items.Add("Minas Gerais (MG)");
            comboP_uf.Items.Add("Pará (PA)");
            comboP_uf.Items.Add("Paraíba (PB)");
            comboP_uf.Items.Add("Paraná (PR)");
            comboP_uf.Items.Add("Pernambuco (PE)");
            comboP_uf.Items.Add("Piauí (PI)");
            comboP_uf.Items.Add("Rio de Janeiro (RJ)");
            comboP_uf.Items.Add("Rio Grande do Norte (RN)");
            comboP_uf.Items.Add("Rio Grande do Sul (RS)");
            comboP_uf.Items.Add("Rondônia (RO)");
            comboP_uf.Items.Add("Roraima (RR)");
            comboP_uf.Items.Add("Santa Catarina (SC)");
            comboP_uf.Items.Add("São Paulo (SP)");
            comboP_uf.Items.Add("Sergipe (SE)");
            comboP_uf.Items.Add("Tocantins (TO)");
            comboP_uf.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        //preenche comboEtnia
        private void buscarEtnia()
        {
            // The list is cleared first, so the ethnicity combo is left empty when no race is
            // selected.
            comboP_etnia.Items.Clear();
            if (comboP_raca.SelectedItem != null)
            {
                String raca = comboP_raca.SelectedItem.ToString().Substring(0, 7);
                // Every row of sgas_tribo_indigena is listed, ordered by name; the query has no
                // filter.
                string sql = "SELECT * FROM sgas_tribo_indigena ORDER BY no_tribo_indigena";
                DataTable reader = new DataTable();
                reader = ModuleConnect.ReadSQLCEDataTable(sql);
                for (int i = 0; i < reader.Rows.Count; i++)
                {
                    this.comboP_etnia.Items.Add(reader.Rows[i]["no_tribo_indigena"].ToString());
                }
            }
        }

        /// <summary>
        /// Loads nationality names from sgas_nacionalidade in alphabetical order, replacing any
        /// existing items.
        /// </summary>
        private void buscarNacionalidade()
        {
            comboP_nacionalidade.Items.Clear();
            string sql = "SELECT ds_nacionalidade FROM sgas_nacionalidade ORDER BY ds_nacionalidade";
            DataTable reader = new DataTable();
            reader = ModuleConnect.ReadSQLCEDataTable(sql);
            for (int i = 0; i < reader.Rows.Count; i++)
            {
                this.comboP_nacionalidade.Items.Add(reader.Rows[i]["ds_nacionalidade"].ToString());
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal: O'Neil becomes
        /// O''Neil. A null value is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs validateForms first and only writes when every check passes. Otherwise it shows the
        /// "all fields required" message and changes nothing.
        /// </summary>
        private void btnSalvarPaciente_Click(object sender, EventArgs e)
        {
            if (validateForms())
            {
                string sql = null;
                if (tipoForm)
                {
                    string etnia = comboP_etnia.Text;
                    if (etnia == "")
                    { etnia = null; }

                    string cnes = txtP_cnes.Text;
                    if (cnes == "")
                    { cnes = null; }

                    // Phone masks are stripped of brackets, dash, space and prompt underscores, so
                    // "(11)98765-4321" is stored as "11987654321". Sex is stored as its first
                    // letter ("Feminino" becomes "F"). The IBGE code is zero-padded to 7 digits.
                    // The timestamp uses the invariant "yyyyMMdd HH:mm:ss" format.
                    sql = "INSERT INTO info_paciente(cns,nome,data_nascimento,nacionalidade,raca_cor,etnia,nome_mae,nome_responsavel,municipio_residencia,uf,cd_ibge_municipio,cep,endereco,complemento,tel_celular,tel_contato,sexo,nu_prontuario,cnes, id_equipe, dh_atualizacao) " +
                        "Values ('" + EscapeSql(txtP_cns.Text) + "','" + EscapeSql(txtP_nome.Text) + "','" + EscapeSql(txtP_data_nascimento.Text) + "','" + EscapeSql(comboP_nacionalidade.Text) + "','" + EscapeSql(comboP_raca.Text) + "','" + EscapeSql(etnia) + "','" + EscapeSql(txtP_nome_mae.Text) + "','" + EscapeSql(txtP_nome_responsavel.Text) + "','','" + EscapeSql(comboP_uf.Text) + "','" + EscapeSql(txtP_codIBGE.Text.PadLeft(7, '0')) + "','" + EscapeSql(txtP_cep.Text) + "','" + EscapeSql(txtP_endereco.Text) + "','" + EscapeSql(txtP_complemento.Text) + "','" + (txtP_tel_celular.Text.Trim().Length > 0 ? EscapeSql(txtP_tel_celular.Text.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "").Replace("_", "")) : "") + "','" + (txtP_tel_contato.Text.Trim().Length > 0 ? EscapeSql(txtP_tel_contato.Text.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "")) : "") + "','" + (comboP_sexo.Text.Trim().Length > 0 ? EscapeSql(comboP_sexo.Text.Substring(0, 1)) : "") + "','" + EscapeSql(txtP_prontuario.Text.PadLeft(10, '0')) + "','" + EscapeSql(txtP_cnes.Text) + "', '" + EscapeSql(equipeResponsavelTxt.Text) + "', '" + DateTime.Now.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                }
                else
                {
                    // Writes every column from the current controls. The WHERE clause uses the CNS
                    // of the record loaded for editing, so a CNS changed in the form still updates
                    // the original row.
                    sql = "UPDATE info_paciente SET " +
                        "cns = '" + EscapeSql(txtP_cns.Text) + "', " +
                        "nome = '" + EscapeSql(txtP_nome.Text) + "', " +
                        "data_nascimento = '" + EscapeSql(txtP_data_nascimento.Text) + "', " +
                        "nacionalidade = '" + EscapeSql(comboP_nacionalidade.Text) + "', " +
                        "raca_cor = '" + EscapeSql(comboP_raca.Text) + "', " +
                        "etnia = '" + EscapeSql(comboP_etnia.Text) + "', " +
                        "nome_mae = '" + EscapeSql(txtP_nome_mae.Text) + "', " +
                        "nome_responsavel = '" + EscapeSql(txtP_nome_responsavel.Text) + "', " +
                        "municipio_residencia = '', " +
                        "uf = '" + EscapeSql(comboP_uf.Text) + "', " +
                        "cd_ibge_municipio = '" + EscapeSql(txtP_codIBGE.Text.PadLeft(7, '0')) + "', " +
                        "cep = '" + EscapeSql(txtP_cep.Text) + "', " +
                        "endereco = '" + EscapeSql(txtP_endereco.Text) + "', " +
                        "complemento = '" + EscapeSql(txtP_complemento.Text) + "', " +
                        "tel_celular = '" + (txtP_tel_celular.Text.Trim().Length > 0 ? EscapeSql(txtP_tel_celular.Text.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "").Replace("_", "")) : "") + "', " +
                        "tel_contato = '" + (txtP_tel_contato.Text.Trim().Length > 0 ? EscapeSql(txtP_tel_contato.Text.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "")) : "") + "', " +
                        "sexo = '" + (comboP_sexo.Text.Trim().Length > 0 ? EscapeSql(comboP_sexo.Text.Substring(0, 1)) : "") + "', " +
                        "nu_prontuario = '" + EscapeSql(txtP_prontuario.Text.PadLeft(10, '0')) + "', " +
                        "cnes = '" + EscapeSql(txtP_cnes.Text) + "', id_equipe = '" + EscapeSql(equipeResponsavelTxt.Text) + "', dh_atualizacao = '" + DateTime.Now.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' " +
                        " WHERE cns = '" + EscapeSql(paciente.cns) + "'";


                    // Gathers the edited values with the same phone stripping as the SQL. Unlike
                    // the SQL, the medical record number is taken unpadded and the sex, state and
                    // team fields are left out.
                    Paciente pacienteAtualizado = new Paciente {
                        cep = this.txtP_cep.Text, 
                        cnes = this.txtP_cnes.Text, 
                        codIBGE = this.txtP_codIBGE.Text, 
                        complemento = this.txtP_complemento.Text, 
                        data_nascimento = this.txtP_data_nascimento.Text, 
                        endereco = this.txtP_endereco.Text,
                        nome = this.txtP_nome.Text, 
                        nome_mae = this.txtP_nome_mae.Text,
                        nome_responsavel = this.txtP_nome_responsavel.Text, 
                        prontuario = this.txtP_prontuario.Text, 
                        tel_celular = this.txtP_tel_celular.Text.Trim().Length > 0 ? this.txtP_tel_celular.Text.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "").Replace("_", "") : "", 
                        tel_contato = this.txtP_tel_contato.Text.Trim().Length > 0 ? this.txtP_tel_contato.Text.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "") : "", 
                        cns = this.txtP_cns.Text, 
                        nacionalidade = this.comboP_nacionalidade.Text, 
                        raca = this.comboP_raca.Text, 
                        etnia = this.comboP_etnia.Text
                    };
                    // Runs before the info_paciente UPDATE below, and whatever that UPDATE returns
                    // does not affect it.
                    corrigeValoresAtendimentos(pacienteAtualizado);
                }
                if (ModuleConnect.InsertOrUpdateSQLCE(sql))
                {
                    // The form is disposed before the success message and the refresh callbacks
                    // run, so the callbacks see the updated data without this form still open.
                    this.closeForm();
                    MessageBox.Show("Paciente salvo com sucesso.");
                    this.buscarPacientes();
                    this.buscarArquivosExportar();
                    if (this.formPrincipal != null)
                    {
                        this.buscarArvore();
                    }
                }
                else
                {
                    MessageBox.Show("Erro ao salvar paciente.");
                }
            }
            else
            {
                MessageBox.Show("Todos os campos são de preenchimento obrigatório.");
            }
        }

        /// <summary>
        /// Finds every form_valor instance whose component 32 value equals the CNS in the static
        /// paciente, not the one in the parameter. Then, for each listed component id, it sets that
        /// component's value in all of those instances to the matching field from the parameter.
        /// The ids are collected once, so rewriting component 32 to a new CNS does not change which
        /// instances get the later updates.
        /// </summary>
        public static void corrigeValoresAtendimentos(Paciente paciente)
        {
            String sqlGet = "select vlr2.instancia_id from form_valor vlr2 where vlr2.componente_id = 32 and vlr2.valor = '" + EscapeSql(FormPaciente.paciente.cns) + "'";
            DataTable dtFecha = ModuleConnect.ReadSQLCEDataTable(sqlGet, ModuleConnect.LOCAL_DATABASE);
            string ids = "";
            // Builds a comma-separated id list for the IN clauses, e.g. rows 5, 9 and 12 give "5,
            // 9, 12".
            for (int i = 0; i < dtFecha.Rows.Count; i++) {
                if (i > 0)
                {
                    ids += ", ";
                }
                ids += dtFecha.Rows[i][0].ToString();
            }
            String sql = "update form_valor set valor = '" + EscapeSql(paciente.cep) + "' where componente_id = 40 and instancia_id in ("+ids+")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.cnes) + "' where componente_id = 2 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.codIBGE) + "' where componente_id = 26 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.complemento) + "' where componente_id = 25 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.data_nascimento) + "' where componente_id = 29 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.endereco) + "' where componente_id = 34 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.nome) + "' where componente_id = 35 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.nome_mae) + "' where componente_id = 39 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);            

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.nome_responsavel) + "' where componente_id = 31 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);            

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.prontuario) + "' where componente_id = 7 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.tel_celular) + "' where componente_id = 33 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.tel_contato) + "' where componente_id = 30 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);            

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.cns) + "' where componente_id = 32 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);
            
            sql = "update form_valor  set valor = '" + EscapeSql(paciente.nacionalidade) + "' where componente_id = 28 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.raca) + "' where componente_id = 27 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

            sql = "update form_valor  set valor = '" + EscapeSql(paciente.etnia) + "' where componente_id = 38 and instancia_id in (" + ids + ")";
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);
        }

        /// <summary>
        /// Closes without saving; none of the refresh callbacks are called.
        /// </summary>
        private void btnCancelarPaciente_Click(object sender, EventArgs e)
        {
            this.closeForm();
        }
        /// <summary>
        /// The designer turns off ControlBox, so this and the Save path are the only places in this
        /// code that close the form.
        /// </summary>
        private void closeForm()
        {
            this.Dispose();
        }

        /// <summary>
        /// Every check runs, and any failure only clears the flag, so the result is false if at
        /// least one required input is empty. The phone check fails only when both phone fields are
        /// empty, so one number is enough. Ethnicity, IBGE code, state, CEP, address, complement
        /// and CNES are not checked.
        /// </summary>
        private Boolean validateForms()
        {
            Boolean retu = true;
            if (this.txtP_cns.Text == "")
            {
                retu = false;
            }
            if (this.equipeResponsavelTxt.Text == "") {
                retu = false;
            }
            if (this.txtP_nome.Text == "")
            {
                retu = false;
            }
            if (this.txtP_data_nascimento.Text == "")
            {
                retu = false;
            }
            if (this.comboP_nacionalidade.Text == "")
            {
                retu = false;
            }
            if (this.comboP_raca.Text == "")
            {
                retu = false;
            }
            if (this.txtP_nome_mae.Text == "")
            {
                retu = false;
            }
            if (this.txtP_nome_responsavel.Text == "")
            {
                retu = false;
            }
            if (this.comboP_sexo.Text == "")
            {
                retu = false;
            }
            if (this.txtP_prontuario.Text == "")
            {
                retu = false;
            }
            if (this.txtP_tel_celular.Text == "" && this.txtP_tel_contato.Text == "")
            {
                retu = false;
            }
            return retu;
        }

        /// <summary>
        /// Takes the current date and time as a string in the current culture and removes "/", ":"
        /// and spaces. It then returns the four characters starting at index 4. This is the year
        /// only when the culture writes two-digit day and month first, giving ddMMyyyyHHmmss.
        /// </summary>
        private string getActualYear()
        {
            DateTime today = DateTime.Now;
            string tryDateString;
            tryDateString = today.ToString();
            tryDateString = System.Text.RegularExpressions.Regex.Replace(tryDateString, "/", "");
            tryDateString = System.Text.RegularExpressions.Regex.Replace(tryDateString, ":", "");
            tryDateString = System.Text.RegularExpressions.Regex.Replace(tryDateString, " ", "");
            return tryDateString.Substring(4, 4);
        }

        /// <summary>
        /// Runs on every change to the mother's name and overwrites the responsible-person field
        /// each time. If the birth date was judged adult, the patient's own name is copied.
        /// Otherwise the mother's name is copied.
        /// </summary>
        private void txtP_nome_mae_TextChanged(object sender, EventArgs e)
        {
            if (this.marioridade)
            {
                this.txtP_nome_responsavel.Text = this.txtP_nome.Text;
            }
            else
            {
                this.txtP_nome_responsavel.Text = this.txtP_nome_mae.Text;
            }
        }

        /// <summary>
        /// Only the exact item "INDIGENA" loads the tribe list. Any other race clears the ethnicity
        /// items, so an ethnicity value survives only for indigenous patients.
        /// </summary>
        private void comboP_raca_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboP_raca.SelectedItem.ToString() == "INDIGENA")
            {
                this.buscarEtnia();
            }
            else
            {
                comboP_etnia.Items.Clear();
            }
        }

        /// <summary>
        /// Whichever branch runs, the contact phone mask becomes "(99) 00000-0000". In
        /// MaskedTextBox syntax, '9' is an optional digit and '0' is a required one.
        /// </summary>
        private void comboP_uf_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboP_uf.SelectedItem.ToString() == "São Paulo (SP)")
            {
                this.txtP_tel_contato.Mask = "(99) 00000-0000";
            }
            else
            {
                this.txtP_tel_contato.Mask = "(99) 00000-0000";
            }
        }

        /// <summary>
        /// Decides adulthood when focus leaves the birth date. Only a full 8-digit date counts,
        /// otherwise the flag is cleared. The year is read from characters 6 to 9 of the dd/MM/yyyy
        /// text and subtracted from getActualYear. A difference of 18 or more marks the patient as
        /// adult. Month and day are not compared.
        /// </summary>
        private void txtP_data_nascimento_Leave(object sender, EventArgs e)
        {
            if (this.txtP_data_nascimento.Text != null && this.txtP_data_nascimento.Text.Replace("/", "").Trim().Length == 8)
            {
                int ano1 = Convert.ToInt32(getActualYear().ToString());
                int ano2 = Convert.ToInt32(this.txtP_data_nascimento.Text.Substring(6, 4).ToString());

                int anoTotal = ano1 - ano2;

                if (anoTotal >= 18)
                {
                    this.marioridade = true;
                }
                else
                {
                    this.marioridade = false;
                }
            }
            else
            {
                this.marioridade = false;
            }
        }
    }
}
