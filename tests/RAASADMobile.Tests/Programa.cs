using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RAASADMobile.Module;
using Xunit;
using static Testes.Ajuda;

namespace RAASADMobile.Tests
{
    // Cada teste roda o seu cenário (um método estático interno, achado pelo nome) num processo filho:
    // este executável, copiado para uma pasta temporária com o ConsolidacaoAtendimentosRes.txt, que o
    // FormPrincipal lê da pasta do executável (as bibliotecas vêm da pasta de saída, pelo MONO_PATH). Os
    // bancos são feitos nela a partir dos scripts que o programa leva.
    public static class Programa
    {
        public const string LOCAL = "data/base/local.sdf", CACHEDB = "data/base/cachedb.sdf";

        public static string criarPasta()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "raasad-" + Guid.NewGuid().ToString("N"));
            string origem = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "base");
            Directory.CreateDirectory(Path.Combine(pasta, "data", "base"));
            foreach (string script in Directory.GetFiles(origem, "*.sql"))
            {
                executar(Path.Combine(pasta, "data", "base", Path.GetFileNameWithoutExtension(script) + ".sdf"), File.ReadAllText(script));
            }
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConsolidacaoAtendimentosRes.txt"), Path.Combine(pasta, "ConsolidacaoAtendimentosRes.txt"));
            return pasta;
        }

        public static void executar(string banco, string sql)
        {
            using (SQLiteConnection conexao = new SQLiteConnection("Data Source=" + banco))
            {
                conexao.Open();
                using (SQLiteCommand comando = new SQLiteCommand(sql, conexao))
                {
                    comando.ExecuteNonQuery();
                }
            }
        }

        public static void rodar(string pasta, string cenario, string dispositivo = null)
        {
            foreach (string arquivo in new[] { "RAASADMobile.Tests.exe", "RAASADMobile.Tests.exe.config" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arquivo), Path.Combine(pasta, arquivo), true);
            }
            ProcessStartInfo inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(pasta, "RAASADMobile.Tests.exe") + "\" \"" + pasta + "\" " + cenario);
            inicio.UseShellExecute = false;
            inicio.EnvironmentVariables["MONO_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            inicio.RedirectStandardError = true;
            inicio.EnvironmentVariables.Remove("RAASAD_DISPOSITIVO");
            // O diálogo de arquivo do Mono guarda a última pasta em ~/.mono: o filho tem a sua casa na pasta do teste.
            inicio.EnvironmentVariables["HOME"] = pasta;
            if (dispositivo != null)
            {
                inicio.EnvironmentVariables["RAASAD_DISPOSITIVO"] = dispositivo;
            }
            using (Process filho = Process.Start(inicio))
            {
                System.Threading.Tasks.Task<string> erro = filho.StandardError.ReadToEndAsync();
                bool terminou = filho.WaitForExit(60000);
                if (!terminou)
                {
                    filho.Kill();
                }
                Assert.True(terminou, cenario + ": o programa não terminou");
                Assert.True(filho.ExitCode == 0, erro.Result);
            }
        }

        public static FormPrincipal abrir()
        {
            FormPrincipal principal = new FormPrincipal();
            principal.Show();
            return principal;
        }

        public static void esperar(Func<bool> pronto)
        {
            for (int i = 0; i < 1500 && !pronto(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(pronto());
        }

        [STAThread]
        public static int Main(string[] args)
        {
            Environment.CurrentDirectory = args[0];
            // Um erro num evento de janela só seria escrito pelo Mono; aqui encerra o filho com falha.
            Application.ThreadException += (s, e) =>
            {
                Console.Error.WriteLine(e.Exception);
                Environment.Exit(1);
            };
            try
            {
                typeof(Programa).Assembly.GetTypes().Select(t => t.GetMethod(args[1], BindingFlags.NonPublic | BindingFlags.Static)).First(m => m != null).Invoke(null, null);
                // Na saída o Mono finaliza, já sem o X, as janelas que restam e cai: elas são descartadas antes.
                foreach (Form janela in Application.OpenForms.Cast<Form>().ToList())
                {
                    janela.Dispose();
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }
    }

    // Cada teste tem a sua pasta temporária, com os bancos feitos dos scripts do programa, apagada ao fim.
    public abstract class TesteNaPasta : IDisposable
    {
        protected readonly string pasta = Programa.criarPasta();

        public void Dispose()
        {
            Directory.Delete(pasta, true);
        }
    }
}
