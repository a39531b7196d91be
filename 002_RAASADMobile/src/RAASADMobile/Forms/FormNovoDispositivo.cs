namespace RAASADMobile.Forms 
{
     public partial class FormNovoDispositivo : System.Windows.Forms.Form
    {
        //propriedade do formNovoDispositivo para usar de referencia
        // para o método que irá atualizar os dados no Treeview
        readonly System.Action  buscarArvore;
        readonly System.Action unBlockRecarregar;
        public string coCnesSelecionado = "";
        public string coEquipeSelecionada = "";
        public FormNovoDispositivo(System.Action buscarTreeView,System.Action unBlockRecarregarButton,System.String coCnes,System.String coEquipe)
        {
            InitializeComponent();
            //preenche o local do objeto passado como parametro
            //com o contido na solicitação de buscarArvore
            buscarArvore = buscarTreeView;
            unBlockRecarregar = unBlockRecarregarButton;
            coCnesSelecionado = coCnes;
            coEquipeSelecionada = coEquipe;
        }

        #region "Inicializadores"
        private void FormNovoDispositivo_Load(object sender, System.EventArgs e)
        {
            this.TopMost = true;
            CleanForm();
            buscarCNESCadastrados();
            buscarSerialAtivo();
            txtSerial.ReadOnly = true;
        }
        #endregion

        #region "Métodos"
        //busca numero e serial do dispositivo atual
        private void buscarSerialAtivo()
        {
            txtSerial.ReadOnly = true;
            txtSerial.Text = FormPrincipal.SERIAL_DEVICE_ATIVO;
        }
        //busca cnes cadastrados
        private void buscarCNESCadastrados()
        {
            //instrução para busca dos cnes cadastrados no sistema
            string sqlQuery = "SELECT * FROM mob_cnes ORDER BY descricao_cnes";
            //declaração do datatable
            System.Data.DataTable dtrCNES = new System.Data.DataTable();
            //leitura de conteudo e preenchimento do datatable
            dtrCNES = Module.ModuleConnect.ReadSQLCEDataTable(sqlQuery, Module.ModuleConnect.LOCAL_DATABASE);
            //declaração da variavel que receberá a posição do cnes encontrado
            int posicaoCombo = -1;
            //percorre o dtr com os cnes encontrados e preenche o combo
            for (int index = 0; index < dtrCNES.Rows.Count; index++)
            {
                //preenche os itens do combobox com os cnes encontrados
                this.comboCNES.Items.Add(dtrCNES.Rows[index]["num_cnes"].ToString() + " - " + dtrCNES.Rows[index]["descricao_cnes"].ToString());
                //instrução de verificação do cnes do registro atual com o selecionado
                if (dtrCNES.Rows[index]["num_cnes"].ToString() == coCnesSelecionado)
                {
                    posicaoCombo = index;
                }
            }
            //verifica se a posição é maior ou igual a zero
            if (posicaoCombo >= 0)
            {
                //se for maior ou igual preenche a posição do mesmo 
                this.comboCNES.SelectedIndex = posicaoCombo;
                // chama o método para buscar as equipes e preencher o combo
                buscarEquipeSelecionadoCNS();
            }
        }

        //busca equipes vinculadas ao cns selecionado
        private void buscarEquipeSelecionadoCNS()
        {
            //instrução para limpar os itens do combo 
            comboEquipe.Items.Clear();
            //instrução para verificar se a seleção atual é diferente
            //de nulo
            if (!(this.comboCNES.SelectedItem == null))
            {
                //recupera apenas o cns da string do combo cns
                var sqlStringCNES = this.comboCNES.SelectedItem.ToString().Substring(0, 7);

                //instrução para busca das equipes vinculadas no combo anterior 
                string sqlQuery = "SELECT * FROM mob_equipe WHERE cnes_pai = '"
                    + sqlStringCNES + "' ORDER BY nome_equipe";

                //declaração do datatable
                System.Data.DataTable dtrEquip = new System.Data.DataTable();
                //leitura de informações para preenchimento do datatable
                dtrEquip = Module.ModuleConnect.ReadSQLCEDataTable(sqlQuery, Module.ModuleConnect.LOCAL_DATABASE);
                //declaração da variavel que avalia a posição da equipe
                int posicaoCombo = -1;
                //percorre o dtr preenchendo o combo equipe
                for (int index = 0; index < dtrEquip.Rows.Count; index++)
                {
                    //preenchimento do combo
                    this.comboEquipe.Items.Add(dtrEquip.Rows[index]["nome_equipe"].ToString());
                    //instrução para verificar a igualdade dos códigos de equipe
                    if (dtrEquip.Rows[index]["co_equipe"].ToString() == coEquipeSelecionada)
                    {
                        posicaoCombo = index;
                    }
                }
                //se for maior ou igual seleciona a posição no combo
                if (posicaoCombo >= 0)
                {
                    this.comboEquipe.SelectedIndex = posicaoCombo;
                }
            }
        }

        //método usado para limpar os campos do form
        private void CleanForm()
        {
            //limpeza dos campos do form
            txtSerial.Text = null;
            comboCNES.Text = null;
            comboEquipe.Text = null;
        }
        #endregion

        #region "Eventos"
        private void btnCancelarMob_Click(object sender, System.EventArgs e)
        {
            closeForm();
        }
        
        // método usado para fechar o form atual
        private void closeForm()
        {
            this.Dispose();
        }
        
        //evento para inserir os dados do registro na tabela 
        private void btnSalvarMob_Click(object sender, System.EventArgs e)
        {
            //verifica se os campos obrigatorios foram devidamente preenchidos
            if (validateForms() == true)
            {
                //variaveis de controle de informações úteis para o registro da 
                // informação no banco de dados
                var cnes = comboCNES.SelectedItem.ToString().Substring(0, 7);        //get cnes split
                var eqp = comboEquipe.SelectedItem.ToString();
                var serial = txtSerial.Text.ToString();

                //verifica se o serial a ser cadastrado não está cadastrado na base
                var sqlSelect = "SELECT serial_equip FROM mob_dispositivo WHERE serial_equip = '"
                    + serial.Replace("'", "''") + "'";

                if (!Module.ModuleConnect.ReadSQLCEBoolean(sqlSelect, Module.ModuleConnect.LOCAL_DATABASE))
                {
                    //instrução sql atualizada para a busca do id da equipe, com o nome e o cnes escolhidos
                    var sqlCheck = new System.Data.SqlServerCe.SqlCeCommand("SELECT * FROM mob_equipe WHERE nome_equipe = @nome_equipe AND cnes_pai = @cnes_pai",
                        Module.ModuleConnect.getConnectionSQLCE(Module.ModuleConnect.LOCAL_DATABASE));
                    sqlCheck.Parameters.AddWithValue("@nome_equipe", eqp);
                    sqlCheck.Parameters.AddWithValue("@cnes_pai", cnes);

                    //preenche a variavel id_equipe com o id equipe de acordo com a equipe escolhida
                    System.Data.DataTable dtrEquipC = new System.Data.DataTable();
                    new System.Data.SqlServerCe.SqlCeDataAdapter(sqlCheck).Fill(dtrEquipC);

                    var id_equipe = dtrEquipC.Rows[0]["id_equipe"].ToString();

                    //dados da inserção organizados por coluna
                    System.Collections.Generic.Dictionary<string, object> dadosInsert = new System.Collections.Generic.Dictionary<string, object>();
                    dadosInsert.Add("cnes_pai", cnes);
                    dadosInsert.Add("id_equipe", id_equipe);
                    dadosInsert.Add("serial_equip", serial);
                    dadosInsert.Add("co_equipe", dtrEquipC.Rows[0]["co_equipe"].ToString());

                    //chamada do método para realizar a inserção na base
                    Module.ModuleConnect.InsertSQLCE("mob_dispositivo", dadosInsert, Module.ModuleConnect.LOCAL_DATABASE);
                    //executa o treeview de equipes para sincronizar as informações contidas no mesmo
                    buscarArvore();
                    //executo o método para libear a sincronização dos dados do dispositivo
                    unBlockRecarregar();
                    //fecha o form
                    closeForm();
                    //mensagem de sucesso
                    System.Windows.Forms.MessageBox.Show("Dispositivo cadastrado com sucesso.");
                }
                else
                {
                    //mensagem caso o dispositivo já esteja cadastrado na base
                    System.Windows.Forms.MessageBox.Show("Dispositivo já cadastrado.");
                }
            }
            else //mensagem de erro por não atender as exigências dos controle/validação
            {
                System.Windows.Forms.MessageBox.Show("Selecione um CNES e uma equipe para o cadastramento do dispositivo.");
            }
        }
        //evento para rebuscar as equipes vinculadas ao cns selecionado
        private void comboCNES_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            buscarEquipeSelecionadoCNS();
        }
        #endregion

        #region "Métodos dos formulários"

        //validação do form de cadastro de dispositivo
        private bool validateForms()
        {
            bool returnST = true;

            //verifica se o cnes foi selecionado
            if (string.IsNullOrEmpty(comboCNES.Text))
            {
                returnST = false;
            }

            //verifica se a equipe foi selecionada
            if (string.IsNullOrEmpty(comboEquipe.Text))
            {
                returnST = false;
            }

            return returnST;

        }
        #endregion

       #region "Código gerado pelo designer"

        // Substitui Dispose para limpar a lista de componentes.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        // Necessário pelo Windows Form Designer
        private System.ComponentModel.IContainer components;
    
        // OBSERVAÇÃO: O procedimento a seguir é necessário pelo Windows Form Designer
        // Pode ser modificado usando o Windows Form Designer.  
        // Não a modifique usando o editor de código.
        internal System.Windows.Forms.Button btnCancelarMob;
        internal System.Windows.Forms.Button btnSalvarMob;
        internal System.Windows.Forms.Label labelCNSMob;
        internal System.Windows.Forms.TextBox txtSerial;
        internal System.Windows.Forms.Label labelEmailMob;
        internal System.Windows.Forms.Label labelNomeMob;
        private System.Windows.Forms.ComboBox comboCNES;
        private System.Windows.Forms.ComboBox comboEquipe;
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNovoDispositivo));
            this.btnCancelarMob = new System.Windows.Forms.Button();
            this.btnSalvarMob = new System.Windows.Forms.Button();
            this.labelCNSMob = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.labelEmailMob = new System.Windows.Forms.Label();
            this.labelNomeMob = new System.Windows.Forms.Label();
            this.comboCNES = new System.Windows.Forms.ComboBox();
            this.comboEquipe = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            //
            //btnCancelarMob
            //
            this.btnCancelarMob.Location = new System.Drawing.Point(216, 92);
            this.btnCancelarMob.Name = "btnCancelarMob";
            this.btnCancelarMob.Size = new System.Drawing.Size(75, 23);
            this.btnCancelarMob.TabIndex = 35;
            this.btnCancelarMob.Text = "Cancelar";
            this.btnCancelarMob.UseVisualStyleBackColor = true;
            this.btnCancelarMob.Click += new System.EventHandler(this.btnCancelarMob_Click);
            //
            //btnSalvarMob
            //
            this.btnSalvarMob.Location = new System.Drawing.Point(297, 92);
            this.btnSalvarMob.Name = "btnSalvarMob";
            this.btnSalvarMob.Size = new System.Drawing.Size(75, 23);
            this.btnSalvarMob.TabIndex = 34;
            this.btnSalvarMob.Text = "Salvar";
            this.btnSalvarMob.UseVisualStyleBackColor = true;
            this.btnSalvarMob.Click += new System.EventHandler(this.btnSalvarMob_Click);
            //
            //labelCNSMob
            //
            this.labelCNSMob.AutoSize = true;
            this.labelCNSMob.Location = new System.Drawing.Point(15, 68);
            this.labelCNSMob.Name = "labelCNSMob";
            this.labelCNSMob.Size = new System.Drawing.Size(36, 13);
            this.labelCNSMob.TabIndex = 29;
            this.labelCNSMob.Text = "Serial:";
            //
            //txtSerial
            //
            this.txtSerial.Location = new System.Drawing.Point(57, 65);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.ReadOnly = true;
            this.txtSerial.Size = new System.Drawing.Size(315, 20);
            this.txtSerial.TabIndex = 3;
            this.txtSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            //
            //labelEmailMob
            //
            this.labelEmailMob.AutoSize = true;
            this.labelEmailMob.Location = new System.Drawing.Point(9, 41);
            this.labelEmailMob.Name = "labelEmailMob";
            this.labelEmailMob.Size = new System.Drawing.Size(43, 13);
            this.labelEmailMob.TabIndex = 27;
            this.labelEmailMob.Text = "Equipe:";
            //
            //labelNomeMob
            //
            this.labelNomeMob.AutoSize = true;
            this.labelNomeMob.Location = new System.Drawing.Point(13, 15);
            this.labelNomeMob.Name = "labelNomeMob";
            this.labelNomeMob.Size = new System.Drawing.Size(39, 13);
            this.labelNomeMob.TabIndex = 25;
            this.labelNomeMob.Text = "CNES:";
            //
            //comboCNES
            //
            this.comboCNES.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCNES.FormattingEnabled = true;
            this.comboCNES.Location = new System.Drawing.Point(58, 12);
            this.comboCNES.Name = "comboCNES";
            this.comboCNES.Size = new System.Drawing.Size(314, 21);
            this.comboCNES.TabIndex = 1;
            this.comboCNES.SelectedIndexChanged += new System.EventHandler(this.comboCNES_SelectedIndexChanged);
            //
            //comboEquipe
            //
            this.comboEquipe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEquipe.FormattingEnabled = true;
            this.comboEquipe.Location = new System.Drawing.Point(58, 38);
            this.comboEquipe.Name = "comboEquipe";
            this.comboEquipe.Size = new System.Drawing.Size(314, 21);
            this.comboEquipe.TabIndex = 2;
            //
            //FormNovoDispositivo
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 122);
            this.ControlBox = false;
            this.Controls.Add(this.comboEquipe);
            this.Controls.Add(this.comboCNES);
            this.Controls.Add(this.btnCancelarMob);
            this.Controls.Add(this.btnSalvarMob);
            this.Controls.Add(this.labelCNSMob);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.labelEmailMob);
            this.Controls.Add(this.labelNomeMob);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "FormNovoDispositivo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Novo Dispositivo";
            this.Load += new System.EventHandler(FormNovoDispositivo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion        
    }
}
