using System.Windows.Forms;

namespace RAASADMobile.Forms
{
    partial class FormAtendimento
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.txtCNS = new System.Windows.Forms.TextBox();
            this.txtProntuario = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dtAdmissao = new System.Windows.Forms.DateTimePicker();
            this.txtMesAtendimento = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.grpOrigemPaciente = new System.Windows.Forms.GroupBox();
            this.rbOutros = new System.Windows.Forms.RadioButton();
            this.rbCentroOncologico = new System.Windows.Forms.RadioButton();
            this.rbInternacaoHospitalar = new System.Windows.Forms.RadioButton();
            this.rbAtencaoBasica = new System.Windows.Forms.RadioButton();
            this.rbSrvUrgencia = new System.Windows.Forms.RadioButton();
            this.cmbCid10Principal = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbCID10CausasAss = new System.Windows.Forms.ComboBox();
            this.txtCNES = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.grpDestinoPaciente = new System.Windows.Forms.GroupBox();
            this.rbNaoElegivel = new System.Windows.Forms.RadioButton();
            this.rbObito = new System.Windows.Forms.RadioButton();
            this.rbDestInternacaoHospitalar = new System.Windows.Forms.RadioButton();
            this.rbAdmissaoUrgencia = new System.Windows.Forms.RadioButton();
            this.rbAltaAdministrativa = new System.Windows.Forms.RadioButton();
            this.rbEncaminhamento = new System.Windows.Forms.RadioButton();
            this.rbAltaClinica = new System.Windows.Forms.RadioButton();
            this.rbPermanencia = new System.Windows.Forms.RadioButton();
            this.grpCobertura = new System.Windows.Forms.GroupBox();
            this.rbNaoCob = new System.Windows.Forms.RadioButton();
            this.rbSimCob = new System.Windows.Forms.RadioButton();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnSalvar = new System.Windows.Forms.Button();
            this.dtSaida = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.dtProcedimentos = new System.Windows.Forms.DataGridView();
            this.codigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.qtdProcs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtAtendimento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cid10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cboExecutante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cnsExecutante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnExcluirProcedimento = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpOrigemPaciente.SuspendLayout();
            this.grpDestinoPaciente.SuspendLayout();
            this.grpCobertura.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtProcedimentos)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(49, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "CNS";
            // 
            // txtCNS
            // 
            this.txtCNS.Location = new System.Drawing.Point(91, 29);
            this.txtCNS.Name = "txtCNS";
            this.txtCNS.Size = new System.Drawing.Size(114, 20);
            this.txtCNS.TabIndex = 1;
            // 
            // txtProntuario
            // 
            this.txtProntuario.Location = new System.Drawing.Point(91, 54);
            this.txtProntuario.Name = "txtProntuario";
            this.txtProntuario.Size = new System.Drawing.Size(114, 20);
            this.txtProntuario.TabIndex = 3;
            this.txtProntuario.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Prontuário";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(245, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Data admissão";
            
            // 
            // dtAdmissao
            // 
            this.dtAdmissao.Location = new System.Drawing.Point(338, 29);
            this.dtAdmissao.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtAdmissao.Name = "dtAdmissao";
            this.dtAdmissao.Size = new System.Drawing.Size(247, 20);
            this.dtAdmissao.TabIndex = 6;
            this.dtAdmissao.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // txtMesAtendimento
            // 
            this.txtMesAtendimento.Location = new System.Drawing.Point(338, 54);
            this.txtMesAtendimento.Name = "txtMesAtendimento";
            this.txtMesAtendimento.Size = new System.Drawing.Size(114, 20);
            this.txtMesAtendimento.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(245, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Mês atendimento";
            // 
            // grpOrigemPaciente
            // 
            this.grpOrigemPaciente.Controls.Add(this.rbOutros);
            this.grpOrigemPaciente.Controls.Add(this.rbCentroOncologico);
            this.grpOrigemPaciente.Controls.Add(this.rbInternacaoHospitalar);
            this.grpOrigemPaciente.Controls.Add(this.rbAtencaoBasica);
            this.grpOrigemPaciente.Controls.Add(this.rbSrvUrgencia);
            this.grpOrigemPaciente.Location = new System.Drawing.Point(26, 108);
            this.grpOrigemPaciente.Name = "grpOrigemPaciente";
            this.grpOrigemPaciente.Size = new System.Drawing.Size(197, 152);
            this.grpOrigemPaciente.TabIndex = 10;
            this.grpOrigemPaciente.TabStop = false;
            this.grpOrigemPaciente.Text = "Origem paciente";
            this.grpOrigemPaciente.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // rbOutros
            // 
            this.rbOutros.AutoSize = true;
            this.rbOutros.Location = new System.Drawing.Point(26, 122);
            this.rbOutros.Name = "rbOutros";
            this.rbOutros.Size = new System.Drawing.Size(56, 17);
            this.rbOutros.TabIndex = 4;
            this.rbOutros.TabStop = true;
            this.rbOutros.Text = "Outros";
            this.rbOutros.UseVisualStyleBackColor = true;
            // 
            // rbCentroOncologico
            // 
            this.rbCentroOncologico.AutoSize = true;
            this.rbCentroOncologico.Location = new System.Drawing.Point(26, 99);
            this.rbCentroOncologico.Name = "rbCentroOncologico";
            this.rbCentroOncologico.Size = new System.Drawing.Size(111, 17);
            this.rbCentroOncologico.TabIndex = 3;
            this.rbCentroOncologico.TabStop = true;
            this.rbCentroOncologico.Text = "Centro oncológico";
            this.rbCentroOncologico.UseVisualStyleBackColor = true;
            // 
            // rbInternacaoHospitalar
            // 
            this.rbInternacaoHospitalar.AutoSize = true;
            this.rbInternacaoHospitalar.Location = new System.Drawing.Point(26, 76);
            this.rbInternacaoHospitalar.Name = "rbInternacaoHospitalar";
            this.rbInternacaoHospitalar.Size = new System.Drawing.Size(124, 17);
            this.rbInternacaoHospitalar.TabIndex = 2;
            this.rbInternacaoHospitalar.TabStop = true;
            this.rbInternacaoHospitalar.Text = "Internação hospitalar";
            this.rbInternacaoHospitalar.UseVisualStyleBackColor = true;
            // 
            // rbAtencaoBasica
            // 
            this.rbAtencaoBasica.AutoSize = true;
            this.rbAtencaoBasica.Location = new System.Drawing.Point(26, 53);
            this.rbAtencaoBasica.Name = "rbAtencaoBasica";
            this.rbAtencaoBasica.Size = new System.Drawing.Size(99, 17);
            this.rbAtencaoBasica.TabIndex = 1;
            this.rbAtencaoBasica.TabStop = true;
            this.rbAtencaoBasica.Text = "Atenção básica";
            this.rbAtencaoBasica.UseVisualStyleBackColor = true;
            // 
            // rbSrvUrgencia
            // 
            this.rbSrvUrgencia.AutoSize = true;
            this.rbSrvUrgencia.Location = new System.Drawing.Point(26, 30);
            this.rbSrvUrgencia.Name = "rbSrvUrgencia";
            this.rbSrvUrgencia.Size = new System.Drawing.Size(120, 17);
            this.rbSrvUrgencia.TabIndex = 0;
            this.rbSrvUrgencia.TabStop = true;
            this.rbSrvUrgencia.Text = "Serviço de urgência";
            this.rbSrvUrgencia.UseVisualStyleBackColor = true;
            // 
            // cmbCid10Principal
            // 
            this.cmbCid10Principal.FormattingEnabled = true;
            this.cmbCid10Principal.Location = new System.Drawing.Point(248, 124);
            this.cmbCid10Principal.Name = "cmbCid10Principal";
            this.cmbCid10Principal.Size = new System.Drawing.Size(204, 21);
            this.cmbCid10Principal.TabIndex = 11;
            this.cmbCid10Principal.SelectedIndexChanged += new System.EventHandler(this.cmbCid10Principal_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(245, 108);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "CID 10 principal";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(245, 155);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(133, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "CID 10 causas associadas";
            // 
            // cmbCID10CausasAss
            // 
            this.cmbCID10CausasAss.FormattingEnabled = true;
            this.cmbCID10CausasAss.Location = new System.Drawing.Point(248, 171);
            this.cmbCID10CausasAss.Name = "cmbCID10CausasAss";
            this.cmbCID10CausasAss.Size = new System.Drawing.Size(204, 21);
            this.cmbCID10CausasAss.TabIndex = 13;
            // 
            // txtCNES
            // 
            this.txtCNES.Location = new System.Drawing.Point(287, 198);
            this.txtCNES.Name = "txtCNES";
            this.txtCNES.Size = new System.Drawing.Size(114, 20);
            this.txtCNES.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(245, 201);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "CNES";
            // 
            // grpDestinoPaciente
            // 
            this.grpDestinoPaciente.Controls.Add(this.rbNaoElegivel);
            this.grpDestinoPaciente.Controls.Add(this.rbObito);
            this.grpDestinoPaciente.Controls.Add(this.rbDestInternacaoHospitalar);
            this.grpDestinoPaciente.Controls.Add(this.rbAdmissaoUrgencia);
            this.grpDestinoPaciente.Controls.Add(this.rbAltaAdministrativa);
            this.grpDestinoPaciente.Controls.Add(this.rbEncaminhamento);
            this.grpDestinoPaciente.Controls.Add(this.rbAltaClinica);
            this.grpDestinoPaciente.Controls.Add(this.rbPermanencia);
            this.grpDestinoPaciente.Location = new System.Drawing.Point(26, 266);
            this.grpDestinoPaciente.Name = "grpDestinoPaciente";
            this.grpDestinoPaciente.Size = new System.Drawing.Size(197, 226);
            this.grpDestinoPaciente.TabIndex = 17;
            this.grpDestinoPaciente.TabStop = false;
            this.grpDestinoPaciente.Text = "Destino do paciente";
            // 
            // rbNaoElegivel
            // 
            this.rbNaoElegivel.AutoSize = true;
            this.rbNaoElegivel.Location = new System.Drawing.Point(26, 191);
            this.rbNaoElegivel.Name = "rbNaoElegivel";
            this.rbNaoElegivel.Size = new System.Drawing.Size(86, 17);
            this.rbNaoElegivel.TabIndex = 19;
            this.rbNaoElegivel.TabStop = true;
            this.rbNaoElegivel.Text = "Não elegível";
            this.rbNaoElegivel.UseVisualStyleBackColor = true;
            this.rbNaoElegivel.Click += new System.EventHandler(this.rbDestinoPaciente_Click);
            // 
            // rbObito
            // 
            this.rbObito.AutoSize = true;
            this.rbObito.Location = new System.Drawing.Point(26, 168);
            this.rbObito.Name = "rbObito";
            this.rbObito.Size = new System.Drawing.Size(50, 17);
            this.rbObito.TabIndex = 18;
            this.rbObito.TabStop = true;
            this.rbObito.Text = "Óbito";
            this.rbObito.UseVisualStyleBackColor = true;
            this.rbObito.Click += new System.EventHandler(this.rbDestinoPaciente_Click);
            // 
            // rbDestInternacaoHospitalar
            // 
            this.rbDestInternacaoHospitalar.AutoSize = true;
            this.rbDestInternacaoHospitalar.Location = new System.Drawing.Point(26, 145);
            this.rbDestInternacaoHospitalar.Name = "rbDestInternacaoHospitalar";
            this.rbDestInternacaoHospitalar.Size = new System.Drawing.Size(126, 17);
            this.rbDestInternacaoHospitalar.TabIndex = 18;
            this.rbDestInternacaoHospitalar.TabStop = true;
            this.rbDestInternacaoHospitalar.Text = "Internação Hospitalar";
            this.rbDestInternacaoHospitalar.UseVisualStyleBackColor = true;
            this.rbDestInternacaoHospitalar.Click += new System.EventHandler(this.rbDestinoPaciente_Click);
            // 
            // rbAdmissaoUrgencia
            // 
            this.rbAdmissaoUrgencia.AutoSize = true;
            this.rbAdmissaoUrgencia.Location = new System.Drawing.Point(26, 122);
            this.rbAdmissaoUrgencia.Name = "rbAdmissaoUrgencia";
            this.rbAdmissaoUrgencia.Size = new System.Drawing.Size(129, 17);
            this.rbAdmissaoUrgencia.TabIndex = 4;
            this.rbAdmissaoUrgencia.TabStop = true;
            this.rbAdmissaoUrgencia.Text = "Admissão na urgência";
            this.rbAdmissaoUrgencia.UseVisualStyleBackColor = true;
            this.rbAdmissaoUrgencia.Click += new System.EventHandler(this.rbDestinoPaciente_Click);
            // 
            // rbAltaAdministrativa
            // 
            this.rbAltaAdministrativa.AutoSize = true;
            this.rbAltaAdministrativa.Location = new System.Drawing.Point(26, 99);
            this.rbAltaAdministrativa.Name = "rbAltaAdministrativa";
            this.rbAltaAdministrativa.Size = new System.Drawing.Size(110, 17);
            this.rbAltaAdministrativa.TabIndex = 3;
            this.rbAltaAdministrativa.TabStop = true;
            this.rbAltaAdministrativa.Text = "Alta administrativa";
            this.rbAltaAdministrativa.UseVisualStyleBackColor = true;
            this.rbAltaAdministrativa.Click += new System.EventHandler(this.rbDestinoPaciente_Click);
            // 
            // rbEncaminhamento
            // 
            this.rbEncaminhamento.AutoSize = true;
            this.rbEncaminhamento.Location = new System.Drawing.Point(26, 76);
            this.rbEncaminhamento.Name = "rbEncaminhamento";
            this.rbEncaminhamento.Size = new System.Drawing.Size(131, 17);
            this.rbEncaminhamento.TabIndex = 2;
            this.rbEncaminhamento.TabStop = true;
            this.rbEncaminhamento.Text = "Encaminhamento AD1";
            this.rbEncaminhamento.UseVisualStyleBackColor = true;
            this.rbEncaminhamento.Click += new System.EventHandler(this.rbDestinoPaciente_Click);
            // 
            // rbAltaClinica
            // 
            this.rbAltaClinica.AutoSize = true;
            this.rbAltaClinica.Location = new System.Drawing.Point(26, 53);
            this.rbAltaClinica.Name = "rbAltaClinica";
            this.rbAltaClinica.Size = new System.Drawing.Size(78, 17);
            this.rbAltaClinica.TabIndex = 1;
            this.rbAltaClinica.TabStop = true;
            this.rbAltaClinica.Text = "Alta clínica";
            this.rbAltaClinica.UseVisualStyleBackColor = true;
            this.rbAltaClinica.Click += new System.EventHandler(this.rbDestinoPaciente_Click);
            // 
            // rbPermanencia
            // 
            this.rbPermanencia.AutoSize = true;
            this.rbPermanencia.Location = new System.Drawing.Point(26, 30);
            this.rbPermanencia.Name = "rbPermanencia";
            this.rbPermanencia.Size = new System.Drawing.Size(87, 17);
            this.rbPermanencia.TabIndex = 0;
            this.rbPermanencia.TabStop = true;
            this.rbPermanencia.Text = "Permanência";
            this.rbPermanencia.UseVisualStyleBackColor = true;
            this.rbPermanencia.Click += new System.EventHandler(this.rbDestinoPaciente_Click);
            // 
            // grpCobertura
            // 
            this.grpCobertura.Controls.Add(this.rbNaoCob);
            this.grpCobertura.Controls.Add(this.rbSimCob);
            this.grpCobertura.Location = new System.Drawing.Point(483, 108);
            this.grpCobertura.Name = "grpCobertura";
            this.grpCobertura.Size = new System.Drawing.Size(197, 84);
            this.grpCobertura.TabIndex = 18;
            this.grpCobertura.TabStop = false;
            this.grpCobertura.Text = "Existe cobertura de estratégia saúde da família?";
            // 
            // rbNaoCob
            // 
            this.rbNaoCob.AutoSize = true;
            this.rbNaoCob.Location = new System.Drawing.Point(20, 53);
            this.rbNaoCob.Name = "rbNaoCob";
            this.rbNaoCob.Size = new System.Drawing.Size(45, 17);
            this.rbNaoCob.TabIndex = 4;
            this.rbNaoCob.TabStop = true;
            this.rbNaoCob.Text = "Não";
            this.rbNaoCob.UseVisualStyleBackColor = true;
            this.rbNaoCob.Click += new System.EventHandler(this.rbExisteCoberturaESF_Click);
            // 
            // rbSimCob
            // 
            this.rbSimCob.AutoSize = true;
            this.rbSimCob.Location = new System.Drawing.Point(20, 30);
            this.rbSimCob.Name = "rbSimCob";
            this.rbSimCob.Size = new System.Drawing.Size(42, 17);
            this.rbSimCob.TabIndex = 3;
            this.rbSimCob.TabStop = true;
            this.rbSimCob.Text = "Sim";
            this.rbSimCob.UseVisualStyleBackColor = true;
            this.rbSimCob.Click += new System.EventHandler(this.rbExisteCoberturaESF_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(530, 520);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 23);
            this.btnCancelar.TabIndex = 71;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // btnSalvar
            // 
            this.btnSalvar.Location = new System.Drawing.Point(611, 520);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new System.Drawing.Size(75, 23);
            this.btnSalvar.TabIndex = 70;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = true;
            this.btnSalvar.Click += new System.EventHandler(this.btnSalvar_Click);
            // 
            // dtSaida
            // 
            this.dtSaida.Location = new System.Drawing.Point(310, 230);
            this.dtSaida.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtSaida.Name = "dtSaida";
            this.dtSaida.Size = new System.Drawing.Size(275, 20);
            this.dtSaida.TabIndex = 73;
            this.dtSaida.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(245, 234);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 13);
            this.label8.TabIndex = 72;
            this.label8.Text = "Data saída";
            // 
            // dtProcedimentos
            // 
            this.dtProcedimentos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtProcedimentos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codigo,
            this.qtdProcs,
            this.dtAtendimento,
            this.cid10,
            this.cboExecutante,
            this.cnsExecutante});
            this.dtProcedimentos.Location = new System.Drawing.Point(248, 266);
            this.dtProcedimentos.Name = "dtProcedimentos";
            this.dtProcedimentos.Size = new System.Drawing.Size(438, 185);
            this.dtProcedimentos.TabIndex = 74;
            this.dtProcedimentos.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dtProcedimentos_CellBeginEdit);
            this.dtProcedimentos.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtProcedimentos_CellEndEdit);
            // 
            // codigo
            // 
            this.codigo.HeaderText = "Código";
            this.codigo.Name = "codigo";
            // 
            // qtdProcs
            // 
            this.qtdProcs.HeaderText = "Quantidade";
            this.qtdProcs.Name = "qtdProcs";
            // 
            // dtAtendimento
            // 
            dataGridViewCellStyle1.Format = "d";
            dataGridViewCellStyle1.NullValue = null;
            this.dtAtendimento.DefaultCellStyle = dataGridViewCellStyle1;
            this.dtAtendimento.HeaderText = "Data";
            this.dtAtendimento.Name = "dtAtendimento";
            // 
            // cid10
            // 
            this.cid10.HeaderText = "CID 10";
            this.cid10.Name = "cid10";
            // 
            // cboExecutante
            // 
            this.cboExecutante.HeaderText = "CBO Executante";
            this.cboExecutante.Name = "cboExecutante";
            // 
            // cnsExecutante
            // 
            this.cnsExecutante.HeaderText = "CNS Executante";
            this.cnsExecutante.Name = "cnsExecutante";
            // 
            // btnExcluirProcedimento
            // 
            this.btnExcluirProcedimento.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExcluirProcedimento.BackgroundImage = global::RAASADMobile.Properties.Resources._1357629932_dialog_close;
            this.btnExcluirProcedimento.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExcluirProcedimento.Location = new System.Drawing.Point(660, 457);
            this.btnExcluirProcedimento.Name = "btnExcluirProcedimento";
            this.btnExcluirProcedimento.Size = new System.Drawing.Size(20, 20);
            this.btnExcluirProcedimento.TabIndex = 76;
            this.btnExcluirProcedimento.UseVisualStyleBackColor = true;
            this.btnExcluirProcedimento.Click += new System.EventHandler(this.btnExcluirProcedimento_Click);
            this.btnExcluirProcedimento.MouseHover += new System.EventHandler(this.btnExcluirProcedimento_MouseHover);
            // 
            // FormAtendimento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(730, 555);
            this.ControlBox = false;
            this.Controls.Add(this.btnExcluirProcedimento);
            this.Controls.Add(this.dtProcedimentos);
            this.Controls.Add(this.dtSaida);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.grpCobertura);
            this.Controls.Add(this.grpDestinoPaciente);
            this.Controls.Add(this.txtCNES);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbCID10CausasAss);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbCid10Principal);
            this.Controls.Add(this.grpOrigemPaciente);
            this.Controls.Add(this.txtMesAtendimento);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dtAdmissao);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtProntuario);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCNS);
            this.Controls.Add(this.label1);
            this.Name = "FormAtendimento";
            this.Text = "Atendimento";
            this.TopMost = true;
            this.grpOrigemPaciente.ResumeLayout(false);
            this.grpOrigemPaciente.PerformLayout();
            this.grpDestinoPaciente.ResumeLayout(false);
            this.grpDestinoPaciente.PerformLayout();
            this.grpCobertura.ResumeLayout(false);
            this.grpCobertura.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtProcedimentos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private TextBox txtCNS;
        private TextBox txtProntuario;
        private Label label2;
        private Label label3;
        private DateTimePicker dtAdmissao;
        private TextBox txtMesAtendimento;
        private Label label4;
        private GroupBox grpOrigemPaciente;
        private RadioButton rbSrvUrgencia;
        private RadioButton rbOutros;
        private RadioButton rbCentroOncologico;
        private RadioButton rbInternacaoHospitalar;
        private RadioButton rbAtencaoBasica;
        private ComboBox cmbCid10Principal;
        private Label label5;
        private Label label6;
        private ComboBox cmbCID10CausasAss;
        private TextBox txtCNES;
        private Label label7;
        private GroupBox grpDestinoPaciente;
        private RadioButton rbAdmissaoUrgencia;
        private RadioButton rbAltaAdministrativa;
        private RadioButton rbEncaminhamento;
        private RadioButton rbAltaClinica;
        private RadioButton rbPermanencia;
        private RadioButton rbObito;
        private RadioButton rbDestInternacaoHospitalar;
        private RadioButton rbNaoElegivel;
        private GroupBox grpCobertura;
        private RadioButton rbNaoCob;
        private RadioButton rbSimCob;
        internal Button btnCancelar;
        internal Button btnSalvar;
        private DateTimePicker dtSaida;
        private Label label8;
        private DataGridView dtProcedimentos;
        private Button btnExcluirProcedimento;
        private DataGridViewTextBoxColumn codigo;
        private DataGridViewTextBoxColumn qtdProcs;
        private DataGridViewTextBoxColumn dtAtendimento;
        private DataGridViewTextBoxColumn cid10;
        private DataGridViewTextBoxColumn cboExecutante;
        private DataGridViewTextBoxColumn cnsExecutante;
        private ToolTip toolTip1;

    }
}
