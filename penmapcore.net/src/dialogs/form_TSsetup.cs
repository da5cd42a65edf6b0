/*
 * Runs the total station set-up dialog and hands the computation to iface: TSsetupKnown,
 * TStraverse or TSresection make the set-up, and the form only gathers points, heights and
 * readings. For a resection, each Measure click appends a known point and its reading to two lists
 * kept in step. Compute passes both lists once two pairs exist. For the other types, one Measure
 * click makes the set-up at once. Done shows the outcome and disables further measuring. No button
 * closes with OK: Close always gives Cancel, so the caller learns of success only from Result
 * being non-null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The set-up of the total station: on a known station with a backsight, by resection from
    /// two or more known points, or the next station of a traverse. A point is a node of the
    /// survey picked from the list, or its coordinates typed as "E N Z". Measure takes the
    /// instrument's reading on the backsight (known, traverse) or on the next known point
    /// (resection); the set-up is made when the backsight is measured, or for a resection with
    /// Compute. Result holds the set-up made.
    /// </summary>
    public class form_TSsetup : AAForm
    {
        intaface iface;
        ResectionType type;
        ComboBox CB_Station = new ComboBox();
        ComboBox CB_Target = new ComboBox();
        TextBox TB_InstHt = new TextBox();
        TextBox TB_PrismHt = new TextBox();
        Label LL_Result = new Label();
        Button BT_Measure;
        Button BT_Compute;
        /// <summary>
        /// known[i] is the coordinate of the point measured as obs[i]. The two lists grow only
        /// together, only in resection mode, and are never emptied, so a point measured twice
        /// appears twice.
        /// </summary>
        List<coord> known = new List<coord>();
        List<totstnnode> obs = new List<totstnnode>();
        /// <summary>
        /// Stays null until a set-up succeeds.
        /// </summary>
        public resnode Result;

        public form_TSsetup(intaface iface, ResectionType type)
        {
            this.iface = iface;
            this.type = type;
            string title = type == ResectionType.resection ? "Resection" : type == ResectionType.traverse ? "Traverse" : "Known station";
            dlgparts.MakeDialog(this, "form_TSsetup", AATools.GetTrText("_tss_" + type.ToString(), title), Point.Empty);
            int y = 8;
            // A resection has no known station, so only the target row is shown and CB_Station is
            // never added to the form.
            if (type != ResectionType.resection)
            {
                AddRow("Station", CB_Station, ref y);
            }
            AddRow(type == ResectionType.resection ? "Known point" : "Backsight", CB_Target, ref y);
            AddRow("Instrument height", TB_InstHt, ref y);
            AddRow("Prism height", TB_PrismHt, ref y);
            // Both lists hold every node as "name: E N Z" in node-index order, so an item's index
            // is the node's index; PointOf relies on this.
            for (int i = 0; i < iface.st.WRAP.NODE_Count; i++)
            {
                string item = NodeText(i);
                CB_Station.Items.Add(item);
                CB_Target.Items.Add(item);
            }
            resnode cur = iface.CurrentTSsetup;
            // The instrument height carries over from the current set-up when there is one, else
            // it is store.theoht. The prism height comes from the total station unit when there is
            // one, else it is store.staffht. Both are shown with three decimals in the invariant
            // culture.
            TB_InstHt.Text = (cur == null ? store.theoht : cur.instht).ToString("F3", CultureInfo.InvariantCulture);
            TB_PrismHt.Text = (iface.TSunit == null ? store.staffht : iface.TSunit.PrismHeightStored).ToString("F3", CultureInfo.InvariantCulture);
            // For a traverse after a set-up, the station is fixed to node iface.LastTSnode and the
            // backsight to the previous station's coordinates as typed text, and both boxes are
            // locked.
            if (type == ResectionType.traverse && cur != null && iface.st.IsValidNodeIndex(iface.LastTSnode))
            {
                CB_Station.SelectedIndex = iface.LastTSnode;
                CB_Target.Text = Coords(cur.station);
                CB_Station.Enabled = CB_Target.Enabled = false;
            }
            LL_Result.Bounds = new Rectangle(8, y, 300, 40);
            Controls.Add(LL_Result);
            y += 44;
            // DialogResult None keeps the form open after Measure, so several known points can be
            // measured for a resection.
            BT_Measure = dlgparts.AddButton(this, "but_measure", AATools.GetTrText("_gl_Measure", "Measure"), DialogResult.None, new Rectangle(8, y, 96, 30));
            BT_Measure.Click += new EventHandler(BT_Measure_Click);
            if (type == ResectionType.resection)
            {
                BT_Compute = dlgparts.AddButton(this, "but_compute", AATools.GetTrText("_gl_Compute", "Compute"), DialogResult.None, new Rectangle(112, y, 96, 30));
                // Stays disabled until two known points are measured.
                BT_Compute.Enabled = false;
                BT_Compute.Click += new EventHandler(BT_Compute_Click);
            }
            CancelButton = dlgparts.AddButton(this, "but_cancel", AATools.GetTrText("_gl_Close", "Close"), DialogResult.Cancel, new Rectangle(216, y, 96, 30));
            ClientSize = new Size(320, y + 38);
        }

        /// <summary>
        /// Lays out one caption and its control on a row and moves y down by 30. The caption's
        /// translation key is "_tss_" plus the label without spaces, e.g. "_tss_Instrumentheight".
        /// </summary>
        void AddRow(string label, Control c, ref int y)
        {
            Label l = new Label();
            l.Bounds = new Rectangle(8, y, 110, 24);
            l.Text = AATools.GetTrText("_tss_" + label.Replace(" ", ""), label);
            c.Bounds = new Rectangle(122, y, 190, 24);
            Controls.Add(l);
            Controls.Add(c);
            y += 30;
        }

        static string Coords(coord c)
        {
            return c.xformatted() + " " + c.yformatted() + " " + c.zformatted();
        }

        string NodeText(int i)
        {
            return iface.st.NodeInfo(i).name + ": " + Coords(iface.st.coordAtIndex(i));
        }

        /// <summary>
        /// The point a box names: the node picked, or the coordinates typed; node is its index or -1.
        /// </summary>
        coord PointOf(ComboBox cb, out int node)
        {
            // Only an exact match with a list item counts as a node. Any other text, including an
            // item the user edited, is parsed as coordinates.
            node = cb.Items.IndexOf(cb.Text);
            if (node >= 0) return iface.st.coordAtIndex(node);
            // Space, comma and semicolon all separate the numbers, so a decimal comma cannot be
            // typed. Two numbers leave the level at 0: "1000 2000" gives (1000, 2000, 0), and
            // "1000;2000;50.5" gives (1000, 2000, 50.5). Fewer than two or more than three parts,
            // or any part that does not parse, gives null with node -1.
            string[] parts = cb.Text.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            double[] v = new double[3];
            if (parts.Length < 2 || parts.Length > 3) return null;
            for (int i = 0; i < parts.Length; i++)
            {
                if (!primitives.getdouble(parts[i], ref v[i])) return null;
            }
            return new coord(v[0], v[1], v[2]);
        }

        bool Heights(out double ih, out double ph)
        {
            // Both outs need a value before the return. With &&, the prism height is not parsed
            // when the instrument height fails.
            ih = ph = 0;
            return primitives.getdouble(TB_InstHt.Text, ref ih) && primitives.getdouble(TB_PrismHt.Text, ref ph);
        }

        void BT_Measure_Click(object sender, EventArgs e)
        {
            double ih, ph;
            int tn, sn;
            // The target box is checked first for every type, whether it holds a resection's known
            // point or a backsight.
            coord target = PointOf(CB_Target, out tn);
            if (!Heights(out ih, out ph) || target == null)
            {
                LL_Result.Text = AATools.GetTrText("_tss_nopoint", "Pick or type the points and heights");
                return;
            }
            if (type == ResectionType.resection)
            {
                // Starts the instrument on first use, then takes one reading. A null reading adds
                // nothing to the lists.
                if (!iface.TSunit.Running) iface.TSunit.StartTS();
                totstnnode m = iface.TSunit.Measure(true);
                if (m == null)
                {
                    LL_Result.Text = AATools.GetTrText("_tss_noanswer", "No measurement");
                    return;
                }
                known.Add(target);
                obs.Add(m);
                LL_Result.Text = string.Format(CultureInfo.InvariantCulture, "{0} known points measured", known.Count);
                // A resection needs at least two known points, so Compute waits for the second
                // pair.
                BT_Compute.Enabled = known.Count >= 2;
                return;
            }
            if (type == ResectionType.traverse)
            {
                // A traverse takes its station and backsight from iface; only the heights are
                // passed.
                Result = iface.TStraverse(ih, ph);
            }
            else
            {
                coord station = PointOf(CB_Station, out sn);
                if (station == null)
                {
                    LL_Result.Text = AATools.GetTrText("_tss_nopoint", "Pick or type the points and heights");
                    return;
                }
                // sn is the node index, or -1 when the station was typed as coordinates.
                Result = iface.TSsetupKnown(station, sn, ih, target, ph, ResectionType.known);
            }
            Done();
        }

        void BT_Compute_Click(object sender, EventArgs e)
        {
            double ih, ph;
            // The heights are read again here, so values edited after the measurements are the
            // ones used.
            if (!Heights(out ih, out ph)) return;
            Result = iface.TSresection(known, obs, ih, ph);
            Done();
        }

        void Done()
        {
            if (Result == null)
            {
                LL_Result.Text = AATools.GetTrText("_tss_noanswer", "No measurement");
                return;
            }
            // The orientation is converted from radians to degrees and shown with four decimals;
            // the residual is shown with three.
            LL_Result.Text = string.Format(CultureInfo.InvariantCulture, "Station {0}\norientation {1:F4} deg, residual {2:F3}",
                Coords(Result.station), primitives.RadiansToDegrees(Result.orientation), Result.residual);
            // After a set-up succeeds, Measure and Compute are disabled so it cannot be made again
            // in this dialog. A failed attempt leaves them enabled for another try.
            BT_Measure.Enabled = false;
            if (BT_Compute != null) BT_Compute.Enabled = false;
        }
    }
}
