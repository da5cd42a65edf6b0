/*
 * Shows a topmost message without blocking, and closes and disposes itself when its timer fires.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// A message shown without waiting (Show) that closes itself after the given seconds.
    /// </summary>
    public class tempmessage : Form
    {
        Timer closetimer = new Timer();

        public tempmessage(string title, string text, int seconds)
        {
            dlgparts.MakeDialog(this, "tempmessage", title, Point.Empty);
            TopMost = true;
            Label LL_Text = new Label();
            LL_Text.Bounds = new Rectangle(8, 8, 244, 60);
            LL_Text.Text = text;
            Controls.Add(LL_Text);
            ClientSize = new Size(260, 76);
            // Counted in whole seconds, at least one: 0 or a negative count gives 1000 ms.
            closetimer.Interval = Math.Max(1, seconds) * 1000;
            closetimer.Tick += new EventHandler(closetimer_Tick);
            // Started on Shown, so the time counts from when the message appears, not from
            // construction.
            Shown += delegate { closetimer.Start(); };
        }

        void closetimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it cannot fire again on a closing form.
            closetimer.Stop();
            Close();
            Dispose();
        }
    }
}
