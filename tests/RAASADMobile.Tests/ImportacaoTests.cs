using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using Testes;
using Xunit;
using static Testes.Ajuda;
using static RAASADMobile.Tests.Programa;

namespace RAASADMobile.Tests
{
    // Importação SIGTAP pela aba: um zip com os nove arquivos de largura fixa, em Windows-1252, escolhido no
    // diálogo de arquivo e importado em cachedb_sigtap.sdf e daí, só o que pende dos procedimentos de registro 08,
    // em cachedb.sdf.
    public class ImportacaoTests : TesteNaPasta
    {
        [Fact]
        public void ImportaOZipDoSigtapParaOCacheDb()
        {
            criarZip("");
            File.WriteAllText(Path.Combine(pasta, "corrompido.zip"), "não é zip");
            rodar(pasta, nameof(importacaoImportaOZip));
        }

        [Fact]
        public void LinhaCurtaParaSoOSeuArquivo()
        {
            criarZip("B01\r\n");
            Directory.CreateDirectory(Path.Combine(pasta, "SIGTAP"));
            File.WriteAllText(Path.Combine(pasta, "SIGTAP", "tb_cid.txt"), "A000" + "Antiga".PadRight(102));
            rodar(pasta, nameof(importacaoComLinhaCurta));
        }

        internal static void importacaoImportaOZip()
        {
            using (FormPrincipal principal = importar(true))
            {
                Assert.All(new[] { "progressCid", "progressProc", "progressOcupacao", "progressProcCid", "progressProcOcupacao", "progressProcRegistro",
                    "progressProcServico", "progressServicoClass", "progressServico", "cargaProgress" }, barra => Assert.Equal(100, campo<ProgressBar>(principal, barra).Value));
                Assert.Equal("0301050023 ATENÇÃO DOMICILIAR 15.00 201501", consulta(CACHEDB, "select co_procedimento, trim(no_procedimento), trim(vl_sa), dt_competencia from sigtap_procedimento", " "));
                Assert.Equal("A000 Cólera", consulta(CACHEDB, "select co_cid, trim(no_cid) from sigtap_cid", " "));
                Assert.Equal("223505 Enfermeiro", consulta(CACHEDB, "select co_ocupacao, trim(no_ocupacao) from sigtap_ocupacao", " "));
                Assert.Equal("0301050023 223505", consulta(CACHEDB, "select co_procedimento, co_ocupacao from sigtap_procedimento_ocupacao", " "));
                Assert.Equal("135 Atenção domiciliar", consulta(CACHEDB, "select co_servico, trim(no_servico) from sigtap_servico", " "));
                Assert.Equal("135 001 Equipe de atenção domiciliar", consulta(CACHEDB, "select co_servico, co_classificacao, trim(no_classificacao) from sigtap_servico_classificacao", " "));
                Assert.Equal("0301050023 A000 S", consulta(CACHEDB, "select co_procedimento, co_cid, st_principal from sigtap_procedimento_cid", " "));
                Assert.Equal("0301050023 135 001", consulta(CACHEDB, "select co_procedimento, co_servico, co_classificacao from sigtap_procedimento_servico", " "));
            }
        }

        // A linha curta no fim de tb_cid.txt para só o carregador do CID, com a barra aquém do fim, e o usuário é
        // avisado; o que veio antes dela e os outros arquivos seguem até cachedb.sdf. O zip substitui os arquivos de
        // uma importação anterior.
        internal static void importacaoComLinhaCurta()
        {
            using (FormPrincipal principal = importar(false))
            {
                Assert.InRange(campo<ProgressBar>(principal, "progressCid").Value, 1, 99);
                Assert.Equal(100, campo<ProgressBar>(principal, "progressServico").Value);
                Assert.Equal("A000 Cólera", consulta(CACHEDB, "select co_cid, trim(no_cid) from sigtap_cid", " "));
                Assert.Equal("0301050023", consulta(CACHEDB, "select co_procedimento from sigtap_procedimento", " "));
            }
        }

