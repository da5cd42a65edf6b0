using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The message box of intaface.messx_*: a title, an optional icon and message, and one button
    /// per choice, stacked. choice is the 0-based index of the button pressed, -1 when the box
    /// was closed without one.
    /// </summary>
    internal class form_messx : Form
    {
        public int choice = -1;

        public form_messx(string title, string message, string icon, string[] buttons)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            int width = 260;
            int y = 8;
            int x = 8;

            Image img = messxparts.GetIcon(icon);
            if (img != null)
            {
                PictureBox pic = new PictureBox();
                pic.Image = img;
                pic.SizeMode = PictureBoxSizeMode.Zoom;
                pic.Bounds = new Rectangle(8, 8, 32, 32);
                Controls.Add(pic);
                x = 48;
            }
            if (message != null && message != "")
            {
                Label lab = new Label();
                lab.Name = "LL_Message";
                lab.Text = message;
                // A fixed label wraps its text; Mono's AutoSize one does not wrap within a MaximumSize
                lab.Bounds = new Rectangle(x, y, width - x - 8, lab.GetPreferredSize(new Size(width - x - 8, 0)).Height);
                Controls.Add(lab);
                y = Math.Max(y + lab.Height, (img != null) ? 40 : 0) + 8;
            }
            else if (img != null)
            {
                y = 48;
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                Button b = new Button();
                b.Name = "but_" + i;
                b.Text = buttons[i];
                b.Tag = i;
                b.Bounds = new Rectangle(8, y, width - 16, 30);
                b.Click += new EventHandler(button_Click);
                Controls.Add(b);
                y += 34;
            }
            ClientSize = new Size(width, y + 4);
        }

        void button_Click(object sender, EventArgs e)
        {
            choice = (int)((Button)sender).Tag;
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// The modeless progress box of intaface.messx_Progress: a heading, the item being worked on,
    /// a counter line, a bar and Cancel. Cancel calls back the given action and stays pressed.
    /// </summary>
    internal class form_messxprogress : Form
    {
        Label LL_Title = new Label();
        Label LL_Message = new Label();
        Label LL_Count = new Label();
        internal ProgressBar PB_Progress = new ProgressBar();
        internal Button but_cancel = new Button();
        Action cancelled;

        public form_messxprogress(string title, string message, string message1, int percent, Action cancelled)
        {
            this.cancelled = cancelled;
            Text = (title == null || title == "") ? "Penmap" : title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(260, 150);
            LL_Title.Bounds = new Rectangle(8, 8, 244, 20);
            LL_Message.Bounds = new Rectangle(8, 30, 244, 20);
            LL_Count.Bounds = new Rectangle(8, 52, 244, 20);
            PB_Progress.Bounds = new Rectangle(8, 76, 244, 20);
            but_cancel.Bounds = new Rectangle(8, 108, 244, 30);
            but_cancel.Name = "but_cancel";
            but_cancel.Text = AATools.GetTrText("_Cancel", "Cancel");
            but_cancel.Click += new EventHandler(but_cancel_Click);
            Controls.AddRange(new Control[] { LL_Title, LL_Message, LL_Count, PB_Progress, but_cancel });
            SetState(message, "", message1, percent);
        }

        /// <summary>
        /// Heading, item and counter lines and the bar (0-100; out of range is clipped).
        /// </summary>
        public void SetState(string title, string message, string message1, int percent)
        {
            LL_Title.Text = title;
            LL_Message.Text = message;
            LL_Count.Text = message1;
            PB_Progress.Value = Math.Max(0, Math.Min(100, percent));
            Refresh();
        }

        void but_cancel_Click(object sender, EventArgs e)
        {
            but_cancel.Enabled = false;
            cancelled();
        }
    }

    /// <summary>
    /// The banner of intaface.messx_Slave: two heading lines, two text lines, an icon and a bar
    /// that shows only for a percentage of 0 or more. It has no buttons; its owner closes it.
    /// </summary>
    internal class form_messxslave : Form
    {
        Label[] lines = new Label[4];
        PictureBox PIC_Icon = new PictureBox();
        ProgressBar PB_Progress = new ProgressBar();

        public form_messxslave()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            ClientSize = new Size(260, 124);
            PIC_Icon.Bounds = new Rectangle(8, 8, 32, 32);
            PIC_Icon.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(PIC_Icon);
            for (int i = 0; i < 4; i++)
            {
                lines[i] = new Label();
                lines[i].Bounds = new Rectangle(48, 6 + 22 * i, 204, 20);
                Controls.Add(lines[i]);
            }
            PB_Progress.Bounds = new Rectangle(8, 96, 244, 20);
            Controls.Add(PB_Progress);
        }

        public void SetState(string subtitle, string title, string line3, string line4, string icon, int percent)
        {
            lines[0].Text = title;
            lines[1].Text = subtitle;
            lines[2].Text = line3;
            lines[3].Text = line4;
            PIC_Icon.Image = messxparts.GetIcon(icon);
            PB_Progress.Visible = percent >= 0;
            if (percent >= 0) PB_Progress.Value = Math.Min(100, percent);
            Refresh();
        }
    }

    internal static class messxparts
    {
        /// <summary>
        /// The named image of the button icon store, or null for no name or no store yet.
        /// </summary>
        public static Image GetIcon(string icon)
        {
            if (icon == null || icon == "" || global.ButtonIconStore == null) return null;
            return global.ButtonIconStore.GetImageFromNameIfAvailable(icon);
        }
    }
}
