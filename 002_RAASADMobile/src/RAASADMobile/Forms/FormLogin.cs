/*
 * Login window. The constructor shows a splash screen on a second UI thread for five seconds, then
 * builds its own controls and stops that thread. Entrar looks up usuario_local by login and
 * compares the stored senha text with the typed password. On a match it opens FormPrincipal and
 * hides itself. Sair ends the application.
 */
using RAASADMobile.Module;
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;


namespace RAASADMobile.Forms
{
    public partial class FormLogin : Form
    {
        public FormLogin()
        {
            
            // The splash form runs its own message loop on this thread, so the constructor can
            // block on Sleep without freezing it.
            Thread splash = new Thread(new ThreadStart(this.SplashScreen));
            splash.Start();
            Thread.Sleep(5000);
            InitializeComponent();
            // Ends the splash thread after the five-second wait and after this form's controls
            // exist.
            splash.Abort();
        }
        
        private void FormLogin_Load(object sender, EventArgs e)
        {
            this.Focus();
        }


        public void SplashScreen()
        {
            SplashScreen splash = new SplashScreen();            
            // Gives the splash form a reference to this login form.
            splash.parentForm = this;
            try
            {
                Application.Run(splash);
            }
            finally
            {
                // Under Mono the window outlives the aborted thread, so it is closed here.
                splash.Dispose();
            }
        }        

        private void btnLoginEntrar_Click(object sender, EventArgs e)
        {            
            string strLogin = textLogin.Text;
            string strSenha = textSenha.Text;

            if (!string.IsNullOrEmpty(strLogin))
            {
                // Single quotes in the login are doubled so the literal stays closed.
                string sql = "SELECT * FROM usuario_local WHERE login = '" + strLogin.Replace("'", "''") + "'";
                DataTable dsUser = new DataTable();
                dsUser = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
                
                // Only the first matching row is checked, and the comparison is an exact,
                // case-sensitive string match.
                if (dsUser.Rows.Count > 0 && dsUser.Rows[0]["senha"].ToString() == strSenha)
                {                  
                    FormPrincipal fPrincipal = new FormPrincipal();
                    fPrincipal.Show();
                    // Hidden rather than closed, so this instance outlives the switch to
                    // FormPrincipal.
                    this.Hide();
                }else
                {
                    MessageBox.Show("Usuário ou Senha inválido!");
                }                
            }else
            {
                MessageBox.Show("Digite um nome de usuário.");
            }
        }

        private void btnLoginSair_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
    }
}
