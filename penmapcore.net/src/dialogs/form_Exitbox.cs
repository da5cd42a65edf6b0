/*
 * Exit confirmation with three outcomes read from DialogResult: Yes to save and exit, OK to exit,
 * Cancel to stay. SetMessage fills the two labels and enables saving only for a modified survey,
 * so it should be called before the dialog is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// Asked when the program ends: Yes saves and exits (offered only when the survey was
    /// modified), OK exits without saving, Cancel stays.
    /// </summary>
    public class form_Exitbox : AAForm
    {
        Label LL_Message = new Label();
        Label LL_File = new Label();
        Button but_save;

        public form_Exitbox()
        {
            dlgparts.MakeDialog(this, "form_Exitbox", AATools.GetTrText("_gl_Exit", "Exit"), Point.Empty);
            // Without the control box the only ways out are the three buttons, or Esc, which
            // triggers Cancel.
            ControlBox = false;
            LL_Message.Bounds = new Rectangle(8, 8, 244, 36);
            LL_File.Bounds = new Rectangle(8, 46, 244, 20);
            Controls.Add(LL_Message);
            Controls.Add(LL_File);
            but_save = dlgparts.AddButton(this, "but_save", AATools.GetTrText("_gl_Save", "Save and exit"), DialogResult.Yes, new Rectangle(8, 72, 244, 30));
            dlgparts.AddButton(this, "but_exit", AATools.GetTrText("_gl_Exit", "Exit"), DialogResult.OK, new Rectangle(8, 106, 244, 30));
            CancelButton = dlgparts.AddButton(this, "but_cancel", AATools.GetTrText("_gl_Cancel", "Cancel"), DialogResult.Cancel, new Rectangle(8, 140, 244, 30));
            ClientSize = new Size(260, 178);
        }

        public void SetMessage(string message, string filename, bool modified)
        {
            LL_Message.Text = message;
            LL_File.Text = filename;
            // Before SetMessage is called the save button stays enabled.
            but_save.Enabled = modified;
        }
    }
}
