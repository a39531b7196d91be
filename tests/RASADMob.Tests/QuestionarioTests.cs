/*
 * Tests for reading the database through DBHelper. The first test stores a container structure
 * taken from an XML file and checks the container tree read back: the ids it holds, its group and
 * repeatable containers, and a component's fields. The second test writes a user, a container, a
 * link between them and an instance, then reads each back. It also checks that an exclusive lock
 * makes authentication throw. Each test works inside an AcessoTests scope, and the results are
 * kept in memory after that scope ends.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;
using Xunit;

namespace RASADMob.Tests
{
    [Collection("Dispositivo")]
    public class QuestionarioTests
    {
        /// <summary>
        /// Flattens a container tree depth-first: the container itself, then each child's subtree
        /// in order; a container without children yields only itself.
        /// </summary>
        private static IEnumerable<ContainerVO> todos(ContainerVO c)
        {
            return new[] { c }.Concat(c.containeres.SelectMany(todos));
        }

        // The desktop writes the resource as UTF-8 into container.estrutura; the field program reads it back.
        [Fact]
        public void EstruturaDoRecursoDesserializaComOsIdsDaExportacao()
        {
            InfoRetornoContainerVO info;
            using (new AcessoTests())
            {
                // The XML file's raw bytes are passed as the value of @estrutura.
                AcessoTests.executar("INSERT INTO container (id, titulo, obrigatorio, tipo, descricao, ordem, repetivel, estrutura) VALUES (1, 'RAAS-AD', 1, 0, '', 1, 0, @estrutura);",
                    File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xml_container.xml")));
                info = DBHelper.getInstance().getContainerDetalhadoPorId(1);
            }

            ContainerVO principal = info.container;
            Assert.Equal(0, info.codigo);
            Assert.Equal(1, principal.id);
            Assert.NotEmpty(principal.containeres[0].componentes);
            // ToDictionary throws on a repeated id, so this also requires container ids to be
            // unique across the tree.
            Dictionary<long, ContainerVO> containeres = todos(principal).ToDictionary(c => c.id);
            foreach (long id in new long[] { 4, 5, 6, 8 })
            {
                // getTipo is checked only after setTipo has run on the same container.
                containeres[id].setTipo();
                Assert.Equal(TipoContainer.RADIO_GROUP, containeres[id].getTipo());
            }
            Assert.Contains(containeres[5].componentes, c => c.nome.ToUpper() == "ALTA CLÍNICA");

            List<ComponenteVO> componentes = todos(principal).SelectMany(c => c.componentes).ToList();
            // The ids 1–9, 25–35, 38–40 and 43–51 make 32 ids; each must be present among the
            // components, and extra ids are allowed.
            IEnumerable<long> lidos = Enumerable.Range(1, 9).Concat(Enumerable.Range(25, 11)).Concat(Enumerable.Range(38, 3)).Concat(Enumerable.Range(43, 9)).Select(i => (long)i);
            // id.Value throws if a component has no id, so every component must carry one.
            Assert.Empty(lidos.Except(componentes.Select(c => c.id.Value)));
            Assert.Equal(componentes.Count, componentes.Select(c => c.id).Distinct().Count());

            // Single requires exactly one repeatable container; its components must be exactly ids
            // 43–51.
            ContainerVO procedimento = todos(principal).Single(c => c.repetivel);
            procedimento.setTipo();
            Assert.Equal(TipoContainer.REPETIVEL, procedimento.getTipo());
            Assert.Equal(Enumerable.Range(43, 9).Select(i => (long?)i), procedimento.componentes.Select(c => c.id).OrderBy(i => i));
            Assert.Equal("cns", componentes.Single(c => c.id == 32).subtipo);
            Assert.Equal(15, componentes.Single(c => c.id == 32).tamanhoMaximo);
        }

        // What the field program stores itself (a user of the server, its container, an instance) is read back.
        [Fact]
        public void LeOQueOProprioProgramaGuarda()
        {
            using (new AcessoTests())
            {
                DBHelper db = DBHelper.getInstance();
                UsuarioVO usuario = new UsuarioVO { id = 7, login = "usuario.exemplo", senha = "1" };
                db.insertUsuario(usuario);
                db.insertUpdateContainer(new ContainerVO { id = 1, titulo = "RAAS-AD", obrigatorio = true }, "");
                db.insertUsuarioContainer(7, 1);
                AcessoTests.executar("INSERT INTO instancia (id, dh_criacao, usuario_id, container_id) VALUES (1, '20150110 09:00:00', 7, 1);" +
                    "INSERT INTO valor (valor, dh_criacao, instancia_id, container_id) VALUES ('Não', '20150110 09:00:00', 1, 4);");

                // The login was stored in lower case and is expected back in upper case.
                Assert.Equal("USUARIO.EXEMPLO", db.getUsuario().login);
                Assert.Equal("USUARIO.EXEMPLO", db.getUsuarios().Single().login);
                Assert.True(db.getContaineresPorUsuario(7).containeres.Single().obrigatorio);
                // The value points at container 4, which is not a component, so its component has
                // a null id.
                Assert.Null(db.getTodasInstanciasMaterializadasPorUsuario(usuario).Single().valores.Single().componente.id);
                using (SQLiteConnection trava = new SQLiteConnection("Data Source=" + AcessoTests.BANCO))
                {
                    trava.Open();
                    new SQLiteCommand("BEGIN EXCLUSIVE", trava).ExecuteNonQuery();
                    // While another connection holds the exclusive lock, authentication must raise
                    // a SQLite error rather than return a result.
                    Assert.ThrowsAny<SQLiteException>(() => db.autenticaUsuario("usuario.exemplo", "1"));
                }
            }
        }
    }
}
