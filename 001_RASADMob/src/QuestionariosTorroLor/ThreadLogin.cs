/*
 * Signs a user in on a worker thread and, on success, fetches the forms that user may fill in.
 * Results go into the RAASADMob form's infoUser and infoContainer fields. stillRun is set true on
 * every exit path so the waiting side can stop, and a failed call is reported as codigo 1 with an
 * access error message.
 */
using System;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;
using System.Windows.Forms;

namespace QuestionariosTorroLor
{
    class ThreadLogin
    {
        String usuario;
        String senha;
        RAASADMob form;
        public ThreadLogin(String usuario, String senha, RAASADMob form)
        {
            this.usuario = usuario;
            this.senha = senha;
            this.form = form;
        }
        public void LoginUsuario()
        {
            WebServiceFetcher fetch = new WebServiceFetcher();
            InfoRetornoUsuarioVO infoUser = new InfoRetornoUsuarioVO();
            try
            {
                // Both values are trimmed before sending, so spaces typed around them are ignored.
                infoUser = fetch.autenticarUsuario(usuario.Trim(), senha.Trim(), br.gov.torrolor.questionarios.mobile.entidade.DBHelper.getInstance());
            }
            catch (Exception ex)
            {
                
                string strMSG = RASAD_Mob.Properties.rasadmob.msg_erro_autenticacao_comunicacao;
                // A communication failure is shown to the user here, then replaced by a result
                // with codigo 1, so the form handles it like a failed login.
                MessageBox.Show(strMSG, "Autenticação inválida", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                form.infoUser = new InfoRetornoUsuarioVO();
                form.infoUser.codigo = 1;
                form.infoUser.mensagem = RASAD_Mob.Properties.rasadmob.msg_erro_acesso; 
                form.stillRun = true;
                return;
            }
           
            form.infoUser = infoUser;
            // Forms are fetched only after a successful sign-in, codigo 0; any other code skips
            // this step and leaves infoContainer unchanged.
            if (infoUser.codigo == 0)
            {
                InfoRetornoContainerVO infoContainer = new InfoRetornoContainerVO();
                try
                {
                    infoContainer = fetch.getRelacaoQuestionariosPorUsuario(infoUser.usuario, br.gov.torrolor.questionarios.mobile.entidade.DBHelper.getInstance(),false);
                }
                catch (Exception ex)
                {
                    string strMSG = RASAD_Mob.Properties.rasadmob.msg_erro_recuperacao_formularios_comunicacao;
                    MessageBox.Show(strMSG, "Recuperação dos formulários", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // When the forms fetch fails, both results are replaced with codigo 1, so a
                    // user who did sign in is still treated as failed.
                    form.infoUser = new InfoRetornoUsuarioVO();
                    form.infoContainer = new InfoRetornoContainerVO();
                    form.infoUser.codigo = 1;
                    form.infoUser.mensagem = RASAD_Mob.Properties.rasadmob.msg_erro_acesso;
                    form.infoContainer.codigo =1;
                    form.infoContainer.mensagem = RASAD_Mob.Properties.rasadmob.msg_erro_acesso;
                    form.stillRun = true;
                    return ;
                }
                
                // Marked as logged in only after both calls succeed.
                infoUser.usuario.logado = true;
                form.infoContainer = infoContainer;
            }
            form.stillRun = true;
        }
    }
}
