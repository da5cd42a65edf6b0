// Stand-in of Microsoft.WindowsCE.Forms.InputPanel (the Windows CE soft keyboard, SIP) for the
// desktop build. The desktop has no soft keyboard: it is never shown, so Enabled stays false and
// EnabledChanged is never raised.
using System;
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel()
        {
        }

        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>Whether the soft keyboard is shown: never on the desktop.</summary>
        public bool Enabled
        {
            get { return false; }
            set { }
        }

        public event EventHandler EnabledChanged;
    }
}
