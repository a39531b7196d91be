/*
 * Dialog that creates or edits a CNES record in the local SQL CE database. The caller passes two
 * refresh callbacks to the constructor and calls `setAlteracao` before showing the form to choose
 * edit mode. `Load` then fills the fields from that record or clears them. Save validates the
 * fields, rejects a code already used by another record, and either inserts a row or updates it.
 * When editing, it also rewrites the old code to the new one in every dependent table, then hides
 * the form and runs the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using RAASADMobile.Module;

namespace RAASADMobile.Forms
{
    public partial class FormNovoCNES : Form
    {

        /// <summary>
        /// Read only when `flagAlteracao` is true. It holds the record as it was before editing,
        /// and its `codigo` locates every row to update.
        /// </summary>
        private Estabelecimento estabelecimento;
        private bool flagAlteracao;
        /// <summary>
        /// Refreshes the owner's tree. It runs after both a create and an edit, while
        /// `buscarPacientes` runs only after an edit.
        /// </summary>
        private readonly Action buscarArvore;
		private readonly Action buscarPacientes;
		
        public FormNovoCNES(Action buscarTreeView, Action buscarPacientes)
        {
            InitializeComponent();
            this.buscarArvore = buscarTreeView;
            this.buscarPacientes = buscarPacientes;
        }
        /// <summary>
        /// Must be called before the first show, because `Load` reads both values. Passing true
        /// with a null record throws in `CleanForm`.
        /// </summary>
        public void setAlteracao(Estabelecimento estAlteracao, bool flagAlteracao)
        {
            this.estabelecimento = estAlteracao;
            this.flagAlteracao = flagAlteracao;
        }

        private void FormNovoCNES_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
            CleanForm();
            preencheComboUF();
        }

        private void CleanForm()
        {
            if (!flagAlteracao)
            {
                txtCNES.Text = "";
                // Setting TextBox.Text to null leaves it as an empty string, so `validateForms`
                // treats it as empty.
                txtDescricaoCNES.Text = null;
                txtCoIbge.Text = "";
            }
            else
            {
                txtCNES.Text = estabelecimento.codigo;
                txtDescricaoCNES.Text = estabelecimento.descricao;
                txtCoIbge.Text = estabelecimento.coIbge;
            }
        }

        private void btnCancelarMob_Click(object sender, EventArgs e)
        {
            closeForm();

        }

        private void closeForm()
        {
            // Hides instead of closing, so the instance and its field values are kept rather than
            // disposed.
            this.Hide();
        }

        /// <summary>
        /// With DropDownList, only these 27 strings can be chosen, and `comboUF.Text` (for example
        /// "Bahia (BA)") is what gets saved. In edit mode, a stored `uf` that matches no item
        /// exactly leaves nothing selected, so validation fails until a state is picked.
        /// </summary>
        private void preencheComboUF()
        {
            comboUF.Items.Clear();
            comboUF.Items.Add("Acre (AC)");
            comboUF.Items.Add("Alagoas (AL)");
            comboUF.Items.Add("Amazonas (AM)");
            comboUF.Items.Add("Amapá (AP)");
            comboUF.Items.Add("Bahia (BA)");
            comboUF.Items.Add("Ceará (CE)");
            comboUF.Items.Add("Distrito Federal (DF)");
            comboUF.Items.Add("Espírito Santo (ES)");
            comboUF.Items.Add("Goiás (GO)");
            comboUF.Items.Add("Maranhão (MA)");
            comboUF.Items.Add("Mato Grosso (MT)");
            comboUF.Items.Add("Mato Grosso do Sul (MS)");
            comboUF.Items.Add("Minas Gerais (MG)");
            comboUF.Items.Add("Pará (PA)");
            comboUF.Items.Add("Paraíba (PB)");
            comboUF.Items.Add("Paraná (PR)");
            comboUF.Items.Add("Pernambuco (PE)");
            comboUF.Items.Add("Piauí (PI)");
            comboUF.Items.Add("Rio de Janeiro (RJ)");
            comboUF.Items.Add("Rio Grande do Norte (RN)");
            comboUF.Items.Add("Rio Grande do Sul (RS)");
            comboUF.Items.Add("Rondônia (RO)");
            comboUF.Items.Add("Roraima (RR)");
            comboUF.Items.Add("Santa Catarina (SC)");
            comboUF.Items.Add("São Paulo (SP)");
            comboUF.Items.Add("Sergipe (SE)");
            comboUF.Items.Add("Tocantins (TO)");
            comboUF.DropDownStyle = ComboBoxStyle.DropDownList;
            if (flagAlteracao)
            {
                comboUF.SelectedItem = estabelecimento.uf;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null input returns null, which string concatenation renders as
        /// empty.
        /// </summary>
        private static string escaparSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        private void btnSalvarMob_Click(object sender, EventArgs e)
        {
            if (validateForms())
            {
                string select = null;
                if (!flagAlteracao)
                {
                    // Checo se cnes já existe
                    select = "SELECT num_cnes FROM mob_cnes WHERE num_cnes = '" + escaparSql(txtCNES.Text) + "'";

                    // Inserts only when the lookup for the typed code returns false.
                    if (!ModuleConnect.ReadSQLCEBoolean(select, ModuleConnect.LOCAL_DATABASE))
                    {
                        var Input = new Dictionary<string, object>();
                        Input.Add("num_cnes", txtCNES.Text);
                        Input.Add("descricao_cnes", txtDescricaoCNES.Text);
                        Input.Add("co_ibge", txtCoIbge.Text);
                        Input.Add("uf", comboUF.Text);
                        // `municipio` is set to empty only on insert, and the edit path leaves it
                        // untouched.
                        Input.Add("municipio", "");

                        ModuleConnect.InsertSQLCE("mob_cnes", Input, ModuleConnect.LOCAL_DATABASE);

                        this.closeForm();
                        
                        // Mensagem de confirmação
                        MessageBox.Show("CNES salvo com sucesso.");
						
						// Atualiza equipes no FormMain
						buscarArvore();
                    }
                    else
                    {
                        // Mensagem de falha
                        MessageBox.Show("CNES já cadastrado.");
                    }
                }
                else
                {
                	 // Checo se cnes já existe e nao é o que tenho que editar agora
                    select = "SELECT id,num_cnes FROM mob_cnes WHERE num_cnes = '" + escaparSql(txtCNES.Text) + "'";
                    
                    // In edit mode, the typed code may be the record's own code, so a match alone
                    // does not mean a duplicate.
                    DataTable consult = ModuleConnect.ReadSQLCEDataTable(select, ModuleConnect.LOCAL_DATABASE);
                    
                    long consultId = 0;
                    
                    if(consult.Rows.Count > 0)
                    {
                    	// Only the first matching row's `id` is compared. `consultId` stays 0 when
                    	// nothing matched.
                    	consultId = long.Parse(consult.Rows[0]["id"].ToString());
                    }
                    
                    // Accepts the change when the code is unused or belongs to the record being
                    // edited. For example, editing id 7 and keeping its code finds id 7 and
                    // passes, while typing a code held by id 9 is rejected.
                    if(consult.Rows.Count == 0 || consultId == estabelecimento.id)
                    {
                        var Input = new Dictionary<string, object>();
                        Input.Add("num_cnes", txtCNES.Text);
                        Input.Add("descricao_cnes", txtDescricaoCNES.Text);
                        Input.Add("co_ibge", txtCoIbge.Text);
                        Input.Add("uf", comboUF.Text);
                            
                        // Every WHERE clause uses the old `estabelecimento.codigo`, which is never
                        // reassigned here. Because of that, the CNES row and all dependent rows
                        // are still found after the code has changed.
                        string whereAnt = "num_cnes = '" + escaparSql(estabelecimento.codigo) + "'";
                        ModuleConnect.UpdateSQLCE("mob_cnes", Input, ModuleConnect.LOCAL_DATABASE, whereAnt);

                        //equipes                            
                        Input.Clear();
                        Input.Add("cnes_pai", txtCNES.Text);
                        whereAnt = "cnes_pai = '" + escaparSql(estabelecimento.codigo) + "'";
                        ModuleConnect.UpdateSQLCE("mob_equipe", Input, ModuleConnect.LOCAL_DATABASE, whereAnt);
                            
                        //emad_emap
                        Input.Clear();
                        Input.Add("cnes_pai", txtCNES.Text);
                        whereAnt = "cnes_pai = '" + escaparSql(estabelecimento.codigo) + "'";
                        ModuleConnect.UpdateSQLCE("mob_emad_emap", Input, ModuleConnect.LOCAL_DATABASE, whereAnt);
                            
                        //dispositivo
                        Input.Clear();
                        Input.Add("cnes_pai", txtCNES.Text);
                        whereAnt = "cnes_pai = '" + escaparSql(estabelecimento.codigo) + "'";
                        ModuleConnect.UpdateSQLCE("mob_dispositivo", Input, ModuleConnect.LOCAL_DATABASE, whereAnt);
                            
                        // Update pacientes                            
                        Input.Clear();
                        Input.Add("cnes", txtCNES.Text);
                        whereAnt = "cnes = '" + escaparSql(estabelecimento.codigo) + "'";
                        // Patient info lives in the CACHE_DESKTOP database, while every other
                        // update here targets LOCAL_DATABASE.
                        ModuleConnect.UpdateSQLCE("info_paciente", Input, ModuleConnect.CACHE_DESKTOP, whereAnt);
                        
                        Input.Clear();
                        
                        Input.Add("valor", txtCNES.Text);
                        // Rewrites only answer values stored for `componente_id` 2 that equal the
                        // old code.
                        whereAnt = "componente_id = 2 and valor = '" + escaparSql(estabelecimento.codigo) + "'";
                        ModuleConnect.UpdateSQLCE("form_valor", Input, ModuleConnect.LOCAL_DATABASE, whereAnt);
                        
                        Input.Clear();
                        
                        Input.Add("cnes",txtCNES.Text);
                        whereAnt = "cnes = '" + escaparSql(estabelecimento.codigo) + "'";
                        ModuleConnect.UpdateSQLCE("form_instancia", Input, ModuleConnect.LOCAL_DATABASE, whereAnt);

                        // Hides before showing the message, then refreshes both the tree and the
                        // patient list because patient rows may carry the changed code.
                        closeForm();
                        MessageBox.Show("CNES salvo com sucesso.");
                        
                        // Atualiza equipes no FormMain
                        buscarArvore();
                        
                        // Atualiza pacientes no FormMain
                        buscarPacientes();
                    }
                    else
                    { 
                        // Mensagem de falha
                        MessageBox.Show("CNES já cadastrado.");
                    }
                }
            }
            else
            {
                // Shown whenever any of the four fields is empty.
                MessageBox.Show("Todos os campos são de preenchimento obrigatório.");
            }
            

        }

        /// <summary>
        /// Checks each field only for emptiness and collects the result instead of stopping early.
        /// Length and format are not checked, so a partly filled masked code still passes.
        /// </summary>
        private bool validateForms()
        {
            bool ok = true;

            if (txtCNES.Text == "")
            {
                ok = false;
            }
            if (txtDescricaoCNES.Text == "")
            {
                ok = false;
            }
            if (txtCoIbge.Text == "")
            {
                ok = false;
            }
            if (comboUF.Text == "")
            {
                ok = false;
            }

            return ok;
        }




    }
}
