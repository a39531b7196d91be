/*
 * Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft keyboard of a Windows Mobile device.
 * On a desktop there is no soft keyboard: the panel stays disabled and takes no room.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

#pragma warning disable CS0067
        public event EventHandler EnabledChanged;
#pragma warning restore CS0067

        public bool Enabled
        {
            get { return false; }
        }

        public Rectangle Bounds
        {
            get { return Rectangle.Empty; }
        }
    }
}
