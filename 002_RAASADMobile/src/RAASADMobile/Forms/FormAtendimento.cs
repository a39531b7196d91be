/*
 * Edits one stored care record: every field is a row in the local form_valor table, keyed by
 * instance id, component id and, for procedure entries, a line number. The constructor's loadForm
 * reads those rows into a Paciente, fills the CID combo boxes from the cached SIGTAP_CID table,
 * and copies the values into the controls. Radio-button click handlers enable or disable the CNES
 * and exit-date inputs, and a single hidden MaskedTextBox is laid over grid cells while they are
 * edited. Saving runs validarCampos, then one alterar method per field writes each value back by
 * component id, then calls the refresh callback and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RAASADMobile.Module;
using Microsoft.Win32;
using RAASADMobile.Objects;
using System.Globalization;

namespace RAASADMobile.Forms
{
    public partial class FormAtendimento : Form
    {
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        public FormPrincipal formPrincipal;
        /// <summary>
        /// Instance id that loadForm, the delete handler and every alterar method put into their
        /// SQL filters. It must be set before loadForm runs.
        /// </summary>
        public String atendimentoId;

        /// <summary>
        /// Callback passed in by the caller. btnSalvar_Click invokes it after all updates so the
        /// caller can reload its list. Closing with Cancelar does not invoke it.
        /// </summary>
        private readonly System.Action buscarPacientes;
        /// <summary>
        /// One masked editor shared by all procedure grid cells. CellBeginEdit moves it over the
        /// cell and sets its mask, and CellEndEdit copies its text back into the cell and hides it.
        /// </summary>
        private MaskedTextBox mtb = new MaskedTextBox();

        /// <summary>
        /// Order matters here: the id is stored first because loadForm's query uses it, and
        /// InitializeComponent must run before loadForm because loadForm fills controls that it
        /// creates.
        /// </summary>
        public FormAtendimento(Action buscarPacientesCadastrados, string idInstancia)
        {
            atendimentoId = idInstancia;
            InitializeComponent();
            loadForm();
            this.buscarPacientes = buscarPacientesCadastrados;
        }



        /// <summary>
        /// Rebuilds the whole form from the database. It is also called again after a procedure is
        /// deleted, so callers must first clear the grid rows and both combo lists, or items would
        /// be appended twice.
        /// </summary>
        private void loadForm()
        {
            // Ordering by linha and then componente_id groups the fields of each procedure line
            // together before they are handed to the parsing module.
            String sql = "SELECT * FROM form_valor WHERE instancia_id = " + atendimentoId + " order by linha, componente_id";
            DataTable dt = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
            Objects.Paciente paciente = new Objects.Paciente();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Null ids and line numbers become 0. A component id of 0 is what sends a row to
                // the container branch below.
                int component = dt.Rows[i]["componente_id"] is DBNull ? 0 : Convert.ToInt32(dt.Rows[i]["componente_id"].ToString());
                int container = dt.Rows[i]["container_id"] is DBNull ? 0 : Convert.ToInt32(dt.Rows[i]["container_id"].ToString());
                string value = dt.Rows[i]["valor"].ToString();
                int linha = dt.Rows[i]["linha"] is DBNull ? 0 : Convert.ToInt32(dt.Rows[i]["linha"].ToString());


                // Rows without a component id are passed by container id, and the others by
                // component id plus line, so the Paciente is built field by field from its stored
                // values.
                if (component == 0)
                {
                    ModuleEspacometro.strContainer(container, value, paciente);
                }
                else
                {
                    ModuleEspacometro.stringEspacometro(component, value, paciente, linha);
                }
            }

            
            // The code list comes from the desktop cache database, not from LOCAL_DATABASE, sorted
            // by code. The same item instance is added to both combos.
            DataTable dtCids = ModuleConnect.ReadSQLCEDataTable("select * from SIGTAP_CID order by co_cid ", ModuleConnect.CACHE_DESKTOP);
            
            for (int i = 0; i < dtCids.Rows.Count; i++)
            {
                ComboCIDItem item = new ComboCIDItem();
                item.nomeCid = dtCids.Rows[i]["no_cid"].ToString();
                item.codCid = dtCids.Rows[i]["co_cid"].ToString();
                cmbCid10Principal.Items.Add(item);
                cmbCID10CausasAss.Items.Add(item);
            }

            
            // Selection is made through a new ComboCIDItem that carries only the code. Whether an
            // existing list entry gets selected depends on how the combo matches it against its
            // items.
            if(paciente.cidPrincipal!=null){
                ComboCIDItem item = new ComboCIDItem();
                item.codCid = paciente.cidPrincipal;
                cmbCid10Principal.SelectedItem = item;
            }

            if(paciente.cidCausasAssociadas!=null){
                ComboCIDItem item = new ComboCIDItem();
                item.codCid = paciente.cidCausasAssociadas;
                cmbCID10CausasAss.SelectedItem = item;
            }

            mtb.Visible = false;

            // The masked editor is hosted inside the grid, so the cell rectangles from
            // GetCellDisplayRectangle can be used directly as its location.
            this.dtProcedimentos.Controls.Add(mtb);

            // Cells are added in the same order as the grid's six columns (code, quantity, date,
            // CID, CBO, CNS). validarCampos and alterarProcedimentos read them back by these
            // indexes.
            foreach (Procedimento item in paciente.procedimentos)
            {
                DataGridViewRow newRow = new DataGridViewRow();

                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                cell.Value = item.codAcaoRealizada;
                newRow.Cells.Add(cell);

                cell = new DataGridViewTextBoxCell();
                cell.Value = item.quantidade;
                newRow.Cells.Add(cell);

                cell = new DataGridViewTextBoxCell();
                cell.Value = item.dataAcao;
                newRow.Cells.Add(cell);

                cell = new DataGridViewTextBoxCell();
                cell.Value = item.cid;
                newRow.Cells.Add(cell);

                cell = new DataGridViewTextBoxCell();
                cell.Value = item.cboExecutante;
                newRow.Cells.Add(cell);

                cell = new DataGridViewTextBoxCell();
                cell.Value = item.cnsExecutante;
                newRow.Cells.Add(cell);

                // The row's Tag holds the stored line number. The delete and save SQL use it to
                // find the form_valor rows of this procedure.
                newRow.Tag = item.rowId;


                this.dtProcedimentos.Rows.Add(newRow);
            }
            this.txtCNS.Text = paciente.cns;
            this.txtProntuario.Text = paciente.prontuario;
            this.txtMesAtendimento.Text = paciente.mesAtendimento;
            // Dates in year 1900 or earlier are shown as 01/01/1900, which equals the pickers'
            // MinDate. For example, a DateTime.MinValue admission shows as 01/01/1900, and
            // validarCampos then treats it as not filled in.
            this.dtAdmissao.Value = paciente.dhAdmissao.Year <= 1900 ? DateTime.ParseExact("01/01/1900", "dd/MM/yyyy", CultureInfo.InvariantCulture) : paciente.dhAdmissao;
            this.dtSaida.Value = paciente.dhConclusao.Year <= 1900 ? DateTime.ParseExact("01/01/1900", "dd/MM/yyyy", CultureInfo.InvariantCulture) : paciente.dhConclusao;
            this.txtCNES.Text = paciente.cnesEsf?.Trim();

            // origemPaciente must be a numeric string, because int.Parse is used. Codes 1 to 4 map
            // to the first four options, and any other number selects Outros.
            switch (int.Parse(paciente.origemPaciente))
            { 
                case 1: 
                    this.rbSrvUrgencia.Checked = true;
                    break;
                case 2:
                    this.rbAtencaoBasica.Checked = true;
                    break;
                case 3:
                    this.rbInternacaoHospitalar.Checked = true;
                    break;
                case 4:
                    this.rbCentroOncologico.Checked = true;
                    break;
                default :
                    this.rbOutros.Checked = true;
                    break;
            }

            // Code 0 (Permanência) also disables the exit date, matching what
            // rbDestinoPaciente_Click does when that option is clicked. Any code outside 0 to 6
            // selects Não elegível.
            switch (int.Parse(paciente.codDestinoPaciente))
            {
                case 0:
                    this.rbPermanencia.Checked = true;
                    this.dtSaida.Enabled = false;
                    break;
                case 1: 
                    this.rbAltaClinica.Checked = true;
                    break;
                case 2:
                    this.rbEncaminhamento.Checked = true;
                    break;
                case 3:
                    this.rbAltaAdministrativa.Checked = true;
                    break;
                case 4:
                    this.rbAdmissaoUrgencia.Checked = true;
                    break;
                case 5:
                    this.rbDestInternacaoHospitalar.Checked = true;
                    break;
                case 6:
                    this.rbObito.Checked = true;
                    break;
                default:
                    this.rbNaoElegivel.Checked = true;
                    break;
            }

            // Only "S" (in either case) counts as coverage and enables CNES. Any other value
            // selects Não and disables it. The value must not be null, because ToUpper is called
            // on it.
            if (paciente.coberturaEstrategiaSaudeFamilia.ToUpper() == "S")
            {
                this.rbSimCob.Checked = true;
                this.txtCNES.Enabled = true;
            }
            else
            {
                this.txtCNES.Enabled = false;
                this.rbNaoCob.Checked = true;
            }

        }

        private void closeForm()
        {
            this.Close();
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }
        
        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void label5_Click(object sender, EventArgs e)
        {

        }



        private void cmbCid10Principal_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A new local ToolTip is created on each hover. It hides the designer's toolTip1 field
        /// within this method.
        /// </summary>
        private void btnExcluirProcedimento_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnExcluirProcedimento, "Excluir procedimento selecionado");
            
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            closeForm();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        

        /// <summary>
        /// Shared by both coverage options and decided by the button caption, so renaming "Sim"
        /// changes the behaviour. A disabled CNES box makes alterarCNESESF save an empty value.
        /// </summary>
        private void rbExisteCoberturaESF_Click(object sender, EventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton rb = (RadioButton)sender;
                if (rb.Text.ToUpper() == "SIM")
                {
                    this.txtCNES.Enabled = true;
                }
                else
                {
                    this.txtCNES.Enabled = false;
                }
            }
        }


        /// <summary>
        /// Shared by all eight destination options and decided by caption: only "Permanência"
        /// disables the exit date. The comparison uses the accented uppercase form that ToUpper
        /// produces. When the date is disabled, alterarDataSaida saves an empty string.
        /// </summary>
        private void rbDestinoPaciente_Click(object sender, EventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton rb = (RadioButton)sender;
                if (rb.Text.ToUpper() == "PERMANÊNCIA")
                {
                    this.dtSaida.Enabled = false;
                }
                else
                {
                    this.dtSaida.Enabled = true;
                }
            }
        }

        /// <summary>
        /// SelectedRows is filled only when whole rows are selected (for example, by clicking a row
        /// header). If no row is selected, the click does nothing.
        /// </summary>
        private void btnExcluirProcedimento_Click(object sender, EventArgs e)
        {
            if (this.dtProcedimentos.SelectedRows.Count == 0)
            {
                return;
            }

            DialogResult result = MessageBox.Show(this, "Deseja realmente remover o procedimento?", "Remoção de procedimento", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                // This removes every stored field of that procedure line at once, by matching the
                // row's Tag against linha.
                String sql = "delete from form_valor where instancia_id = "+atendimentoId+" and linha = "+this.dtProcedimentos.SelectedRows[0].Tag;
                ModuleConnect.DeleteSQLCE(sql,ModuleConnect.LOCAL_DATABASE);
                // The grid and both combos are cleared before loadForm, because loadForm only
                // appends. The reload then shows the remaining lines from the database.
                this.dtProcedimentos.Rows.Clear();
                this.cmbCid10Principal.Items.Clear();
                this.cmbCID10CausasAss.Items.Clear();
                loadForm();
            }

        }
        
        
        /// <summary>
        /// Nothing is written unless validation returns an empty message. Each alterar method
        /// updates one component's row for this instance, with the procedure lines last. The
        /// caller's refresh runs before the form closes.
        /// </summary>
        private void btnSalvar_Click(object sender, EventArgs e)
        {
            string msg = validarCampos();
            if (msg.Length > 0)
            {
                MessageBox.Show(this,msg);
                return;
            }

            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            alterarCNSPaciente();
            alterarProntuarioPaciente();
            alterarDataAdmissao();
            alterarMesAtendimento();
            alterarCIDPrincipal();
            alterarCIDCausasAssociadas();
            alterarCNESESF();
            alterarDataSaida();
            alterarProcedimentos();
            
            buscarPacientes();

            closeForm();

            Cursor.Current = currentCursor;
        }

        /// <summary>
        /// Checks run in a fixed order, and each failing check overwrites msg. The text returned is
        /// therefore from the last failing check, and an empty string means every check passed.
        /// </summary>
        private string validarCampos()
        {
            string msg = "";
            
            if (this.txtCNS.Text.Trim().Length == 0)
            {
                msg = "CNS de preenchimento obrigatório";
            }
            if (this.txtProntuario.Text.Trim().Length == 0)
            {
                msg = "Prontuário de preenchimento obrigatório";
            }
            DateTime dtAdm = this.dtAdmissao.Value;
            // Comparing against "1900/01/01" detects the placeholder date that loadForm puts in
            // for unset values.
            if (dtAdm.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) == "1900/01/01")
            {
                msg = "Data de admissão deve se válida";
            }

            if (this.txtMesAtendimento.Text.Trim().Length == 0)
            {
                msg = "Mês de atendimento deve ser válido";
            }
            else
            {
                try
                {
                    // The month must be typed as yyyyMM. Appending "01" makes a full date, for
                    // example "202303" becomes "20230301", and ParseExact throws on anything
                    // invalid, such as "202313".
                    DateTime mesAtendimento = DateTime.ParseExact(this.txtMesAtendimento.Text + "01", "yyyyMMdd", CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    msg = "Mês de atendimento deve ser válido";
                }
            }
            

            if (this.rbSimCob.Checked && this.txtCNES.Text.Trim().Length == 0)
            {
                msg = "O CNES deve ser preenchido";
            }

            // An exit date is required for every destination except Permanência, which matches the
            // date picker being enabled only in those cases.
            if (!this.rbPermanencia.Checked)
            {
                if (dtSaida.Value.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) == "1900/01/01")
                {
                    msg = "A data de saída deve ser preenchida";
                }
            }

            
            

            

            if (this.cmbCid10Principal.SelectedIndex < 0)
            {
                msg = "O CID 10 principal deve ser preenchido";
            }

            // Count - 1 skips the grid's last row, the empty placeholder row for new entries. The
            // minimum lengths match the edit masks: 10-digit code, 10-character dd/MM/yyyy date,
            // 6-digit CBO and 15-digit CNS.
            for (int i = 0; i < this.dtProcedimentos.Rows.Count - 1; i++)
            {
                int index = i + 1;
                DataGridViewRow row = this.dtProcedimentos.Rows[i];
                if (row.Cells[0].Value.ToString().Trim().Length < 10)
                {
                    msg = "O valor do código do procedimento da linha " + index + " deve ser válido";
                    break;
                }
                if (row.Cells[1].Value.ToString().Trim().Length < 1)
                {
                    msg = "O valor da quantidade do procedimento da linha " + index + " deve ser válido";
                    break;
                }
                if (row.Cells[2].Value.ToString().Trim().Length < 10)
                {
                    msg = "O valor da data " + index + " deve ser válido";
                    break;
                }
                if (row.Cells[3].Value.ToString().Trim().Length == 0)
                {
                    msg = "O valor do CID10 do procedimento da linha " + index + " deve ser válido";
                    break;
                }
                if (row.Cells[4].Value.ToString().Trim().Length < 6)
                {
                    msg = "O valor do CBO executante do procedimento da linha " + index + " deve ser válido";
                    break;
                }
                if (row.Cells[5].Value.ToString().Trim().Length < 15)
                {
                    msg = "O valor CNS executante do procedimento da linha " + index + " deve ser válido";
                    break;
                }
            }

            return msg;
        }

        /// <summary>
        /// Component 32 holds the patient CNS. The update changes the valor of the existing row for
        /// this instance and component.
        /// </summary>
        private void alterarCNSPaciente()
        {
            Dictionary<string, object> var_update = new Dictionary<string, object>();

            var_update.Add("valor", this.txtCNS.Text);

            string where = "instancia_id = " + atendimentoId + " and componente_id = " + 32;
            ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);

        }

        /// <summary>
        /// Component 7 holds the medical record number.
        /// </summary>
        private void alterarProntuarioPaciente()
        {
            Dictionary<string, object> var_update = new Dictionary<string, object>();

            var_update.Add("valor", this.txtProntuario.Text);

            string where = "instancia_id = " + atendimentoId + " and componente_id = " + 7;
            ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);

        }

        /// <summary>
        /// Component 4 stores the admission date as dd/MM/yyyy with the invariant culture, for
        /// example 05/03/2023.
        /// </summary>
        private void alterarDataAdmissao()
        {
            Dictionary<string, object> var_update = new Dictionary<string, object>();

            var_update.Add("valor", this.dtAdmissao.Value.ToString("dd/MM/yyyy",CultureInfo.InvariantCulture));

            string where = "instancia_id = " + atendimentoId + " and componente_id = " + 4;
            ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);
        }

        /// <summary>
        /// The text was already checked by validarCampos, so this parse succeeds on the save path.
        /// The stored form is MM/yyyy, for example "202303" is saved as "03/2023".
        /// </summary>
        private void alterarMesAtendimento()
        {
            DateTime dt = DateTime.ParseExact(this.txtMesAtendimento.Text, "yyyyMM", CultureInfo.InvariantCulture);

            Dictionary<string, object> var_update = new Dictionary<string, object>();

            var_update.Add("valor", dt.ToString("MM/yyyy",CultureInfo.InvariantCulture));

            string where = "instancia_id = " + atendimentoId + " and componente_id = " + 3;
            ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);
        }

        /// <summary>
        /// Component 6 stores only the code of the selected item. With no selection the stored
        /// value is left unchanged, although validation already requires a selection.
        /// </summary>
        private void alterarCIDPrincipal()
        {
            if (cmbCid10Principal.SelectedItem != null)
            {
                Dictionary<string, object> var_update = new Dictionary<string, object>();

                var_update.Add("valor", ((ComboCIDItem)cmbCid10Principal.SelectedItem).codCid);

                string where = "instancia_id = " + atendimentoId + " and componente_id = " + 6;
                ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);
            }
        }

        /// <summary>
        /// Component 9 stores the associated-cause code. This field is optional: with no selection
        /// nothing is written.
        /// </summary>
        private void alterarCIDCausasAssociadas()
        {
            if (cmbCID10CausasAss.SelectedItem != null)
            {
                Dictionary<string, object> var_update = new Dictionary<string, object>();

                var_update.Add("valor", ((ComboCIDItem)cmbCID10CausasAss.SelectedItem).codCid);

                string where = "instancia_id = " + atendimentoId + " and componente_id = " + 9;
                ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);
            }
        }

        /// <summary>
        /// Component 8 gets the typed CNES only while the box is enabled, that is while coverage is
        /// Sim. Otherwise an empty string is stored.
        /// </summary>
        private void alterarCNESESF()
        {
            string val_cnes = "";
            if (this.txtCNES.Enabled)
            {
                val_cnes = this.txtCNES.Text;
            }
            Dictionary<string, object> var_update = new Dictionary<string, object>();

            var_update.Add("valor",val_cnes);

            string where = "instancia_id = " + atendimentoId + " and componente_id = " + 8;
            ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);
        }

        /// <summary>
        /// Component 5 is cleared to an empty string when the picker is disabled (Permanência), so
        /// a date left over from an earlier destination is not kept.
        /// </summary>
        private void alterarDataSaida()
        {
            string data = "";
            if (this.dtSaida.Enabled)
            {
                 data = this.dtSaida.Value.ToString("dd/MM/yyyy",CultureInfo.InvariantCulture);
            }
            Dictionary<string, object> var_update = new Dictionary<string, object>();

            var_update.Add("valor",data);

            string where = "instancia_id = " + atendimentoId + " and componente_id = " + 5;
            ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);
        }

        /// <summary>
        /// For each real grid row, six updates write the cells to their component ids, filtered by
        /// the row's Tag line: code 44, quantity 51, date 49, CID 46, CBO 48, CNS 47. Only existing
        /// line numbers are targeted, so no new lines are created here.
        /// </summary>
        private void alterarProcedimentos(){
                for (int i = 0; i < this.dtProcedimentos.Rows.Count - 1; i++)
                {
                    DataGridViewRow row = this.dtProcedimentos.Rows[i];
                    Dictionary<string, object> var_update = new Dictionary<string, object>();

                    var_update.Add("valor", row.Cells[0].Value.ToString());

                    string where = "instancia_id = " + atendimentoId + " and componente_id = " + 44 + " and linha = " + row.Tag;
                    ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);
                    var_update.Clear();
                    var_update.Add("valor", row.Cells[1].Value.ToString());

                    where = "instancia_id = " + atendimentoId + " and componente_id = " + 51 + " and linha = " + row.Tag;
                    ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);

                    // A date cell may hold a DateTime from loading or masked text from editing. A
                    // DateTime is formatted as dd/MM/yyyy, and text is stored trimmed as typed.
                    if (row.Cells[2].Value != null)
                    {
                        string strDate = "";
                        if (row.Cells[2].Value is System.DateTime)
                        {
                            DateTime datex = (DateTime)row.Cells[2].Value;
                            strDate = datex.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        }
                        else {
                            strDate = row.Cells[2].Value.ToString().Trim();
                        }
                        var_update.Clear();
                        var_update.Add("valor", strDate);
                        where = "instancia_id = " + atendimentoId + " and componente_id = " + 49 + " and linha = " + row.Tag;
                        ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);
                    }
                    

                    var_update.Clear();
                    var_update.Add("valor", row.Cells[3].Value.ToString());
                    where = "instancia_id = " + atendimentoId + " and componente_id = " + 46 + " and linha = " + row.Tag;
                    ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);

                    var_update.Clear();
                    var_update.Add("valor", row.Cells[4].Value.ToString());
                    where = "instancia_id = " + atendimentoId + " and componente_id = " + 48 + " and linha = " + row.Tag;
                    ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);

                    var_update.Clear();
                    var_update.Add("valor", row.Cells[5].Value.ToString());
                    where = "instancia_id = " + atendimentoId + " and componente_id = " + 47 + " and linha = " + row.Tag;
                    ModuleConnect.UpdateSQLCE("form_valor", var_update, ModuleConnect.LOCAL_DATABASE, where);

                }
        }
        /// <summary>
        /// Places the hidden masked box over the cell being edited, loads it with the cell's
        /// current text, and picks a mask from the column index. In these masks, 0 is a required
        /// digit, 9 an optional digit, # an optional digit or sign, and L a required letter, so CID
        /// accepts one letter followed by two to four digits.
        /// </summary>
        private void dtProcedimentos_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            Rectangle rectangle = this.dtProcedimentos.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);

            this.mtb.Location = rectangle.Location;
            this.mtb.Size = rectangle.Size;
            this.mtb.Text = dtProcedimentos[e.ColumnIndex, e.RowIndex].Value != null ? dtProcedimentos[e.ColumnIndex, e.RowIndex].Value.ToString() : "";
            switch (e.ColumnIndex)
            { 
                case 0 : 
                    this.mtb.Mask = "0000000000";
                    break;
                case 1: 
                    this.mtb.Mask = "#####0";
                    break;
                case 2:
                    this.mtb.Mask = "00/00/0000";
                    break;
                case 3:
                    this.mtb.Mask = "L0099";
                    break;
                case 4:
                    this.mtb.Mask = "000000";
                    break;
                case 5:
                    this.mtb.Mask = "000000000000000";
                    break;
            }

            this.mtb.Visible = true;

        }


        /// <summary>
        /// Whatever the masked box shows, literals included (for example the slashes in a date),
        /// becomes the cell value as a string. validarCampos and alterarProcedimentos later read
        /// that string.
        /// </summary>
        private void dtProcedimentos_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.dtProcedimentos[e.ColumnIndex, e.RowIndex].Value = this.mtb.Text;
            this.mtb.Visible = false;
            
        }
    }
}
