/*
 * Every 20 ms, a WinForms timer on the UI thread looks for open forms whose type is named
 * MessageBoxForm. It records each one's private msgbox_text and sets the box's DialogResult to the
 * chosen answer, which closes a modal box. The timer ticks only while a message loop runs, such as
 * the one a shown box starts, and it stops on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Testes
{
    // Answers the message boxes that a form shows while a test drives it, and keeps their texts.
    public sealed class Dialogos : IDisposable
    {
        public readonly List<string> textos = new List<string>();
        private readonly Timer timer = new Timer { Interval = 20 };

        public Dialogos(DialogResult resposta = DialogResult.OK)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    textos.Add((string)caixa.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caixa));
                    caixa.DialogResult = resposta;
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
