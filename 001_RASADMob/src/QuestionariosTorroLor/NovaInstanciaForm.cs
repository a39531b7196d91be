/*
 * The form that fills an instance of a questionnaire: one page a child container of the
 * questionnaire, with next/previous between them. Each component becomes a control named comp{id}
 * (a container answering as one, cont{id}), chosen by its tipo and subtipo among the field classes
 * of RASAD_Mob...componente, with the look-up icons that open CidListForm beside them and, for a
 * repeatable container, the icons that add, edit (both in ValoresRepetiveisForm) and delete its
 * rows. Saving checks required fields, lengths and masks, then writes the instance, its answers
 * and the patient's data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.util;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap;
using RASAD_Mob.Properties;

namespace QuestionariosTorroLor
{
    public class NovaInstanciaForm : Form
    {
        /// <summary>
        /// Holds the instance's answers keyed by control name, "comp{id}" or "cont{id}", with "
        /// {linha}" added for rows of a repeatable container. It is static so that
        /// ListagemInstanciasForm can fill it before setContainer runs. setContainer replaces it
        /// for a new instance, and salvarValor reuses an entry with the same key so that an earlier
        /// answer is updated rather than added again.
        /// </summary>
        public static Dictionary<String, ValorVO> valores = new Dictionary<String, ValorVO>();
        /// <summary>
        /// Rebuilt by each validarPreenchimento run, with one ErrorInformation per failing control
        /// name. Saving goes on only when it ends up empty.
        /// </summary>
        public static Dictionary<String, ErrorInformation> errors = new Dictionary<String, ErrorInformation>();
        /// <summary>
        /// Set by setContainer to the form being filled.
        /// </summary>
        public static Form actualForm;

        public InstanciaVO instancia;
        public UsuarioVO usuario;

        private IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private Label label1;
        private InputPanel inputPanel1;
        private Button btnAnterior;
        private Button btnSalvar;
        private Button btnProximo;
        public StatusBar statusBar;

        private ContainerVO container;
        /// <summary>
        /// Holds one panel per child container in sorted order, so page n is paginas[n - 1] and
        /// matches container.containeres[n - 1].
        /// </summary>
        private List<Panel> paginas = new List<Panel>();
        private int paginaAtual;
        private int totalPaginas;
        private DBHelper db = DBHelper.getInstance();
        /// <summary>
        /// Set only after a successful save, so that the Closing handler lets the form close
        /// without asking.
        /// </summary>
        private bool salvo = false;
        // links that need the form shown (Invoke) and set before the saved answers are loaded
        private List<Action> aoExibir = new List<Action>();
        /// <summary>
        /// The most recently built procedure and service fields. A TFCid10 or TFClassificacao field
        /// gets whichever one was built before it in montarComponentes order, or null if none was.
        /// </summary>
        private TFProcedimento procedimento;
        private TFServico servico;

        public NovaInstanciaForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.label1 = new Label();
            this.inputPanel1 = new InputPanel(this.components);
            this.btnAnterior = new Button();
            this.btnSalvar = new Button();
            this.btnProximo = new Button();
            this.statusBar = new StatusBar();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.menuItem1.MenuItems.Add(this.menuItem2);
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.Text = "Ações";
            this.menuItem2.Text = "Salvar";
            this.menuItem2.Click += new EventHandler(this.menuItemSalvar_Click);
            this.menuItem3.Text = "Cancelar";
            this.menuItem3.Click += new EventHandler(this.menuItemCancelar_Click);
            this.label1.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.label1.ForeColor = SystemColors.ControlDarkDark;
            this.label1.Location = new Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new Size(234, 22);
            this.inputPanel1.EnabledChanged += new EventHandler(this.inputPanel1_EnabledChanged);
            this.btnAnterior.BackColor = SystemColors.ActiveCaption;
            this.btnAnterior.ForeColor = SystemColors.AppWorkspace;
            this.btnAnterior.Location = new Point(5, 330);
            this.btnAnterior.Name = "btnAnterior";
            this.btnAnterior.Size = new Size(70, 23);
            this.btnAnterior.Text = "<";
            this.btnAnterior.Click += new EventHandler(this.btnAnterior_Click);
            this.btnSalvar.BackColor = SystemColors.ActiveCaption;
            this.btnSalvar.ForeColor = SystemColors.AppWorkspace;
            this.btnSalvar.Location = new Point(85, 330);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(70, 23);
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.Click += new EventHandler(this.menuItemSalvar_Click);
            this.btnProximo.BackColor = SystemColors.ActiveCaption;
            this.btnProximo.ForeColor = SystemColors.AppWorkspace;
            this.btnProximo.Location = new Point(165, 330);
            this.btnProximo.Name = "btnProximo";
            this.btnProximo.Size = new Size(70, 23);
            this.btnProximo.Text = ">";
            this.btnProximo.Click += new EventHandler(this.btnProximo_Click);
            this.statusBar.Location = new Point(0, 358);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new Size(240, 22);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 380);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnAnterior);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.btnProximo);
            this.Controls.Add(this.statusBar);
            this.Menu = this.mainMenu1;
            this.Name = "NovaInstanciaForm";
            this.Text = "Formulário";
            this.Closing += new CancelEventHandler(this.NovaInstanciaForm_Closing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds one page a child container of the questionnaire, shows the form on the given page and
        /// fills it with the answers held in valores (those of the instance being edited).
        /// </summary>
        public void setContainer(ContainerVO container, int pagina, int paginaAtual, int totalPaginas)
        {
            // The static TFCns subscriber list and patient info are cleared first, because the
            // field builders below register into them for this form.
            this.container = container;
            this.totalPaginas = totalPaginas;
            actualForm = this;
            TFCns.cleanSubscribers();
            TFCns.infoPaciente = null;
            // A new instance starts with empty answers and a creation time. In ALTERACAO mode the
            // answers set by the caller are kept.
            if (instancia.mode == MODO.INCLUSAO)
            {
                valores = new Dictionary<String, ValorVO>();
                instancia.dhCriacao = DateTime.Now;
            }
            instancia.container = container;
            this.Text = container.titulo;
            // Sorting here fixes the page order that exibirPagina, validation and saving all rely
            // on.
            container.containeres.Sort();
            foreach (ContainerVO contPagina in container.containeres)
            {
                Panel painel = new Panel();
                // Each page sits at y 26 below the title and is 300 high, ending above the buttons
                // at 330. inputPanel1_EnabledChanged resizes the pages later.
                painel.Location = new Point(0, 26);
                painel.Size = new Size(240, 300);
                painel.AutoScroll = true;
                this.Controls.Add(painel);
                paginas.Add(painel);
                montarComponentes(contPagina, painel, this, statusBar);
            }
            // The page is chosen and the form is shown before the aoExibir actions run, and the
            // saved answers are written last.
            exibirPagina(pagina);
            this.Show();
            foreach (Action acao in aoExibir)
            {
                acao();
            }
            // Only keys without a space, which are the non-row answers, are written into controls
            // here. Row answers are written when their row is opened. A key with no matching
            // control finds null, and escreverValor ignores null.
            foreach (KeyValuePair<String, ValorVO> valor in valores.Where(v => !v.Key.Contains(" ")))
            {
                escreverValor(controle(this, valor.Key), valor.Value.valor);
            }
        }

        private void montarComponentes(ContainerVO cont, Panel painel, Form form, StatusBar status)
        {
            // Components and child containers are merged and laid out top to bottom by their
            // ordem. Each one gets a caption label, followed by either a container block or a
            // field. Example: on a 240-wide panel, largura is 215.
            int y = 2;
            int largura = painel.Width - 25;
            foreach (object item in cont.componentes.Cast<object>().Concat(cont.containeres).OrderBy(i => i is ComponenteVO ? ((ComponenteVO)i).ordem : ((ContainerVO)i).ordem))
            {
                ComponenteVO comp = item as ComponenteVO;
                ContainerVO filho = item as ContainerVO;
                y = posicionar(painel, new Label { Text = comp != null ? comp.nome : filho.titulo }, 3, y, largura, 16);
                if (comp == null)
                {
                    y = montarContainer(filho, painel, form, y);
                    continue;
                }
                Label lbl = null;
                PictureBox pict = null;
                Control campo = criarCampo(comp, form, status, ref lbl, ref pict);
                // This name is how controle, lerValor, validation and saving find the field again.
                campo.Name = "comp" + comp.id;
                if (pict != null)
                {
                    pict.Image = rasadmob.Bullet_Arrow_Bottom_32;
                    pict.SizeMode = PictureBoxSizeMode.StretchImage;
                    pict.BackColor = SystemColors.ActiveCaption;
                    // The look-up icon sits at the right of the field's row. Its returned y is
                    // ignored, so it does not push the next control down. Example: largura 215
                    // puts the icon at x 198 and narrows the field to 193.
                    posicionar(painel, pict, largura - 17, y, 20, 20);
                }
                // Multiline text areas are 60 pixels high; every other field is 20.
                y = posicionar(painel, campo, 3, y, pict != null ? largura - 22 : largura, campo is TextBox && ((TextBox)campo).Multiline ? 60 : 20);
                if (lbl != null)
                {
                    // The description label created along with a look-up icon goes under its
                    // field.
                    y = posicionar(painel, lbl, 3, y, largura, 16);
                }
            }
        }

        /// <summary>
        /// Sets the control's bounds, adds it to the container and returns the y for the next
        /// control, leaving a 2-pixel gap. Example: y 2 with height 16 returns 20.
        /// </summary>
        private int posicionar(Control painel, Control c, int x, int y, int largura, int altura)
        {
            c.Location = new Point(x, y);
            c.Size = new Size(largura, altura);
            painel.Controls.Add(c);
            return y + altura + 2;
        }

        private Control criarCampo(ComponenteVO comp, Form form, StatusBar status, ref Label lbl, ref PictureBox pict)
        {
            // The DATE tipo is checked first. Otherwise the subtipo branches are tried in order
            // and the first match decides the field class. lbl and pict come back through ref so
            // montarComponentes can place them, and each stays null when the branch creates none.
            comp.setTipo();
            if (comp.getTipo() == TipoComponente.DATE)
            {
                DateTimePickerBlanc dt = new DateTimePickerBlanc();
                dt.Format = DateTimePickerFormat.Custom;
                // A single-space custom format makes the picker look blank. The first value change
                // marks it as set and shows the date; until then lerValor reads an empty string.
                dt.CustomFormat = " ";
                dt.ValueChanged += (s, e) => { dt.valueChanched = true; dt.CustomFormat = "dd/MM/yyyy"; };
                TFCns.addSubscriber(comp.nome, dt);
                // The name is matched exactly after upper-casing, including the trailing space.
                if (comp.nome.ToUpper() == "DATA NASCIMENTO (DD/MM/AAAA) ")
                {
                    InfoResponsavel.dtNascimento = dt;
                }
                if (comp.subtipo == RBDestinoPaciente.SUBTIPO_DATACONCLUSAO)
                {
                    RBDestinoPaciente.cmpData = comp;
                }
                return dt;
            }
            TextBoxMascarado tf;
            String subtipo = comp.subtipo;
            if (subtipo == TFCns.SUBTIPO_CNS)
            {
                TFCns cns = new TFCns();
                cns.parentForm = form;
                // The CNS field handles its own LostFocus event and reaches the form through
                // parentForm.
                cns.LostFocus += cns.executaEvtOnLostFocus;
                tf = cns;
            }
            else if (subtipo == TFCnes.SUBTIPO_CNES)
            {
                TFCnes cnes = new TFCnes();
                cnes.setConteudoCnesDefault(ContainerVO.constantes);
                tf = cnes;
            }
            else if (subtipo == TFCnesEscrita.SUBTIPO_CNES_ESCRITA)
            {
                tf = RBCoberturaSaude.cnesCmp = new TFCnesEscrita();
            }
            else if (subtipo == TFNMEstabelecimento.SUBTIPO_NOME_ESTABELECIMENTO)
            {
                TFNMEstabelecimento estabelecimento = new TFNMEstabelecimento();
                estabelecimento.setConteudo(ContainerVO.constantes);
                tf = estabelecimento;
            }
            else if (subtipo == TFNoProntuario.SUBTIPO_NO_PRONTUARIO)
            {
                TFNoProntuario prontuario = new TFNoProntuario();
                prontuario.LostFocus += prontuario.executaEvtOnLostFocus;
                tf = prontuario;
            }
            else if (subtipo == TFCid10Princ.SUBTIPO_CID10_PRINC || subtipo == TFCid10Sec.SUBTIPO_CID10_SEC)
            {
                tf = subtipo == TFCid10Princ.SUBTIPO_CID10_PRINC ? (TextBoxMascarado)new TFCid10Princ() : new TFCid10Sec();
                // The same new Label is assigned both to lbl and to the icon, so the look-up
                // result and montarComponentes share it.
                PictureBoxCid p = new PictureBoxCid(form) { campoTexto = tf, lblCid = lbl = new Label(), status = status };
                p.Click += p.evtOnClick;
                pict = p;
            }
            else if (subtipo == TFCid10.SUBTIPO_CID10)
            {
                // Takes the procedure field built so far, or null when none comes before it.
                tf = new TFCid10 { procedimento = procedimento };
                PictureBoxCid10 p = new PictureBoxCid10(form) { campoTexto = tf, lblCid = lbl = new Label(), status = status };
                p.Click += p.evtOnClick;
                pict = p;
            }
            else if (subtipo == TFProcedimento.SUBTIPO_PROCEDIMENTO)
            {
                tf = procedimento = new TFProcedimento();
                PictureBoxProcedimento p = new PictureBoxProcedimento(form) { campoTexto = tf, lblCid = lbl = new Label(), status = status };
                p.Click += p.evtOnClick;
                pict = p;
            }
            else if (subtipo == OcupacaoVO.SUBTIPO_CBO)
            {
                tf = new TFOcupacao();
                PictureBoxCbo p = new PictureBoxCbo(form) { campoTexto = tf, lblCid = lbl = new Label(), status = status };
                p.Click += p.evtOnClick;
                pict = p;
            }
            else if (subtipo == ServicoVO.SUBTIPO_SERVICO)
            {
                tf = servico = new TFServico();
                PictureBoxServico p = new PictureBoxServico(form) { campoTexto = tf, lblCid = lbl = new Label(), status = status };
                p.Click += p.evtOnClick;
                pict = p;
            }
            else if (subtipo == TFClassificacao.SUBTIPO_CLASSIFICACAO)
            {
                // Takes the service field built so far, or null when none comes before it.
                tf = new TFClassificacao { servico = servico };
                PictureBoxClassificacao p = new PictureBoxClassificacao(form) { campoTexto = tf, lblCid = lbl = new Label(), status = status };
                p.Click += p.evtOnClick;
                pict = p;
            }
            else if (subtipo == TFRaca.SUBGRUPO_RACA)
            {
                TFRaca raca = new TFRaca();
                TFCns.addSubscriber(comp.nome, raca);
                PictureBoxRaca p = new PictureBoxRaca(form) { campoTexto = raca, status = status };
                p.Click += p.evtOnClick;
                pict = p;
                tf = raca;
            }
            else if (subtipo == TFEtniaIndigena.SUBTIPO_ETNIA_INDIGINA)
            {
                TFEtniaIndigena etnia = new TFEtniaIndigena { relatedComponent = comp };
                TFCns.addSubscriber(comp.nome, etnia);
                PictureBoxTribo p = new PictureBoxTribo(form) { campoTexto = etnia, status = status };
                p.Click += p.evtOnClick;
                // The ethnicity field keeps its icon in relPict, and the icon is also returned
                // through pict for placement.
                pict = etnia.relPict = p;
                etnia.Disposed += etnia.dispose;
                // Linking the field to TFRaca is deferred into aoExibir, which setContainer runs
                // after the form is shown.
                aoExibir.Add(() => TFRaca.addDependente(etnia));
                tf = etnia;
            }
            else if (subtipo == TFCnsSubscriber.SUBTIPO_CNS_SUBSCRIBER || subtipo == TextBoxMascarado.SUBTIPO_NACIONALIDADE)
            {
                String nome = comp.nome.ToUpper();
                // Only a component named exactly "NOME DA MÃE" after upper-casing gets a
                // TFNomeMae; every other name gets a TFCnsSubscriber. The mother, responsible and
                // patient name fields are then also stored in static slots of TFNomeMae or
                // InfoResponsavel.
                TFCnsSubscriber sub = nome == "NOME DA MÃE" ? new TFNomeMae { parent = form } : new TFCnsSubscriber();
                sub.valorLabel = comp.nome;
                sub.inicializa();
                TFCns.addSubscriber(comp.nome, sub);
                if (sub is TFNomeMae)
                {
                    InfoResponsavel.nomeMae = sub;
                    sub.LostFocus += ((TFNomeMae)sub).lostFocus;
                }
                else if (nome == "NOME DO RESPONSÁVEL")
                {
                    TFNomeMae.txtNomeResponsavel = sub;
                }
                else if (nome == "NOME DO PACIENTE")
                {
                    InfoResponsavel.nomePaciente = sub;
                }
                else if (subtipo == TextBoxMascarado.SUBTIPO_NACIONALIDADE)
                {
                    // Among the subscriber fields, only a nationality field gets a look-up icon.
                    PictureBoxNacionalidade p = new PictureBoxNacionalidade(form) { campoTexto = sub, status = status };
                    p.Click += p.evtOnClick;
                    pict = p;
                }
                tf = sub;
            }
            else
            {
                // Any other subtipo gets a plain masked text box, made multiline for AREA_TEXTO.
                // Three subtipos are prefilled, from ContainerVO.constantes or from the logged-in
                // user.
                tf = new TextBoxMascarado();
                tf.Multiline = comp.getTipo() == TipoComponente.AREA_TEXTO;
                if (subtipo == TextBoxMascarado.SUBTIPO_MES_ATENDIMENTO)
                {
                    tf.Text = ContainerVO.constantes.getCompetenciaFormatada();
                }
                else if (subtipo == TextBoxMascarado.SUBTIPO_ID_NACIONAL_EQUIPE)
                {
                    tf.Text = ContainerVO.constantes.coEquipe;
                }
                else if (subtipo == UsuarioVO.SUBTIPO_CNS_PROFISSIONAL)
                {
                    tf.Text = usuario.cns;
                }
            }
            if (tf is TFWithLabel)
            {
                TFWithLabel tfLabel = (TFWithLabel)tf;
                tfLabel.lblAssociado = lbl;
                // On each text change, the associated label shows getLabelValue of the trimmed
                // text, or is cleared when the text is blank.
                tf.TextChanged += (s, e) => tfLabel.lblAssociado.Text = tfLabel.Text.Trim().Length > 0 ? tfLabel.getLabelValue(tfLabel.Text.Trim()) : "";
            }
            return tf;
        }

        private int montarContainer(ContainerVO filho, Panel painel, Form form, int y)
        {
            // setTipo must run before getTipo here. Validation and saving later call getTipo on
            // these same containers and depend on this call having happened.
            filho.setTipo();
            filho.componentes.Sort();
            int largura = painel.Width - 25;
            // A repeatable container becomes a list named cont{id}, with add, edit and delete
            // icons above it. A combo box container becomes a drop-down of its component names.
            // Any other container becomes a panel of options.
            if (filho.getTipo() == TipoContainer.REPETIVEL)
            {
                ListView lista = new ListView { Name = "cont" + filho.id, View = View.Details, FullRowSelect = true };
                Image[] imagens = { rasadmob.add2, rasadmob.edit, rasadmob.delete };
                EventHandler[] acoes = { this.pictureBoxRepetivel_Click, this.pictureBoxEditarRepetivel_Click, this.pictureBoxApagarRepetivel_Click };
                for (int i = 0; i < acoes.Length; i++)
                {
                    // Each icon draws one letter of "+E-" over its image: i 0 is add with +, i 1
                    // is edit with E, i 2 is delete with -. The icons sit at x 3, 28 and 53.
                    String texto = "+E-".Substring(i, 1);
                    PictureBoxRepetivel pict = new PictureBoxRepetivel { container = filho, lbRelacionada = lista, Image = imagens[i] };
                    pict.SizeMode = PictureBoxSizeMode.StretchImage;
                    pict.BackColor = SystemColors.ActiveCaption;
                    pict.Click += acoes[i];
                    pict.Paint += (s, e) => e.Graphics.DrawString(texto, this.Font, Brushes.White, 4, 3);
                    posicionar(painel, pict, 3 + 25 * i, y, 20, 20);
                }
                y += 22;
                // Saved rows can exist only for an instance that already has an id, so a new
                // instance starts with an empty list.
                if (instancia.id > 0)
                {
                    listarRepetiveis(filho, lista);
                }
                return posicionar(painel, lista, 3, y, largura, 120);
            }
            if (filho.getTipo() == TipoContainer.COMBO_BOX)
            {
                ComboBox combo = new ComboBox { Name = "cont" + filho.id, DropDownStyle = ComboBoxStyle.DropDownList };
                // The text of the chosen entry is what lerValor reads as the container's value.
                combo.Items.AddRange(filho.componentes.Select(c => c.nome).ToArray());
                return posicionar(painel, combo, 3, y, largura, 20);
            }
            // The option panel takes the name cont{id}. In a check group each checkbox is named
            // comp{id} and saved as a component of its own. Radio options are read together as one
            // value, the checked option's text.
            Panel grupo = new Panel { Name = "cont" + filho.id };
            int yOpcao = 0;
            foreach (ComponenteVO comp in filho.componentes)
            {
                Control opcao;
                if (filho.getTipo() == TipoContainer.CHECK_GROUP)
                {
                    opcao = new CheckBox { Name = "comp" + comp.id };
                }
                else if (comp.subtipo == RBCoberturaSaude.SUBTIPO_COBERTURA)
                {
                    RBCoberturaSaude rb = new RBCoberturaSaude();
                    rb.CheckedChanged += (s, e) => { if (rb.Checked) rb.executaEvtOnSelect(s, e); };
                    // Setup of the cobertura option is deferred into aoExibir, so it runs once the
                    // form is shown.
                    aoExibir.Add(() => rb.inicializaComponente(ContainerVO.constantes, form));
                    opcao = rb;
                }
                else if (comp.subtipo == RBDestinoPaciente.SUBTIPO_DESTINO_PACIENTE)
                {
                    RBDestinoPaciente rb = new RBDestinoPaciente();
                    rb.inicializaComponente(form);
                    rb.CheckedChanged += (s, e) => { if (rb.Checked) rb.executaEvtOnSelect(s, e); };
                    opcao = rb;
                }
                else
                {
                    opcao = new RadioButton();
                }
                // Every option that is a RadioButton is registered with TFCns under the
                // container's title.
                if (opcao is RadioButton)
                {
                    TFCns.addSubscriber(filho.titulo, (RadioButton)opcao);
                }
                opcao.Text = comp.nome;
                yOpcao = posicionar(grupo, opcao, 0, yOpcao, largura, 20);
            }
            // The panel is as tall as all its options together, 22 pixels each (20 plus the gap).
            return posicionar(painel, grupo, 3, y, largura, yOpcao);
        }

        private void listarRepetiveis(ContainerVO cont, ListView lista)
        {
            // Columns come from the adapter's header at 60 pixels each, and are added only when
            // the adapter has rows. Each row's first cell is its row id, which linhaSelecionada
            // parses back, followed by the row's values.
            ValoresRepetiveisListAdapter adpt = new ValoresRepetiveisListAdapter(instancia, cont, db);
            if (adpt.getCount() > 0)
            {
                foreach (String c in adpt.getHeader())
                {
                    lista.Columns.Add(c, 60, HorizontalAlignment.Left);
                }
                for (int i = 0; i < adpt.getCount(); i++)
                {
                    RepresentacaoLinha linha = adpt.getItemRepresentado(i);
                    lista.Items.Add(new ListViewItem(new[] { linha.id }.Concat(linha.valores.Select(v => v.valor)).ToArray()));
                }
            }
            // This runs whether or not any rows were found.
            ValoresRepetiveisListAdapter.limpaValoresOrg();
        }

        private void pictureBoxRepetivel_Click(object sender, EventArgs e)
        {
            // Row 0 tells ValoresRepetiveisForm that a new row is being added.
            abrirRepetivel((PictureBoxRepetivel)sender, 0);
        }

        private void pictureBoxEditarRepetivel_Click(object sender, EventArgs e)
        {
            PictureBoxRepetivel pict = (PictureBoxRepetivel)sender;
            int linha = linhaSelecionada(pict.lbRelacionada);
            // linhaSelecionada warns and returns 0 when nothing is selected, so no form opens.
            if (linha > 0)
            {
                abrirRepetivel(pict, linha);
            }
        }

        private void pictureBoxApagarRepetivel_Click(object sender, EventArgs e)
        {
            PictureBoxRepetivel pict = (PictureBoxRepetivel)sender;
            int linha = linhaSelecionada(pict.lbRelacionada);
            if (linha > 0 && MessageBox.Show(rasadmob.msg_confirmar_exclusao_campo_repetivel, "Excluir registro", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // The database rows are deleted first, then the in-memory answers, then the list
                // entry.
                db.deleteValoresInstanciaContainerRepetivelLinha(instancia.id, pict.container.id, linha);
                // the row's saved answers leave the form too, so a new row given the same number is inserted
                foreach (KeyValuePair<String, ValorVO> valor in valoresDaLinha(pict.container, linha))
                {
                    valores.Remove(valor.Key);
                }
                pict.lbRelacionada.Items.Remove(pict.lbRelacionada.SelectedItems[0]);
            }
        }

        // the answers that a row of the repeatable container holds in the form's values
        private List<KeyValuePair<String, ValorVO>> valoresDaLinha(ContainerVO container, int linha)
        {
            // A value belongs to the row only when both its row number and its repeatable
            // container id match.
            return valores.Where(v => v.Value.linha == linha && v.Value.containerRepetivel != null && v.Value.containerRepetivel.id == container.id).ToList();
        }

        private int linhaSelecionada(ListView lista)
        {
            if (lista.SelectedItems.Count == 0)
            {
                MessageBox.Show(rasadmob.msg_selecionar_registro, "Selecionar registro", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return 0;
            }
            // The first column holds the row id written there by listarRepetiveis.
            return int.Parse(lista.SelectedItems[0].Text);
        }

        private void abrirRepetivel(PictureBoxRepetivel pict, int linha)
        {
            // The row form gets the same fields from montarComponentes, built into its own panel.
            // The comp{id} names therefore repeat there and are searched only inside that panel.
            ValoresRepetiveisForm frm = new ValoresRepetiveisForm();
            frm.container = pict.container;
            frm.listBoxRep = pict.lbRelacionada;
            frm.numLinha = linha;
            frm.instancia = instancia;
            frm.db = db;
            frm.formOriginal = this;
            frm.painelInsercao = new Panel { Name = "formRepetivelPanel", AutoScroll = true };
            posicionar(frm, frm.painelInsercao, 13, 55, 215, 240);
            frm.setTextLabel(pict.container.titulo);
            montarComponentes(pict.container, frm.painelInsercao, frm, frm.statusBar);
            foreach (KeyValuePair<String, ValorVO> valor in valoresDaLinha(pict.container, linha))
            {
                // The row suffix is stripped from the key, so "comp7 2" fills the control named
                // comp7.
                escreverValor(controle(frm.painelInsercao, valor.Key.Split(' ')[0]), valor.Value.valor);
            }
            // This form is hidden, not closed, while the row form is open.
            this.Hide();
            frm.Show();
        }

        private void exibirPagina(int pagina)
        {
            // Pages are numbered from 1. Example: page 2 of 3 shows paginas[1], titles it "...
            // (2/3)" and enables both buttons. Disabling the buttons at either end keeps
            // paginaAtual within 1 to totalPaginas.
            paginaAtual = pagina;
            for (int i = 0; i < paginas.Count; i++)
            {
                paginas[i].Visible = i == pagina - 1;
            }
            label1.Text = container.containeres[pagina - 1].titulo + " (" + pagina + "/" + totalPaginas + ")";
            btnAnterior.Enabled = pagina > 1;
            btnProximo.Enabled = pagina < totalPaginas;
        }

        private void btnAnterior_Click(object sender, EventArgs e)
        {
            exibirPagina(paginaAtual - 1);
        }

        private void btnProximo_Click(object sender, EventArgs e)
        {
            exibirPagina(paginaAtual + 1);
        }

        private static Control controle(Control painel, String nome)
        {
            // Searches the whole control tree by name and returns the first match, or null.
            return painel.Controls.Find(nome, true).FirstOrDefault();
        }

        private static String lerValor(Control c)
        {
            // Turns each control kind into stored text. A date gives dd/MM/yyyy once it has been
            // set, a checkbox gives its own text when checked, and an option panel gives the
            // checked radio's text. A text box or combo gives its trimmed text, and anything else,
            // including null and a ListView, gives an empty string.
            if (c is DateTimePickerBlanc)
            {
                return ((DateTimePickerBlanc)c).valueChanched ? ((DateTimePickerBlanc)c).Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : "";
            }
            if (c is CheckBox)
            {
                return ((CheckBox)c).Checked ? c.Text : "";
            }
            if (c is Panel)
            {
                RadioButton marcado = c.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
                return marcado != null ? marcado.Text : "";
            }
            return c is TextBox || c is ComboBox ? c.Text.Trim() : "";
        }

        private static void escreverValor(Control c, String valor)
        {
            // Does the reverse of lerValor. An empty date leaves the picker blank, any non-empty
            // text checks a checkbox, and a radio is checked only on an exact text match. A null
            // control matches no branch and is ignored.
            if (c is DateTimePickerBlanc && valor.Length > 0)
            {
                DateTimePickerBlanc dt = (DateTimePickerBlanc)c;
                dt.Value = DateTime.ParseExact(valor, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                dt.valueChanched = true;
                dt.CustomFormat = "dd/MM/yyyy";
            }
            else if (c is CheckBox)
            {
                ((CheckBox)c).Checked = valor.Length > 0;
            }
            else if (c is Panel)
            {
                foreach (RadioButton rb in c.Controls.OfType<RadioButton>())
                {
                    rb.Checked = rb.Text == valor;
                }
            }
            else if (c is TextBox || c is ComboBox)
            {
                c.Text = valor;
            }
        }

        public ValorVO insereContainerBanco(ContainerVO container, InstanciaVO instancia, Panel painel, int linha, long containerRepetivelId)
        {
            // Reads the cont{id} control from the given panel and saves its text as the
            // container's value.
            return salvarValor("cont" + container.id, null, container, lerValor(controle(painel, "cont" + container.id)), instancia, linha, containerRepetivelId);
        }

        /// <summary>
        /// Components without a tipo are the row's latitude (52) and longitude (53), taken from the instance.
        /// </summary>
        public ValorVO insereComponenteBanco(ComponenteVO componente, InstanciaVO instancia, Panel painel, int linha, long containerRepetivelId)
        {
            // Every component without a tipo other than 52 gets the longitude.
            String texto = componente.tipo != null ? lerValor(controle(painel, "comp" + componente.id)) : "" + (componente.id == 52 ? instancia.latitude : instancia.longitude);
            return salvarValor("comp" + componente.id, componente, null, texto, instancia, linha, containerRepetivelId);
        }

        private ValorVO salvarValor(String nome, ComponenteVO componente, ContainerVO container, String texto, InstanciaVO instancia, int linha, long containerRepetivelId)
        {
            // A value needs a saved instance, so a new instance is inserted when its first value
            // is written.
            if (instancia.id <= 0)
            {
                db.insertOrUpdateInstancia(instancia, usuario);
            }
            String chave = nome + (linha > 0 ? " " + linha : "");
            // Reusing the stored ValorVO for the same key makes the database call update the
            // earlier answer rather than add another. Example: component 7 on row 2 uses the key
            // "comp7 2".
            ValorVO valor = valores.ContainsKey(chave) ? valores[chave] : new ValorVO();
            valor.valor = texto;
            valor.componente = componente;
            valor.container = container;
            valor.linha = linha;
            // Only a positive id marks the value as belonging to a repeatable container.
            valor.containerRepetivel = containerRepetivelId > 0 ? new ContainerVO { id = containerRepetivelId } : null;
            return db.insertOrUpdateValor(valor, instancia, componente, container);
        }

        private bool validarPreenchimento()
        {
            errors = new Dictionary<String, ErrorInformation>();
            // Pages are checked in order, and each failure keeps its page number.
            for (int pagina = 1; pagina <= paginas.Count; pagina++)
            {
                ContainerVO contPagina = container.containeres[pagina - 1];
                foreach (ComponenteVO comp in contPagina.componentes)
                {
                    validarPreenchimentoComponente(comp, paginas[pagina - 1], pagina);
                }
                foreach (ContainerVO filho in contPagina.containeres)
                {
                    String key = "cont" + filho.id;
                    // A required container fails when its control reads empty; repeatable
                    // containers are skipped. getTipo depends on setTipo having run in
                    // montarContainer.
                    if (filho.obrigatorio && filho.getTipo() != TipoContainer.REPETIVEL && lerValor(controle(paginas[pagina - 1], key)).Length == 0)
                    {
                        errors[key] = new ErrorInformation(null, filho, "preenchimento obrigatório", pagina);
                    }
                }
            }
            return errors.Count == 0;
        }

        private void validarPreenchimentoComponente(ComponenteVO comp, Panel painel, int pagina)
        {
            String key = "comp" + comp.id;
            String texto = lerValor(controle(painel, key));
            // Only the first failure is recorded, checked in the order required, maximum length,
            // then mask. An empty optional value skips the mask check. Regex.IsMatch accepts a
            // match anywhere in the text unless the mask is anchored.
            if (comp.obrigatorio && texto.Length == 0)
            {
                errors[key] = new ErrorInformation(comp, null, "preenchimento obrigatório", pagina);
            }
            else if (comp.tamanhoMaximo > 0 && texto.Length > comp.tamanhoMaximo)
            {
                errors[key] = new ErrorInformation(comp, null, "tamanho máximo excedido", pagina);
            }
            else if (comp.mascara != null && comp.mascara.Length > 0 && texto.Length > 0 && !new Regex(comp.mascara).IsMatch(texto))
            {
                errors[key] = new ErrorInformation(comp, null, "valor não satisfaz à mascara " + comp.mascaraDesc, pagina);
            }
        }

        private void menuItemSalvar_Click(object sender, EventArgs e)
        {
            statusBar.Text = "Salvando registro....";
            // On failure nothing is saved. Answering Yes hides this form and shows the error list.
            if (!validarPreenchimento())
            {
                DialogResult confirmacao = MessageBox.Show(rasadmob.msg_campos_obrigatorios, "Preenchimento", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                statusBar.Text = rasadmob.msg_campos_obrigatorios_short;
                if (confirmacao == DialogResult.Yes)
                {
                    RASAD_Mob.ListagemErrosForm telaErros = new RASAD_Mob.ListagemErrosForm();
                    telaErros.exibirErros();
                    this.Hide();
                    telaErros.Show();
                }
                return;
            }
            if (instancia.mode == MODO.ALTERACAO)
            {
                instancia.dhAlteracao = DateTime.Now;
            }
            // The instance row is written before its answers.
            db.insertOrUpdateInstancia(instancia, usuario);
            // Patient info already found by the CNS field is reused. Otherwise a new record
            // collects the values by component name or container title.
            InfoPacienteVO info = TFCns.infoPaciente ?? new InfoPacienteVO();
            for (int pagina = 1; pagina <= paginas.Count; pagina++)
            {
                ContainerVO contPagina = container.containeres[pagina - 1];
                // Page components and the checkboxes of check groups are saved as row-0
                // components. Repeatable containers are left to their row form, and check groups
                // are not saved as containers.
                foreach (ComponenteVO comp in contPagina.componentes.Concat(contPagina.containeres.Where(c => c.getTipo() == TipoContainer.CHECK_GROUP).SelectMany(c => c.componentes)))
                {
                    // The answer kept under the component's key is replaced by what the database
                    // call returned.
                    ValorVO valor = valores["comp" + comp.id] = insereComponenteBanco(comp, instancia, paginas[pagina - 1], 0, 0);
                    info.setValorPorComponente(comp.nome, valor);
                }
                foreach (ContainerVO filho in contPagina.containeres.Where(c => c.getTipo() != TipoContainer.REPETIVEL && c.getTipo() != TipoContainer.CHECK_GROUP))
                {
                    ValorVO valor = valores["cont" + filho.id] = insereContainerBanco(filho, instancia, paginas[pagina - 1], 0, 0);
                    info.setValorPorComponente(filho.titulo, valor);
                }
            }
            db.insertUpdateInfoPaciente(info);
            // salvo is set before Close so that the Closing handler does not ask for confirmation.
            salvo = true;
            this.Close();
        }

        private void menuItemCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void NovaInstanciaForm_Closing(object sender, CancelEventArgs e)
        {
            if (salvo)
            {
                return;
            }
            // Any close that does not follow a save asks first, and answering No cancels it.
            DialogResult confirmacao = MessageBox.Show(rasadmob.msg_confirmar_sair_inclusao_instancia, "Sair do formulário", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (confirmacao != DialogResult.Yes)
            {
                e.Cancel = true;
            }
            else if (instancia.mode == MODO.INCLUSAO && instancia.id > 0)
            {
                // a new record saved only by its repeatable rows
                db.deleteInstanciaNaoEnviada(instancia.id);
            }
        }

        private void inputPanel1_EnabledChanged(object sender, EventArgs e)
        {
            foreach (Panel p in paginas)
            {
                // While the soft keyboard is shown, each page shrinks so it ends where the input
                // panel starts. When the keyboard hides, the page goes back to a height of 300.
                p.Height = inputPanel1.Enabled ? this.ClientSize.Height - inputPanel1.Bounds.Height - p.Top : 300;
            }
        }
    }
}
