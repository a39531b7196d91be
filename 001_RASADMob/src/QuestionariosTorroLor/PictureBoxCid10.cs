/*
 * Picker icons that open a CidListForm lookup for a text field. Each class keeps the field, a
 * label, a status bar and the owning form. Its evtOnClick shows a waiting message and has
 * CidListForm load one kind of list into the field and label. It then shows the form and clears
 * the message. The classes differ only in the status text and in which CidListForm loading method
 * they call.
 */
using System;
using System.Windows.Forms;

namespace QuestionariosTorroLor
{
    /// <summary>
    /// Opens the CID list through carregaListagemCid. The constructor sets only parent, so
    /// campoTexto, lblCid and status must be assigned before a click, and evtOnClick must be
    /// attached to an event by the code that creates the icon.
    /// </summary>
    public class PictureBoxCid : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;
       
        public PictureBoxCid(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }
       
        /// <summary>
        /// Raises Update on the parent through Invoke, so the waiting text is painted before the
        /// list loads in carregaListagemCid. Show returns without waiting, so the text is cleared
        /// once the lookup form is displayed, not when the user picks a value. A null status throws
        /// on the first line.
        /// </summary>
        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando CIDs. Aguarde ....";
            parent.Invoke(new Action(parent.Update));

            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemCid(campoTexto, lblCid, parent);
            cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }
       

    }
    /// <summary>
    /// Same pattern as PictureBoxCid, but the list comes from carregaListagemOcupacoes, the
    /// occupations loader.
    /// </summary>
    public class PictureBoxCbo : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;
      
        public PictureBoxCbo(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }

        /// <summary>
        /// Identical sequence: message, repaint, load, show, clear, repaint.
        /// </summary>
        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando CBs. Aguarde ....";
            parent.Invoke(new Action(parent.Update));

            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemOcupacoes(campoTexto, lblCid, parent);
            cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }

    }
    /// <summary>
    /// Same pattern, loading the list with carregaListagemServicos.
    /// </summary>
    public class PictureBoxServico : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;

        public PictureBoxServico(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }

        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando Serviços. Aguarde ....";
            parent.Invoke(new Action(parent.Update));

            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemServicos(campoTexto, lblCid, parent);
            cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }

    }
    /// <summary>
    /// Same pattern, loading the list with carregaListagemProcedimentos.
    /// </summary>
    public class PictureBoxProcedimento : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;

        public PictureBoxProcedimento(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }

        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando Procedimentos. Aguarde ....";
            parent.Invoke(new Action(parent.Update));

            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemProcedimentos(campoTexto, lblCid, parent);
            cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }

    }
    /// <summary>
    /// Same pattern, but loads CIDs through carregaListagemCidsPorPrcedimento rather than the plain
    /// CID list that PictureBoxCid uses.
    /// </summary>
    public class PictureBoxCid10 : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;

        public PictureBoxCid10(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }

        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando CIDs. Aguarde ....";
            parent.Invoke(new Action(parent.Update));

            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemCidsPorPrcedimento(campoTexto, lblCid, parent);
            if (!cid.IsDisposed) cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }

    }
    /// <summary>
    /// Same pattern, loading through carregaListagemClassificacoesPorCodigoServico.
    /// </summary>
    public class PictureBoxClassificacao : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;

        public PictureBoxClassificacao(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }

        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando Classificação. Aguarde ....";
            parent.Invoke(new Action(parent.Update));
            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemClassificacoesPorCodigoServico(campoTexto, lblCid, parent);
            if (!cid.IsDisposed) cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }

    }
    /// <summary>
    /// Same pattern, loading through carregaListagemRacas.
    /// </summary>
    public class PictureBoxRaca : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;

        public PictureBoxRaca(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }

        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando Raças. Aguarde ....";
            parent.Invoke(new Action(parent.Update));

            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemRacas(campoTexto, lblCid, parent);
            cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }

    }
    /// <summary>
    /// Same pattern, loading through carregaListagemNacionalidades.
    /// </summary>
    public class PictureBoxNacionalidade : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;

        public PictureBoxNacionalidade(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }

        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando Nacionalidades. Aguarde ....";
            parent.Invoke(new Action(parent.Update));

            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemNacionalidades(campoTexto, lblCid, parent);
            cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }

    }
    /// <summary>
    /// Same pattern, loading through carregaListagemTribos.
    /// </summary>
    public class PictureBoxTribo : System.Windows.Forms.PictureBox
    {
        public TextBox campoTexto;
        public System.Windows.Forms.Form parent;
        public Label lblCid;
        public StatusBar status;

        public PictureBoxTribo(System.Windows.Forms.Form formulario)
        {
            this.parent = formulario;
        }

        public void evtOnClick(object sender, EventArgs e)
        {
            status.Text = "Recuperando Tribos Indígenas. Aguarde ....";
            parent.Invoke(new Action(parent.Update));


            RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm cid = new RASAD_Mob.br.gov.torrolor.questionarios.mobile.janelas.CidListForm();
            cid.carregaListagemTribos(campoTexto, lblCid, parent);
            cid.Show();

            status.Text = "";
            parent.Invoke(new Action(parent.Update));
        }

    }
}
