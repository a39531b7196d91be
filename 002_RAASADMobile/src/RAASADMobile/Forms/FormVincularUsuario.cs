/*
 * Links a mobile user, chosen by name, to an equipment serial in the local database. On load, the
 * combo is filled with every user's full name, ordered by name and then id. Choosing an entry
 * reloads that user's rows to fill the read-only email, login and CNS boxes and to keep the id.
 * Saving inserts that id and the caller-set serial into the link table, hides the form and runs
 * the refresh callback given to the constructor.
 */
using RAASADMobile.Module;
using System;
using System.Data;
using System.Windows.Forms;

namespace RAASADMobile.Forms
{
    public partial class FormVincularUsuario : Form
    {
        /// <summary>
        /// Id of the last user picked in the combo; it stays null until a selection is made.
        /// </summary>
        private string id_usuario_selecionado;

        /// <summary>
        /// Read at save time and never set in this class, so the caller must assign it before
        /// Salvar is pressed.
        /// </summary>
        public string serial_equipamento;

        /// <summary>
        /// Invoked after a successful insert and after the form hides, so the caller can reload its
        /// own list.
        /// </summary>
        private readonly Action buscarSelectedUsers;

        public FormVincularUsuario(Action buscarMobileSelected)
        {
            InitializeComponent();
            this.buscarSelectedUsers = buscarMobileSelected;
        }

        private void FormVincularUsuario_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
            buscarUsuariosMobile();
            CleanForm();
        }

        private void CleanForm()
        {
            txtEmailVinc.Text = null;
            txtLoginVinc.Text = null;
            txtCNSVinc.Text = null;
        }

        /// <summary>
        /// Doubles single quotes so a name with an apostrophe stays inside the quoted SQL literal;
        /// null passes through unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void buscarUsuariosMobile()
        {
            string query = "SELECT * FROM usuario_mobile ORDER BY nome_completo, id";
            DataTable dados = new DataTable();

            dados = ModuleConnect.ReadSQLCEDataTable(query, ModuleConnect.LOCAL_DATABASE);
            for (int i = 0; i < dados.Rows.Count; i++)
            {
                this.comboNomeVinc.Items.Add(dados.Rows[i]["nome_completo"].ToString());
            }
        }

        private void setarUsuarioSelecionado()
        {
            string userSelected = this.comboNomeVinc.SelectedItem.ToString();

            // Example: the combo holds Ana (id 3), Ana (id 7) and Bruno; picking index 1 gives
            // IndexOf 0, so linha is 1 and row 1 of the id-ordered result, id 7, is used.
            string query = "SELECT * FROM usuario_mobile WHERE nome_completo = '" + EscapeSql(userSelected) + "' ORDER BY id";
            DataTable dados = new DataTable();
            // entre os de mesmo nome, a linha escolhida na lista (que os traz em ordem de id)
            int linha = this.comboNomeVinc.SelectedIndex - this.comboNomeVinc.Items.IndexOf(userSelected);

            dados = ModuleConnect.ReadSQLCEDataTable(query, ModuleConnect.LOCAL_DATABASE);
            txtEmailVinc.Text = dados.Rows[linha]["email"].ToString();
            txtLoginVinc.Text = dados.Rows[linha]["login"].ToString();
            txtCNSVinc.Text = dados.Rows[linha]["cns"].ToString();
            id_usuario_selecionado = dados.Rows[linha]["id"].ToString();
        }

        private void comboNomeVinc_SelectedIndexChanged(object sender, EventArgs e)
        {
            setarUsuarioSelecionado();
        }

        private void btnCancelarVinc_Click(object sender, EventArgs e)
        {
            closeForm();
        }

        private void closeForm()
        {
            this.Hide();
        }

        private void btnSalvarVinc_Click(object sender, EventArgs e)
        {
            if (validateForms())
            {
                string query = "INSERT INTO usuario_mobile_vinculado(id_user_mobile,serial_equip) VALUES('" + EscapeSql(this.id_usuario_selecionado) + "','" + EscapeSql(this.serial_equipamento) + "')";
                ModuleConnect.InsertOrUpdateSQLCE(query, ModuleConnect.LOCAL_DATABASE);

                closeForm();
                this.buscarSelectedUsers();
                MessageBox.Show("Usuário vinculado com sucesso. \r\nPara que as modificações tenham efeito, é necessário \"Subir informações\" na aba \"Gestão da Informação\"");
            }
            else
            {
                MessageBox.Show("Todos os campos são de preenchimento obrigatório.");
            }
        }

        private bool validateForms()
        {
            bool validate = true;

            if (this.comboNomeVinc.Text == "")
            {
                validate = false;
            }

            return validate;
        }
    }
}
