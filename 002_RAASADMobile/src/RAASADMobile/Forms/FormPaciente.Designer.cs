namespace RAASADMobile.Forms
{
    partial class FormPaciente
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelNomeMob = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtP_nome = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtP_nome_responsavel = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtP_nome_mae = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtP_prontuario = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtP_complemento = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtP_endereco = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtP_cep = new System.Windows.Forms.TextBox();
            this.comboP_raca = new System.Windows.Forms.ComboBox();
            this.comboP_etnia = new System.Windows.Forms.ComboBox();
            this.btnCancelarPaciente = new System.Windows.Forms.Button();
            this.btnSalvarPaciente = new System.Windows.Forms.Button();
            this.txtP_data_nascimento = new System.Windows.Forms.MaskedTextBox();
            this.comboP_sexo = new System.Windows.Forms.ComboBox();
            this.comboP_uf = new System.Windows.Forms.ComboBox();
            this.txtP_tel_celular = new System.Windows.Forms.MaskedTextBox();
            this.txtP_tel_contato = new System.Windows.Forms.MaskedTextBox();
            this.comboP_nacionalidade = new System.Windows.Forms.ComboBox();
            this.txtP_codIBGE = new System.Windows.Forms.MaskedTextBox();
            this.txtP_cns = new System.Windows.Forms.MaskedTextBox();
            this.txtP_cnes = new System.Windows.Forms.MaskedTextBox();
            this.equipeResponsavelTxt = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelNomeMob
            // 
            this.labelNomeMob.AutoSize = true;
            this.labelNomeMob.Location = new System.Drawing.Point(110, 16);
            this.labelNomeMob.Name = "labelNomeMob";
            this.labelNomeMob.Size = new System.Drawing.Size(32, 13);
            this.labelNomeMob.TabIndex = 27;
            this.labelNomeMob.Text = "CNS:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(104, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Nome:";
            // 
            // txtP_nome
            // 
            this.txtP_nome.Location = new System.Drawing.Point(148, 38);
            this.txtP_nome.MaxLength = 255;
            this.txtP_nome.Name = "txtP_nome";
            this.txtP_nome.Size = new System.Drawing.Size(217, 20);
            this.txtP_nome.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(50, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "Data Nascimento:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(108, 146);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 37;
            this.label3.Text = "Etnia:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(79, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Raça / Cor:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(64, 94);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "Nacionalidade:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(70, 198);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(72, 13);
            this.label7.TabIndex = 41;
            this.label7.Text = "Responsável:";
            // 
            // txtP_nome_responsavel
            // 
            this.txtP_nome_responsavel.Location = new System.Drawing.Point(148, 194);
            this.txtP_nome_responsavel.MaxLength = 255;
            this.txtP_nome_responsavel.Name = "txtP_nome_responsavel";
            this.txtP_nome_responsavel.Size = new System.Drawing.Size(217, 20);
            this.txtP_nome_responsavel.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(65, 172);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 13);
            this.label8.TabIndex = 39;
            this.label8.Text = "Nome da Mãe:";
            // 
            // txtP_nome_mae
            // 
            this.txtP_nome_mae.Location = new System.Drawing.Point(148, 168);
            this.txtP_nome_mae.MaxLength = 255;
            this.txtP_nome_mae.Name = "txtP_nome_mae";
            this.txtP_nome_mae.Size = new System.Drawing.Size(217, 20);
            this.txtP_nome_mae.TabIndex = 10;
            this.txtP_nome_mae.TextChanged += new System.EventHandler(this.txtP_nome_mae_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(409, 122);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 13);
            this.label10.TabIndex = 47;
            this.label10.Text = "Cód. IBGE:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(445, 94);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(24, 13);
            this.label11.TabIndex = 45;
            this.label11.Text = "UF:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(54, 276);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 13);
            this.label12.TabIndex = 65;
            this.label12.Text = "CNES de Atend.:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(69, 250);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(73, 13);
            this.label13.TabIndex = 63;
            this.label13.Text = "N° Prontuário:";
            // 
            // txtP_prontuario
            // 
            this.txtP_prontuario.Location = new System.Drawing.Point(148, 246);
            this.txtP_prontuario.MaxLength = 10;
            this.txtP_prontuario.Name = "txtP_prontuario";
            this.txtP_prontuario.Size = new System.Drawing.Size(217, 20);
            this.txtP_prontuario.TabIndex = 16;
            this.txtP_prontuario.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(108, 224);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(34, 13);
            this.label14.TabIndex = 61;
            this.label14.Text = "Sexo:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(401, 251);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(68, 13);
            this.label15.TabIndex = 59;
            this.label15.Text = "Tel. Contato:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(409, 225);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 13);
            this.label16.TabIndex = 57;
            this.label16.Text = "Tel.Celular:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(395, 199);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(74, 13);
            this.label17.TabIndex = 55;
            this.label17.Text = "Complemento:";
            // 
            // txtP_complemento
            // 
            this.txtP_complemento.Location = new System.Drawing.Point(475, 195);
            this.txtP_complemento.MaxLength = 255;
            this.txtP_complemento.Name = "txtP_complemento";
            this.txtP_complemento.Size = new System.Drawing.Size(217, 20);
            this.txtP_complemento.TabIndex = 13;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(413, 173);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(56, 13);
            this.label18.TabIndex = 53;
            this.label18.Text = "Endereço:";
            // 
            // txtP_endereco
            // 
            this.txtP_endereco.Location = new System.Drawing.Point(475, 169);
            this.txtP_endereco.MaxLength = 255;
            this.txtP_endereco.Name = "txtP_endereco";
            this.txtP_endereco.Size = new System.Drawing.Size(217, 20);
            this.txtP_endereco.TabIndex = 11;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(438, 147);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(31, 13);
            this.label19.TabIndex = 51;
            this.label19.Text = "CEP:";
            // 
            // txtP_cep
            // 
            this.txtP_cep.Location = new System.Drawing.Point(475, 143);
            this.txtP_cep.MaxLength = 8;
            this.txtP_cep.Name = "txtP_cep";
            this.txtP_cep.Size = new System.Drawing.Size(115, 20);
            this.txtP_cep.TabIndex = 9;
            this.txtP_cep.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // comboP_raca
            // 
            this.comboP_raca.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboP_raca.FormattingEnabled = true;
            this.comboP_raca.Items.AddRange(new object[] {
            "",
            "AMARELA",
            "BRANCA",
            "INDIGENA",
            "PARDA",
            "PRETA",
            "SEM INFORMAÇÃO"});
            this.comboP_raca.Location = new System.Drawing.Point(148, 116);
            this.comboP_raca.Name = "comboP_raca";
            this.comboP_raca.Size = new System.Drawing.Size(217, 21);
            this.comboP_raca.TabIndex = 6;
            this.comboP_raca.SelectedIndexChanged += new System.EventHandler(this.comboP_raca_SelectedIndexChanged);
            // 
            // comboP_etnia
            // 
            this.comboP_etnia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboP_etnia.FormattingEnabled = true;
            this.comboP_etnia.Location = new System.Drawing.Point(148, 142);
            this.comboP_etnia.Name = "comboP_etnia";
            this.comboP_etnia.Size = new System.Drawing.Size(217, 21);
            this.comboP_etnia.TabIndex = 8;
            // 
            // btnCancelarPaciente
            // 
            this.btnCancelarPaciente.Location = new System.Drawing.Point(536, 330);
            this.btnCancelarPaciente.Name = "btnCancelarPaciente";
            this.btnCancelarPaciente.Size = new System.Drawing.Size(75, 23);
            this.btnCancelarPaciente.TabIndex = 69;
            this.btnCancelarPaciente.Text = "Cancelar";
            this.btnCancelarPaciente.UseVisualStyleBackColor = true;
            this.btnCancelarPaciente.Click += new System.EventHandler(this.btnCancelarPaciente_Click);
            // 
            // btnSalvarPaciente
            // 
            this.btnSalvarPaciente.Location = new System.Drawing.Point(617, 330);
            this.btnSalvarPaciente.Name = "btnSalvarPaciente";
            this.btnSalvarPaciente.Size = new System.Drawing.Size(75, 23);
            this.btnSalvarPaciente.TabIndex = 68;
            this.btnSalvarPaciente.Text = "Salvar";
            this.btnSalvarPaciente.UseVisualStyleBackColor = true;
            this.btnSalvarPaciente.Click += new System.EventHandler(this.btnSalvarPaciente_Click);
            // 
            // txtP_data_nascimento
            // 
            this.txtP_data_nascimento.Location = new System.Drawing.Point(148, 64);
            this.txtP_data_nascimento.Mask = "99/99/9999";
            this.txtP_data_nascimento.Name = "txtP_data_nascimento";
            this.txtP_data_nascimento.Size = new System.Drawing.Size(115, 20);
            this.txtP_data_nascimento.TabIndex = 3;
            this.txtP_data_nascimento.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtP_data_nascimento.Leave += new System.EventHandler(this.txtP_data_nascimento_Leave);
            // 
            // comboP_sexo
            // 
            this.comboP_sexo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboP_sexo.FormattingEnabled = true;
            this.comboP_sexo.ItemHeight = 13;
            this.comboP_sexo.Items.AddRange(new object[] {
            "",
            "Feminino",
            "Masculino"});
            this.comboP_sexo.Location = new System.Drawing.Point(148, 219);
            this.comboP_sexo.Name = "comboP_sexo";
            this.comboP_sexo.Size = new System.Drawing.Size(120, 21);
            this.comboP_sexo.TabIndex = 14;
            // 
            // comboP_uf
            // 
            this.comboP_uf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboP_uf.FormattingEnabled = true;
            this.comboP_uf.Location = new System.Drawing.Point(475, 91);
            this.comboP_uf.Name = "comboP_uf";
            this.comboP_uf.Size = new System.Drawing.Size(217, 21);
            this.comboP_uf.TabIndex = 5;
            this.comboP_uf.SelectedIndexChanged += new System.EventHandler(this.comboP_uf_SelectedIndexChanged);
            // 
            // txtP_tel_celular
            // 
            this.txtP_tel_celular.Location = new System.Drawing.Point(475, 221);
            this.txtP_tel_celular.Mask = "(99)99999-9999";
            this.txtP_tel_celular.Name = "txtP_tel_celular";
            this.txtP_tel_celular.Size = new System.Drawing.Size(115, 20);
            this.txtP_tel_celular.TabIndex = 15;
            this.txtP_tel_celular.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtP_tel_contato
            // 
            this.txtP_tel_contato.Location = new System.Drawing.Point(475, 247);
            this.txtP_tel_contato.Mask = "(99)99999-9999";
            this.txtP_tel_contato.Name = "txtP_tel_contato";
            this.txtP_tel_contato.Size = new System.Drawing.Size(115, 20);
            this.txtP_tel_contato.TabIndex = 17;
            this.txtP_tel_contato.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // comboP_nacionalidade
            // 
            this.comboP_nacionalidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboP_nacionalidade.FormattingEnabled = true;
            this.comboP_nacionalidade.Items.AddRange(new object[] {
            "",
            "AMARELA",
            "BRANCA",
            "INDIGENA",
            "PARDA",
            "PRETA",
            "SEM INFORMAÇÃO"});
            this.comboP_nacionalidade.Location = new System.Drawing.Point(148, 90);
            this.comboP_nacionalidade.Name = "comboP_nacionalidade";
            this.comboP_nacionalidade.Size = new System.Drawing.Size(217, 21);
            this.comboP_nacionalidade.TabIndex = 4;
            // 
            // txtP_codIBGE
            // 
            this.txtP_codIBGE.Location = new System.Drawing.Point(475, 117);
            this.txtP_codIBGE.Mask = "9999999";
            this.txtP_codIBGE.Name = "txtP_codIBGE";
            this.txtP_codIBGE.Size = new System.Drawing.Size(115, 20);
            this.txtP_codIBGE.TabIndex = 7;
            this.txtP_codIBGE.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtP_cns
            // 
            this.txtP_cns.Location = new System.Drawing.Point(148, 13);
            this.txtP_cns.Mask = "999999999999999";
            this.txtP_cns.Name = "txtP_cns";
            this.txtP_cns.Size = new System.Drawing.Size(217, 20);
            this.txtP_cns.TabIndex = 1;
            this.txtP_cns.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtP_cnes
            // 
            this.txtP_cnes.Location = new System.Drawing.Point(148, 272);
            this.txtP_cnes.Mask = "9999999";
            this.txtP_cnes.Name = "txtP_cnes";
            this.txtP_cnes.Size = new System.Drawing.Size(100, 20);
            this.txtP_cnes.TabIndex = 18;
            this.txtP_cnes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // equipeResponsavelTxt
            // 
            this.equipeResponsavelTxt.Location = new System.Drawing.Point(477, 275);
            this.equipeResponsavelTxt.Mask = "999999999999";
            this.equipeResponsavelTxt.Name = "equipeResponsavelTxt";
            this.equipeResponsavelTxt.Size = new System.Drawing.Size(100, 20);
            this.equipeResponsavelTxt.TabIndex = 19;
            this.equipeResponsavelTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(358, 279);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(111, 13);
            this.label6.TabIndex = 72;
            this.label6.Text = "Equipe Responsável.:";
            // 
            // FormPaciente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(723, 368);
            this.ControlBox = false;
            this.Controls.Add(this.equipeResponsavelTxt);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtP_cnes);
            this.Controls.Add(this.txtP_cns);
            this.Controls.Add(this.txtP_codIBGE);
            this.Controls.Add(this.comboP_nacionalidade);
            this.Controls.Add(this.txtP_tel_contato);
            this.Controls.Add(this.txtP_tel_celular);
            this.Controls.Add(this.comboP_uf);
            this.Controls.Add(this.comboP_sexo);
            this.Controls.Add(this.txtP_data_nascimento);
            this.Controls.Add(this.btnCancelarPaciente);
            this.Controls.Add(this.btnSalvarPaciente);
            this.Controls.Add(this.comboP_etnia);
            this.Controls.Add(this.comboP_raca);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtP_prontuario);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.txtP_complemento);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.txtP_endereco);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtP_cep);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtP_nome_responsavel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtP_nome_mae);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtP_nome);
            this.Controls.Add(this.labelNomeMob);
            this.Name = "FormPaciente";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Novo Paciente";
            this.Load += new System.EventHandler(this.FormPaciente_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        internal System.Windows.Forms.Label labelNomeMob;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox txtP_nome;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label7;
        internal System.Windows.Forms.TextBox txtP_nome_responsavel;
        internal System.Windows.Forms.Label label8;
        internal System.Windows.Forms.TextBox txtP_nome_mae;
        internal System.Windows.Forms.Label label10;
        internal System.Windows.Forms.Label label11;
        internal System.Windows.Forms.Label label12;
        internal System.Windows.Forms.Label label13;
        internal System.Windows.Forms.TextBox txtP_prontuario;
        internal System.Windows.Forms.Label label14;
        internal System.Windows.Forms.Label label15;
        internal System.Windows.Forms.Label label16;
        internal System.Windows.Forms.Label label17;
        internal System.Windows.Forms.TextBox txtP_complemento;
        internal System.Windows.Forms.Label label18;
        internal System.Windows.Forms.TextBox txtP_endereco;
        internal System.Windows.Forms.Label label19;
        internal System.Windows.Forms.TextBox txtP_cep;
        private System.Windows.Forms.ComboBox comboP_raca;
        private System.Windows.Forms.ComboBox comboP_etnia;
        internal System.Windows.Forms.Button btnCancelarPaciente;
        internal System.Windows.Forms.Button btnSalvarPaciente;
        private System.Windows.Forms.MaskedTextBox txtP_data_nascimento;
        private System.Windows.Forms.ComboBox comboP_sexo;
        private System.Windows.Forms.ComboBox comboP_uf;
        private System.Windows.Forms.MaskedTextBox txtP_tel_celular;
        private System.Windows.Forms.MaskedTextBox txtP_tel_contato;
        private System.Windows.Forms.ComboBox comboP_nacionalidade;
        private System.Windows.Forms.MaskedTextBox txtP_codIBGE;
        private System.Windows.Forms.MaskedTextBox txtP_cns;
        private System.Windows.Forms.MaskedTextBox txtP_cnes;
        private System.Windows.Forms.MaskedTextBox equipeResponsavelTxt;
        internal System.Windows.Forms.Label label6;
    }
}
