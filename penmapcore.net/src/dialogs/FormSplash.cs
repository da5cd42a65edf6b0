/*
 * Shows a borderless, centred, topmost splash as soon as it is constructed. CloseSplashScreen
 * closes and disposes it, so the instance cannot be used afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// The start-up splash: shown by its constructor, centred and on top, until
    /// CloseSplashScreen.
    /// </summary>
    public class FormSplash : Form
    {
        public FormSplash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            ClientSize = new Size(240, 120);
            Label LL_Name = new Label();
            LL_Name.Name = "LL_Name";
            LL_Name.Text = "Penmap";
            LL_Name.Font = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Bold);
            LL_Name.TextAlign = ContentAlignment.MiddleCenter;
            LL_Name.Dock = DockStyle.Fill;
            Controls.Add(LL_Name);
            Show();
            // Paints at once, because the splash usually appears before the message loop runs and
            // would otherwise stay blank.
            Refresh();
        }

        public void CloseSplashScreen()
        {
            Close();
            Dispose();
        }
    }
}
