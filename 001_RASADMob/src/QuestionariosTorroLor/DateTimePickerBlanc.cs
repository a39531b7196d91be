/*
 * DateTimePicker carrying a public valueChanched flag that starts false.
 */
using System.Windows.Forms;

namespace QuestionariosTorroLor
{
    public class DateTimePickerBlanc : System.Windows.Forms.DateTimePicker
    {
        public bool valueChanched = false;
    }
}
