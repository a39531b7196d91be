using System.Collections;
using System.Windows.Forms;
using QuestionariosTorroLor;
using Xunit;

namespace RASADMob.Tests
{
    public class ListagemTests
    {
        private static SortWrapper item(string data)
        {
            return new SortWrapper(new ListViewItem(new[] { "Maria", data }), 1, ColHeader.TIPO_DATA);
        }

        [Fact]
        public void OrdenaInstanciasPorData()
        {
            ArrayList lista = new ArrayList { item("02/01/2015"), item("10/12/2014"), item("05/01/2015") };

            lista.Sort(new SortWrapper.SortComparer(true, ColHeader.TIPO_DATA));
            Assert.Equal("10/12/2014", ((SortWrapper)lista[0]).Text);
            Assert.Equal("05/01/2015", ((SortWrapper)lista[2]).Text);

            lista.Sort(new SortWrapper.SortComparer(false, ColHeader.TIPO_DATA));
            Assert.Equal("05/01/2015", ((SortWrapper)lista[0]).Text);
        }
    }
}
