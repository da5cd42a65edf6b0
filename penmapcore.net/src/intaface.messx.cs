using System;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// intaface's message boxes. Every one may be called from a worker thread: the box is shown
    /// on the thread of the owner form (the parent given, else the program's main form), and the
    /// caller waits for the answer there.
    /// </summary>
    public partial class intaface
    {
        private form_messxprogress messx_progressbox = null;
        private form_messxslave messx_slavebox = null;
        private volatile bool messx_cancelled = false;

        /// <summary>
        /// True once Cancel of the progress box was pressed; cleared by the next messx_Progress.
        /// </summary>
        public bool MessXCancelled
        {
            get { return messx_cancelled; }
        }

        #region choices
        /// <summary>
        /// The index of the button pressed (0 for c0), -1 when the box was closed otherwise.
        /// </summary>
        public int messx_2Choice(object parent, string c0, string c1, string title, string message = "", string icon = "")
        {
            return messx_Choice(parent, title, message, icon, new string[] { c0, c1 });
        }

        public int messx_3Choice(object parent, string c0, string c1, string c2, string title)
        {
            return messx_Choice(parent, title, "", "", new string[] { c0, c1, c2 });
        }

        public int messx_4Choice(object parent, string c0, string c1, string c2, string c3, string title)
        {
            return messx_Choice(parent, title, "", "", new string[] { c0, c1, c2, c3 });
        }

        public int messx_5Choice(object parent, string c0, string c1, string c2, string c3, string c4, string title)
        {
            return messx_Choice(parent, title, "", "", new string[] { c0, c1, c2, c3, c4 });
        }

        public int messx_6Choice(object parent, string c0, string c1, string c2, string c3, string c4, string c5, string title)
        {
            return messx_Choice(parent, title, "", "", new string[] { c0, c1, c2, c3, c4, c5 });
        }

        public void messx_Simple(string message, string title)
        {
            messx_Simple(null, message, title);
        }

        public void messx_Simple(object parent, string message, string title)
        {
            messx_Choice(parent, title, message, "", new string[] { AATools.GetTrText("_gl_OK", "OK") });
        }

        public void messx_SimpleWarning(string message, string title)
        {
            messx_Choice(null, title, message, "#AS_BAD", new string[] { AATools.GetTrText("_gl_OK", "OK") });
        }

        private int messx_Choice(object parent, string title, string message, string icon, string[] buttons)
        {
            return (int)messx_OnUIThread(parent, delegate
            {
                using (form_messx box = new form_messx(title, message, icon, buttons))
                {
                    box.ShowDialog();
                    return box.choice;
                }
            });
        }
        #endregion

        #region progress box
        /// <summary>
        /// Opens the modeless progress box (closing one still open) and clears MessXCancelled.
        /// </summary>
        public void messx_Progress(object parent, string title, string message, string message1, int percent)
        {
            messx_OnUIThread(parent, delegate
            {
                messx_CloseProgress();
                messx_cancelled = false;
                messx_progressbox = new form_messxprogress(title, message, message1, percent, delegate { messx_cancelled = true; });
                messx_progressbox.Show();
                messx_progressbox.Refresh();
                return null;
            });
        }

        /// <summary>
        /// Updates the progress box: message is the item line, title the heading, message1 the
        /// counter; close ends the box. Nothing happens when no box is open.
        /// </summary>
        public void SendMessBoxProgressCommand(string message, string title, string message1, int percent, bool close)
        {
            form_messxprogress box = messx_progressbox;
            if (box == null) return;
            messx_OnUIThread(box, delegate
            {
                if (box.IsDisposed) return null;
                box.SetState(title, message, message1, percent);
                if (close && box == messx_progressbox) messx_CloseProgress();
                return null;
            });
        }

        private void messx_CloseProgress()
        {
            if (messx_progressbox != null)
            {
                messx_progressbox.Close();
                messx_progressbox.Dispose();
                messx_progressbox = null;
            }
        }
        #endregion

        #region banner
        /// <summary>
        /// Opens the banner box (no buttons) over the program's main form.
        /// </summary>
        public void messx_Slave(string subtitle, string title, string line3, string line4, string icon, int percent)
        {
            messx_OnUIThread(null, delegate
            {
                if (messx_slavebox == null || messx_slavebox.IsDisposed)
                {
                    messx_slavebox = new form_messxslave();
                }
                messx_slavebox.SetState(subtitle, title, line3, line4, icon, percent);
                messx_slavebox.Show();
                return null;
            });
        }

        /// <summary>
        /// Updates the banner's lines, icon and bar (a percentage below 0 hides the bar); close
        /// ends it. Nothing happens when no banner is open.
        /// </summary>
        public void SendMessBoxSlaveCommand(string subtitle, string title, string line3, string line4, string icon, int percent, bool close)
        {
            form_messxslave box = messx_slavebox;
            if (box == null) return;
            messx_OnUIThread(box, delegate
            {
                if (box.IsDisposed) return null;
                if (close)
                {
                    box.Close();
                    box.Dispose();
                    if (messx_slavebox == box) messx_slavebox = null;
                }
                else
                {
                    box.SetState(subtitle, title, line3, line4, icon, percent);
                }
                return null;
            });
        }
        #endregion

        /// <summary>
        /// Runs the call on the thread of the parent (a control), or of the program's first open
        /// form when the parent is none; directly when already there or when there is no form.
        /// </summary>
        private object messx_OnUIThread(object parent, Func<object> call)
        {
            Control owner = parent as Control;
            if (owner == null || owner.IsDisposed || !owner.IsHandleCreated)
            {
                owner = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (f.IsDisposed || !f.IsHandleCreated || f is FormSplash || f is form_messx || f is form_messxslave || f is form_messxprogress) continue;
                    owner = f;
                    break;
                }
            }
            if (owner != null && owner.InvokeRequired)
            {
                return owner.Invoke(call);
            }
            return call();
        }
    }
}
