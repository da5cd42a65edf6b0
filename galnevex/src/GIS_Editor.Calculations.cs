/*
 * Builds the controls of a column-driven attribute form and computes the values of calculated
 * columns, along with a tree search that highlights a node by its text. The factory methods create
 * panels, radio buttons, labels, check boxes, text boxes and buttons. Each one takes a unique "X"
 * name from the shared nameseq counter and stores a buttgisinfo in its Tag, linking it to its
 * column's ordinal. buttonCalc_Click reads the column's ADVANCEDTYPE spec and passes it to
 * calcValues. calcValues splits the spec into an operation, column names and an option, and reads
 * each column's current value from the form through findValue. Cubic-feet and board-feet specs are
 * handed on to getCubicFeet and getBoardFeet.
 */
using System ;
using System . Text ;
using GalsaNor;
using System . IO ;
using System . Data ;
using System . Windows . Forms ;
using System . Drawing ;
using System . Collections ;
using System . Diagnostics ;
using System . ComponentModel ;
using penmapcore.net;

namespace galnevex
{
    /// <summary>
    /// GIS Attribute Editor
    /// </summary>
    public partial class GIS_Editor : AAForm
    {
        /// <summary>
        /// Find a node on a tree given the node name
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="LeafToSelect"></param>
        private void findLeafNode(TreeView tree, string LeafToSelect)
        {
            // leafFound is a form field shared with findLeafChildNodes. It is reset here so that a
            // hit from an earlier search cannot end this one at once.
            leafFound = false;
            TreeNodeCollection topnodes = tree.Nodes;
            foreach (TreeNode tn in topnodes)
            {
                // Text is matched without regard to case by lowercasing both sides. The search is
                // depth-first in pre-order, and only the first match is coloured and selected.
                // Nothing here clears the red of nodes matched by earlier searches.
                if (tn.Text.ToLower() == LeafToSelect.ToLower())
                {
                    tn.BackColor = Color.Red;
                    tree.SelectedNode = tn;
                    leafFound = true;
                    return;
                }
                // A node's whole subtree is searched before its next sibling. A return inside the
                // recursion leaves only that level, so the shared flag is checked here to stop the
                // loop.
                findLeafChildNodes(tn.Nodes, LeafToSelect, ref tree);
                if (leafFound)
                {
                    return;
                }
            }
        }
        /// <summary>
        /// FInd a child node by its name and highlight it
        /// </summary>
        /// <param name="childNodes"></param>
        /// <param name="LeafToSelect"></param>
        /// <param name="tree"></param>
        private void findLeafChildNodes(TreeNodeCollection childNodes, string LeafToSelect, ref TreeView tree)
        {
            // Applies the same test as findLeafNode at each deeper level. The tree is passed only
            // so the matched node can be set as SelectedNode.
            foreach (TreeNode tn in childNodes)
            {
                if (tn.Text.ToLower() == LeafToSelect.ToLower())
                {
                    tn.BackColor = Color.Red;
                    tree.SelectedNode = tn;
                    leafFound = true;
                    return;
                }
                // Once a deeper call sets leafFound, every level on the way back returns without
                // looking at its remaining siblings.
                findLeafChildNodes(tn.Nodes, LeafToSelect, ref tree);
                if (leafFound)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Add two numbers together safely
        /// </summary>
        /// <param name="_a"></param>
        /// <param name="_b"></param>
        /// <returns></returns>
        private double addtwoNumbers(string _a, string _b)
        {
            // If either string fails to convert, the whole result is 0 rather than the other
            // operand. For example, "3" and "x" give 0.
            try
            {
                double aa = convert.ToDouble(_a);
                double bb = convert.ToDouble(_b);
                return aa + bb;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Safe divide two numbers
        /// </summary>
        /// <param name="_a"></param>
        /// <param name="_b"></param>
        /// <returns></returns>
        private double divide(double _a, double _b)
        {
            try
            {
                double cc = _a / _b;
                return cc;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Find the diameter of a tree from the circumference
        /// </summary>
        /// <param name="_a"></param>
        /// <returns></returns>
        private double calcDiamFromCircum(string _a)
        {
            try
            {
                // Diameter is circumference divided by π, so "31.4159" gives about 10. Input that
                // cannot be converted gives 0.
                double gg = convert.ToDouble(_a);
                gg = gg / Math.PI;
                return gg;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// find the value in a named control on a named tab page
        /// </summary>
        /// <param name="columnRequired"></param>
        /// <param name="found"></param>
        /// <returns></returns>
        private decimal findValue(int columnRequired, ref bool found )
        {
            // Scans every tab page for top-level panels whose string Tag equals pp. Inside such a
            // panel, the first control whose buttgisinfo columnindex equals columnRequired
            // supplies the value.
            foreach (TabPage pp1 in tabControl1.TabPages)
            {
                foreach (Control cc in pp1.Controls)
                {
                    // Compares the exact runtime type name, so only plain Panel instances match
                    // and subclasses of Panel are passed over.
                    if (cc.GetType ().ToString () == "System.Windows.Forms.Panel")
                    {
                        Panel pnl = (Panel)cc;
                        if (pp == (string)pnl.Tag)
                        {
                            foreach (Control cc1 in pnl.Controls)
                            {
                                if (cc1 != null && cc1.Tag != null)
                                {
                                    // Every tagged control inside a matching panel must carry a
                                    // buttgisinfo, or this cast throws.
                                    buttgisinfo bge = (buttgisinfo)cc1.Tag;

                                    if (bge .columnindex == columnRequired)
                                    {
                                        try
                                        {
                                            // The flag is set before parsing. If
                                            // primitives.getdecimal throws on the control's text,
                                            // the catch sets it back to false and returns 0.
                                            found = true;
                                            return primitives .getdecimal(cc1.Text);
                                        }
                                        catch
                                        {
                                            found = false;
                                            return 0.0M;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // When no control matches, 0 is returned and found is left exactly as the caller had
            // it.
            return 0.0M;
        }
        /// <summary>
        /// Area of circle from the diameter
        /// </summary>
        /// <param name="myValue"></param>
        /// <returns></returns>
        private decimal areaCircleFromDiameter(decimal myValue)
        {
            // Area is π(d/2)², computed as a double power and cast back to decimal. A diameter of
            // 10 gives 25 × π ≈ 78.54.
            return (decimal)Math.Pow( (double)myValue / 2.0, 2.0 ) * 3.14159265358979M;
        }
        /// <summary>
        /// Area of circle from the radius
        /// </summary>
        /// <param name="myValue"></param>
        /// <returns></returns>
        private decimal areaCircleFromRadius(decimal myValue)
        {
            // Area is πr². A radius of 2 gives about 12.566.
            return (decimal)Math.Pow((double)myValue, 2.0) * 3.14159265358979M;
        }
        /// <summary>
        /// Area of circle from the circumference
        /// </summary>
        /// <param name="myValue"></param>
        /// <returns></returns>
        private decimal areaCircleFromCircumference(decimal myValue)
        {
            // Area is C²/(4π), and the divisor is 4π. A circumference of 10 gives 100 / 12.566 ≈
            // 7.958.
            return (decimal)Math.Pow((double)myValue, 2.0) / 12.56637061435916M;
        }
        /// <summary>
        /// Returns the final calculated value of a designated advanced array using column order to sort
        /// </summary>
        /// <param name="adType"></param>
        /// <param name="pickedtable"></param>
        /// <param name="columnIndex"></param>
        /// <param name="failed"></param>
        /// <param name="bi"></param>
        /// <returns></returns>
        private decimal calcValues(string adType, DataTable pickedtable, int columnIndex, ref bool failed, buttgisinfo bi)
        {
            // ret starts at 0 for sum and average. The multiplying operations reset it to 1 on the
            // first column.
            decimal ret = 0.0M;
            decimal asked = 1.0M;
            bool getCubicFt = false;
            bool getBoardFt = false;
            bool average = false;
            bool foundit = false;
            int ave_count = 0;
    


            // The spec has the form "operation;col1,col2,...[;option]", for example "sum;A,B" or
            // "area circle;D;diameter". An empty spec, or one without ';', returns 0 and leaves
            // failed untouched.
            if (adType.Length > 0)
            {
                int colFound = 0;
                string[] firstsplit = adType.Split(';');
                if (firstsplit.Length > 1)
                {
                    string[] secondsplit = firstsplit[1].Split(',');

                    for (int j = 0; j < secondsplit.Length; j++)
                    {
                        // The column name is turned into an ordinal, and findValue uses that
                        // ordinal to locate the on-screen control bound to the column.
                        colFound = pickedtable.Columns.IndexOf(secondsplit[j]);
                        asked = findValue(colFound, ref foundit);                        
                        // Despite its name, failed ends up true when the value was found.
                        // buttonCalc_Click passes its found flag into this parameter.
                        failed = foundit;
                        // When a lookup reports not found, every operation except accumulative
                        // total returns 0 at once. Accumulative total carries on with asked as 0.
                        if (!failed && firstsplit[0].ToString().ToLower().Trim() != "accumulative total")
                        {
                            return 0.0M; 
                        }
                        // The operation word is lowercased and trimmed before each comparison.
                        // Volume and area rectangle multiply all the columns: 2, 3 and 4 give 24.
                        if (firstsplit[0].ToString().ToLower().Trim() == "volume" ||
                            firstsplit[0].ToString().ToLower().Trim() == "area rectangle") // VOLUME OR AREA
                        {
                            if (j == 0) { ret = 1.0M; }
                            ret = ret * asked;
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "cubic feet lumber")
                        {
                            // The loop stops at the first column. The result is worked out after
                            // the loop from the first two columns by a dedicated method.
                            getCubicFt = true;
                            break; // since this is calculated elsewhere
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "board feet")
                        {
                            getBoardFt = true;
                            break; // since this is calculated elsewhere
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "diameter circle (from circumference)")
                        {
                            // Each column overwrites ret, so only the last listed column's
                            // circumference counts. A value of 31.4159 gives about 10.
                            ret = asked / 3.14159265358979M;
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "area circle" && 
                            firstsplit.Length > 2 && firstsplit[2].ToString().ToLower().Trim() == "diameter")
                        {
                            // The third spec part chooses the measure. If it is missing or
                            // unknown, no branch matches and ret stays 0. As with diameter, the
                            // last column wins.
                            ret = areaCircleFromDiameter(asked);
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "area circle" && 
                            firstsplit.Length > 2 && firstsplit[2].ToString().ToLower().Trim() == "radius")
                        {
                            ret = areaCircleFromRadius(asked);
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "area circle" && 
                            firstsplit.Length > 2 && firstsplit[2].ToString().ToLower().Trim() == "circumference")
                        {
                            ret = areaCircleFromCircumference(asked);
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "sum")
                        {
                            // Running total over all listed columns: 2, 4 and 9 give 15.
                            ret = ret + asked;
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "average")
                        {
                            // Values are totalled here and divided by the count after the loop, so
                            // 2, 4 and 9 give 15 / 3 = 5.
                            ret = ret + asked;
                            ave_count = ave_count + 1;
                            average = true;
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "multiply")
                        {
                            // Product of all listed columns: 2, 3 and 4 give 24.
                            if (j == 0) { ret = 1.0M; }
                            ret = ret * asked;
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "divide")
                        {
                            // The first column is the numerator and the second the denominator,
                            // and the break ignores any further columns. For example, 10 and 4
                            // give 2.5.
                            if (j == 0) { ret = asked; }
                            if (j == 1)
                            {                               
                                try
                                {
                                    // Decimal division by zero throws DivideByZeroException. The
                                    // catch then shows a message, returns 0 and clears the flag,
                                    // so the caller reports the value as not calculated.
                                    ret = ret / asked;
                                }
                                catch
                                {                                 
                                    MessageBox.Show(AATools.GetTrText("_gisErrorDivZero"));
                                    ret = 0.0M;
                                    failed = false; 
                                    continue;
                                }
                                break;
                            }
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "subtract")
                        {
                            // The first column minus the second, with later columns ignored. For
                            // example, 10 and 4 give 6.
                            if (j == 0) { ret = asked; }
                            if (j == 1) { ret = ret - asked; break; }
                        }
                        else if (firstsplit[0].ToString().ToLower().Trim() == "accumulative total")
                        {
                            // Each listed column replaces ret, so the total for the last column is
                            // the one kept.
                            ret = getAccumulativeTotal (colFound, asked,pickedtable,  bi.fromEdit);
                        }
                    }
                    if (average)
                    {
                        // ave_count is at least 1 here, because it is incremented every time
                        // average is set.
                        ret = ret / (decimal)ave_count;
                    }

                    if (getCubicFt)// use two columns
                    {
                        // getCubicFeet and getBoardFeet replace both the result and the flag that
                        // was set during the loop.
                        ret = getCubicFeet(adType, pickedtable, columnIndex, ref failed);
                    }
                    if (getBoardFt)// use two columns
                    {
                        ret = getBoardFeet(adType, pickedtable, columnIndex, ref failed);
                    }

                    return ret;
                }
                else
                {
                    return 0.0M;
                }
            }
            else
            {
                return 0.0M;
            }
        }
        /// <summary>
        /// Get the accumulative total
        /// </summary>
        /// <param name="col"></param>
        /// <param name="currentValue"></param>
        /// <param name="_pickedTable"></param>
        /// <param name="fromEdit"></param>
        /// <returns></returns>
        private decimal getAccumulativeTotal(int col, decimal currentValue, DataTable _pickedTable, bool fromEdit)
        {
            // Sums column col over every row of the table, reading each cell as text through
            // primitives.getdecimal.
            decimal sum = 0.0M;
            foreach (DataRow dr in _pickedTable.Rows)
            {
                sum = sum + primitives .getdecimal( dr[col].ToString());
            }
            // When fromEdit is false, the on-screen value is added to the stored rows. For rows 3
            // and 5 with a current value of 2, that gives 10; with fromEdit true it gives 8.
            if (!fromEdit)
            {
                sum = sum + currentValue;
            }
            return sum;
        }
        /// <summary>
        /// Uses the first listed column as a length (hh) and the second as a girth measure (gg). It
        /// turns the girth into a cross-section area, multiplies by the length, converts metres to
        /// feet when the option has no "ft", and divides by 4.
        /// </summary>
        private decimal getCubicFeet(string adType, DataTable pickedtable, int columnIndex, ref bool found)
        {
            decimal gg = 1.0M;
            decimal hh = 0.0M;
            if (adType.Length > 0)
            {
                int colFound = 0;
                string[] firstsplit = adType.Split(';');
                // The column list must name at least two columns, because secondsplit[1] is read.
                if (firstsplit.Length > 2)
                {
                    string[] secondsplit = firstsplit[1].Split(',');
                    colFound = pickedtable.Columns.IndexOf(secondsplit[0]);
                    // Each lookup writes found only when it finds a control, so the flag reflects
                    // whichever lookup last set it.
                    hh = findValue(colFound, ref found);
                    colFound = pickedtable.Columns.IndexOf(secondsplit[1]);
                    gg = findValue(colFound, ref found);
                }

                if (firstsplit.Length < 3) { return 0.0M; }
                // The option is lowercased but not trimmed, so it must match exactly apart from
                // case.
                if (firstsplit[2].ToString().ToLower() == "circumference")
                {
                    // Both girth and length are converted to feet. A 1 m circumference gives
                    // 3.2808 ft and an area of about 0.8566 ft². A 2 m length gives 6.5617 ft,
                    // about 5.62 ft³, and about 1.405 after the division by 4.
                    gg = gg * 3.280839895M; //metres to feet
                    gg = areaCircleFromCircumference(gg);
                    gg = gg * hh * 3.280839895M; //metres to feet
                }
                else if (firstsplit[2].ToString().ToLower() == "circumference ft")
                {
                    gg = areaCircleFromCircumference(gg);
                    gg = gg * hh;
                }
                else if (firstsplit[2].ToString().ToLower() == "diameter ft")
                {
                    gg = areaCircleFromDiameter(gg);
                    gg = gg * hh;
                }
                // This is a separate if rather than else if. Only one option string can match, so
                // no option is applied twice.
                if (firstsplit[2].ToString().ToLower() == "diameter")
                {
                    gg = gg * 3.280839895M; //metres to feet
                    gg = areaCircleFromDiameter(gg);
                    gg = gg * hh * 3.280839895M; //metres to feet
                }
                // The division by 4 applies to every option. An unmatched option returns the raw
                // second column value divided by 4.
                return gg / 4M;
            }
            else
            {
                return 0.0M;
            }
        }
        /// <summary>
        /// Follows the same steps as getCubicFeet, but multiplies by 3 at the end instead of
        /// dividing by 4. It also accepts a "board feet" option.
        /// </summary>
        private decimal getBoardFeet(string adType, DataTable pickedtable, int columnIndex, ref bool found)
        {
            decimal gg = 1.0M;
            decimal hh = 0.0M;
            if (adType.Length > 0)
            {
                int colFound = 0;
                string[] firstsplit = adType.Split(';');
                // Only two ';' parts are checked here. firstsplit[2] is read below, so without a
                // third part the result is 0.
                if (firstsplit.Length > 1)
                {
                    // The column list must name at least two columns, because secondsplit[1] is
                    // read.
                    string[] secondsplit = firstsplit[1].Split(',');
                    colFound = pickedtable.Columns.IndexOf(secondsplit[0]);
                    hh = findValue(colFound, ref found);
                    colFound = pickedtable.Columns.IndexOf(secondsplit[1]);
                    gg = findValue(colFound, ref found);
                }
                if (firstsplit.Length < 3) { return 0.0M; }
                if (firstsplit[2].ToString().ToLower() == "circumference")
                {
                    gg = gg * 3.280839895M; //metres to feet
                    gg = areaCircleFromCircumference(gg);
                    gg = gg * hh * 3.280839895M; //metres to feet
                }
                else if (firstsplit[2].ToString().ToLower() == "circumference ft")
                {
                    gg = areaCircleFromCircumference(gg);
                    gg = gg * hh;
                }
                else if (firstsplit[2].ToString().ToLower() == "diameter ft")
                {
                    gg = areaCircleFromDiameter(gg);
                    gg = gg * hh;
                }
                if (firstsplit[2].ToString().ToLower() == "diameter")
                {
                    gg = gg * 3.280839895M; //metres to feet
                    gg = areaCircleFromDiameter(gg);
                    gg = gg * hh * 3.280839895M; //metres to feet
                }
                else if (firstsplit[2].ToString().ToLower() == "board feet")
                {
                    // Multiplies the two column values directly, so 2 and 5 give 10, returned as
                    // 30.
                    gg = gg * hh;
                }
                // An unmatched option returns the second column's raw value times 3.
                return gg * 3M;
            }
            else
            {
                return 0.0M;
            }
        }

        /// <summary>
        /// Calculate button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCalc_Click(object sender, EventArgs e)
        {
            lastphotobut = null;
            lastsketchbut = null;
            lastfprintbut = null;
            lastxfilebut = null;
            bool found = false;

            Button calcButt = (Button)sender;
            // The calc button's Tag carries the column (dc), the table (dt) and the ordinal. The
            // column's ADVANCEDTYPE property holds the calculation spec.
            buttgisinfo bge = (buttgisinfo)calcButt.Tag;
            string adType = primitives.FindProperty(bge.dc, ADVANCEDTYPE);
            decimal newval = 0.0M;
            // A spec shorter than two characters is not calculated, so found stays false and the
            // not-calculated message is shown.
            if (adType.Length > 1) //its part of an advanced type
            {
                newval = calcValues(adType, bge.dt, bge.columnindex, ref found, bge);
            }
            if (found)
            {
                // Three decimals in invariant format, so 2.5 is shown as "2.500" whatever the
                // locale.
                calcButt.Text = newval.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
            {
                // On failure, the caption goes back to the translated default and the user is told
                // the value could not be calculated.
                calcButt.Text = AATools.GetTrText("_gisCalc");
                MessageBox.Show(AATools.GetTrText("_gisCalcNot"));
            }
        }

  

        #region CreatingTheBoxes

        /// <summary>
        /// Create a group box
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="parent"></param>
        /// <param name="radioBtnList"></param>
        /// <param name="dc"></param>
        /// <returns></returns>
        private Panel createGroupBox(int x, ref int y, Control parent, string radioBtnList, DataColumn dc)
        {
            // Row height is scaled by intface.multipliers.Height, so the layout follows the
            // display scale.
            int rbheight = (int)(18.0F * intface.multipliers.Height);
            Panel gb = new Panel();
            gb.Location = new System.Drawing.Point(x - 2, y);
            // label at top of group
            Label grouplabel = new Label();
            grouplabel.Location = new System.Drawing.Point(2, 2);
            grouplabel.Size = new System.Drawing.Size(panel_main.Width - 4, (int)(16 * intface.multipliers.Height));
         
            PropertyCollection pc = dc.ExtendedProperties;
            // Uses the LabelKey text, falling back to the column name when the key is absent or
            // its text is empty.
            if (pc.Contains(LabelKey))
            {
                grouplabel.Text = (string)pc[LabelKey];
                if (grouplabel.Text == "")
                {
                    grouplabel.Text = dc.ColumnName;
                }
            }
            else
            {
                grouplabel.Text = dc.ColumnName;
            }
            gb.Controls.Add(grouplabel);
  
            // nameseq is shared by every control factory, so each control gets a distinct "X"
            // name.
            gb.Name = "X" + nameseq.ToString();
            nameseq++;
            gb.Visible = true;
            parent.Controls.Add(gb);

          
            // Each '^'-separated item becomes one radio button, so "Yes^No^Maybe" gives three.
            string[] rblist = radioBtnList.Split('^'); // gets all the values for the radiobuttons
            int gbm1 = 24;
            // Provisional size only; the height is recalculated after the buttons are placed.
            gb.Size = new Size(panel_main.Width - gbm1, rblist.Length * rbheight + mainht);
        
            Control cc1 = new Control();
            int xpos = 18;
            int widthToDate = 0;
            int maxwidth = 0;
            gb.BackColor = Color.Azure;
            for (int counter = 0; counter < rblist.Length; counter++)
            {
                //radio button creation
                createRadioButton(ref maxwidth, ref xpos, gb, rblist[counter], ref widthToDate);
            }
            // After the loop, xpos holds the top of the last row, and mainht adds room for that
            // row.
            gb.Height = xpos + mainht;
            // Moves the caller's y past the panel plus a 3-pixel gap.
            y = y + gb.Height + 3;

            // Binds the panel to its column's type and ordinal, like the other column controls.
            gb.Tag = new buttgisinfo(whichtype(dc), dc.Ordinal, false);

            return gb;
        }

        /// <summary>
        /// Creates a radio button
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="parent"></param>
        /// <param name="mytext"></param>
        /// <param name="widthToDate"></param>
        /// <returns></returns>
        private RadioButton createRadioButton(ref int x, ref int y, Control parent, string mytext, ref int widthToDate)
        {
            int rbheight = (int)(18.0F * intface.multipliers.Height);
            RadioButton rb = new RadioButton();
            rb.Text = mytext;
            Font f1 = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            int scrollBarMargin = 26; int buttonsPerRow = 2;
            // Buttons are laid out two per row, so a 400-pixel panel gives (400 − 26) / 2 − 4 =
            // 183.
            int width = (panel_main .Width  - scrollBarMargin) / buttonsPerRow-4;
            rb.Size = new Size(width, rbheight);
            // widthToDate is the width used so far in the current row. With width 183, the first
            // button goes at x 2 and widthToDate becomes 185. The second goes at x 187 and
            // widthToDate becomes 370. The third sees 370 ≥ 362, wraps to xstart one row lower,
            // and widthToDate restarts at 185.
            if (widthToDate < (rb.Width * buttonsPerRow)-4)
            {               
                x = widthToDate + 2;
                rb.Location = new Point(x, y);
                widthToDate = widthToDate + rb.Width + 2;
            }
            else
            {
                x = xstart;
                y = y + rbheight;
                widthToDate = rb.Width + 2;
                rb.Location = new Point(x, y);
            }
            

            rb.Name = "X" + nameseq.ToString();
            nameseq++;
            rb.Visible = true;
            parent.Controls.Add(rb);
            return rb;
        }




        /// <summary>
        /// Used by both pass and fail
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="useheight"></param>
        /// <param name="parent"></param>
        /// <param name="tabpage"></param>
        /// <param name="pc"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private Label CreateHeadingLabel(int x, int y, int useheight, Control parent, int tabpage, PropertyCollection pc, string text, string myfont)
        {
            Label l = new Label();
            l.Name = "Y";
            l.Location = new Point(x + 10, y);
            l.Size = new Size(maxpagewidth - 30, labelht + 5);
            l.Text = text;

            FontStyle fs = FontStyle.Regular;
            // The style word is matched without regard to case, and any other value gives regular
            // text. The size is fixed at 10 points.
            if (myfont.ToLower() == "bold")
            {
                fs = FontStyle.Bold;
            }
            else if (myfont.ToLower() == "italic")
            {
                fs = FontStyle.Italic;
            }
            else if (myfont.ToLower() == "underline")
            {
                fs = FontStyle.Underline;
            }
            else
            {
                fs = FontStyle.Regular;
            }

            float fsize = 10.0f;
            l.Font = primitives.GetSafeFont(fontname, fsize, fs);
            // freeText with column index −1 marks the label as not bound to any column.
            l.Tag = new buttgisinfo(GIScontroltype.freeText, -1, false);
            l.Visible = true;
            parent.Controls.Add(l);
            return l;
        }

        /// <summary>
        /// Creates a read-only box. Used for Display-only, GPS and Programvalue.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="parent"></param>
        /// <param name="dt"></param>
        /// <param name="dc"></param>
        /// <param name="myheight"></param>
        /// <returns></returns>
        private Button CreateReadOnly(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight)
        {
            myheight = mainht;
            Button dpa = new Button();

            dpa.Name = "X" + nameseq.ToString();
            nameseq++;
            dpa.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            dpa.Location = new Point(x, y);
            dpa.Size = new Size(mainwd, myheight);
            dpa.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            dpa.ForeColor = Color.Black;
            dpa.Visible = true;
            dpa.Text = "";
            // Bound to the column through its Tag. No Click handler is attached here, so the
            // button only displays a value.
            dpa.Tag = new buttgisinfo(whichtype(dc), dc.Ordinal, false) ;

            parent.Controls.Add(dpa);
            return dpa;
        }

        /// <summary>
        /// Used by all pass and fail
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="useheight"></param>
        /// <param name="name"></param>
        /// <param name="parent"></param>
        /// <param name="tabpage"></param>
        /// <param name="pc"></param>
        /// <param name="hidden"></param>
        /// <returns></returns>
        private Label CreateLabel(int x, int y, int useheight, string name, Control parent, int tabpage, PropertyCollection pc, bool hidden, bool compulsory)
        {
            Label l = new Label();
            l.Name = "Y";
            l.Location = new Point(x, y);
            l.Size = new Size(labelwd, labelht);
            // Uses the LabelKey text when it is non-empty, and otherwise the given name.
            if (pc.Contains(LabelKey))
            {
                 string mylab="";
                 if (pc != null) { mylab = (string)pc[LabelKey]; }
                if (mylab != "")
                {
                    l.Text = (string)pc[LabelKey];
                }
                else
                {
                    l.Text = name;
                }
            }
            else
            {
                l.Text = name;
            }
            if (compulsory)
            {
                // Required fields are marked with a trailing asterisk.
                l.Text = l.Text + " *";
            }
            l.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            l.Tag = new buttgisinfo(GIScontroltype.freeText, -1, false);
            l.Visible = !hidden;
            parent.Controls.Add(l);
            return l;
        }
        /// <summary>
        /// used by print pass dgv and fail dgv
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="parent"></param>
        /// <param name="isChecked"></param>
        /// <param name="dc"></param>
        /// <param name="myheight"></param>
        /// <param name="dState"></param>
        /// <param name="hidden"></param>
        /// <returns></returns>
        private CheckBox CreateBoolean(int x, ref int y, Control parent, bool isChecked, DataColumn dc, ref int myheight, string dState, bool hidden)
        {
            int prevy = y;
            // Hidden controls are placed at ystart and report height 0, and the caller's y is put
            // back afterwards. They therefore take no space in the layout. The same pattern is
            // used by the creators below.
            if (hidden)
            {
                y = ystart;
            }
            myheight = mainht;
            CheckBox cb = new CheckBox();
            cb.Name = "X" + nameseq.ToString();
            nameseq++;
            cb.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            cb.Location = new Point(x, y);
            cb.Size = new Size(mainwd, myheight);
            cb.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            cb.Visible = !hidden;
            cb.Text = "";
            cb.AutoCheck = true;

            // Ties the check box to its column's type and ordinal.
            cb.Tag = new buttgisinfo(whichtype(dc), dc.Ordinal, false);
            cb.Checked = isChecked;
            if (hidden)
            {
                myheight = 0;
                y = prevy;
            }

            parent.Controls.Add(cb);
            return cb;
        }
        /// <summary>
        /// Creates a text label
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="name"></param>
        /// <param name="parent"></param>
        /// <param name="myheight"></param>
        /// <param name="hidden"></param>
        /// <returns></returns>
        private Label CreateTextNonEditable(int x, ref int y, string name, Control parent, ref int myheight, bool hidden)
        {
            int prevy = y;
            if (hidden)
            {
                y = ystart;
            }
            myheight = labelht;
            Label t = new Label();
            t.Name = "X" + nameseq.ToString();
            nameseq++;
            t.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            t.Location = new Point(x, y);
            t.Size = new Size(labelwd, myheight);
            t.Text = name;

            t.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            // Tagged as free text with index −1, so it is not bound to any column.
            t.Tag = new buttgisinfo(GIScontroltype.freeText, -1, false );
            t.Visible = !hidden;
            if (hidden)
            {
                myheight = 0;
                y = prevy;
            }

            parent.Controls.Add(t);
            return t;
        }
        private TextBoxPop CreateTextEditable(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight, bool hidden)
        {
            int prevy = y;
            if (hidden)
            {
                y = ystart;
            }
            myheight = textht;
            TextBoxPop t = new TextBoxPop();
            t.Name = "X" + nameseq.ToString();
            nameseq++;
            t.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            t.Location = new Point(x, y);
            t.Size = new Size(mainwd, myheight);
            t.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            t.Visible = !hidden;
            // Focus and text changes are routed to the same handler.
            t.GotFocus += new System.EventHandler(textBoxAny_GotFocusOrTextChanged);
            t.TextChanged += new System.EventHandler(textBoxAny_GotFocusOrTextChanged );
            t.Tag = new buttgisinfo(whichtype(dc), dc.Ordinal, false);
            if (hidden)
            {
                myheight = 0;
                y = prevy;
            }

            parent.Controls.Add(t);
            return t;
        }
        private Button CreateInteger(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight, bool hidden)
        {
            int prevy = y;
            if (hidden)
            {
                y = ystart;
            }
            myheight = mainht;
            Button bti = new Button();
            bti.Name = "X" + nameseq.ToString();
            nameseq++;
            bti.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            bti.Location = new Point(x, y);
            bti.Size = new Size(mainwd, myheight);
            bti.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            bti.ForeColor = Color.Black;
            bti.Visible = !hidden;
            bti.Text = "";
            bti.Tag = new buttgisinfo(whichtype(dc), dc.Ordinal, false);

            if (hidden)
            {
                myheight = 0;
                y = prevy;
            }
            else
            {
                // The click handler is attached only when the button is visible.
                bti.Click += new System.EventHandler(buttonint_Click);
            }
            parent.Controls.Add(bti);
            return bti;
        }



        private Button CreateInteger64(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight, bool hidden)
        {
            int prevy = y;
            if (hidden)
            {
                y = ystart;
            }
            myheight = mainht;
            Button bti = new Button();
            bti.Name = "X" + nameseq.ToString();
            nameseq++;
            bti.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            bti.Location = new Point(x, y);
            bti.Size = new Size(mainwd, myheight);
            bti.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            bti.ForeColor = Color.Black;
            bti.Visible = !hidden;
            bti.Text = "";
            bti.Tag = new buttgisinfo(whichtype(dc), dc.Ordinal, false);

            if (hidden)
            {
                myheight = 0;
                y = prevy;
            }
            else
            {
                // Same as CreateInteger apart from the click handler it attaches.
                bti.Click += new System.EventHandler(buttonint64_Click);
            }
            parent.Controls.Add(bti);
            return bti;
        }

        private Button createPenMapGenerated(int x, ref int y, Control parent, DataTable dt, DataColumn dc, ref int myheight, ref DataRow dr, bool hidden)
        {
            int prevy = y;
            if (hidden)
            {
                y = ystart;
            }
            myheight = mainht;
            Button bti = new Button();
            bti.Name = "X" + nameseq.ToString();
            nameseq++;
            bti.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            bti.Location = new Point(x, y);
            bti.Size = new Size(mainwd, myheight);
            bti.Font = primitives.GetSafeFont(fontname, fontsize, fontstyle);
            bti.ForeColor = Color.Black;
            bti.Visible = !hidden;
            // Uses the buttgisinfo constructor that stores the table and column, which are the dt
            // and dc fields buttonCalc_Click reads from a button's Tag.
            bti.Tag = new buttgisinfo(dt, dc, dc.Ordinal, GIScontroltype.PenMapGenerated );
            bti.Text = "";
            if (hidden)
            {
                myheight = 0;
                y = prevy;
            }

            parent.Controls.Add(bti);
            return bti;
        }
        #endregion
    }
}
