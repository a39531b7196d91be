/*
 * Sorts ListView rows by one column: each SortWrapper pairs a row with a column index, and
 * SortComparer compares two wrappers by that column's cell text. The comparer does not use the
 * wrapper's tipoOrdenamento; its own value decides whether the text is read as a day/month/year
 * date or compared as plain text, and the result is negated for descending order.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace QuestionariosTorroLor
{
    public class SortWrapper
    {
        internal ListViewItem sortItem;
        internal int sortColumn;
        internal int tipoOrdenamento;

        public SortWrapper(ListViewItem Item, int iColumn, int tipoOrdenamento)
        {
            sortItem = Item;
            sortColumn = iColumn;
            this.tipoOrdenamento = tipoOrdenamento;
        }

        // provide a helper method to make it a little
        // easier to retrieve the Key for sorting
        public string Text
        {
            get
            {
                // Throws if sortColumn is not a valid subitem index for this row.
                return sortItem.SubItems[sortColumn].Text;
            }
        }

        // IComparer compares two custom objects
        public class SortComparer : IComparer
        {
            public bool ascending;
            private int tipoOrdenamento;

            public SortComparer(bool asc, int tipoOrdenamento)
            {
                ascending = asc;
                this.tipoOrdenamento = tipoOrdenamento;
            }

            /// <summary>
            /// Both arguments must be SortWrapper instances or the casts throw; an ordering value
            /// matched by no case leaves n at 0, so every pair compares equal.
            /// </summary>
            public int Compare(Object x, Object y)
            {
                SortWrapper k1 = (SortWrapper)x;
                SortWrapper k2 = (SortWrapper)y;
                int n = 0;
                string dt1 = k1.sortItem.SubItems[k1.sortColumn].Text;
                string dt2 = k2.sortItem.SubItems[k2.sortColumn].Text;

                switch (tipoOrdenamento)
                {
                    case ColHeader.TIPO_DATA:
                        // ParseExact throws FormatException for any cell not exactly in dd/MM/yyyy
                        // form, an empty cell included.
                        DateTime d1 = DateTime.ParseExact(dt1, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime d2 = DateTime.ParseExact(dt2, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // Multiplying by -1 flips the sign, so -1 (first date earlier) becomes 1
                        // when ascending is false.
                        n = d1.CompareTo(d2) * (ascending ? 1 : -1);
                        break;
                    case ColHeader.TIPO_STRING:
                        n = dt1.CompareTo(dt2) * (ascending ? 1 : -1);
                        break;
                    case ColHeader.TIPO_INTEIRO:
                        n = dt1.CompareTo(dt2) * (ascending ? 1 : -1);
                        break;
                }
                return n;
            }
        }
    }
}
