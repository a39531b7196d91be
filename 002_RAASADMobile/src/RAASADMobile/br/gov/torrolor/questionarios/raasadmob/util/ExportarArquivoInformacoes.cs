using System;
using System.Windows.Forms;

namespace RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util
{
    /* Janela que grava o arquivo de exportação: o trabalho vem com a issue da exportação */
    public partial class ExportarArquivoInformacoes : Form
    {
        private FormPrincipal formPai;
        private String nomeArquivo;

        public void setFormPai(FormPrincipal formPai)
        {
            this.formPai = formPai;
        }

        public void setNomeArquivo(String nomeArquivo)
        {
            this.nomeArquivo = nomeArquivo;
        }
    }
}
