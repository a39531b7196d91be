/*
 * Shows a list of lookup entries (CID, occupation, service, procedure, classification, race,
 * nationality or tribe) and writes the chosen one back into a caller's text box and optional
 * label. The list is filled by one carregaListagem method, which stores the target text box, label
 * and owner form, fills the ListView from DBHelper or a fixed list, and sets flagCid to the
 * matching mode. On Seleciona, btnSelect_Click uses flagCid to decide whether to re-query the
 * database for the chosen code or copy the row text, then refreshes the owner and closes. Closing
 * disposes the form, so each instance serves one pick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas;

public class CidListForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Selection modes kept in flagCid. btnSelect_Click switches on them to choose how the picked
    /// row is written back: CID, occupation, service, procedure and classification re-query the
    /// database, while race, nationality and tribe copy the row text.
    /// </summary>
    private const int FLAG_CID = 1;

    private const int FLAG_OCUPACAO = 2;

    private const int FLAG_SERVICO = 3;

    private const int FLAG_PROCEDIMENTO = 4;

    private const int FLAG_CLASSIFICACAO = 5;

    private const int FLAG_RACA = 6;

    private const int FLAG_NACIONALIDADES = 7;

    private const int FLAG_TRIBO = 8;

    private IContainer? components;

    private MainMenu? mainMenu1;

    private Button? btnCancel;

    private Button? btnSelect;

    private ListView? lvCids;

    /// <summary>
    /// Text box that receives the picked code or text. It is also the source of the search text
    /// each loader queries.
    /// </summary>
    private TextBox? campoTexto;

    /// <summary>
    /// Optional label that gets the picked entry's name. It is left untouched when null and is not
    /// used by the race, nationality and tribe modes.
    /// </summary>
    private Label? lblTxto;

    /// <summary>
    /// Form refreshed through Invoke after a pick. Every loader sets it, and btnSelect_Click needs
    /// it non-null.
    /// </summary>
    private Form? owner;

    /// <summary>
    /// Stays FLAG_CID unless a loader sets another mode, so carregaListagemCid needs no assignment
    /// of its own.
    /// </summary>
    private int flagCid = FLAG_CID;

    public CidListForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the two buttons under the list view and wires the click and closing handlers. The
    /// list has no columns until a loader adds them.
    /// </summary>
    private void InitializeComponent()
    {
        mainMenu1 = new MainMenu();
        btnCancel = new Button();
        btnSelect = new Button();
        lvCids = new ListView();
        SuspendLayout();
        btnCancel.BackColor = SystemColors.ActiveCaption;
        btnCancel.ForeColor = Color.White;
        btnCancel.Location = new Point(18, 295);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new Size(94, 23);
        btnCancel.TabIndex = 0;
        btnCancel.Text = "Cancela";
        btnCancel.Click += btnCancel_Click;
        btnSelect.BackColor = SystemColors.ActiveCaption;
        btnSelect.ForeColor = Color.White;
        btnSelect.Location = new Point(124, 295);
        btnSelect.Name = "btnSelect";
        btnSelect.Size = new Size(94, 23);
        btnSelect.TabIndex = 1;
        btnSelect.Text = "Seleciona";
        btnSelect.Click += btnSelect_Click;
        lvCids.Location = new Point(4, 4);
        lvCids.Name = "lvCids";
        lvCids.Size = new Size(233, 285);
        lvCids.TabIndex = 2;
        lvCids.SelectedIndexChanged += listCids_SelectedIndexChanged;
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        AutoScroll = true;
        BackColor = Color.FromArgb(252, 245, 171);
        ClientSize = new Size(240, 380);
        Controls.Add(lvCids);
        Controls.Add(btnSelect);
        Controls.Add(btnCancel);
        Menu = mainMenu1;
        Name = "CidListForm";
        Text = "Escolha o CID";
        Closing += CidListForm_Closing;
        ResumeLayout(false);
    }

    /// <summary>
    /// Searches CIDs by the trimmed text of the target box and shows code and name columns. flagCid
    /// is left as it is, which is FLAG_CID on a fresh form.
    /// </summary>
    public void carregaListagemCid(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        // An empty box passes an empty code, so what is listed then depends on DBHelper's search.
        List<CidVO> listaCids = DBHelper.getInstance().getListaCidsPorCodigo(campoTexto.Text.Trim());
        var header = new ColumnHeader { Text = "No. CID" };
        lvCids.Columns.Add(header);
        header = new ColumnHeader
        {
            Text = "Nome"
        };
        lvCids.Columns.Add(header);
        lvCids.View = View.Details;
        foreach (CidVO cid in listaCids)
        {
            string[] itemCid = { cid.coCid, cid.noCid };
            lvCids.Items.Add(new ListViewItem(itemCid));
        }
    }

    public void carregaListagemOcupacoes(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        // Unlike the CID loader, the occupation, service and procedure loaders pass the text
        // untrimmed.
        string cbo = campoTexto.Text;
        List<OcupacaoVO> listaOcupacoes = DBHelper.getInstance().getListaOcupacoesPorCodigo(cbo);
        var header = new ColumnHeader { Text = "No. Ocupação" };
        lvCids.Columns.Add(header);
        header = new ColumnHeader
        {
            Text = "Nome"
        };
        lvCids.Columns.Add(header);
        lvCids.View = View.Details;
        foreach (OcupacaoVO cid in listaOcupacoes)
        {
            string[] itemCid = { cid.coOcupacao, cid.noOcupacao };
            lvCids.Items.Add(new ListViewItem(itemCid));
        }

        // Each loader sets its mode after filling the list, so btnSelect_Click reads the pick back
        // with the matching lookup.
        flagCid = FLAG_OCUPACAO;
    }

    public void carregaListagemServicos(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        string codigo = campoTexto.Text;
        List<ServicoVO> listaServicos = DBHelper.getInstance().getListaServicoPorCodigo(codigo);
        var header = new ColumnHeader { Text = "No. Serviço" };
        lvCids.Columns.Add(header);
        header = new ColumnHeader
        {
            Text = "Nome"
        };
        lvCids.Columns.Add(header);
        lvCids.View = View.Details;
        foreach (ServicoVO cid in listaServicos)
        {
            string[] itemCid = { cid.coServico, cid.noServico };
            lvCids.Items.Add(new ListViewItem(itemCid));
        }

        flagCid = FLAG_SERVICO;
    }

    public void carregaListagemProcedimentos(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        string codigo = campoTexto.Text;
        List<ProcedimentoVO> listaProcedimentos = DBHelper.getInstance().getListaProcedimentosPorCodigo(codigo);
        var header = new ColumnHeader { Text = "No. Procedimento" };
        lvCids.Columns.Add(header);
        header = new ColumnHeader
        {
            Text = "Nome"
        };
        lvCids.Columns.Add(header);
        lvCids.View = View.Details;
        foreach (ProcedimentoVO cid in listaProcedimentos)
        {
            string[] itemCid = { cid.coProcedimento, cid.noProcedimento };
            lvCids.Items.Add(new ListViewItem(itemCid));
        }

        flagCid = FLAG_PROCEDIMENTO;
    }

    /// <summary>
    /// Fills one column with six fixed values and needs no database. On pick, the row text is
    /// copied as it stands.
    /// </summary>
    public void carregaListagemRacas(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        var header = new ColumnHeader { Text = "Raca" };
        lvCids.Columns.Add(header);
        header = new ColumnHeader();
        lvCids.View = View.Details;
        lvCids.Items.Add(new ListViewItem("BRANCA"));
        lvCids.Items.Add(new ListViewItem("PRETA"));
        lvCids.Items.Add(new ListViewItem("PARDA"));
        lvCids.Items.Add(new ListViewItem("AMARELA"));
        lvCids.Items.Add(new ListViewItem("INDIGENA"));
        lvCids.Items.Add(new ListViewItem("SEM INFORMAÇÃO")); //todos os nomes inseridos no list devem estar em maiúsculo
        flagCid = FLAG_RACA;
    }

    public void carregaListagemNacionalidades(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        var header = new ColumnHeader { Text = "Nacionalidade" };
        lvCids.Columns.Add(header);
        header = new ColumnHeader();
        lvCids.View = View.Details;
        // Lists nationality descriptions matching the target box's text in one column. No label is
        // written on pick.
        List<string> nacionalidades = DBHelper.getInstance().getListaDsNacionalidade(campoTextoResponsavel.Text);
        foreach (string nacionalidade in nacionalidades) lvCids.Items.Add(new ListViewItem(nacionalidade));
        flagCid = FLAG_NACIONALIDADES;
    }

    public void carregaListagemTribos(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        var header = new ColumnHeader { Text = "Tribo" };
        lvCids.Columns.Add(header);
        header = new ColumnHeader();
        lvCids.View = View.Details;
        // Tribes are listed the same way as nationalities: one column of strings from DBHelper,
        // matched on the target's text.
        List<string> tribos = DBHelper.getInstance().getListaTribos(campoTextoResponsavel.Text);
        foreach (string tribo in tribos) lvCids.Items.Add(new ListViewItem(tribo));
        flagCid = FLAG_TRIBO;
    }

    /// <summary>
    /// Searches CIDs allowed for the procedure in the TFCid10's procedimento box, also filtered by
    /// the target's own text. The target must be a TFCid10, or the cast throws
    /// InvalidCastException.
    /// </summary>
    public void carregaListagemCidsPorPrcedimento(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        var campoProcedimentoTextBox = ((TFCid10)campoTextoResponsavel).procedimento;
        // Requires procedure text of 9 or more characters. For example, an 8-character code shows
        // the warning and closes the form, which the Closing handler then disposes.
        if (campoProcedimentoTextBox.Text != string.Empty && campoProcedimentoTextBox.Text.Length > 8)
        {
            List<CidVO> listaCids =
                DBHelper.getInstance().getListaCidsPorCodigoProcedimento(campoTexto.Text, campoProcedimentoTextBox.Text);
            var header = new ColumnHeader { Text = "No. CID" };
            lvCids.Columns.Add(header);
            header = new ColumnHeader
            {
                Text = "Nome"
            };
            lvCids.Columns.Add(header);
            lvCids.View = View.Details;
            foreach (CidVO cid in listaCids)
            {
                string[] itemCid = { cid.coCid, cid.noCid };
                lvCids.Items.Add(new ListViewItem(itemCid));
            }

            flagCid = FLAG_CID;
        }
        else
        {
            MessageBox.Show("É necessário indicar o código da ação realizada", "Preenchimento obrigatório");
            Close();
        }
    }

    /// <summary>
    /// Lists classifications for the service code in the TFClassificacao's servico box, filtered by
    /// the target's text. The cast requires a TFClassificacao target.
    /// </summary>
    public void carregaListagemClassificacoesPorCodigoServico(TextBox campoTextoResponsavel, Label lbl, Form owner)
    {
        campoTexto = campoTextoResponsavel;
        this.owner = owner;
        lblTxto = lbl;
        var campoClassificacaoTextBox = ((TFClassificacao)campoTextoResponsavel).servico;
        // An empty service code shows a warning and closes the form instead. Any non-empty code is
        // accepted with no length check.
        if (campoClassificacaoTextBox.Text != string.Empty)
        {
            List<ServicoClassificacaoVO> listaClassificaoes =
                DBHelper.getInstance().getListaClassificacoesPorCodigoServico(campoTexto.Text, campoClassificacaoTextBox.Text);
            var header = new ColumnHeader { Text = "No. Classificação" };
            lvCids.Columns.Add(header);
            header = new ColumnHeader
            {
                Text = "Nome"
            };
            lvCids.Columns.Add(header);
            lvCids.View = View.Details;
            foreach (ServicoClassificacaoVO cid in listaClassificaoes)
            {
                string[] itemCid = { cid.coClassificacao, cid.noClassificacao };
                lvCids.Items.Add(new ListViewItem(itemCid));
            }

            flagCid = FLAG_CLASSIFICACAO;
        }
        else
        {
            MessageBox.Show("É necessário indicar o código do serviço", "Preenchimento obrigatório");
            Close();
        }
    }

    private void listCids_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Closes without touching the target box or label.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void CidListForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Disposing on Closing frees the controls as soon as the window closes, so the same
        // instance cannot be shown again.
        Dispose();
    }

    /// <summary>
    /// Writes the selected row back to the target and closes.
    /// </summary>
    private void btnSelect_Click(object sender, EventArgs e)
    {
        // With nothing selected, the click does nothing and the form stays open.
        if (lvCids!.SelectedIndices.Count > 0)
        {
            // Only the first selected row is used, even if several are selected.
            int index = lvCids.SelectedIndices[0];
            switch (flagCid)
            {
                // CID, occupation, service, procedure and classification follow one pattern:
                // re-query by the selected row's code, take the first row returned, write its code
                // to the box, and write its name to the label and show the label.
                case FLAG_CID:
                {
                    string codigo = lvCids.Items[index].Text;
                    List<CidVO> cids = DBHelper.getInstance().getListaCidsPorCodigo(codigo);
                    CidVO cid = cids[0];
                    campoTexto!.Text = cid.coCid;
                    if (lblTxto != null)
                    {
                        lblTxto.Text = cid.noCid;
                        lblTxto.Show();
                    }

                    break;
                }
                case FLAG_OCUPACAO:
                {
                    string codigo = lvCids.Items[index].Text;
                    List<OcupacaoVO> ocupacoes = DBHelper.getInstance()
                        .getListaOcupacoesPorCodigo(codigo);
                    OcupacaoVO ocupacao = ocupacoes[0];
                    campoTexto!.Text = ocupacao.coOcupacao;
                    if (lblTxto != null)
                    {
                        lblTxto.Text = ocupacao.noOcupacao;
                        lblTxto.Show();
                    }

                    break;
                }
                case FLAG_SERVICO:
                {
                    string codigo = lvCids.Items[index].Text;
                    List<ServicoVO> servicos = DBHelper.getInstance().getListaServicoPorCodigo(codigo);
                    ServicoVO servico = servicos[0];
                    campoTexto!.Text = servico.coServico;
                    if (lblTxto != null)
                    {
                        lblTxto.Text = servico.noServico;
                        lblTxto.Show();
                    }

                    break;
                }
                case FLAG_PROCEDIMENTO:
                {
                    string codigo = lvCids.Items[index].Text;
                    List<ProcedimentoVO> procedimentos = DBHelper.getInstance().getListaProcedimentosPorCodigo(codigo);
                    ProcedimentoVO procedimento = procedimentos[0];
                    campoTexto!.Text = procedimento.coProcedimento;
                    if (lblTxto != null)
                    {
                        lblTxto.Text = procedimento.noProcedimento;
                        lblTxto.Show();
                    }

                    break;
                }
                // List-only modes copy the row text as shown, with no lookup and no label.
                case FLAG_RACA:
                {
                    campoTexto!.Text = lvCids.Items[index].Text;
                    break;
                }
                case FLAG_NACIONALIDADES:
                {
                    campoTexto!.Text = lvCids.Items[index].Text;
                    break;
                }
                case FLAG_TRIBO:
                {
                    campoTexto!.Text = lvCids.Items[index].Text;
                    break;
                }
                case FLAG_CLASSIFICACAO:
                {
                    string codigo = lvCids.Items[index].Text;
                    // Classifications are looked up per service, so the service code is read again
                    // from the TFClassificacao target at pick time.
                    List<ServicoClassificacaoVO> classificacoes = DBHelper.getInstance()
                        .getListaClassificacoesPorCodigoServico(codigo, ((TFClassificacao)campoTexto!).servico.Text);
                    ServicoClassificacaoVO classificacao = classificacoes[0];
                    campoTexto!.Text = classificacao.coClassificacao;
                    if (lblTxto != null)
                    {
                        lblTxto.Text = classificacao.noClassificacao;
                        lblTxto.Show();
                    }

                    break;
                }
            }

            // Invoke runs the owner's Update on its UI thread so the owner repaints with the new
            // values before this form closes.
            owner!.Invoke(owner.Update);
            Close();
        }
    }
}
