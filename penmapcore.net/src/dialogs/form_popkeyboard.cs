using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// Asks for a line of text, starting from the given one; backstring holds it after OK. The
    /// presets name says which list the handheld's keyboard offered; the text is typed here.
    /// </summary>
    public class form_popkeyboard : AAForm
    {
        protected TextBox TB_Text = new TextBox();
        protected string presets;
        public string backstring = "";

        public form_popkeyboard(string init, string presets)
        {
            this.presets = presets;
            dlgparts.MakeDialog(this, "form_popkeyboard", "", Point.Empty);
            TB_Text.Bounds = new Rectangle(8, 8, 244, 24);
            TB_Text.Text = init;
            Controls.Add(TB_Text);
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 40, 260) + 8);
            FormClosing += new FormClosingEventHandler(form_popkeyboard_FormClosing);
        }

        /// <summary>
        /// Hides the text typed, as the password box that popped the keyboard does.
        /// </summary>
        public void SetPasswordChar(char c)
        {
            TB_Text.PasswordChar = c;
        }

        void form_popkeyboard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK) backstring = TB_Text.Text;
        }
    }

    /// <summary>
    /// The same, with the device's standard keyboard.
    /// </summary>
    public class form_popkeyboardPDA : form_popkeyboard
    {
        public form_popkeyboardPDA(string init, string presets)
            : base(init, presets)
        {
            Name = "form_popkeyboardPDA";
        }
    }
}
