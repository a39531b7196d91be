/*
 * Dialog that creates or edits a team record in local SQL CE tables and then calls a refresh
 * callback supplied by its creator. The caller passes that callback to the constructor and, before
 * the form loads, either sets coEquipe and cnesPai for a new team or calls setAlteracao for an
 * edit. Load then clears or fills the fields from that state. Save checks that name, code and type
 * are all set, then inserts new rows or updates the code everywhere the old one appears. Cancel
 * and save both close the form by disposing it.
 */
using RAASADMobile.Module;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RAASADMobile.Forms
{
    public class FormNovaEquipe : Form
    {
        private IContainer components;
        internal Button btnCancelarMob;
        internal Button btnSalvarMob;
        internal Label labelEmailMob;
        internal Label labelNomeMob;
        internal TextBox txtNomeEquipe;
        private RadioButton radioEMAD;
        private RadioButton radioEMAP;
        internal Label label1;
        internal TextBox txtCoEquipe;
        /// <summary>
        /// Called after each successful save to rebuild the caller's tree, once the form has
        /// already been disposed.
        /// </summary>
        private readonly Action buscarArvore;
        /// <summary>
        /// When non-empty in create mode, a link row is also inserted, with this value as
        /// id_equipe_emap and the new team's code as id_equipe_emad.
        /// </summary>
        public string coEquipe = "";
        public string cnesPai;
        /// <summary>
        /// Set only by the radio handlers; stays null until one fires, which makes validateForms
        /// fail.
        /// </summary>
        private string tipoEquipe;
        private Equipe equipe;
        /// <summary>
        /// True selects edit mode, which uses the equipe passed to setAlteracao.
        /// </summary>
        private bool flagAlteracao;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormNovaEquipe));
            this.btnCancelarMob = new Button();
            this.btnSalvarMob = new Button();
            this.labelEmailMob = new Label();
            this.labelNomeMob = new Label();
            this.txtNomeEquipe = new TextBox();
            this.radioEMAD = new RadioButton();
            this.radioEMAP = new RadioButton();
            this.label1 = new Label();
            this.txtCoEquipe = new TextBox();
            this.SuspendLayout();
            this.btnCancelarMob.Location = new Point(116, 95);
            this.btnCancelarMob.Name = "btnCancelarMob";
            this.btnCancelarMob.Size = new Size(75, 23);
            this.btnCancelarMob.TabIndex = 5;
            this.btnCancelarMob.Text = "Cancelar";
            this.btnCancelarMob.UseVisualStyleBackColor = true;
            this.btnCancelarMob.Click += new EventHandler(this.btnCancelarMob_Click);
            this.btnSalvarMob.Location = new Point(197, 95);
            this.btnSalvarMob.Name = "btnSalvarMob";
            this.btnSalvarMob.Size = new Size(75, 23);
            this.btnSalvarMob.TabIndex = 6;
            this.btnSalvarMob.Text = "Salvar";
            this.btnSalvarMob.UseVisualStyleBackColor = true;
            this.btnSalvarMob.Click += new EventHandler(this.btnSalvarMob_Click);
            this.labelEmailMob.AutoSize = true;
            this.labelEmailMob.Location = new Point(18, 64);
            this.labelEmailMob.Name = "labelEmailMob";
            this.labelEmailMob.Size = new Size(31, 13);
            this.labelEmailMob.TabIndex = 27;
            this.labelEmailMob.Text = "Tipo:";
            this.labelNomeMob.AutoSize = true;
            this.labelNomeMob.Location = new Point(11, 15);
            this.labelNomeMob.Name = "labelNomeMob";
            this.labelNomeMob.Size = new Size(38, 13);
            this.labelNomeMob.TabIndex = 25;
            this.labelNomeMob.Text = "Nome:";
            this.txtNomeEquipe.Location = new Point(55, 12);
            this.txtNomeEquipe.MaxLength = 255;
            this.txtNomeEquipe.Name = "txtNomeEquipe";
            this.txtNomeEquipe.Size = new Size(217, 20);
            this.txtNomeEquipe.TabIndex = 1;
            this.radioEMAD.AutoSize = true;
            this.radioEMAD.Location = new Point(55, 64);
            this.radioEMAD.Name = "radioEMAD";
            this.radioEMAD.Size = new Size(56, 17);
            this.radioEMAD.TabIndex = 3;
            this.radioEMAD.TabStop = true;
            this.radioEMAD.Text = "EMAD";
            this.radioEMAD.UseVisualStyleBackColor = true;
            this.radioEMAD.CheckedChanged += new EventHandler(this.radioEMAD_CheckedChanged);
            this.radioEMAP.AutoSize = true;
            this.radioEMAP.Location = new Point(117, 64);
            this.radioEMAP.Name = "radioEMAP";
            this.radioEMAP.Size = new Size(55, 17);
            this.radioEMAP.TabIndex = 4;
            this.radioEMAP.TabStop = true;
            this.radioEMAP.Text = "EMAP";
            this.radioEMAP.UseVisualStyleBackColor = true;
            this.radioEMAP.CheckedChanged += new EventHandler(this.radioEMAP_CheckedChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 41);
            this.label1.Name = "label1";
            this.label1.Size = new Size(43, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "Código:";
            this.txtCoEquipe.Location = new Point(55, 38);
            this.txtCoEquipe.MaxLength = 12;
            this.txtCoEquipe.Name = "txtCoEquipe";
            this.txtCoEquipe.Size = new Size(217, 20);
            this.txtCoEquipe.TabIndex = 2;
            this.txtCoEquipe.TextAlign = HorizontalAlignment.Center;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 129);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCoEquipe);
            this.Controls.Add(this.radioEMAP);
            this.Controls.Add(this.radioEMAD);
            this.Controls.Add(this.btnCancelarMob);
            this.Controls.Add(this.btnSalvarMob);
            this.Controls.Add(this.labelEmailMob);
            this.Controls.Add(this.labelNomeMob);
            this.Controls.Add(this.txtNomeEquipe);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "FormNovaEquipe";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Nova Equipe";
            this.Load += new EventHandler(this.FormNovaEquipe_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FormNovaEquipe(Action buscarTreeView)
        {
            this.InitializeComponent();
            this.buscarArvore = buscarTreeView;
        }

        /// <summary>
        /// Must run before the form loads, because CleanForm reads both fields during Load.
        /// </summary>
        public void setAlteracao(Equipe equipe, bool flagAlteracao)
        {
            this.equipe = equipe;
            this.flagAlteracao = flagAlteracao;
        }

        private void FormNovaEquipe_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
            this.CleanForm();
        }

        private void CleanForm()
        {
            if (!this.flagAlteracao)
            {
                this.txtNomeEquipe.Text = null;
                // With no linked code, both type options stay enabled.
                if (coEquipe == string.Empty)
                    return;
                // A team created with a linked code is stored as the EMAD side of the link, so
                // only EMAD is left selectable.
                this.radioEMAP.Enabled = false;
            }
            else
            {
                this.txtNomeEquipe.Text = equipe.nomeEquipe;
                this.txtCoEquipe.Text = equipe.coEquipe;
                if (equipe.tipoEquipe == "EMAD")
                    this.radioEMAD.Checked = true;
                else
                    this.radioEMAP.Checked = true;
                // The type is locked in edit mode because the update branch never writes
                // tipo_equipe.
                this.radioEMAP.Enabled = false;
                this.radioEMAD.Enabled = false;
            }
        }

        private void btnCancelarMob_Click(object sender, EventArgs e)
        {
            this.closeForm();
        }

        private void closeForm()
        {
            this.Dispose();
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a code can sit inside a quoted SQL literal, and turns null
            // into an empty string; for example ab'c becomes ab''c.
            return (value ?? "").Replace("'", "''");
        }

        private void btnSalvarMob_Click(object sender, EventArgs e)
        {
            if (this.validateForms())
            {
                if (!this.flagAlteracao)
                {
                    Dictionary<string, object> dadosEquipe = new Dictionary<string, object>();
                    dadosEquipe.Add("cnes_pai", this.cnesPai);
                    dadosEquipe.Add("nome_equipe", this.txtNomeEquipe.Text);
                    dadosEquipe.Add("tipo_equipe", this.tipoEquipe);
                    dadosEquipe.Add("co_equipe", this.txtCoEquipe.Text);
                    // In create mode the link row is inserted before the team row itself.
                    if (this.coEquipe != string.Empty)
                    {
                        Dictionary<string, object> dadosEmadEmap = new Dictionary<string, object>();
                        dadosEmadEmap.Add("id_equipe_emad", this.txtCoEquipe.Text);
                        dadosEmadEmap.Add("id_equipe_emap", this.coEquipe);
                        dadosEmadEmap.Add("cnes_pai", this.cnesPai);
                        ModuleConnect.InsertSQLCE("mob_emad_emap", dadosEmadEmap, ModuleConnect.LOCAL_DATABASE);
                    }
                    ModuleConnect.InsertSQLCE("mob_equipe", dadosEquipe, ModuleConnect.LOCAL_DATABASE);
                    this.closeForm();
                    MessageBox.Show("Equipe salva com sucesso.");
                    this.buscarArvore();
                }
                else
                {
                    Dictionary<string, object> dados = new Dictionary<string, object>();
                    dados.Add("nome_equipe", this.txtNomeEquipe.Text);
                    dados.Add("co_equipe", this.txtCoEquipe.Text);
                    // idEquipe is numeric, so it is appended to the filter without quotes.
                    ModuleConnect.UpdateSQLCE("mob_equipe", dados, ModuleConnect.LOCAL_DATABASE, "id_equipe = " + this.equipe.idEquipe);
                    dados.Clear();
                    dados.Add("co_equipe", this.txtCoEquipe.Text);
                    // Each of the following updates finds rows by the old code in equipe.coEquipe
                    // and writes the new code from the text box. This covers devices, patient info
                    // in the desktop cache, and form values for componente_id 50.
                    ModuleConnect.UpdateSQLCE("mob_dispositivo", dados, ModuleConnect.LOCAL_DATABASE, "co_equipe = '" + EscapeSql(this.equipe.coEquipe) + "'");
                    dados.Clear();
                    dados.Add("id_equipe", this.txtCoEquipe.Text);
                    ModuleConnect.UpdateSQLCE("info_paciente", dados, ModuleConnect.CACHE_DESKTOP, "id_equipe = '" + EscapeSql(this.equipe.coEquipe) + "'");
                    dados.Clear();
                    dados.Add("valor", this.txtCoEquipe.Text);
                    ModuleConnect.UpdateSQLCE("form_valor", dados, ModuleConnect.LOCAL_DATABASE, "componente_id = 50 and valor = '" + EscapeSql(this.equipe.coEquipe) + "'");
                    dados.Clear();
                    dados.Add("novo", this.txtCoEquipe.Text);
                    dados.Add("antigo", this.equipe.coEquipe);
                    // The same parameter set is reused for both statements, so the old code is
                    // replaced on both the EMAD and the EMAP side of each link.
                    ModuleConnect.ExecuteNonQuerySQLCE("mob_emad_emap", "update mob_emad_emap set id_equipe_emad = @novo where id_equipe_emad = @antigo", dados, ModuleConnect.LOCAL_DATABASE, false);
                    ModuleConnect.ExecuteNonQuerySQLCE("mob_emad_emap", "update mob_emad_emap set id_equipe_emap = @novo where id_equipe_emap = @antigo", dados, ModuleConnect.LOCAL_DATABASE, false);
                    MessageBox.Show("Equipe salva com sucesso.");
                    this.closeForm();
                    this.buscarArvore();
                }
            }
            else
            {
                MessageBox.Show("Todos os campos são de preenchimento obrigatório.");
            }
        }

        private void radioEMAD_CheckedChanged(object sender, EventArgs e)
        {
            this.tipoEquipe = "EMAD";
        }

        private void radioEMAP_CheckedChanged(object sender, EventArgs e)
        {
            this.tipoEquipe = "EMAP";
        }

        /// <summary>
        /// Runs all three checks; a name or code of only whitespace counts as empty.
        /// </summary>
        private bool validateForms()
        {
            bool valido = true;
            if (this.txtNomeEquipe.Text.Trim() == "")
                valido = false;
            if (this.txtCoEquipe.Text.Trim() == "")
                valido = false;
            if (this.tipoEquipe == null)
                valido = false;
            return valido;
        }
    }

    /// <summary>
    /// Plain data carrier handed to setAlteracao; edit mode reads its name, code, type and
    /// idEquipe.
    /// </summary>
    public class Equipe
    {
        public string nomeEquipe;
        public string cnesPai;
        public long idEquipe;
        public string tipoEquipe;
        public string coEquipe;
    }
}
