/*
 * Declares part of the main window form. It holds fields that track device and database status,
 * slots for the child forms the window uses, and shared constants for database states, team types
 * and reload modes. It also holds the designer-generated control fields for its tabs, grids, tree,
 * dialogs, progress bars and status strip. MOBILE_STATUS starts false, MOBILE_DB_STATUS starts at
 * STATUS_DB_MOBILE_NODATA, and the child form and selection fields start null. Dispose releases
 * the designer's component container before calling the base Form disposal.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RAASADMobile.Forms;
using System.Threading;

namespace RAASADMobile
{
    /// <summary>
    /// Classe de apresentação do SGFS
    /// </summary>
    public partial class FormPrincipal : Form
    {
        /// <summary>
        /// Variavel de controle de status do dispositivo móvel
        /// </summary>
        private Boolean MOBILE_STATUS = false;
        /// <summary>
        /// Status da verificação do banco de daos do dispositivo móvel
        /// 0 NARO TEM BANCO
        /// 1 BANCO RECÉM CRIADO E ZERADO
        /// 2 BANCO ENCONTRADO E COM DADOS GRAVADOS
        /// </summary>
        private int MOBILE_DB_STATUS = STATUS_DB_MOBILE_NODATA;

        /// <summary>
        /// Variavel para operação com usuário próprios do RAAS 
        /// </summary>
        private FormUserMobile frmUserMobile;
        /// <summary>
        /// Child form references like frmUserMobile above; each starts null, so code that reads one
        /// must handle the case where it was never created.
        /// </summary>
        private FormUserAdmin frmUserAdmin;
        private FormNovoDispositivo frmNovoDispositivo;
        private FormNovoCNES frmNovoCNES;
        private FormNovaEquipe frmNovaEquipe;
        private FormVincularUsuario frmVincularUsuario;
        private FormPaciente frmPaciente;

        /// <summary>
        /// Database status codes run 0 through 4 and are the values MOBILE_DB_STATUS takes through
        /// these names; the field starts at 0. Being const, they are compiled into any other
        /// assembly that reads them, so changing a number means rebuilding those callers too.
        /// </summary>
        public const int STATUS_DB_MOBILE_NODATA = 0;
        public const int STATUS_DB_MOBILE_ZERADO = 1;
        public const int STATUS_DB_MOBILE_SINCRONIZAR = 2;
        public const int STATUS_DB_MOBILE_SINCRONIZADO = 3;
        public const int STATUS_DB_MOBILE_EXPORTADO = 4;
        /// <summary>
        /// Shares the value 3 with STATUS_DB_MOBILE_SINCRONIZADO, so a raw int of 3 on its own does
        /// not show which of the two was meant; compare it only against a status of the matching
        /// kind.
        /// </summary>
        public const int STATUS_FORMULARIO_EXPORTADO = 3;

        /// <summary>
        /// Team type codes are three-character strings with leading zeros, so matching is by exact
        /// string: "003" equals TIPO_EQUIPE_EMAD, while "3" or the number 3 does not.
        /// </summary>
        public const string TIPO_EQUIPE_EMAD = "003";
        public const string TIPO_EQUIPE_EMAP = "004";

        /// <summary>
        /// Two int mode values, 0 and 1; these are the only RECHARGE_ values defined here.
        /// </summary>
        public const int RECHARGE_NEW = 0;
        public const int RECHARGE_TMP = 1;

        FormPrincipal frm;
        /// <summary>
        /// Selection state kept between events: both fields start null, so readers must check for
        /// null until a row or tree node has been stored.
        /// </summary>
        private DataGridViewRow currentRow;
        private TreeNode m_OldSelectedNode;

        #region Codigo Gerado Pelo Designer

        /// <summary>
        /// Container for designer components; it stays null when the designer created none, which
        /// is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        /// <summary>
        /// TabDispositivo and several picture boxes and labels below are public or internal rather
        /// than private, so code outside this class can read or change them; making them private
        /// breaks any such access.
        /// </summary>
        public System.Windows.Forms.TabPage TabDispositivo;
        private System.Windows.Forms.TabPage TabExportar;
        private System.Windows.Forms.TabPage TabAdmin;
        private System.Windows.Forms.DataGridView listaUsuariosAdmin;
        private System.Windows.Forms.Button btnUserAdminExcluir;
        private System.Windows.Forms.Button btnUserAdminEdit;
        private System.Windows.Forms.Button btnUserAdminNovo;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnSincronize;
        internal System.Windows.Forms.PictureBox imgDatabaseRec;
        internal System.Windows.Forms.PictureBox imgDatabaseSinc;
        internal System.Windows.Forms.PictureBox imgDispositivoSinc;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox6;
        internal System.Windows.Forms.Label labelSincQuest;
        internal System.Windows.Forms.Label labelSincDisp;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label8;
        /// <summary>
        /// A separate save dialog from saveTxtOne further down, so each instance keeps its own
        /// FileName and filter settings between uses.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveTxtExportado;
        private System.Windows.Forms.PictureBox btnAppExit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeCompleto;
        private System.Windows.Forms.DataGridViewTextBoxColumn Email;
        private System.Windows.Forms.DataGridViewTextBoxColumn Login;
        private System.Windows.Forms.DataGridViewTextBoxColumn Senha;
        public System.Windows.Forms.Label labelSincQtd;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.DataGridView listaMobileUsersSelect;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnExportarAll;
        private System.Windows.Forms.DataGridView listaDadosExportar;
        private System.Windows.Forms.Button btnRecarregar;
        internal System.Windows.Forms.Label label9;
        internal System.Windows.Forms.PictureBox imgDispositivoRec;
        private System.Windows.Forms.Button btnExcluirArquivoLocal;
        private System.Windows.Forms.Button btnExportarOne;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.DataGridView listaMobileUsers;
        private System.Windows.Forms.Button btnExcUserMob;
        private System.Windows.Forms.Button btnEditUserMob;
        private System.Windows.Forms.Button btnNovoUserMob;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TreeView treeViewCNES;
        private System.Windows.Forms.Button btnNovoCNES;
        private System.Windows.Forms.Button btnNovaEquipe;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button btnExcluirTree;
        private System.Windows.Forms.Button btnVincularUsuario;
        private System.Windows.Forms.Button btnNovoDispositivo;
        private System.Windows.Forms.Button btnRemoverVinculo;
        private System.Windows.Forms.SaveFileDialog saveTxtOne;
        /// <summary>
        /// Two column sets for mobile user grids: the MobS set has serialEquipMobS, which the Mob
        /// set lacks, so the two grids do not share one column layout.
        /// </summary>
        private DataGridViewTextBoxColumn idMobS;
        private DataGridViewTextBoxColumn nome_completoMobS;
        private DataGridViewTextBoxColumn emailMobS;
        private DataGridViewTextBoxColumn loginMobS;
        private DataGridViewTextBoxColumn senhaMobS;
        private DataGridViewTextBoxColumn cnsMobS;
        private DataGridViewTextBoxColumn cboMobS;
        private DataGridViewTextBoxColumn serialEquipMobS;
        private DataGridViewTextBoxColumn idMob;
        private DataGridViewTextBoxColumn nomeCompletoMob;
        private DataGridViewTextBoxColumn emailMob;
        private DataGridViewTextBoxColumn loginMob;
        private DataGridViewTextBoxColumn senhaMob;
        private DataGridViewTextBoxColumn cnsMob;
        private DataGridViewTextBoxColumn cboMob;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar systemProgressBar;
        /// <summary>
        /// Windows Forms timer, which raises Tick on the UI thread, so its handler can touch these
        /// controls directly without Invoke.
        /// </summary>
        private System.Windows.Forms.Timer timerConnect;
        private TabPage TabPacientes;
        private GroupBox groupBox9;
        private DataGridView listaPacientes;
        private Button btnExcluirPaciente;
        private Button btnEditarPaciente;
        private GroupBox groupBox8;
        private TextBox textFiltroPacientes;
        private TabPage TabImportacao;
        private Label label10;
        private ProgressBar cargaProgress;
        private Label label1;
        private ProgressBar progressServico;
        private Label label2;
        private ProgressBar progressServicoClass;
        private Label label7;
        private ProgressBar progressProcServico;
        private Label label6;
        private ProgressBar progressProcRegistro;
        private Label label4;
        private ProgressBar progressProcOcupacao;
        private Label label11;
        private ProgressBar progressProcCid;
        private Label label12;
        private ProgressBar progressProc;
        private Label label13;
        private ProgressBar progressOcupacao;
        private Label label14;
        private ProgressBar progressCid;
        private Button btnDirSigtap;
        private Label dirSigtap;
        private Button btnImportar;
        private FolderBrowserDialog folderBrowserDialog1;
        private OpenFileDialog openFileDialog1;
        private ContextMenuStrip contextMenuTree;
        private ToolStripMenuItem novoCNESToolStripMenuItem;
        private ToolStripMenuItem novaEquipeToolStripMenuItem;
        private ToolStripMenuItem eMAPToolStripMenuItem;
        private ToolStripMenuItem eMADToolStripMenuItem;
        private ToolStripMenuItem novoDispositivoToolStripMenuItem;
        private ToolStripMenuItem novoPacienteToolStripMenuItem;
        private ToolStripMenuItem removerToolStripMenuItem;
        private ToolStripMenuItem editarToolStripMenuItem;
        private TabPage tabSobre;
        private PictureBox pictureBox1;
        private Label label15;
        private Label label17;
        private Label label16;
        private Button btnRealizaBackup;
        private Button btnRestauraBackup;
        private Button btnEditarElemento;
        private Button btnEditarAtendimento;
        private DataGridViewTextBoxColumn idDBE;
        private DataGridViewTextBoxColumn competenciaDBE;
        private DataGridViewTextBoxColumn cnesDBE;
        private DataGridViewTextBoxColumn equipeDBE;
        private DataGridViewTextBoxColumn mes_atendimento;
        private DataGridViewTextBoxColumn equipamentoDBE;
        private DataGridViewTextBoxColumn nomeDBE;
        private DataGridViewTextBoxColumn dataDBE;
        private Button btnCleanup;
        private DataGridViewTextBoxColumn cns;
        private DataGridViewTextBoxColumn nome;
        private DataGridViewTextBoxColumn dataNascimento;
        private DataGridViewTextBoxColumn sexo;
        private DataGridViewTextBoxColumn cnes;
        private DataGridViewTextBoxColumn telContato;
        private Button btnConsolidacaoAtendimentos;
        private Button btnAtualizarMobile;
        private Button btnLimparBaseMobile;
        private Button btnAtualizarApp;
        private Button btnEditElement;
        private Button btnExcTree;
        private Button btnNewCNES;
        private Button btnNewEquipe;
        /// <summary>
        /// Método de limpeza de recursos
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only when called through Dispose() rather than from a finalizer,
            // the only time managed objects such as the components container should be released;
            // the null check covers a form with no components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in every case, outside the if, so the base Form still does its own cleanup even
            // when disposing is false or components is null.
            base.Dispose(disposing);
        }
        #endregion
    }
}
