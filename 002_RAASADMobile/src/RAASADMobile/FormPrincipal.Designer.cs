using System.Drawing;
using System.Windows.Forms;

namespace RAASADMobile
{
    partial class FormPrincipal
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnAppExit = new PictureBox();
            this.tabControl1 = new TabControl();
            this.TabDispositivo = new TabPage();
            this.groupBox7 = new GroupBox();
            this.treeViewCNES = new TreeView();
            this.btnNovoCNES = new Button();
            this.btnNovaEquipe = new Button();
            this.btnNovoDispositivo = new Button();
            this.btnEditarElemento = new Button();
            this.btnExcluirTree = new Button();
            this.groupBox2 = new GroupBox();
            this.imgDispositivoSinc = new PictureBox();
            this.imgDatabaseSinc = new PictureBox();
            this.imgDispositivoRec = new PictureBox();
            this.label3 = new Label();
            this.labelSincQtd = new Label();
            this.label5 = new Label();
            this.labelSincDisp = new Label();
            this.label8 = new Label();
            this.labelSincQuest = new Label();
            this.btnSincronize = new Button();
            this.btnRecarregar = new Button();
            this.btnAtualizarMobile = new Button();
            this.btnLimparBaseMobile = new Button();
            this.groupBox5 = new GroupBox();
            this.listaMobileUsersSelect = new DataGridView();
            this.idMobS = new DataGridViewTextBoxColumn();
            this.nome_completoMobS = new DataGridViewTextBoxColumn();
            this.emailMobS = new DataGridViewTextBoxColumn();
            this.loginMobS = new DataGridViewTextBoxColumn();
            this.senhaMobS = new DataGridViewTextBoxColumn();
            this.cnsMobS = new DataGridViewTextBoxColumn();
            this.cboMobS = new DataGridViewTextBoxColumn();
            this.btnVincularUsuario = new Button();
            this.btnRemoverVinculo = new Button();
            this.TabExportar = new TabPage();
            this.groupBox1 = new GroupBox();
            this.listaDadosExportar = new DataGridView();
            this.btnExportarAll = new Button();
            this.btnExportarOne = new Button();
            this.btnEditarAtendimento = new Button();
            this.btnExcluirArquivoLocal = new Button();
            this.btnCleanup = new Button();
            this.btnConsolidacaoAtendimentos = new Button();
            this.TabPacientes = new TabPage();
            this.groupBox8 = new GroupBox();
            this.textFiltroPacientes = new TextBox();
            this.groupBox9 = new GroupBox();
            this.listaPacientes = new DataGridView();
            this.cns = new DataGridViewTextBoxColumn();
            this.nome = new DataGridViewTextBoxColumn();
            this.dataNascimento = new DataGridViewTextBoxColumn();
            this.sexo = new DataGridViewTextBoxColumn();
            this.cnes = new DataGridViewTextBoxColumn();
            this.telContato = new DataGridViewTextBoxColumn();
            this.btnEditarPaciente = new Button();
            this.btnExcluirPaciente = new Button();
            this.TabAdmin = new TabPage();
            this.groupBox4 = new GroupBox();
            this.listaMobileUsers = new DataGridView();
            this.idMob = new DataGridViewTextBoxColumn();
            this.nomeCompletoMob = new DataGridViewTextBoxColumn();
            this.emailMob = new DataGridViewTextBoxColumn();
            this.loginMob = new DataGridViewTextBoxColumn();
            this.senhaMob = new DataGridViewTextBoxColumn();
            this.cnsMob = new DataGridViewTextBoxColumn();
            this.cboMob = new DataGridViewTextBoxColumn();
            this.btnNovoUserMob = new Button();
            this.btnEditUserMob = new Button();
            this.btnExcUserMob = new Button();
            this.groupBox3 = new GroupBox();
            this.listaUsuariosAdmin = new DataGridView();
            this.ID = new DataGridViewTextBoxColumn();
            this.NomeCompleto = new DataGridViewTextBoxColumn();
            this.Email = new DataGridViewTextBoxColumn();
            this.Login = new DataGridViewTextBoxColumn();
            this.Senha = new DataGridViewTextBoxColumn();
            this.btnUserAdminNovo = new Button();
            this.btnUserAdminEdit = new Button();
            this.btnUserAdminExcluir = new Button();
            this.groupBox6 = new GroupBox();
            this.btnRealizaBackup = new Button();
            this.btnRestauraBackup = new Button();
            this.TabImportacao = new TabPage();
            this.btnDirSigtap = new Button();
            this.dirSigtap = new Label();
            this.label14 = new Label();
            this.progressCid = new ProgressBar();
            this.label12 = new Label();
            this.progressProc = new ProgressBar();
            this.label13 = new Label();
            this.progressOcupacao = new ProgressBar();
            this.label11 = new Label();
            this.progressProcCid = new ProgressBar();
            this.label4 = new Label();
            this.progressProcOcupacao = new ProgressBar();
            this.label6 = new Label();
            this.progressProcRegistro = new ProgressBar();
            this.label7 = new Label();
            this.progressProcServico = new ProgressBar();
            this.label2 = new Label();
            this.progressServicoClass = new ProgressBar();
            this.label1 = new Label();
            this.progressServico = new ProgressBar();
            this.label10 = new Label();
            this.cargaProgress = new ProgressBar();
            this.btnImportar = new Button();
            this.tabSobre = new TabPage();
            this.label15 = new Label();
            this.label16 = new Label();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.systemProgressBar = new ToolStripProgressBar();
            this.timerConnect = new Timer(this.components);
            this.contextMenuTree = new ContextMenuStrip(this.components);
            this.novoCNESToolStripMenuItem = new ToolStripMenuItem();
            this.novaEquipeToolStripMenuItem = new ToolStripMenuItem();
            this.eMAPToolStripMenuItem = new ToolStripMenuItem();
            this.eMADToolStripMenuItem = new ToolStripMenuItem();
            this.novoDispositivoToolStripMenuItem = new ToolStripMenuItem();
            this.novoPacienteToolStripMenuItem = new ToolStripMenuItem();
            this.editarToolStripMenuItem = new ToolStripMenuItem();
            this.removerToolStripMenuItem = new ToolStripMenuItem();
            this.saveTxtExportado = new SaveFileDialog();
            this.saveTxtOne = new SaveFileDialog();
            this.SuspendLayout();
            // 
            // btnAppExit
            // 
            this.btnAppExit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAppExit.Cursor = Cursors.Hand;
            this.btnAppExit.Image = Properties.Resources._1357629932_dialog_close;
            this.btnAppExit.Location = new Point(896, 2);
            this.btnAppExit.Name = "btnAppExit";
            this.btnAppExit.Size = new Size(18, 18);
            this.btnAppExit.SizeMode = PictureBoxSizeMode.StretchImage;
            this.btnAppExit.Click += new System.EventHandler(this.btnAppExit_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.TabDispositivo);
            this.tabControl1.Controls.Add(this.TabExportar);
            this.tabControl1.Controls.Add(this.TabPacientes);
            this.tabControl1.Controls.Add(this.TabAdmin);
            this.tabControl1.Controls.Add(this.TabImportacao);
            this.tabControl1.Controls.Add(this.tabSobre);
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(920, 576);
            // 
            // TabDispositivo
            // 
            this.TabDispositivo.Controls.Add(this.groupBox7);
            this.TabDispositivo.Controls.Add(this.groupBox2);
            this.TabDispositivo.Controls.Add(this.groupBox5);
            this.TabDispositivo.Name = "TabDispositivo";
            this.TabDispositivo.Text = "Gestão da Informação";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.treeViewCNES);
            this.groupBox7.Controls.Add(this.btnNovoCNES);
            this.groupBox7.Controls.Add(this.btnNovaEquipe);
            this.groupBox7.Controls.Add(this.btnNovoDispositivo);
            this.groupBox7.Controls.Add(this.btnEditarElemento);
            this.groupBox7.Controls.Add(this.btnExcluirTree);
            this.groupBox7.Location = new Point(6, 6);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new Size(440, 514);
            this.groupBox7.Text = "Estabelecimentos, equipes e dispositivos";
            // 
            // treeViewCNES
            // 
            this.treeViewCNES.HideSelection = false;
            this.treeViewCNES.Location = new Point(6, 19);
            this.treeViewCNES.Name = "treeViewCNES";
            this.treeViewCNES.Size = new Size(428, 456);
            this.treeViewCNES.AfterSelect += new TreeViewEventHandler(this.treeViewCNES_AfterSelect);
            this.treeViewCNES.MouseUp += new MouseEventHandler(this.treeViewCNES_MouseUp);
            // 
            // btnNovoCNES
            // 
            this.btnNovoCNES.Location = new Point(6, 481);
            this.btnNovoCNES.Name = "btnNovoCNES";
            this.btnNovoCNES.Size = new Size(80, 23);
            this.btnNovoCNES.Text = "Novo CNES";
            this.btnNovoCNES.Click += new System.EventHandler(this.btnNovoCNES_Click);
            this.btnNovoCNES.MouseHover += new System.EventHandler(this.btnNovoCNES_MouseHover);
            // 
            // btnNovaEquipe
            // 
            this.btnNovaEquipe.Location = new Point(92, 481);
            this.btnNovaEquipe.Name = "btnNovaEquipe";
            this.btnNovaEquipe.Size = new Size(80, 23);
            this.btnNovaEquipe.Text = "Nova equipe";
            this.btnNovaEquipe.Click += new System.EventHandler(this.btnNovaEquipe_Click);
            this.btnNovaEquipe.MouseHover += new System.EventHandler(this.btnNovaEquipe_MouseHover);
            // 
            // btnNovoDispositivo
            // 
            this.btnNovoDispositivo.Location = new Point(178, 481);
            this.btnNovoDispositivo.Name = "btnNovoDispositivo";
            this.btnNovoDispositivo.Size = new Size(100, 23);
            this.btnNovoDispositivo.Text = "Novo dispositivo";
            this.btnNovoDispositivo.Click += new System.EventHandler(this.btnNovoDispositivo_Click);
            this.btnNovoDispositivo.MouseHover += new System.EventHandler(this.btnNovoDispositivo_MouseHover);
            // 
            // btnEditarElemento
            // 
            this.btnEditarElemento.Location = new Point(284, 481);
            this.btnEditarElemento.Name = "btnEditarElemento";
            this.btnEditarElemento.Size = new Size(72, 23);
            this.btnEditarElemento.Text = "Editar";
            this.btnEditarElemento.Click += new System.EventHandler(this.btnEditarElemento_Click);
            this.btnEditarElemento.MouseHover += new System.EventHandler(this.btnEditarElemento_MouseHover);
            // 
            // btnExcluirTree
            // 
            this.btnExcluirTree.Location = new Point(362, 481);
            this.btnExcluirTree.Name = "btnExcluirTree";
            this.btnExcluirTree.Size = new Size(72, 23);
            this.btnExcluirTree.Text = "Excluir";
            this.btnExcluirTree.Click += new System.EventHandler(this.btnExcluirTree_Click);
            this.btnExcluirTree.MouseHover += new System.EventHandler(this.btnExcluirTree_MouseHover);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.imgDispositivoSinc);
            this.groupBox2.Controls.Add(this.imgDatabaseSinc);
            this.groupBox2.Controls.Add(this.imgDispositivoRec);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.labelSincQtd);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.labelSincDisp);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.labelSincQuest);
            this.groupBox2.Controls.Add(this.btnSincronize);
            this.groupBox2.Controls.Add(this.btnRecarregar);
            this.groupBox2.Controls.Add(this.btnAtualizarMobile);
            this.groupBox2.Controls.Add(this.btnLimparBaseMobile);
            this.groupBox2.Location = new Point(452, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(454, 130);
            this.groupBox2.Text = "Dispositivo móvel";
            // 
            // imgDispositivoSinc
            // 
            this.imgDispositivoSinc.Image = Properties.Resources.ico_device_disconnected;
            this.imgDispositivoSinc.Location = new Point(10, 20);
            this.imgDispositivoSinc.Name = "imgDispositivoSinc";
            this.imgDispositivoSinc.Size = new Size(48, 48);
            this.imgDispositivoSinc.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // imgDatabaseSinc
            // 
            this.imgDatabaseSinc.Image = Properties.Resources.ico_database;
            this.imgDatabaseSinc.Location = new Point(64, 20);
            this.imgDatabaseSinc.Name = "imgDatabaseSinc";
            this.imgDatabaseSinc.Size = new Size(48, 48);
            this.imgDatabaseSinc.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // imgDispositivoRec
            // 
            this.imgDispositivoRec.Image = Properties.Resources.ico_device_NOTrecharge;
            this.imgDispositivoRec.Location = new Point(118, 20);
            this.imgDispositivoRec.Name = "imgDispositivoRec";
            this.imgDispositivoRec.Size = new Size(48, 48);
            this.imgDispositivoRec.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(180, 22);
            this.label3.Name = "label3";
            this.label3.Text = "Atendimentos no dispositivo:";
            // 
            // labelSincQtd
            // 
            this.labelSincQtd.AutoSize = true;
            this.labelSincQtd.Location = new Point(360, 22);
            this.labelSincQtd.Name = "labelSincQtd";
            this.labelSincQtd.Text = "0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(180, 40);
            this.label5.Name = "label5";
            this.label5.Text = "Aparelhos sincronizados:";
            // 
            // labelSincDisp
            // 
            this.labelSincDisp.AutoSize = true;
            this.labelSincDisp.Location = new Point(360, 40);
            this.labelSincDisp.Name = "labelSincDisp";
            this.labelSincDisp.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(180, 58);
            this.label8.Name = "label8";
            this.label8.Text = "Questionários sincronizados:";
            // 
            // labelSincQuest
            // 
            this.labelSincQuest.AutoSize = true;
            this.labelSincQuest.Location = new Point(360, 58);
            this.labelSincQuest.Name = "labelSincQuest";
            this.labelSincQuest.Text = "0";
            // 
            // btnSincronize
            // 
            this.btnSincronize.Location = new Point(10, 90);
            this.btnSincronize.Name = "btnSincronize";
            this.btnSincronize.Size = new Size(100, 23);
            this.btnSincronize.Text = "Sincronizar";
            this.btnSincronize.Click += new System.EventHandler(this.btnSincronize_Click);
            this.btnSincronize.MouseHover += new System.EventHandler(this.btnSincronize_MouseHover);
            // 
            // btnRecarregar
            // 
            this.btnRecarregar.Location = new Point(116, 90);
            this.btnRecarregar.Name = "btnRecarregar";
            this.btnRecarregar.Size = new Size(100, 23);
            this.btnRecarregar.Text = "Recarregar";
            this.btnRecarregar.Click += new System.EventHandler(this.btnRecarregar_Click);
            this.btnRecarregar.MouseHover += new System.EventHandler(this.btnRecarregar_MouseHover);
            // 
            // btnAtualizarMobile
            // 
            this.btnAtualizarMobile.Location = new Point(222, 90);
            this.btnAtualizarMobile.Name = "btnAtualizarMobile";
            this.btnAtualizarMobile.Size = new Size(110, 23);
            this.btnAtualizarMobile.Text = "Atualizar aplicativo";
            this.btnAtualizarMobile.Click += new System.EventHandler(this.btnAtualizarMobile_Click);
            this.btnAtualizarMobile.MouseHover += new System.EventHandler(this.btnAtualizarMobile_MouseHover);
            // 
            // btnLimparBaseMobile
            // 
            this.btnLimparBaseMobile.Location = new Point(338, 90);
            this.btnLimparBaseMobile.Name = "btnLimparBaseMobile";
            this.btnLimparBaseMobile.Size = new Size(100, 23);
            this.btnLimparBaseMobile.Text = "Limpar base";
            this.btnLimparBaseMobile.Click += new System.EventHandler(this.btnLimparBaseMobile_Click);
            this.btnLimparBaseMobile.MouseHover += new System.EventHandler(this.btnLimparBaseMobile_MouseHover);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.listaMobileUsersSelect);
            this.groupBox5.Controls.Add(this.btnVincularUsuario);
            this.groupBox5.Controls.Add(this.btnRemoverVinculo);
            this.groupBox5.Location = new Point(452, 142);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(454, 378);
            this.groupBox5.Text = "Usuários vinculados ao dispositivo";
            // 
            // listaMobileUsersSelect
            // 
            this.listaMobileUsersSelect.AllowUserToAddRows = false;
            this.listaMobileUsersSelect.Columns.AddRange(new DataGridViewColumn[] {
            this.idMobS, this.nome_completoMobS, this.emailMobS, this.loginMobS, this.senhaMobS, this.cnsMobS, this.cboMobS});
            this.listaMobileUsersSelect.Location = new Point(6, 19);
            this.listaMobileUsersSelect.MultiSelect = false;
            this.listaMobileUsersSelect.Name = "listaMobileUsersSelect";
            this.listaMobileUsersSelect.ReadOnly = true;
            this.listaMobileUsersSelect.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.listaMobileUsersSelect.Size = new Size(442, 320);
            this.idMobS.DataPropertyName = "id";
            this.idMobS.HeaderText = "Id";
            this.idMobS.Name = "idMobS";
            this.nome_completoMobS.DataPropertyName = "nome_completo";
            this.nome_completoMobS.HeaderText = "Nome";
            this.nome_completoMobS.Name = "nome_completoMobS";
            this.emailMobS.DataPropertyName = "email";
            this.emailMobS.HeaderText = "E-mail";
            this.emailMobS.Name = "emailMobS";
            this.loginMobS.DataPropertyName = "login";
            this.loginMobS.HeaderText = "Login";
            this.loginMobS.Name = "loginMobS";
            this.senhaMobS.DataPropertyName = "senha";
            this.senhaMobS.HeaderText = "Senha";
            this.senhaMobS.Name = "senhaMobS";
            this.cnsMobS.DataPropertyName = "cns";
            this.cnsMobS.HeaderText = "CNS";
            this.cnsMobS.Name = "cnsMobS";
            this.cboMobS.DataPropertyName = "cbo";
            this.cboMobS.HeaderText = "CBO";
            this.cboMobS.Name = "cboMobS";
            // 
            // btnVincularUsuario
            // 
            this.btnVincularUsuario.Location = new Point(6, 345);
            this.btnVincularUsuario.Name = "btnVincularUsuario";
            this.btnVincularUsuario.Size = new Size(110, 23);
            this.btnVincularUsuario.Text = "Vincular usuário";
            this.btnVincularUsuario.Click += new System.EventHandler(this.btnVincularUsuario_Click);
            this.btnVincularUsuario.MouseHover += new System.EventHandler(this.btnVincularUsuario_MouseHover);
            // 
            // btnRemoverVinculo
            // 
            this.btnRemoverVinculo.Location = new Point(122, 345);
            this.btnRemoverVinculo.Name = "btnRemoverVinculo";
            this.btnRemoverVinculo.Size = new Size(110, 23);
            this.btnRemoverVinculo.Text = "Remover vínculo";
            this.btnRemoverVinculo.Click += new System.EventHandler(this.btnRemoverVinculo_Click);
            this.btnRemoverVinculo.MouseHover += new System.EventHandler(this.btnRemoverVinculo_MouseHover);
            // 
            // TabExportar
            // 
            this.TabExportar.Controls.Add(this.groupBox1);
            this.TabExportar.Name = "TabExportar";
            this.TabExportar.Text = "Exportação";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listaDadosExportar);
            this.groupBox1.Controls.Add(this.btnExportarAll);
            this.groupBox1.Controls.Add(this.btnExportarOne);
            this.groupBox1.Controls.Add(this.btnEditarAtendimento);
            this.groupBox1.Controls.Add(this.btnExcluirArquivoLocal);
            this.groupBox1.Controls.Add(this.btnCleanup);
            this.groupBox1.Controls.Add(this.btnConsolidacaoAtendimentos);
            this.groupBox1.Location = new Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(900, 514);
            this.groupBox1.Text = "Atendimentos (em verde os exportados)";
            // 
            // listaDadosExportar
            // 
            this.listaDadosExportar.AllowUserToAddRows = false;
            this.listaDadosExportar.Columns.Add("instancia_id", "Id");
            this.listaDadosExportar.Columns.Add("cns", "CNS");
            this.listaDadosExportar.Columns.Add("nome", "Nome");
            this.listaDadosExportar.Columns.Add("prontuario", "Prontuário");
            this.listaDadosExportar.Columns.Add("mes_atendimento", "Mês do atendimento");
            this.listaDadosExportar.Columns.Add("cid10", "CID-10");
            this.listaDadosExportar.Columns.Add("dt_conclusao", "Conclusão");
            this.listaDadosExportar.Location = new Point(6, 19);
            this.listaDadosExportar.Name = "listaDadosExportar";
            this.listaDadosExportar.ReadOnly = true;
            this.listaDadosExportar.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.listaDadosExportar.Size = new Size(888, 456);
            this.listaDadosExportar.CellContentDoubleClick += new DataGridViewCellEventHandler(this.listaDadosExportar_CellContentDoubleClick);
            // 
            // btnExportarAll
            // 
            this.btnExportarAll.Location = new Point(6, 481);
            this.btnExportarAll.Name = "btnExportarAll";
            this.btnExportarAll.Size = new Size(110, 23);
            this.btnExportarAll.Text = "Exportar todos";
            this.btnExportarAll.Click += new System.EventHandler(this.btnExportarAll_Click);
            this.btnExportarAll.MouseHover += new System.EventHandler(this.btnExportarAll_MouseHover);
            // 
            // btnExportarOne
            // 
            this.btnExportarOne.Location = new Point(122, 481);
            this.btnExportarOne.Name = "btnExportarOne";
            this.btnExportarOne.Size = new Size(130, 23);
            this.btnExportarOne.Text = "Exportar selecionado";
            this.btnExportarOne.Click += new System.EventHandler(this.btnExportarOne_Click);
            this.btnExportarOne.MouseHover += new System.EventHandler(this.btnExportarOne_MouseHover);
            // 
            // btnEditarAtendimento
            // 
            this.btnEditarAtendimento.Location = new Point(258, 481);
            this.btnEditarAtendimento.Name = "btnEditarAtendimento";
            this.btnEditarAtendimento.Size = new Size(80, 23);
            this.btnEditarAtendimento.Text = "Editar";
            this.btnEditarAtendimento.Click += new System.EventHandler(this.btnEditarAtendimento_Click);
            this.btnEditarAtendimento.MouseHover += new System.EventHandler(this.btnEditarAtendimento_MouseHover);
            // 
            // btnExcluirArquivoLocal
            // 
            this.btnExcluirArquivoLocal.Location = new Point(344, 481);
            this.btnExcluirArquivoLocal.Name = "btnExcluirArquivoLocal";
            this.btnExcluirArquivoLocal.Size = new Size(80, 23);
            this.btnExcluirArquivoLocal.Text = "Excluir";
            this.btnExcluirArquivoLocal.Click += new System.EventHandler(this.btnExcluirArquivoLocal_Click);
            this.btnExcluirArquivoLocal.MouseHover += new System.EventHandler(this.btnExcluirArquivoLocal_MouseHover);
            // 
            // btnCleanup
            // 
            this.btnCleanup.Location = new Point(430, 481);
            this.btnCleanup.Name = "btnCleanup";
            this.btnCleanup.Size = new Size(140, 23);
            this.btnCleanup.Text = "Desmarcar exportados";
            this.btnCleanup.Click += new System.EventHandler(this.btnCleanup_Click);
            this.btnCleanup.MouseHover += new System.EventHandler(this.btnCleanup_MouseHover);
            // 
            // btnConsolidacaoAtendimentos
            // 
            this.btnConsolidacaoAtendimentos.Location = new Point(576, 481);
            this.btnConsolidacaoAtendimentos.Name = "btnConsolidacaoAtendimentos";
            this.btnConsolidacaoAtendimentos.Size = new Size(150, 23);
            this.btnConsolidacaoAtendimentos.Text = "Consolidar atendimentos";
            this.btnConsolidacaoAtendimentos.Click += new System.EventHandler(this.btnConsolidacaoAtendimentos_Click);
            this.btnConsolidacaoAtendimentos.MouseHover += new System.EventHandler(this.btnConsolidacaoAtendimentos_MouseHover);
            // 
            // TabPacientes
            // 
            this.TabPacientes.Controls.Add(this.groupBox8);
            this.TabPacientes.Controls.Add(this.groupBox9);
            this.TabPacientes.Name = "TabPacientes";
            this.TabPacientes.Text = "Pacientes";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.textFiltroPacientes);
            this.groupBox8.Location = new Point(6, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new Size(900, 50);
            this.groupBox8.Text = "Filtrar por nome";
            // 
            // textFiltroPacientes
            // 
            this.textFiltroPacientes.Location = new Point(6, 19);
            this.textFiltroPacientes.Name = "textFiltroPacientes";
            this.textFiltroPacientes.Size = new Size(888, 20);
            this.textFiltroPacientes.TextChanged += new System.EventHandler(this.textFiltroPacientes_TextChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.listaPacientes);
            this.groupBox9.Controls.Add(this.btnEditarPaciente);
            this.groupBox9.Controls.Add(this.btnExcluirPaciente);
            this.groupBox9.Location = new Point(6, 62);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new Size(900, 458);
            this.groupBox9.Text = "Pacientes cadastrados";
            // 
            // listaPacientes
            // 
            this.listaPacientes.AllowUserToAddRows = false;
            this.listaPacientes.Columns.AddRange(new DataGridViewColumn[] {
            this.cns, this.nome, this.dataNascimento, this.sexo, this.cnes, this.telContato});
            this.listaPacientes.Location = new Point(6, 19);
            this.listaPacientes.Name = "listaPacientes";
            this.listaPacientes.ReadOnly = true;
            this.listaPacientes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.listaPacientes.Size = new Size(888, 400);
            this.listaPacientes.SortCompare += new DataGridViewSortCompareEventHandler(this.listaPacientes_SortCompare);
            this.cns.HeaderText = "CNS";
            this.cns.Name = "cns";
            this.nome.HeaderText = "Nome";
            this.nome.Name = "nome";
            this.nome.Width = 250;
            this.dataNascimento.HeaderText = "Nascimento";
            this.dataNascimento.Name = "dataNascimento";
            this.sexo.HeaderText = "Sexo";
            this.sexo.Name = "sexo";
            this.cnes.HeaderText = "CNES";
            this.cnes.Name = "cnes";
            this.telContato.HeaderText = "Telefone";
            this.telContato.Name = "telContato";
            // 
            // btnEditarPaciente
            // 
            this.btnEditarPaciente.Location = new Point(6, 425);
            this.btnEditarPaciente.Name = "btnEditarPaciente";
            this.btnEditarPaciente.Size = new Size(80, 23);
            this.btnEditarPaciente.Text = "Editar";
            this.btnEditarPaciente.Click += new System.EventHandler(this.btnEditarPaciente_Click);
            this.btnEditarPaciente.MouseHover += new System.EventHandler(this.btnEditarPaciente_MouseHover);
            // 
            // btnExcluirPaciente
            // 
            this.btnExcluirPaciente.Location = new Point(92, 425);
            this.btnExcluirPaciente.Name = "btnExcluirPaciente";
            this.btnExcluirPaciente.Size = new Size(80, 23);
            this.btnExcluirPaciente.Text = "Excluir";
            this.btnExcluirPaciente.Click += new System.EventHandler(this.btnExcluirPaciente_Click);
            this.btnExcluirPaciente.MouseHover += new System.EventHandler(this.btnExcluirPaciente_MouseHover);
            // 
            // TabAdmin
            // 
            this.TabAdmin.Controls.Add(this.groupBox4);
            this.TabAdmin.Controls.Add(this.groupBox3);
            this.TabAdmin.Controls.Add(this.groupBox6);
            this.TabAdmin.Name = "TabAdmin";
            this.TabAdmin.Text = "Administração Mobile";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.listaMobileUsers);
            this.groupBox4.Controls.Add(this.btnNovoUserMob);
            this.groupBox4.Controls.Add(this.btnEditUserMob);
            this.groupBox4.Controls.Add(this.btnExcUserMob);
            this.groupBox4.Location = new Point(6, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(900, 236);
            this.groupBox4.Text = "Usuários do dispositivo móvel";
            // 
            // listaMobileUsers
            // 
            this.listaMobileUsers.AllowUserToAddRows = false;
            this.listaMobileUsers.Columns.AddRange(new DataGridViewColumn[] {
            this.idMob, this.nomeCompletoMob, this.emailMob, this.loginMob, this.senhaMob, this.cnsMob, this.cboMob});
            this.listaMobileUsers.Location = new Point(6, 19);
            this.listaMobileUsers.MultiSelect = false;
            this.listaMobileUsers.Name = "listaMobileUsers";
            this.listaMobileUsers.ReadOnly = true;
            this.listaMobileUsers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.listaMobileUsers.Size = new Size(888, 182);
            this.idMob.DataPropertyName = "id";
            this.idMob.HeaderText = "Id";
            this.idMob.Name = "idMob";
            this.nomeCompletoMob.DataPropertyName = "nome_completo";
            this.nomeCompletoMob.HeaderText = "Nome";
            this.nomeCompletoMob.Name = "nomeCompletoMob";
            this.emailMob.DataPropertyName = "email";
            this.emailMob.HeaderText = "E-mail";
            this.emailMob.Name = "emailMob";
            this.loginMob.DataPropertyName = "login";
            this.loginMob.HeaderText = "Login";
            this.loginMob.Name = "loginMob";
            this.senhaMob.DataPropertyName = "senha";
            this.senhaMob.HeaderText = "Senha";
            this.senhaMob.Name = "senhaMob";
            this.cnsMob.DataPropertyName = "cns";
            this.cnsMob.HeaderText = "CNS";
            this.cnsMob.Name = "cnsMob";
            this.cboMob.DataPropertyName = "cbo";
            this.cboMob.HeaderText = "CBO";
            this.cboMob.Name = "cboMob";
            // 
            // btnNovoUserMob
            // 
            this.btnNovoUserMob.Location = new Point(6, 207);
            this.btnNovoUserMob.Name = "btnNovoUserMob";
            this.btnNovoUserMob.Size = new Size(80, 23);
            this.btnNovoUserMob.Text = "Novo";
            this.btnNovoUserMob.Click += new System.EventHandler(this.btnNovoUserMob_Click);
            // 
            // btnEditUserMob
            // 
            this.btnEditUserMob.Location = new Point(92, 207);
            this.btnEditUserMob.Name = "btnEditUserMob";
            this.btnEditUserMob.Size = new Size(80, 23);
            this.btnEditUserMob.Text = "Editar";
            this.btnEditUserMob.Click += new System.EventHandler(this.btnEditUserMob_Click);
            // 
            // btnExcUserMob
            // 
            this.btnExcUserMob.Location = new Point(178, 207);
            this.btnExcUserMob.Name = "btnExcUserMob";
            this.btnExcUserMob.Size = new Size(80, 23);
            this.btnExcUserMob.Text = "Excluir";
            this.btnExcUserMob.Click += new System.EventHandler(this.btnExcUserMob_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.listaUsuariosAdmin);
            this.groupBox3.Controls.Add(this.btnUserAdminNovo);
            this.groupBox3.Controls.Add(this.btnUserAdminEdit);
            this.groupBox3.Controls.Add(this.btnUserAdminExcluir);
            this.groupBox3.Location = new Point(6, 248);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(900, 206);
            this.groupBox3.Text = "Usuários administradores";
            // 
            // listaUsuariosAdmin
            // 
            this.listaUsuariosAdmin.AllowUserToAddRows = false;
            this.listaUsuariosAdmin.Columns.AddRange(new DataGridViewColumn[] {
            this.ID, this.NomeCompleto, this.Email, this.Login, this.Senha});
            this.listaUsuariosAdmin.Location = new Point(6, 19);
            this.listaUsuariosAdmin.MultiSelect = false;
            this.listaUsuariosAdmin.Name = "listaUsuariosAdmin";
            this.listaUsuariosAdmin.ReadOnly = true;
            this.listaUsuariosAdmin.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.listaUsuariosAdmin.Size = new Size(888, 152);
            this.ID.DataPropertyName = "id";
            this.ID.HeaderText = "Id";
            this.ID.Name = "ID";
            this.NomeCompleto.DataPropertyName = "nome_completo";
            this.NomeCompleto.HeaderText = "Nome";
            this.NomeCompleto.Name = "NomeCompleto";
            this.Email.DataPropertyName = "email";
            this.Email.HeaderText = "E-mail";
            this.Email.Name = "Email";
            this.Login.DataPropertyName = "login";
            this.Login.HeaderText = "Login";
            this.Login.Name = "Login";
            this.Senha.DataPropertyName = "senha";
            this.Senha.HeaderText = "Senha";
            this.Senha.Name = "Senha";
            // 
            // btnUserAdminNovo
            // 
            this.btnUserAdminNovo.Location = new Point(6, 177);
            this.btnUserAdminNovo.Name = "btnUserAdminNovo";
            this.btnUserAdminNovo.Size = new Size(80, 23);
            this.btnUserAdminNovo.Text = "Novo";
            this.btnUserAdminNovo.Click += new System.EventHandler(this.btnUserAdminNovo_Click);
            // 
            // btnUserAdminEdit
            // 
            this.btnUserAdminEdit.Location = new Point(92, 177);
            this.btnUserAdminEdit.Name = "btnUserAdminEdit";
            this.btnUserAdminEdit.Size = new Size(80, 23);
            this.btnUserAdminEdit.Text = "Editar";
            this.btnUserAdminEdit.Click += new System.EventHandler(this.btnUserAdminEdit_Click);
            // 
            // btnUserAdminExcluir
            // 
            this.btnUserAdminExcluir.Location = new Point(178, 177);
            this.btnUserAdminExcluir.Name = "btnUserAdminExcluir";
            this.btnUserAdminExcluir.Size = new Size(80, 23);
            this.btnUserAdminExcluir.Text = "Excluir";
            this.btnUserAdminExcluir.Click += new System.EventHandler(this.btnUserAdminExcluir_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnRealizaBackup);
            this.groupBox6.Controls.Add(this.btnRestauraBackup);
            this.groupBox6.Location = new Point(6, 460);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(900, 60);
            this.groupBox6.Text = "Backup da estrutura organizacional";
            // 
            // btnRealizaBackup
            // 
            this.btnRealizaBackup.Location = new Point(6, 22);
            this.btnRealizaBackup.Name = "btnRealizaBackup";
            this.btnRealizaBackup.Size = new Size(120, 23);
            this.btnRealizaBackup.Text = "Realizar backup";
            this.btnRealizaBackup.Click += new System.EventHandler(this.btnRealizaBackup_Click);
            this.btnRealizaBackup.MouseHover += new System.EventHandler(this.btnRealizaBackup_MouseHover);
            // 
            // btnRestauraBackup
            // 
            this.btnRestauraBackup.Location = new Point(132, 22);
            this.btnRestauraBackup.Name = "btnRestauraBackup";
            this.btnRestauraBackup.Size = new Size(120, 23);
            this.btnRestauraBackup.Text = "Restaurar backup";
            this.btnRestauraBackup.Click += new System.EventHandler(this.btnRestauraBackup_Click);
            this.btnRestauraBackup.MouseHover += new System.EventHandler(this.btnRestauraBackup_MouseHover);
            // 
            // TabImportacao
            // 
            this.TabImportacao.Controls.Add(this.btnDirSigtap);
            this.TabImportacao.Controls.Add(this.dirSigtap);
            this.TabImportacao.Controls.Add(this.label14);
            this.TabImportacao.Controls.Add(this.progressCid);
            this.TabImportacao.Controls.Add(this.label12);
            this.TabImportacao.Controls.Add(this.progressProc);
            this.TabImportacao.Controls.Add(this.label13);
            this.TabImportacao.Controls.Add(this.progressOcupacao);
            this.TabImportacao.Controls.Add(this.label11);
            this.TabImportacao.Controls.Add(this.progressProcCid);
            this.TabImportacao.Controls.Add(this.label4);
            this.TabImportacao.Controls.Add(this.progressProcOcupacao);
            this.TabImportacao.Controls.Add(this.label6);
            this.TabImportacao.Controls.Add(this.progressProcRegistro);
            this.TabImportacao.Controls.Add(this.label7);
            this.TabImportacao.Controls.Add(this.progressProcServico);
            this.TabImportacao.Controls.Add(this.label2);
            this.TabImportacao.Controls.Add(this.progressServicoClass);
            this.TabImportacao.Controls.Add(this.label1);
            this.TabImportacao.Controls.Add(this.progressServico);
            this.TabImportacao.Controls.Add(this.label10);
            this.TabImportacao.Controls.Add(this.cargaProgress);
            this.TabImportacao.Controls.Add(this.btnImportar);
            this.TabImportacao.Name = "TabImportacao";
            this.TabImportacao.Text = "Importação SIGTAP";
            // 
            // btnDirSigtap
            // 
            this.btnDirSigtap.Location = new Point(10, 12);
            this.btnDirSigtap.Name = "btnDirSigtap";
            this.btnDirSigtap.Size = new Size(140, 23);
            this.btnDirSigtap.Text = "Selecionar arquivo";
            this.btnDirSigtap.Click += new System.EventHandler(this.btnDirSigtap_Click);
            // 
            // dirSigtap
            // 
            this.dirSigtap.AutoSize = true;
            this.dirSigtap.Location = new Point(160, 17);
            this.dirSigtap.Name = "dirSigtap";
            // 
            // label14 ... cargaProgress
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(10, 54);
            this.label14.Text = "CID";
            this.progressCid.Location = new Point(200, 50);
            this.progressCid.Size = new Size(400, 20);
            this.label12.AutoSize = true;
            this.label12.Location = new Point(10, 84);
            this.label12.Text = "Procedimentos";
            this.progressProc.Location = new Point(200, 80);
            this.progressProc.Size = new Size(400, 20);
            this.label13.AutoSize = true;
            this.label13.Location = new Point(10, 114);
            this.label13.Text = "Ocupações";
            this.progressOcupacao.Location = new Point(200, 110);
            this.progressOcupacao.Size = new Size(400, 20);
            this.label11.AutoSize = true;
            this.label11.Location = new Point(10, 144);
            this.label11.Text = "Procedimento x CID";
            this.progressProcCid.Location = new Point(200, 140);
            this.progressProcCid.Size = new Size(400, 20);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 174);
            this.label4.Text = "Procedimento x Ocupação";
            this.progressProcOcupacao.Location = new Point(200, 170);
            this.progressProcOcupacao.Size = new Size(400, 20);
            this.label6.AutoSize = true;
            this.label6.Location = new Point(10, 204);
            this.label6.Text = "Procedimento x Registro";
            this.progressProcRegistro.Location = new Point(200, 200);
            this.progressProcRegistro.Size = new Size(400, 20);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(10, 234);
            this.label7.Text = "Procedimento x Serviço";
            this.progressProcServico.Location = new Point(200, 230);
            this.progressProcServico.Size = new Size(400, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 264);
            this.label2.Text = "Serviço x Classificação";
            this.progressServicoClass.Location = new Point(200, 260);
            this.progressServicoClass.Size = new Size(400, 20);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 294);
            this.label1.Text = "Serviços";
            this.progressServico.Location = new Point(200, 290);
            this.progressServico.Size = new Size(400, 20);
            this.label10.AutoSize = true;
            this.label10.Location = new Point(10, 324);
            this.label10.Text = "Carga no banco";
            this.cargaProgress.Location = new Point(200, 320);
            this.cargaProgress.Size = new Size(400, 20);
            // 
            // btnImportar
            // 
            this.btnImportar.Location = new Point(10, 360);
            this.btnImportar.Name = "btnImportar";
            this.btnImportar.Size = new Size(140, 23);
            this.btnImportar.Text = "Importar";
            this.btnImportar.Click += new System.EventHandler(this.btnImportar_Click);
            // 
            // tabSobre
            // 
            this.tabSobre.Controls.Add(this.label15);
            this.tabSobre.Controls.Add(this.label16);
            this.tabSobre.Name = "tabSobre";
            this.tabSobre.Text = "Sobre";
            this.label15.AutoSize = true;
            this.label15.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.label15.Location = new Point(20, 20);
            this.label15.Name = "label15";
            this.label15.Text = "RAAS-AD Mobile";
            this.label15.Click += new System.EventHandler(this.label15_Click);
            this.label16.AutoSize = true;
            this.label16.Location = new Point(22, 56);
            this.label16.Name = "label16";
            this.label16.Text = "Versão " + Properties.Resources.versao_sist;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1, this.systemProgressBar});
            this.statusStrip1.Name = "statusStrip1";
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Nenhum dispositivo conectado.";
            this.systemProgressBar.Name = "systemProgressBar";
            this.systemProgressBar.Size = new Size(200, 16);
            // 
            // timerConnect
            // 
            this.timerConnect.Interval = 5000;
            this.timerConnect.Tick += new System.EventHandler(this.timerConnect_Tick);
            // 
            // contextMenuTree
            // 
            this.contextMenuTree.Items.AddRange(new ToolStripItem[] {
            this.novoCNESToolStripMenuItem, this.novaEquipeToolStripMenuItem, this.novoDispositivoToolStripMenuItem,
            this.novoPacienteToolStripMenuItem, this.editarToolStripMenuItem, this.removerToolStripMenuItem});
            this.contextMenuTree.Name = "contextMenuTree";
            this.novoCNESToolStripMenuItem.Text = "Novo CNES";
            this.novoCNESToolStripMenuItem.Click += new System.EventHandler(this.btnNovoCNES_Click);
            this.novaEquipeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.eMAPToolStripMenuItem, this.eMADToolStripMenuItem});
            this.novaEquipeToolStripMenuItem.Text = "Nova equipe";
            this.eMAPToolStripMenuItem.Text = "EMAP";
            this.eMAPToolStripMenuItem.Click += new System.EventHandler(this.btnNovaEquipe_Click);
            this.eMADToolStripMenuItem.Text = "EMAD";
            this.eMADToolStripMenuItem.Click += new System.EventHandler(this.btnNovaEquipe_Click);
            this.novoDispositivoToolStripMenuItem.Text = "Novo dispositivo";
            this.novoDispositivoToolStripMenuItem.Click += new System.EventHandler(this.btnNovoDispositivo_Click);
            this.novoPacienteToolStripMenuItem.Text = "Novo paciente";
            this.novoPacienteToolStripMenuItem.Click += new System.EventHandler(this.btnNovoPaciente_Click);
            this.editarToolStripMenuItem.Text = "Editar";
            this.editarToolStripMenuItem.Click += new System.EventHandler(this.editarToolStripMenuItem_Click);
            this.removerToolStripMenuItem.Text = "Remover";
            this.removerToolStripMenuItem.Click += new System.EventHandler(this.btnExcluirTree_Click);
            // 
            // saveTxtExportado, saveTxtOne
            // 
            this.saveTxtExportado.Filter = "Arquivos texto (*.txt)|*.txt";
            this.saveTxtExportado.FileOk += new System.ComponentModel.CancelEventHandler(this.saveTxtExportado_FileOk);
            this.saveTxtOne.Filter = "Arquivos texto (*.txt)|*.txt";
            this.saveTxtOne.FileOk += new System.ComponentModel.CancelEventHandler(this.saveTxtOne_FileOk);
            // 
            // FormPrincipal
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(920, 600);
            this.Controls.Add(this.btnAppExit);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FormPrincipal";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "RAAS-AD Mobile";
            this.FormClosing += new FormClosingEventHandler(this.FormPrincipal_FormClosing);
            this.Load += new System.EventHandler(this.FormPrincipal_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