        // Sem arquivo escolhido (diálogo cancelado) ou com um zip que não abre, Importar avisa e não importa; depois
        // escolhe o zip, importa e espera a carga em cachedb.sdf chegar ao fim.
        private static FormPrincipal importar(bool cancelarAntes)
        {
            FormPrincipal principal = abrir();
            using (Dialogos dialogos = new Dialogos())
            {
                if (cancelarAntes)
                {
                    escolherArquivo(principal, null);
                    clicar(principal, "btnImportar_Click");
                    escolherArquivo(principal, Path.GetFullPath("corrompido.zip"));
                    clicar(principal, "btnImportar_Click");
                    Assert.Equal(new[] { "É necessário informar os arquivos SQLite e o diretório onde estão os arquivos a serem importados",
                        "Não foi possível extrair o arquivo " + Path.GetFullPath("corrompido.zip") }, dialogos.textos);
                    Assert.Equal(0, campo<ProgressBar>(principal, "progressCid").Value);
                }
                escolherArquivo(principal, Path.GetFullPath("sigtap.zip"));
                clicar(principal, "btnImportar_Click");
                ProgressBar carga = campo<ProgressBar>(principal, "cargaProgress");
                esperar(() => carga.Value == 100);
                Assert.Equal(cancelarAntes ? 2 : 1, dialogos.textos.Count);
                Assert.StartsWith(cancelarAntes ? "Não foi possível extrair" : "Erro ao importar o arquivo tb_cid.txt: ", dialogos.textos.Last());
            }
            return principal;
        }

        // Responde ao diálogo de arquivo do Mono como um usuário: digita o caminho e abre, ou cancela.
        private static void escolherArquivo(FormPrincipal principal, string caminho)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialogo = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dialogo != null)
                {
                    timer.Dispose();
                    List<Control> controles = dialogo.Controls.Cast<Control>().ToList();
                    for (int i = 0; i < controles.Count; i++)
                    {
                        controles.AddRange(controles[i].Controls.Cast<Control>());
                    }
                    if (caminho != null)
                    {
                        controles.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = caminho;
                    }
                    controles.OfType<Button>().First(b => b.Text == (caminho == null ? "Cancel" : "Open")).PerformClick();
                }
            };
            timer.Start();
            clicar(principal, "btnDirSigtap_Click");
        }

        // Dois procedimentos, só o primeiro de registro 08; o segundo traz CID, ocupação e serviço que não passam.
        // O registro 08 vem por último, depois de linhas que o atrasam: a carga em cachedb.sdf tem de esperar por ele.
        private void criarZip(string linhaCurtaNoCid)
        {
            string resto = "AI" + "0001" + "0000" + "0000" + "0000" + "0130" + "      0,00" + "     15,00" + "      0,00" + "06" + "      " + "201501\r\n";
            Dictionary<string, string> arquivos = new Dictionary<string, string>
            {
                { "tb_procedimento.txt", "0301050023" + "ATENÇÃO DOMICILIAR".PadRight(250) + resto
                    + "0101010010" + "PRÁTICA CORPORAL".PadRight(250) + resto },
                { "rl_procedimento_registro.txt", string.Concat(Enumerable.Range(0, 100).Select(i => (9000000000 + i) + "08201501\r\n")) + "030105002308201501\r\n" },
                { "tb_cid.txt", "A000" + "Cólera".PadRight(100) + "NI\r\n" + "B010" + "Varicela".PadRight(100) + "NI\r\n" + linhaCurtaNoCid },
                { "rl_procedimento_cid.txt", "0301050023A000S201501\r\n0101010010B010S201501\r\n" },
                { "tb_ocupacao.txt", "223505" + "Enfermeiro".PadRight(150) + "\r\n225125" + "Médico".PadRight(150) + "\r\n" },
                { "rl_procedimento_ocupacao.txt", "0301050023223505201501\r\n0101010010225125201501\r\n" },
                { "tb_servico.txt", "135" + "Atenção domiciliar".PadRight(120) + "201501\r\n999" + "Outro".PadRight(120) + "201501\r\n" },
                { "tb_servico_classificacao.txt", "135001" + "Equipe de atenção domiciliar".PadRight(150) + "201501\r\n" },
                { "rl_procedimento_servico.txt", "0301050023135001201501\r\n0101010010999001201501\r\n" },
            };
            using (ZipFile zip = new ZipFile())
            {
                foreach (KeyValuePair<string, string> arquivo in arquivos)
                {
                    zip.AddEntry(arquivo.Key, Encoding.GetEncoding(1252).GetBytes(arquivo.Value));
                }
                zip.Save(Path.Combine(pasta, "sigtap.zip"));
            }
        }
    }
}
