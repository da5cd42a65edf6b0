using System;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The base of the program's full-screen forms: the icon store to hand, and Show_Dialog
    /// showing the form the way global.Show_Dialog shows every dialog.
    /// </summary>
    public class form_parent : AAForm
    {
        protected buttonIconStore ButtonIconStore
        {
            get { return global.ButtonIconStore; }
        }

        public DialogResult Show_Dialog()
        {
            return global.Show_Dialog(this);
        }
    }
}
