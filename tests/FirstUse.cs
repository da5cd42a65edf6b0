using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Without a licence key every start of the main window shows the first-use wizard. While this
    /// is alive, a user passes it in viewer mode: the chosen language, no serial, Viewer Mode.
    /// Tests that start MainWindow begin behind it, as a fresh start: with no survey changed (an
    /// earlier test's unsaved survey would be offered to be saved by a new project).
    /// </summary>
    public sealed class FirstUse : IDisposable
    {
        readonly Timer user = new Timer();
        Form answered;

        public FirstUse()
        {
            penmapcore.net.global.modified = false;
            user.Interval = 100;
            user.Tick += delegate
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (top == null || top == answered) return;
                string button = top.GetType().Name == "Form_FU_2" ? "BN_Viewer" : top.GetType().Name.StartsWith("Form_FU_") ? "BI_NEXT" : null;
                Control c = button == null ? null : top.Controls.Find(button, true).FirstOrDefault();
                if (c == null) return;
                answered = top;
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
            };
            user.Start();
        }

        public void Dispose()
        {
            user.Dispose();
        }
    }
}
