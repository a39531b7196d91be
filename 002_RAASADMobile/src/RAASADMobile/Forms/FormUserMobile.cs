/*
 * Dialog that either adds a new mobile-device user or edits an existing one, saving the row
 * through ModuleConnect. The caller sets tipoForm (true means insert) and, when editing, fills
 * editForm before the form loads. Load then rebuilds the occupation list from the sigtap_ocupacao
 * table and clears or fills the fields, an edit selecting the item of the stored code.
 * Save requires all six fields and builds an INSERT or an
 * UPDATE with doubled single quotes. It then hides the form, shows a message and runs the callback
 * passed to the constructor so the owner can reload its user list.
 */
using RAASADMobile.Module;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace RAASADMobile.Forms
{
    public partial class FormUserMobile : Form
    {
        /// <summary>
        /// Database selector (cachedb.sdf, which the SIGTAP import fills) passed to
        /// ModuleConnect.ReadSQLCEDataTable when the occupation list is read.
        /// </summary>
        private const int LOCAL_DESKTOP = 0;

        /// <summary>
        /// Read by both Load and Save, so it must be set before the form is shown: true builds an
        /// INSERT, false builds an UPDATE keyed by editForm[0].
        /// </summary>
        public bool tipoForm;
        /// <summary>
        /// Slots: 0 id (concatenated unquoted into the UPDATE's WHERE), 1 name, 2 e-mail, 3 login,
        /// 4 password, 5 CNS, 6 occupation text. Only read when tipoForm is false.
        /// </summary>
        public string[] editForm = new string[7];
        /// <summary>
        /// Callback from the owner, run after each successful save and never after a failed
        /// validation.
        /// </summary>
        private readonly Action buscaUsers;

        public FormUserMobile(Action buscarUsersMobile)
        {
            InitializeComponent();

            buscaUsers = buscarUsersMobile;
        }

        private void FormUserMobile_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
            buscarCBO();
            if (this.tipoForm == true)
            {
                CleanForm();
            }
            else
            {
                UpdateForm();
            }
        }

        // Limpa o formulario
        private void CleanForm()
        {
            // Assigning null leaves each control empty, so a reused instance starts blank and
            // validateForms sees empty strings.
            txtNomeMob.Text = null;
            txtEmailMob.Text = null;
            txtLoginMob.Text = null;
            txtSenhaMob.Text = null;
            txtCNSMob.Text = "";
            comboCboMob.Text = null;
        }

        // Carrega dados do usuário a ser editado
        public void UpdateForm()
        {
            txtNomeMob.Text = editForm[1];
            txtEmailMob.Text = editForm[2];
            txtLoginMob.Text = editForm[3];
            txtSenhaMob.Text = editForm[4];
            txtCNSMob.Text = editForm[5];
            comboCboMob.SelectedIndex = comboCboMob.FindString(editForm[6] + " - ");
        }

        // Escapa aspas simples para uso em comandos SQL
        private static string escapaSql(string valor)
        {
            // Doubles every single quote so the value stays inside its SQL literal: O'Neil becomes
            // O''Neil. Null passes through unchanged.
            return valor == null ? null : valor.Replace("'", "''");
        }

        // Executa a ação do botão salvar
        private void btnSalvarMob_Click(object sender, EventArgs e)
        {
            if (validateForms())
            {
                string command = null;
                // Se true INSERT se false UPDATE
                if (tipoForm == true)
                {
                    // The login is stored upper-cased. The cbo column takes the first six
                    // characters of the combo text, which buscarCBO builds as "code - name", so
                    // "123456 - Name" stores "123456".
                    command = "INSERT INTO usuario_mobile(nome_completo,email,login,senha,cns,cbo) " +
                    "Values ('" + escapaSql(txtNomeMob.Text) + "','" + escapaSql(txtEmailMob.Text) + "','" +
                        escapaSql(txtLoginMob.Text.ToUpper()) + "','" + escapaSql(txtSenhaMob.Text) + "','" +
                        escapaSql(txtCNSMob.Text) + "','" + escapaSql(comboCboMob.Text.Substring(0, 6).ToString()) + "')";
                }
                else
                {
                    // Writes the same six columns as the insert, selecting the row by the id kept
                    // in editForm[0].
                    command = "UPDATE usuario_mobile SET nome_completo = '" + escapaSql(txtNomeMob.Text) + "', " +
                        "email = '" + escapaSql(txtEmailMob.Text) + "', " +
                        "login = '" + escapaSql(txtLoginMob.Text.ToUpper()) + "', " +
                        "senha = '" + escapaSql(txtSenhaMob.Text) + "', " +
                        "cns = '" + escapaSql(txtCNSMob.Text) + "', " +
                        "cbo = '" + escapaSql(comboCboMob.Text.Substring(0, 6).ToString()) + "'" +
                        "WHERE id = " + editForm[0];
                }

                // 3 is the same database selector FormLogin uses to read usuario_local.
                ModuleConnect.InsertOrUpdateSQLCE(command, ModuleConnect.LOCAL_DATABASE);

                // The form is hidden, not disposed, so the owner's instance and its fields survive
                // for reuse.
                closeForm();
                MessageBox.Show("Usuário salvo com sucesso.");
                buscaUsers();
            }
            else
            {
                MessageBox.Show("Todos os campos são de preenchimento obrigatório.");
            }
        }

        // Fecha a tela
        private void btnCancelarMob_Click(object sender, EventArgs e)
        {
            closeForm();
        }
        
        // Fecha o formulario
        private void closeForm()
        {
            // Hide rather than Close keeps the instance alive for both Save and Cancel.
            this.Hide();
        }

        // Verifica se todos os campos foram digitados
        private bool validateForms()
        {
            // Checks only for empty text, so whitespace alone passes.
            bool verifica = true;

            if (txtNomeMob.Text == "") { verifica = false; }
            if (txtEmailMob.Text == "") { verifica = false; }
            if (txtCNSMob.Text == "") { verifica = false; }
            if (comboCboMob.Text == "") { verifica = false; }
            if (txtLoginMob.Text == "") { verifica = false; }
            if (txtSenhaMob.Text == "") { verifica = false; }
            
            return verifica;
        }

        //busca a ocupação na tabela Sigtap_Ocupacao
        private void buscarCBO()
        {
            // Clearing first keeps repeated loads of the same instance from duplicating entries.
            comboCboMob.Items.Clear();
            //comando para busca
            string sql = "SELECT * FROM sigtap_ocupacao ORDER BY no_ocupacao";
            // This empty table is replaced by the one returned from the query.
            DataTable dsOcupacao = new DataTable();

            //realiza a busca no banco de dados
            dsOcupacao = ModuleConnect.ReadSQLCEDataTable(sql, LOCAL_DESKTOP);

            //realiza a execução da busca e retorno no dataset
            for (int i = 0; i < dsOcupacao.Rows.Count; i++)
            {
                //cria um text com o nome da ocupação
                comboCboMob.Items.Add(dsOcupacao.Rows[i]["co_ocupacao"].ToString() + " - " + dsOcupacao.Rows[i]["no_ocupacao"].ToString());
            }

        }
    }
}
