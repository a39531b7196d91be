/*
 * Saves one row of a repeatable group of questionnaire fields that the calling form has laid out
 * in painelInsercao. On Save it checks those fields and has formOriginal write each value to the
 * database under a row number. It caches each saved value in the static NovaInstanciaForm.valores,
 * rebuilds the caller's listBoxRep from the database and returns to the caller. If the check
 * fails, it highlights the failing text boxes, offers an error list and stays open. Before Save
 * the caller must set container, numLinha, instancia, db, formOriginal, painelInsercao and
 * listBoxRep. Closing or cancelling asks for confirmation, disposes this form and shows
 * formOriginal again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using Microsoft.WindowsCE.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.util;
using System.Timers;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.util;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using System.Text.RegularExpressions;


namespace QuestionariosTorroLor
{
    public class ValoresRepetiveisForm : Form
    {
        private IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private Label label1;
        private InputPanel inputPanel1;
        private Button btnSalvar;
        private Button btnCancelar;
        public StatusBar statusBar;

        private GPSReader m_rTh;
        /// <summary>
        /// The repeatable container being filled; its own components and child containers decide
        /// what is validated and inserted.
        /// </summary>
        public ContainerVO container;
        /// <summary>
        /// ListView owned by the calling screen; it is cleared and refilled here after a successful
        /// save.
        /// </summary>
        public ListView listBoxRep;
        /// <summary>
        /// Row to write; 0 means a new row placed after the highest row already stored for this
        /// instance and container.
        /// </summary>
        public int numLinha;
        public InstanciaVO instancia;
        public DBHelper db;
        /// <summary>
        /// Calling form: it performs the database inserts and is shown again when this form closes.
        /// </summary>
        public NovaInstanciaForm formOriginal;
        /// <summary>
        /// Panel whose input controls, named "comp" plus the component id, are read during
        /// validation and passed to the insert methods.
        /// </summary>
        public Panel painelInsercao;

        private String m_port = "COM5";
        /// <summary>
        /// Validation failures keyed by control name; replaced on every validation, then used to
        /// colour text boxes and handed to the error listing form.
        /// </summary>
        private Dictionary<String, ErrorInformation> errors = new Dictionary<String, ErrorInformation>();

        public ValoresRepetiveisForm()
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
            this.btnSalvar = new Button();
            this.btnCancelar = new Button();
            this.statusBar = new StatusBar();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuItem2);
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.Text = "Ações";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Salvar";
            this.menuItem2.Click += new EventHandler(this.menuItemSalvar_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Cancelar";
            this.menuItem3.Click += new EventHandler(this.menuItemCancelar_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 13F, FontStyle.Regular);
            this.label1.ForeColor = SystemColors.ControlDarkDark;
            this.label1.Location = new Point(13, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(200, 20);
            this.label1.Text = "Formulários disponíveis";
            // 
            // inputPanel1
            // 
            this.inputPanel1.EnabledChanged += new EventHandler(this.inputPanel1_EnabledChanged);
            // 
            // btnSalvar
            // 
            this.btnSalvar.BackColor = SystemColors.ActiveCaption;
            this.btnSalvar.ForeColor = SystemColors.AppWorkspace;
            this.btnSalvar.Location = new Point(118, 299);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(94, 23);
            this.btnSalvar.TabIndex = 6;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.Click += new EventHandler(this.menuItemSalvar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = SystemColors.ActiveCaption;
            this.btnCancelar.ForeColor = SystemColors.AppWorkspace;
            this.btnCancelar.Location = new Point(12, 299);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(94, 23);
            this.btnCancelar.TabIndex = 5;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.Click += new EventHandler(this.menuItemCancelar_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new Point(0, 358);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new Size(240, 22);
            // 
            // ValoresRepetiveisForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 380);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusBar);
            this.Menu = this.mainMenu1;
            this.Name = "ValoresRepetiveisForm";
            this.Text = "Valores Repetíveis";
            this.Closing += new CancelEventHandler(this.ValoresRepetiveisForm_Closing);
            this.ResumeLayout(false);
        }

        public void parse(String readed)
        {
            parseAndDraw(readed);

        }

        /// <summary>
        /// Reads NMEA text line by line and splits each line on commas. Only $GPRMC sentences do
        /// anything: fields 3 and 5, the latitude and longitude, are shown raw without their
        /// hemisphere letters. Other sentences and empty lines are ignored.
        /// </summary>
        public void parseAndDraw(String s)
        {
            foreach (String msg in s.Split('\n'))
            {
                String[] items = msg.Split(',');

                switch (items[0].Trim())
                {
                    case "$GPGSV": /* status */
                        break;
                    case "$GPGSA": /* check status */
                        break;
                    case "$GPRMC": /* data */
                        MessageBox.Show("Latitude: " + items[3] + ", Longitude: " + items[5]);
                        break;

                }
            }
        }

        /// <summary>
        /// Runs for every close, including the system close button: the form closes only after the
        /// user confirms, and then fecharPagina shows the caller again.
        /// </summary>
        private void ValoresRepetiveisForm_Closing(object sender, CancelEventArgs e)
        {
            if (confirmaFechamento())
            {
                fecharPagina();
            }
            else
            {
                e.Cancel = true;
            }
        }

        public void setTextLabel(String txt)
        {
            label1.Text = txt;
        }

        /// <summary>
        /// Shared by the Save menu item and the Save button.
        /// </summary>
        private void menuItemSalvar_Click(object sender, EventArgs e)
        {
            statusBar.Text = "Salvando ação....";
            // Forces a repaint so the status text appears before the synchronous database work
            // blocks the UI thread.
            this.Invoke(new Action(this.Update));
            if (manipulaInclusaoContainerRepetivel(this.container, this.numLinha))
            { //atualiza tela prévia
                // After saving, the adapter reloads the container's rows for this instance from
                // db; its header sets the column count for every row.
                ValoresRepetiveisListAdapter adpt = new ValoresRepetiveisListAdapter(this.instancia, this.container, this.db);
                listBoxRep.Items.Clear();
                listBoxRep.Columns.Clear();
                String[] cols = adpt.getHeader();
                // Holds the longest text length seen in each column, used later to size the
                // columns.
                int[] sizeCol = new int[cols.Length];
                foreach (String c in cols)
                {
                    ColumnHeader col = new ColumnHeader();
                    col.Text = c;
                    listBoxRep.Columns.Add(col);
                }
                int count = 0;
                for (int i = 0; i < adpt.getCount(); i++)
                {
                    // Column 0 holds the row number, so the values start at index 1.
                    count = 1;
                    String[] arr = new string[cols.Length];
                    // The row number comes from the first value of the row; this assumes every row
                    // has at least one value.
                    arr[0] = adpt.getItemRepresentado(i).valores.ElementAt(0).linha + "";
                    if (sizeCol[0] < arr[0].Length)
                    {
                        sizeCol[0] = arr[0].Length;
                    }
                    foreach (ValorVO v in adpt.getItemRepresentado(i).valores)
                    {
                        arr[count] = v.valor;
                        if (sizeCol[count] < v.valor.Length)
                        {
                            sizeCol[count] = v.valor.Length;
                        }
                        count++;
                        // Stops once every header column is filled, so a row with more values than
                        // columns is cut off instead of overrunning arr.
                        if (count >= arr.Length) break;
                    }
                    listBoxRep.Items.Add(new ListViewItem(arr));
                }
                count = 0;
                foreach (ColumnHeader col in listBoxRep.Columns)
                {
                    // Width is 12 pixels per character of the longest cell, but at least 10 per
                    // header character. Example: longest cell "12345" gives 60, header "Nome"
                    // gives 40, so the width is 60.
                    col.Width = sizeCol[count++] * 12;
                    if (col.Width < col.Text.Length * 10)
                        col.Width = col.Text.Length * 10;
                }
                ValoresRepetiveisListAdapter.limpaValoresOrg();
                fecharPagina();
            }
            else
            {

                statusBar.Text = "";
                this.Invoke(new Action(this.Update));
            }

        }



        /// <summary>
        /// Returns false only when validation fails. A null container returns true without saving
        /// anything, so Save still closes the form.
        /// </summary>
        private bool manipulaInclusaoContainerRepetivel(ContainerVO containerManipulado, int numLinha)
        {
            bool validacao = true;
            if (containerManipulado != null)
            {
                containerManipulado.setTipo();
                int lin = numLinha;
                // Example: if the highest stored row is 3, the new row is written as 4.
                if (numLinha == 0)
                {
                    lin = db.getMaiorLinhaPorInstancia(instancia.id, containerManipulado.id);
                    lin++;

                }
                if (validarPreenchimento(containerManipulado, lin) == true)
                {


                    foreach (ContainerVO cont in containerManipulado.containeres)
                    {
                        cont.setTipo();
                        // A child container with a recognised type other than CHECK_GROUP is
                        // stored as a single value. A CHECK_GROUP stores one value per component.
                        // Children of the default type are skipped.
                        if (cont.getTipo() != default(TipoContainer) && cont.getTipo() != TipoContainer.CHECK_GROUP)
                        {

                            ValorVO valor = this.formOriginal.insereContainerBanco(cont, instancia, painelInsercao, lin, containerManipulado.id);
                            if (valor != null && valor.id != null && valor.id > 0)
                            {

                                // The cache key joins prefix, id and row with a space. For
                                // example, container 7 in row 2 becomes "cont7 2". Saving the same
                                // row again overwrites the cached entry.
                                valor.chaveMapValores = "cont" + cont.id + " " + lin;

                                NovaInstanciaForm.valores[valor.chaveMapValores] = valor;
                            }
                        }
                        else if (cont.getTipo() == TipoContainer.CHECK_GROUP)
                        {
                            foreach (ComponenteVO comp in cont.componentes)
                            {
                                ValorVO valor = this.formOriginal.insereComponenteBanco(comp, instancia, painelInsercao, lin, containerManipulado.id);
                                if (valor != null && valor.id != null && valor.id > 0)
                                {

                                    valor.chaveMapValores = "comp" + comp.id + " " + lin;
                                    NovaInstanciaForm.valores[valor.chaveMapValores] = valor;
                                }
                            }
                        }
                    }
                    foreach (ComponenteVO comp in containerManipulado.componentes)
                    {
                        ValorVO valor = this.formOriginal.insereComponenteBanco(comp, instancia, painelInsercao, lin, containerManipulado.id);
                        if (valor != null && valor.id != null && valor.id > 0)
                        {

                            valor.chaveMapValores = "comp" + comp.id + " " + lin;

                            NovaInstanciaForm.valores[valor.chaveMapValores] = valor;
                        }
                    }

                    // Latitude and Longitude are not part of the container. They are built here
                    // with fixed ids 52 and 53 and inserted for every saved row.
                    ComponenteVO compLatitude = new ComponenteVO();
                    compLatitude.id = 52;
                    compLatitude.nome = "Latitude";
                    compLatitude.descricao = "Latitude";
                    ValorVO valorLatitude = this.formOriginal.insereComponenteBanco(compLatitude, instancia, painelInsercao, lin, containerManipulado.id);
                    if (valorLatitude != null && valorLatitude.id != null && valorLatitude.id > 0)
                    {

                        valorLatitude.chaveMapValores = "comp" + compLatitude.id + " " + lin;

                        NovaInstanciaForm.valores[valorLatitude.chaveMapValores] = valorLatitude;
                    }
                    ComponenteVO compLongitude = new ComponenteVO();
                    compLongitude.id = 53;
                    compLongitude.nome = "Longitude";
                    compLongitude.descricao = "Longitude";
                    ValorVO valorLongitude = this.formOriginal.insereComponenteBanco(compLongitude, instancia, painelInsercao, lin, containerManipulado.id);
                    if (valorLongitude != null && valorLongitude.id != null && valorLongitude.id > 0)
                    {

                        valorLongitude.chaveMapValores = "comp" + compLongitude.id + " " + lin;

                        NovaInstanciaForm.valores[valorLongitude.chaveMapValores] = valorLongitude;
                    }
                }
                else
                {
                    validacao = false;
                    // Looks only among this form's direct children; if no panel has that name, the
                    // cast yields null and the highlighting step returns early.
                    marcarComponentesErro((Panel)getControlPorNome(this, "formRepetivelPanel"));
                    String msg = RASAD_Mob.Properties.rasadmob.msg_campos_obrigatorios;
                    DialogResult confirmacao = MessageBox.Show(msg, "Preenchimento", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    setStatusBarText(RASAD_Mob.Properties.rasadmob.msg_campos_obrigatorios_short);
                    // Answering Yes hides this form and opens the error list, which is given this
                    // form and the errors dictionary.
                    if (confirmacao == DialogResult.Yes)
                    {
                        RASAD_Mob.ListagemErrosForm telaErros = new RASAD_Mob.ListagemErrosForm();
                        telaErros.setParametros(this, errors);
                        telaErros.exibirErros();
                        this.Hide();
                        telaErros.Show();
                    }
                }
            }
            return validacao;

        }

        public void setStatusBarText(String statusText)
        {
            statusBar.Text = statusText;
        }

        /// <summary>
        /// Checks only the direct children of cntr, not nested ones, and returns the first control
        /// with a matching name, or null.
        /// </summary>
        private Control getControlPorNome(Control cntr, String nome)
        {
            Control retorno = null;
            foreach (Control cont in cntr.Controls)
            {
                if (cont.Name == nome)
                {
                    retorno = cont;
                    break;
                }
            }
            return retorno;
        }

        /// <summary>
        /// All text boxes are first reset to white, so highlights from an earlier failed save do
        /// not remain. Then each error key whose name matches a text box turns that box pink.
        /// </summary>
        private void marcarComponentesErro(Panel actForm)
        {
            if (actForm == null)
            {
                return;
            }

            foreach (Control cont in actForm.Controls)
            {
                if (cont is TextBox)
                {
                    ((TextBox)cont).BackColor = Color.White;
                }
            }
            TextBox t;
            foreach (String key in errors.Keys)
            {
                foreach (Control cont in actForm.Controls)
                {
                    if (cont is TextBox)
                    {
                        t = (TextBox)cont;
                        if (t.Name == key)
                        {
                            t.BackColor = Color.LightPink;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks every field and does not stop at the first failure, so errors holds every
        /// problem. It covers the container's own components, each child container's components and
        /// the required status of each typed grandchild container. A grandchild is looked up in
        /// NovaInstanciaForm.valores by "cont" plus its id, with no row suffix. A missing, null or
        /// blank entry counts as unfilled.
        /// </summary>
        private bool validarPreenchimento(ContainerVO containerManipulado, int ultimaLinha)
        {
            errors = new Dictionary<String, ErrorInformation>();
            bool retorno = true;
            String key;
            foreach (ComponenteVO compTmp in containerManipulado.componentes)
            {
                key = "comp" + compTmp.id;
                if (!validarPreenchimentoComponente(compTmp, key, 0))
                {
                    retorno = false;
                }
            }

            String auxKeyCont;
            foreach (ContainerVO contFilho in containerManipulado.containeres)
            {
                foreach (ComponenteVO compTmp in contFilho.componentes)
                {
                    auxKeyCont = "comp" + compTmp.id;
                    if (!validarPreenchimentoComponente(compTmp, auxKeyCont, 0))
                    {
                        retorno = false;
                    }
                }
                foreach (ContainerVO contFilhoRep in contFilho.containeres)
                {
                    contFilhoRep.setTipo();
                    if (contFilhoRep.getTipo() == default(TipoContainer))
                    {
                        continue;
                    }
                    auxKeyCont = "cont" + contFilhoRep.id;
                    if (contFilhoRep.obrigatorio)
                    {
                        if (!(NovaInstanciaForm.valores.ContainsKey(auxKeyCont) && NovaInstanciaForm.valores[auxKeyCont] != null && NovaInstanciaForm.valores[auxKeyCont].valor.Trim().Length > 0))
                        {
                            errors[auxKeyCont] = new ErrorInformation(null, contFilho, "preenchimento obrigatório", 0);
                            retorno = false;
                        }
                    }

                }
            }
            return retorno;
        }


        /// <summary>
        /// Applies at most one rule per component, in this order: required but empty, longer than
        /// tamanhoMaximo, then mask. For example, a required empty box is reported as required and
        /// never reaches the mask check. Controls that are missing or are not TextBoxes pass the
        /// first two rules. Empty text skips the mask check.
        /// </summary>
        private bool validarPreenchimentoComponente(ComponenteVO comp, String key, int pagina)
        {
            bool retorno = true;
            if (comp.obrigatorio && getControlPorNome(painelInsercao, key) != null && getControlPorNome(painelInsercao, key) is TextBox && ((TextBox)getControlPorNome(painelInsercao, key)).Text.Trim().Length == 0)
            {
                errors[key] = new ErrorInformation(comp, null, "preenchimento obrigatório", pagina);
                retorno = false;
            }
            else if (comp.tamanhoMaximo > 0 && getControlPorNome(painelInsercao, key) is TextBox && ((TextBox)getControlPorNome(painelInsercao, key)).Text.Trim().Length > 0 && ((TextBox)getControlPorNome(painelInsercao, key)).Text.Trim().Length > comp.tamanhoMaximo)
            {
                errors[key] = new ErrorInformation(comp, null, "tamanho máximo excedido", pagina);
                retorno = false;
            }
            else if (comp.mascara != null && comp.mascara.Length > 0)
            {
                // The mask is compiled on every call. IsMatch finds a match anywhere in the text
                // unless the pattern is anchored, and an invalid pattern throws.
                Regex r = new Regex(comp.mascara);
                if (getControlPorNome(painelInsercao, key) is TextBox)
                {
                    if (((TextBox)getControlPorNome(painelInsercao, key)).Text.Trim().Length > 0 && !r.IsMatch(((TextBox)getControlPorNome(painelInsercao, key)).Text.Trim()))
                    {
                        errors[key] = new ErrorInformation(comp, null, "valor não satisfaz à mascara " + comp.mascaraDesc, pagina);
                        retorno = false;
                    }
                }
                else if (getControlPorNome(painelInsercao, key) is DateTimePickerBlanc)
                {
                    if (((DateTimePickerBlanc)getControlPorNome(painelInsercao, key)).Text.Trim().Length > 0 && !r.IsMatch(((DateTimePickerBlanc)getControlPorNome(painelInsercao, key)).Text.Trim()))
                    {
                        errors[key] = new ErrorInformation(comp, null, "valor não satisfaz à mascara " + comp.mascaraDesc, pagina);
                        retorno = false;
                    }
                }
            }

            return retorno;
        }

        private bool confirmaFechamento()
        {
            String msg = RASAD_Mob.Properties.rasadmob.msg_confirmar_sair_operacao_repetivel;
            DialogResult confirmacao = MessageBox.Show(msg, "Sair da operação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            return (confirmacao == DialogResult.Yes);
        }

        /// <summary>
        /// The form is disposed before the caller is shown, so it cannot be reopened; a new
        /// instance is needed for another row.
        /// </summary>
        private void fecharPagina()
        {
            this.Dispose();
            formOriginal.Show();
        }

        private void menuItemCancelar_Click(object sender, EventArgs e)
        {
            if (confirmaFechamento())
            {
                fecharPagina();
            }
        }

        /// <summary>
        /// Runs when the on-screen keyboard opens or closes and resizes the fields panel to fit.
        /// With the keyboard up, the panel moves to the top and fills the form height minus the
        /// keyboard minus 5. For example, 320 − 80 − 5 = 235. The label is hidden while the
        /// keyboard is up. With the keyboard down, the panel returns to (13,55) at 215×256.
        /// </summary>
        private void inputPanel1_EnabledChanged(object sender, EventArgs e)
        {
            Panel p = null;
            Control.ControlCollection controles = this.Controls;
            Point pointInicial = new Point(13, 55);
            Size sizeInicial = new Size(215, 256);
            foreach (Control c in controles)
            {
                if (c.Name == ("formRepetivelPanel"))
                {
                    p = (Panel)c;
                    break;
                }
            }
            if (inputPanel1.Enabled)
            {
                pointInicial = new Point(13, 4);
                sizeInicial = new Size(215, this.Height - inputPanel1.Bounds.Height - 5);
                label1.Hide();
            }
            else
            {
                label1.Show();
            }
            if (p != null)
            {
                p.Size = sizeInicial;
                p.Location = pointInicial;
            }
        }
    }
}
