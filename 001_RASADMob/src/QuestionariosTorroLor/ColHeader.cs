/*
 * ListView column header that also carries sort state: an ascending flag and one of the three
 * codes TIPO_STRING, TIPO_DATA or TIPO_INTEIRO, both set once in the constructor.
 */
using System;
using System.Windows.Forms;

namespace QuestionariosTorroLor
{
    public class ColHeader: ColumnHeader
    {
        public const int TIPO_STRING = 1;
        public const int TIPO_DATA = 2;
        public const int TIPO_INTEIRO = 3;

        public Boolean ascending;
        public int tipoOrdenamento;

        public ColHeader(string text,
            HorizontalAlignment align, Boolean asc, int tipoOrdenamento)
        {
            Text = text;
            TextAlign = align;
            ascending = asc;
            this.tipoOrdenamento = tipoOrdenamento;
        }
    }
}
