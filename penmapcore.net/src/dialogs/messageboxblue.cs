/*
 * Shows text in a fixed blue dialog whose height follows the wrapped text, with one OK button
 * below it that is also the AcceptButton, so Enter closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// A plain message with OK, shown with global.Show_Dialog.
    /// </summary>
    public class messageboxblue : AAForm
    {
        public messageboxblue(string title, string text)
        {
            Name = "messageboxblue";
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            BackColor = Color.LightSteelBlue;
            Label LL_Text = new Label();
            LL_Text.AutoSize = true;
            // A height of 0 means no limit, so the text wraps at 244 px and grows downward.
            LL_Text.MaximumSize = new Size(244, 0);
            LL_Text.Location = new Point(8, 8);
            LL_Text.Text = text;
            Controls.Add(LL_Text);
            // The button sits 16 px below the text, and never above y = 36 for short text.
            // Example: text 50 px high puts it at 66, and the client height becomes 66 + 30 + 8 =
            // 104.
            Button but_ok = dlgparts.AddButton(this, "but_ok", AATools.GetTrText("_gl_OK", "OK"), DialogResult.OK, new Rectangle(8, Math.Max(LL_Text.GetPreferredSize(new Size(244, 0)).Height, 20) + 16, 244, 30));
            AcceptButton = but_ok;
            ClientSize = new Size(260, but_ok.Bottom + 8);
        }
    }
}
