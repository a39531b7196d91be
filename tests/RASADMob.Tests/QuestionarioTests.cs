using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using Xunit;

namespace RASADMob.Tests
{
    [Collection("Dispositivo")]
    public class QuestionarioTests
    {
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
                AcessoTests.executar("INSERT INTO container (id, titulo, obrigatorio, tipo, descricao, ordem, repetivel, estrutura) VALUES (1, 'RAAS-AD', 1, 0, '', 1, 0, @estrutura);",
                    File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xml_container.xml")));
                info = DBHelper.getInstance().getContainerDetalhadoPorId(1);
            }

            ContainerVO principal = info.container;
            Assert.Equal(0, info.codigo);
            Assert.Equal(1, principal.id);
            Assert.NotEmpty(principal.containeres[0].componentes);
            Dictionary<long, ContainerVO> containeres = todos(principal).ToDictionary(c => c.id);
            foreach (long id in new long[] { 4, 5, 6, 8 })
            {
                containeres[id].setTipo();
                Assert.Equal(TipoContainer.RADIO_GROUP, containeres[id].getTipo());
            }
            Assert.Contains(containeres[5].componentes, c => c.nome.ToUpper() == "ALTA CLÍNICA");

            List<ComponenteVO> componentes = todos(principal).SelectMany(c => c.componentes).ToList();
            IEnumerable<long> lidos = Enumerable.Range(1, 9).Concat(Enumerable.Range(25, 11)).Concat(Enumerable.Range(38, 3)).Concat(Enumerable.Range(43, 9)).Select(i => (long)i);
            Assert.Empty(lidos.Except(componentes.Select(c => c.id.Value)));
            Assert.Equal(componentes.Count, componentes.Select(c => c.id).Distinct().Count());

            ContainerVO procedimento = todos(principal).Single(c => c.repetivel);
            procedimento.setTipo();
            Assert.Equal(TipoContainer.REPETIVEL, procedimento.getTipo());
            Assert.Equal(Enumerable.Range(43, 9).Select(i => (long?)i), procedimento.componentes.Select(c => c.id).OrderBy(i => i));
            Assert.Equal("cns", componentes.Single(c => c.id == 32).subtipo);
            Assert.Equal(15, componentes.Single(c => c.id == 32).tamanhoMaximo);
        }
    }
}
