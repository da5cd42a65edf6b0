using System;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The base of the program's full-screen forms: the icon store to hand, and Show_Dialog
    /// showing the form the way global.Show_Dialog shows every dialog. While one is open the
    /// map canvas under it is not rendered (intaface.Renderinhibit_form_parent).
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

        protected override void OnLoad(EventArgs e)
        {
            SetRenderInhibit(true);
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            SetRenderInhibit(false);
            base.OnClosed(e);
        }

        static void SetRenderInhibit(bool inhibit)
        {
            SOL_MainPanel canvas = (global.intface == null) ? null : global.intface.shellmain as SOL_MainPanel;
            if (canvas != null) canvas.RenderInhibit_FormParent = inhibit;
        }
    }
}
