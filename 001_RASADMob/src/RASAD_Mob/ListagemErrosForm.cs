/*
 * Shows validation errors in a three-column list of field, page and message. The error set comes
 * from NovaInstanciaForm.errors unless setParametros supplies another one, along with the form to
 * return to. exibirErros must be called afterwards to fill the list. Closing shows that form, or
 * NovaInstanciaForm.actualForm when none was given.
 */
namespace RASAD_Mob
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using QuestionariosTorroLor;
    using br.gov.torrolor.questionarios.mobile.entidade;
    
    /// <summary>
    /// Descrição resumida de ListagemErrosForm.
    /// </summary>
    public class ListagemErrosForm : Form
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ListView lvErros;
        /// <summary>
        /// Takes the dictionary held in the static field when the form is built; setParametros
        /// replaces it.
        /// </summary>
        private Dictionary<String, ErrorInformation> errors = NovaInstanciaForm.errors;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        /// <summary>
        /// Form to show again on close; null means NovaInstanciaForm.actualForm.
        /// </summary>
        private Form defaultForm;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && this.components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvErros = new System.Windows.Forms.ListView();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lvErros
            // 
            this.lvErros.BackColor = System.Drawing.Color.White;
            this.lvErros.Location = new System.Drawing.Point(4, 28);
            this.lvErros.Name = "lvErros";
            this.lvErros.Size = new System.Drawing.Size(233, 307);
            this.lvErros.TabIndex = 0;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "voltar";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // ListagemErrosForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(245)))), ((int)(((byte)(171)))));
            this.ClientSize = new System.Drawing.Size(240, 380);
            this.Controls.Add(this.lvErros);
            this.Menu = this.mainMenu1;
            this.Name = "ListagemErrosForm";
            this.Text = "Erros";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ListagemErrosForm_Closing);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Construtor
        /// </summary>
        public ListagemErrosForm()
        {
            InitializeComponent();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ListagemErrosForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Dispose();
            if (this.defaultForm != null) this.defaultForm.Show(); else NovaInstanciaForm.actualForm.Show();
        }

        public void setParametros(Form dfForm, Dictionary<String, ErrorInformation> err)
        {
            this.defaultForm = dfForm;
            this.errors = err;
        }

        /// <summary>
        /// Adds the three columns on every call, so it should run once per form; rows follow the
        /// dictionary's value order.
        /// </summary>
        public void exibirErros()
        {
            ColumnHeader column = new ColumnHeader();
            column.Text = "campo";
            this.lvErros.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "página";
            this.lvErros.Columns.Add(column);

            column = new ColumnHeader();
            column.Text = "mensagem";

            this.lvErros.Columns.Add(column);
            this.lvErros.View = View.Details;

            foreach (ErrorInformation error in this.errors.Values)
            {
                String[] row = new String[3];
            // An error on a field shows the component name; an error without a component shows its
            // container's title.
            if(error.componente != null) {
                row[0] = error.componente.nome;
            } else {
                    row[0] = error.container.titulo;
                }
                // The page number becomes text by concatenation with an empty string.
                row[1] = "" + error.pagina;
                row[2] = error.errorMessage;
                this.lvErros.Items.Add(new ListViewItem(row));
            }
        }
    }
}
