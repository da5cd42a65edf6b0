using System;
using System.Drawing;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// Pieces the core's plain dialogs are built from.
    /// </summary>
    internal static class dlgparts
    {
        /// <summary>
        /// A button on the form that ends it with the given result (None: the form's own handler
        /// decides).
        /// </summary>
        public static Button AddButton(Control parent, string name, string text, DialogResult result, Rectangle bounds)
        {
            Button b = new Button();
            b.Name = name;
            b.Text = text;
            b.DialogResult = result;
            b.Bounds = bounds;
            parent.Controls.Add(b);
            return b;
        }

        /// <summary>
        /// A fixed dialog centred on the screen (or at the given screen point when it is not
        /// empty).
        /// </summary>
        public static void MakeDialog(Form f, string name, string title, Point at)
        {
            f.Name = name;
            f.Text = title;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.MinimizeBox = false;
            f.MaximizeBox = false;
            f.ShowInTaskbar = false;
            if (at.IsEmpty)
            {
                f.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                f.StartPosition = FormStartPosition.Manual;
                f.Location = at;
            }
        }

        /// <summary>
        /// OK and Cancel side by side at the given height; returns the bottom edge.
        /// </summary>
        public static int AddOkCancel(Form f, int y, int width)
        {
            int w = (width - 24) / 2;
            f.AcceptButton = AddButton(f, "but_ok", GalsaNor.AATools.GetTrText("_gl_OK", "OK"), DialogResult.OK, new Rectangle(8, y, w, 30));
            f.CancelButton = AddButton(f, "but_cancel", GalsaNor.AATools.GetTrText("_gl_Cancel", "Cancel"), DialogResult.Cancel, new Rectangle(16 + w, y, w, 30));
            return y + 30;
        }

        /// <summary>
        /// OK and Cancel docked at the bottom of a form whose content is docked too (added
        /// before them); OK runs the form's own handler. Returns Cancel.
        /// </summary>
        public static Button AddOkCancelDocked(Form f, EventHandler ok)
        {
            Button but_ok = new Button();
            but_ok.Text = GalsaNor.AATools.GetTrText("_gl_OK", "OK");
            but_ok.Dock = DockStyle.Bottom;
            but_ok.Click += ok;
            Button but_cancel = new Button();
            but_cancel.Text = GalsaNor.AATools.GetTrText("_gl_Cancel", "Cancel");
            but_cancel.Dock = DockStyle.Bottom;
            but_cancel.DialogResult = DialogResult.Cancel;
            f.Controls.Add(but_ok);
            f.Controls.Add(but_cancel);
            return but_cancel;
        }
    }
}
