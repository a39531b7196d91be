/*
 * Starts the Windows Forms app: enables visual styles, sets GDI text rendering as the default,
 * then runs the login form as the main window until it closes.
 */
using RAASADMobile.Forms;
using System;
using System.Windows.Forms;

namespace RAASADMobile
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormLogin());
        }
    }
}
