using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// Edits the rover's antenna height, and for a linear feature its horizontal offset, typed in
    /// the distance unit; the results are in metres. Its top right corner is at the given screen point.
    /// </summary>
    public class form_AntennaSelect : AAForm
    {
        TextBox TB_Height = new TextBox();
        TextBox TB_Offset = new TextBox();
        distunittype unit;
        bool distoenabled = false;
        public double outputAntennaHeightMetres = 0.0;
        public double outputHorizontalOffsetMetres = 0.0;

        /// <param name="prompt">the label of the height</param>
        /// <param name="init">the height as shown</param>
        /// <param name="compact">kept for the callers; no effect on this screen</param>
        /// <param name="spare">kept for the callers; no effect on this screen</param>
        /// <param name="linearfeature">true offers the horizontal offset</param>
        public form_AntennaSelect(intaface iface, Point at, string prompt, string init, distunittype unit, bool compact, bool spare, bool linearfeature)
        {
            this.unit = unit;
            dlgparts.MakeDialog(this, "form_AntennaSelect", prompt, at);
            string units = " (" + primitives.getunitsShort(unit) + ")";
            Label LL_Height = new Label();
            LL_Height.Bounds = new Rectangle(8, 8, 120, 24);
            LL_Height.Text = prompt + units;
            TB_Height.Bounds = new Rectangle(132, 8, 120, 24);
            TB_Height.Text = init;
            Label LL_Offset = new Label();
            LL_Offset.Name = "LL_Offset";
            LL_Offset.Bounds = new Rectangle(8, 38, 120, 24);
            LL_Offset.Text = AATools.GetTrText("_gl_Offset", "Offset") + units;
            TB_Offset.Bounds = new Rectangle(132, 38, 120, 24);
            TB_Offset.Text = "0";
            LL_Offset.Enabled = TB_Offset.Enabled = linearfeature;
            Controls.AddRange(new Control[] { LL_Height, TB_Height, LL_Offset, TB_Offset });
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 70, 260) + 8);
            // the point is the popup's top right corner (the top strip's right end)
            if (!at.IsEmpty) Location = new Point(Math.Max(0, at.X - Width), at.Y);
            ((Button)AcceptButton).DialogResult = DialogResult.None;
            ((Button)AcceptButton).Click += new EventHandler(ok_Click);
        }

        /// <summary>
        /// No laser distance meter is connected here, so the setting is only kept.
        /// </summary>
        public void SetDistoEnabled(bool enable)
        {
            distoenabled = enable;
        }

        void ok_Click(object sender, EventArgs e)
        {
            double h = 0.0, o = 0.0;
            if (!primitives.getdouble(TB_Height.Text, ref h) || (TB_Offset.Enabled && !primitives.getdouble(TB_Offset.Text, ref o)))
            {
                return;
            }
            double factor = (unit == distunittype.feet || unit == distunittype.feet_inchAr) ? 0.3048 : 1.0;
            outputAntennaHeightMetres = h * factor;
            outputHorizontalOffsetMetres = o * factor;
            DialogResult = DialogResult.OK;
        }
    }
}
