/*
 * Exports pending attendances to a file from a progress window. When the window is shown, a
 * background worker selects form instances with status 1 or 2, has the parent form append each
 * one's lines to a shared list, and writes the list to the chosen file. Progress goes to the bar,
 * and on completion the parent refreshes its list and regains focus. setFormPai and setNomeArquivo
 * must be called before the window is shown, since the worker uses both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using RAASADMobile.Module;

namespace RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util
{
    /* Janela de progresso que grava no arquivo escolhido os atendimentos concluídos ainda não exportados */
    public partial class ExportarArquivoInformacoes : Form
    {
        private FormPrincipal formPai;
        private String nomeArquivo;

        public ExportarArquivoInformacoes()
        {
            InitializeComponent();
        }

        public void setFormPai(FormPrincipal formPai)
        {
            this.formPai = formPai;
        }

        public void setNomeArquivo(String nomeArquivo)
        {
            this.nomeArquivo = nomeArquivo;
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised on the UI thread, so the bar can be updated directly.
            progressBar.Value = e.ProgressPercentage;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Refreshes the parent's list before this window closes.
            formPai.buscarArquivosExportar();
            Close();
            formPai.Focus();
        }

        /// <summary>
        /// escreve no arquivo, como o saveTxtOne_FileOk, os atendimentos concluídos ainda não exportados e os marca como
        /// exportados (3): os de status 1 e 2, que o btnExportarOne aceita e aos quais o btnCleanup devolve os exportados
        /// </summary>
        public void exportarAtendimentos(Object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // Ordering by id makes the file follow id order.
            string sql = "SELECT id FROM form_instancia WHERE status >= 1 AND status < 3 ORDER BY id";
            DataTable dtInstancias = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
            IList<string> lines = new List<string>();

            for (int i = 0; i < dtInstancias.Rows.Count; i++)
            {
                // Only the first instance gets true, and every call appends to the same list.
                formPai.exportarAtendimento(Convert.ToInt32(dtInstancias.Rows[i]["id"].ToString()), i == 0, lines);

                if (worker.WorkerReportsProgress)
                {
                    // Integer percentage: with 4 rows, i=0 gives 25 and i=3 gives 100; with no
                    // rows the loop never divides.
                    worker.ReportProgress((i + 1) * 100 / dtInstancias.Rows.Count);
                }
            }

            // Written once, after all instances; characters outside ASCII become '?'.
            System.IO.File.WriteAllLines(nomeArquivo, lines, Encoding.ASCII);
        }

        public void exportar()
        {
            BackgroundWorker bgWorker = new BackgroundWorker();

            bgWorker.DoWork += exportarAtendimentos;
            bgWorker.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            bgWorker.ProgressChanged += backgroundWorker1_ProgressChanged;
            bgWorker.WorkerReportsProgress = true;
            bgWorker.RunWorkerAsync();
        }

        private void ExportarArquivoInformacoes_Shown(object sender, EventArgs e)
        {
            // Starting here lets the window appear before the work begins.
            exportar();
        }
    }
}
