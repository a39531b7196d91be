/*
 * Starts the application by running the RAASADMob form on a multithreaded-apartment main thread.
 */
using System;
using System.Windows.Forms;

namespace QuestionariosTorroLor
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new RAASADMob());
        }
    }
}
