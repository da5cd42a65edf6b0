/*
 * Builds two or three labelled boxes and replaces the OK button's closing with its own check. The
 * dialog closes with OK only after every box parses as a number, and value then holds the
 * coordinate. Until then value stays coord.Invalid, which is what the caller sees after Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// Asks for a coordinate: easting, northing and (with a level) level, in survey units. OK
    /// ends the dialog only when each value is a number; value holds the coordinate.
    /// </summary>
    public class form_enterENL : AAForm
    {
        public coord value = coord.Invalid;
        TextBox[] boxes;

        public form_enterENL(bool level)
        {
            dlgparts.MakeDialog(this, "form_enterENL", AATools.GetTrText("_EnterCoord", "Enter coordinate"), Point.Empty);
            // All three captions are built; without a level, only the first two are used.
            string[] labels = { AATools.GetTrText("$_Easting", "Easting"), AATools.GetTrText("$_Northing", "Northing"), AATools.GetTrText("$_Level", "Level") };
            boxes = new TextBox[level ? 3 : 2];
            int y = 8;
            for (int i = 0; i < boxes.Length; i++)
            {
                Label l = new Label();
                l.Bounds = new Rectangle(8, y + 3, 80, 20);
                l.Text = labels[i];
                Controls.Add(l);
                boxes[i] = new TextBox();
                boxes[i].Name = "TB_" + i;
                boxes[i].Bounds = new Rectangle(92, y, 160, 24);
                boxes[i].TextAlign = HorizontalAlignment.Right;
                Controls.Add(boxes[i]);
                y += 30;
            }
            // AddOkCancel must leave a Button as AcceptButton for the next two lines. Its
            // DialogResult is set to None so that a click, or Enter, runs ok_Click without closing
            // the form.
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, y + 4, 260) + 8);
            ((Button)AcceptButton).DialogResult = DialogResult.None;
            ((Button)AcceptButton).Click += new EventHandler(ok_Click);
        }

        void ok_Click(object sender, EventArgs e)
        {
            double[] v = new double[3];
            for (int i = 0; i < boxes.Length; i++)
            {
                // The text is trimmed, so " 12.5 " parses. The first box that fails is selected
                // and focused and the form stays open; with two boxes the level stays 0.
                if (!primitives.getdouble(boxes[i].Text.Trim(), ref v[i]))
                {
                    boxes[i].SelectAll();
                    boxes[i].Focus();
                    return;
                }
            }
            value = new coord(v[0], v[1], v[2]);
            // Setting DialogResult is what closes the form.
            DialogResult = DialogResult.OK;
        }
    }
}
