/*
 * Computes the feature editor's measurements and handles its value-entry controls.
 * SetAreaAndPerimeter collects polygons from each non-negative graphics index in PMgraphics. It
 * stores total perimeter, summed valid area and a mean centroid in the calculated* fields, then
 * UpdateInfoPage writes them, with feature type and status, into the LL_ labels. Keypad and tree
 * buttons open modal dialogs and accept the returned text only when it parses. Measurement buttons
 * hide the form, subscribe GISsensorreturnevent to the shared intface and start a sensor tool;
 * that handler writes the reading into the requesting button, shows the form again and detaches
 * itself. The diameter page keeps a running average of readings in avArray, indexed by
 * arrayAvCount, which the Plus, Minus and clear buttons move and reset.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using penmapcore.net;
using System.Globalization;

namespace galnevex
{
    public partial class GIS_Editor : GalsaNor.AAForm
    {
        /// <summary>
        /// Does nothing when hasvalidGFX is false, so the calculated fields and labels keep their
        /// previous values. Otherwise every polygon exploded from the feature's graphics is
        /// measured. The totals replace calculatedperimeter, calculatedlength, calculatedarea and
        /// calculatedcentroid before the info page is refreshed.
        /// </summary>
        public void SetAreaAndPerimeter()
        {
            if (hasvalidGFX)
            {
                List<List<penmapcore.net.coord>> polygons = new List<List<penmapcore.net.coord>>();
                polygons.Clear();
                foreach (int j in PMgraphics)
                {
                    // extract all poly gfx out of the feature
                    List<List<penmapcore.net.coord>> src = new List<List<penmapcore.net.coord>>();
                    // Negative entries in PMgraphics are skipped; their src stays empty and adds
                    // no polygons.
                    if (j >= 0)
                    {
                        penmapcore.net.graphics gx = penmapcore.net.@global.thestore.WRAP.GFX_GetData(j);
                        // Exploded returns one coordinate list per part. All parts from all
                        // graphics go into a single flat list, so a multi-part graphic counts as
                        // several polygons below.
                        src = gx.Exploded();                       
                    }
                    foreach (List<penmapcore.net.coord> gg in src)
                    {
                        polygons.Add(gg);
                    }

                }
                double greatp = 0;
                double greata = 0;

                //  add up all areas, same for perimeter, area must be checked for outergons. note that area is not filled out in these cases!
                // average the centroids of all polys
                double bbeast = 0;
                double bbnorth = 0;
                double totweights = 0;

                if (polygons.Count > 0)
                {
                    foreach (List<penmapcore.net.coord> polyz in polygons)
                    {
                        // orgE and orgN stay 0 for an empty polygon, which is then passed to the
                        // measurement unshifted.
                        long orgE = 0;
                        long orgN = 0;
                        if (polyz.Count > 0)
                        {
                            // The first vertex, truncated to a multiple of 10000, becomes a local
                            // origin, and every vertex is shifted by it before measuring so the
                            // numbers stay small. Example: x = 523456.7 gives 52.34567, cast to
                            // 52, origin 520000, shifted x 3456.7. The long cast truncates toward
                            // zero, so a negative coordinate moves toward zero rather than down.
                            orgE = ((long)(polyz[0].x / 10000.0)) * 10000;
                            orgN = ((long)(polyz[0].y / 10000.0)) * 10000;
                            for (int d = 0; d < polyz.Count; d++)
                            {
                                penmapcore.net.coord thecoord = polyz[d];
                                thecoord.x = (thecoord.x - orgE);
                                thecoord.y = (thecoord.y - orgN);
                                // The shifted coord is written back into the list, so polyz holds
                                // local coordinates when it is measured.
                                polyz[d] = thecoord;
                            }
                        }
                        // Perimeter is always added; area only when the library flags it valid. A
                        // polygon without a valid area still adds perimeter and centroid but no
                        // area.
                        penmapcore.net.LineAreaInfo la = penmapcore.net.trig.REAGetPolygonData(polyz);
                        greatp += la.Perimeter;
                        if (la.AreaValid)
                        {
                            greata += la.Area;
                        }
                        // Adding the origin back puts the centroid in full coordinates. Each
                        // polygon counts once in totweights whatever its size, so the result is a
                        // plain mean: centroids at E 520100 and 520300 give 520200.
                        bbeast = orgE + bbeast + la.Centroid.E;
                        bbnorth = orgN + bbnorth + la.Centroid.N;
                        totweights++;
                    }
                }
                calculatedperimeter = greatp;
                // Length gets the same total as perimeter; UpdateInfoPage picks which one is
                // displayed from the feature type.
                calculatedlength = greatp;
                calculatedarea = greata;

                // With no polygons the sums stay 0 and no division happens, so the centroid
                // becomes (0, 0).
                if (totweights > 0)
                {
                    bbeast = bbeast / totweights;
                    bbnorth = bbnorth / totweights;
                }
                calculatedcentroid.x = bbeast;
                calculatedcentroid.y = bbnorth;

                UpdateInfoPage();


            }
        }

        

        /// <summary>
        /// Fills the info tab labels from the calculated fields, feature type and status mode. It
        /// reads these but never changes them, so SetAreaAndPerimeter must run first for the values
        /// to be current.
        /// </summary>
        private void UpdateInfoPage()
        {
            // Translated "not available" text, shown in place of any measurement that does not
            // apply or is too small.
            String ReadyLines = GalsaNor.AATools.GetTrText("$_aa_NA");
            //LL_areaVal as appropriate
            if (hasvalidGFX)
            {
                // Builds a comma-separated list of graphics indices; for example, PMgraphics 4 and
                // 7 give "4,7". firs keeps the comma off the first entry.
                String mystring = "";
                bool firs = true;
                foreach (int j in PMgraphics)
                {
                    if (firs)
                    {
                        mystring = j.ToString();
                    }
                    else
                    {
                        mystring = mystring + "," + j.ToString();
                    }
                    firs = false;
                }

                LL_gfxindexVal.Text = mystring;
            }
            else
            {
                LL_gfxindexVal.Text = "None";
            }

            bool areapres = false;
            bool lengthpres = false;

            // Area features show area and perimeter, and point features show neither. Lines and
            // any unrecognised type show length only.
            switch ((int)featuretype)
            {

                case (int)penmapcore.net.escodefeature.area:
                    LL_dbtypeVal.Text = "Area";
                    areapres = true;
                    break;
                case (int)penmapcore.net.escodefeature.point:
                    LL_dbtypeVal.Text = "Point/Symbol";
                    break;
                case (int)penmapcore.net.escodefeature.line:
                default:
                    LL_dbtypeVal.Text = "Linear";
                    lengthpres = true;
                    break;
            }

            // Values of 0.0001 or less count as absent. Shown values use three decimals with
            // invariant formatting, so 12.3456 appears as "12.346" with a dot in every culture.
            if (areapres && calculatedarea > 0.0001)
            {
                LL_areaVal.Text = (calculatedarea).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
            {
                LL_areaVal.Text = ReadyLines;
            }
            if (areapres && calculatedperimeter > 0.0001)
            {
                LL_perimeterVal.Text = (calculatedperimeter).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
            {
                LL_perimeterVal.Text = ReadyLines;
            }
            if (lengthpres && calculatedlength > 0.0001)
            {
                LL_lengthVal.Text = calculatedlength.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else
            {
                LL_lengthVal.Text = ReadyLines;
            }
            // Rounded to whole units with F0 and no explicit culture, unlike the measurements
            // above.
            LL_centroidVal.Text = (calculatedcentroid.E).ToString("F0") + "," + (calculatedcentroid.N).ToString("F0");
            // Any status value other than the four listed is shown as New.
            switch ((int)statusmode)
            {
                case (int)penmapcore.net.GISstatusmodes.EXISTING:
                    LL_statusVal.Text = "Old";
                    break;
                case (int)penmapcore.net.GISstatusmodes.EDITED:
                    LL_statusVal.Text = "Changed";
                    break;
                case (int)penmapcore.net.GISstatusmodes.DELETED:
                    LL_statusVal.Text = "Deleted";
                    break;
                case (int)penmapcore.net.GISstatusmodes.NOTSET:
                    LL_statusVal.Text = "Unknown";
                    break;
                default:
                    LL_statusVal.Text = "New";
                    break;
            }
            // Refresh repaints each label at once instead of waiting for the next paint cycle.
            LL_statusVal.Refresh();
            LL_centroidVal.Refresh();
            LL_dbtypeVal.Refresh();
            LL_areaVal.Refresh();
            LL_lengthVal.Refresh();
            LL_perimeterVal.Refresh();
            LL_gfxindexVal.Refresh();
        }


        private void button_Accept_Click(object sender, System.EventArgs e)
        {
            
        }

        private void button_Cancel_Click(object sender, System.EventArgs e)
        {

        }



        /// <summary>
        /// Hides the editor, posts the translated pick prompt to the top message strip, and redraws
        /// the map in normal mode.
        /// </summary>
        private void hide()
        {
            Hide();

            intface.SendTopMessageStripEvent(GalsaNor.AATools.GetTrText("_gisPick"), true, 3000, false);
            intface.RedrawMap(penmapcore.net.RedrawMapMode.redrawnormal);
        }


        /// <summary>
        /// Turning the input panel off raises its EnabledChanged event, which passes the new state
        /// on through setPanelEnable.
        /// </summary>
        private void button_endkeyboard_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            inputPanel1.Enabled = false;
        }


        /// <summary>
        /// Keeps the form in step with the input panel whenever its enabled state changes,
        /// whichever handler changed it.
        /// </summary>
        private void inputPanel1_EnabledChanged(object sender, System.EventArgs e)
        {
            setPanelEnable(inputPanel1.Enabled);
        }
        /// <summary>
        /// Removes the diameter page and returns to the tab saved by button_diameter_click; no
        /// value is copied to the calling button. The page must be present, because IndexOf gives
        /// -1 otherwise and RemoveAt rejects that with ArgumentOutOfRangeException.
        /// </summary>
        private void diamCancel_Click(object sender, System.EventArgs e)
        {
            int oindex = tabControl1.TabPages.IndexOf(diamPage);
            tabControl1.TabPages.RemoveAt(oindex);
            tabControl1.SelectedIndex = currentTabPage;
        }
        /// <summary>
        /// True only when the text converts to a number greater than zero. Any exception from the
        /// conversion counts as invalid, so "0", negatives and unparseable text all give false.
        /// </summary>
        private bool validDiam(string s)
        {
            try
            {
                double d = penmapcore.net.convert.ToDouble(s);
                if (d > 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Closes the diameter page and, when lsrBtn holds a computed value, copies it to the
        /// display button of the column that opened the page. The inputs and labels are then reset
        /// so the next opening starts clean.
        /// </summary>
        private void diamOk_Click(object sender, System.EventArgs e)
        {
            diamButt1.Text = null;
            diamButt2.Text = null;
            circButt.Text = null;
            int oindex = tabControl1.TabPages.IndexOf(diamPage);
            tabControl1.TabPages.RemoveAt(oindex);
            tabControl1.SelectedIndex = currentTabPage; 

            // lsrBtn shows either a prompt (the Calc or Recalc text) or a number; only a number is
            // copied.
            if (lsrBtn.Text != GalsaNor.AATools.GetTrText("_gisCalc") && lsrBtn.Text != GalsaNor.AATools.GetTrText("_gisRecalc"))
            {

                // ColumnCallingTabPage is set by button_diameter_click, so this relies on the page
                // having been opened through it.
                penmapcore.net.buttgisinfo df = ColumnCallingTabPage;

                if (df.displaytextbutton != null)
                {
                    Button ds1 = df.displaytextbutton;
                    ds1.Text = lsrBtn.Text;
                }
            }
            lsrBtn.Text = GalsaNor.AATools.GetTrText("_gisCalc");

            Diamlabel.Text = "0.0";
            DiamLabel2.Text = "0.0";
            panel_laser.Show();
            panel_manual.Hide();
            panel_laser.BringToFront();
        }

        /// <summary>
        /// Calculates a diameter into lsrBtn. Two diameter entries take precedence and are
        /// averaged; otherwise a circumference entry is converted. Example: 30 and 34 give 64 / 2 =
        /// 32, shown as "32.000".
        /// </summary>
        private void lsrBtn_Click(object sender, System.EventArgs e)
        {
            double tot = 0;

            if (diamButt1.Text != null && diamButt1.Text != "" && diamButt2.Text != null && diamButt2.Text != "")
            {
                tot = addtwoNumbers(diamButt1.Text, diamButt2.Text);
                tot = divide(tot, 2);
                lsrBtn.Text = tot.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            else if (circButt.Text != null && circButt.Text != "")
            {
                lsrBtn.Text = calcDiamFromCircum(circButt.Text).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
            }

            // If neither set of inputs is filled, the existing lsrBtn text is tested as is. A
            // result that does not convert or is not positive puts the Recalc prompt in lsrBtn and
            // shows the translated message, and diamOk_Click then copies nothing.
            double dtest;
            try
            {
                dtest = penmapcore.net.convert.ToDouble(lsrBtn.Text);
                if (!(dtest > 0))
                {
                    lsrBtn.Text = GalsaNor.AATools.GetTrText("_gisRecalc");
                    MessageBox.Show(GalsaNor.AATools.GetTrText("_gisRecalcMess"));
                }
            }
            catch
            {
                lsrBtn.Text = GalsaNor.AATools.GetTrText("_gisRecalc");
                MessageBox.Show(GalsaNor.AATools.GetTrText("_gisRecalcMess"));
            }


        }
        /// <summary>
        /// Shared by text boxes; sender must be a TextBoxPop or the cast throws. PopActive
        /// suppresses exactly one event: while it is set, the helper label and keyboard are left
        /// alone, and the flag is then cleared.
        /// </summary>
        private void textBoxAny_GotFocusOrTextChanged(object sender, System.EventArgs e)
        {
            // The four last*but fields are cleared here, as in each keypad and tree handler.
            lastphotobut = null;
            lastsketchbut = null;
            lastfprintbut = null;
            lastxfilebut = null;
            penmapcore.net.TextBoxPop caller = (penmapcore.net.TextBoxPop)sender;
            if (PopActive == false)
            {
                label_texthelper.Text = caller.Text;
                // The on-screen keyboard is enabled only outside form setup and outside a popup.
                if (insetup == false && inPopper == false)
                {
                    inputPanel1.Enabled = true;
                }

            }
            PopActive = false;
        }

        /// <summary>
        /// Opens the integer keypad seeded with the button's text. The result replaces the text
        /// only on OK and only when getint accepts it, so cancelled or invalid input leaves the
        /// button unchanged. BringToFront returns the editor to the front after the dialog.
        /// </summary>
        private void buttonint_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            lastphotobut = null;
            lastsketchbut = null;
            lastfprintbut = null;
            lastxfilebut = null;
            Button b = (Button)sender;

            penmapcore.net.form_keypad7 f = new penmapcore.net.form_keypad7(b.Text, b, penmapcore.net.Keypadtype.integerpad, true);
            if (penmapcore.net.@global.Show_Dialog(f) == DialogResult.OK)
            {
                int i = 0;
                if (penmapcore.net.primitives.getint(f.outputstring, ref i) == true)
                {
                    b.Text = f.outputstring;
                }
            }
            BringToFront();
        }

        /// <summary>
        /// Same flow as buttonint_Click, but uses the 64-bit keypad and validates with getint64
        /// into an Int64.
        /// </summary>
        private void buttonint64_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            lastphotobut = null;
            lastsketchbut = null;
            lastfprintbut = null;
            lastxfilebut = null;
            Button b = (Button)sender;

            penmapcore.net.form_keypad7 f = new penmapcore.net.form_keypad7(b.Text, b, penmapcore.net.Keypadtype.integer64pad, true);
            if (penmapcore.net.@global.Show_Dialog(f) == DialogResult.OK)
            {
                Int64 i = 0;
                if (penmapcore.net.primitives.getint64(f.outputstring, ref i) == true)
                {
                    b.Text = f.outputstring;
                }
            }
            BringToFront();
        }


        /// <summary>
        /// Same flow with the double keypad. Only this variant calls SetDistoEnabled(true) on the
        /// keypad before showing it.
        /// </summary>
        private void buttondouble_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            lastphotobut = null;
            lastsketchbut = null;
            lastfprintbut = null;
            lastxfilebut = null;
            Button b = (Button)sender;

            penmapcore.net.form_keypad7 f = new penmapcore.net.form_keypad7(b.Text, b, penmapcore.net.Keypadtype.doublepad, true);
            f.SetDistoEnabled(true);
            if (penmapcore.net.@global.Show_Dialog(f) == DialogResult.OK)
            {
                double i = 0;
                if (penmapcore.net.primitives.getdouble(f.outputstring, ref i) == true)
                {
                    b.Text = f.outputstring;
                }
            }
            BringToFront();
        }

        /// <summary>
        /// Starts the height tool for a distance field after marking the request
        /// secondarydistbuttton. The button's Tag must be a buttgisinfo. The form stays hidden
        /// until GISsensorreturnevent shows it again.
        /// </summary>
        private void button_distance_click(object sender, System.EventArgs e)
        {
            bool testAux = true;
            penmapcore.net.pmBitButton ch = (penmapcore.net.pmBitButton)(sender);
            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)ch.Tag;
            String methodString = COLLECTIONMETHOD;
            String mymethodString = "";
            // Finds the entry in df.pc keyed by the current COLLECTIONMETHOD; without a match,
            // mymethodString stays empty.
            if (df.pc != null)
            {
                foreach (String me in df.pc.Keys)
                {
                    if (me == methodString)
                    {
                        mymethodString = (String)df.pc[me];
                        break;
                    }
                }
            }

            // The third ';' field sets the aux flag. "x;y;AUX " gives true because case and spaces
            // are ignored, and "x;y;main" gives false. Fewer than three fields, including an empty
            // string, keep the default true.
            string[] callparts = mymethodString.Split(new String[] { ";" }, StringSplitOptions.None);
            if (callparts.Length > 2)
            {
                if (callparts[2].ToLower().Trim() == "aux")
                {
                    testAux = true;
                }
                else
                {
                    testAux = false;
                }
            }
            else
            {
                testAux = true;
            }
            Hide();
            df.gistype = penmapcore.net.GIScontroltype.secondarydistbuttton;
            // Subscribing before the tool is started means a reading raised while it starts still
            // reaches the handler, which removes itself after one event.
            penmapcore.net.@global.intface.GISsensorEvent += new penmapcore.net.intaface.GISsensorEventHandler(this.GISsensorreturnevent);
            penmapcore.net.@global.intface.addGISheighttool(testAux, df); 
        }

        /// <summary>
        /// Writes the returned text into the requesting button, when both the info and its button
        /// are set. It then detaches itself, so it handles a single event.
        /// </summary>
        private void GISdiameterreturnevent(object sender, penmapcore.net.GISdiameterEventArgs GDe)
        {
            String returnval = GDe.val;
            {
                
                if (GDe.displaytextbuttoninfo != null)
    			{
                    penmapcore.net.buttgisinfo ds1 = GDe.displaytextbuttoninfo;
                    if (ds1.displaytextbutton != null)
                    {
                        Button ds = ds1.displaytextbutton;
                        ds.Text = returnval;
                    }
                }
            }
            // Removing a new delegate with the same target and method detaches the existing
            // subscription.
            penmapcore.net.@global.intface.GISdiameterEvent -= new penmapcore.net.intaface.GISdiameterEventHandler(this.GISdiameterreturnevent);
        }


        /// <summary>
        /// Opens the diameter tab and remembers the current tab so that diamOk_Click and
        /// diamCancel_Click can return to it.
        /// </summary>
        private void button_diameter_click(object sender, System.EventArgs e)
        {
            currentTabPage = tabControl1.SelectedIndex;
            int strangeindex;
            strangeindex = tabControl1.TabPages.IndexOf(diamPage);
            // When IndexOf does not give a positive index, the page is added and its index is
            // looked up again.
            if (strangeindex <= 0)
            {
                tabControl1.TabPages.Add(diamPage);
                strangeindex = tabControl1.TabPages.IndexOf(diamPage);
            }
            tabControl1.SelectedIndex = strangeindex;


            penmapcore.net.pmBitButton ch = (penmapcore.net.pmBitButton)(sender);
            // diam_butt carries the calling button's buttgisinfo in its Tag, so the measure
            // handler it triggers works on that column.
            diam_butt.Tag = ch.Tag;
            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)diam_butt.Tag;
            // Any earlier Click handler is detached first, so diam_butt keeps only one.
            diam_butt.Click -= new EventHandler(this.button_diameter2_click);
            diam_butt.Click += new EventHandler(this.button_diameter2_click);
            df.gistype = penmapcore.net.GIScontroltype.diameterbutton;

            // ColumnCallingTabPage is what diamOk_Click reads to decide which button receives the
            // calculated value.
            displaytextcontrol = df;
            ColumnCallingTabPage = displaytextcontrol;

        }
        /// <summary>
        /// Rewires diam_butt for the calling button without opening the diameter page or setting
        /// gistype.
        /// </summary>
        private void button_diameter_laser_click(object sender, System.EventArgs e)
        {
            penmapcore.net.pmBitButton ch = (penmapcore.net.pmBitButton)(sender);
            diam_butt.Tag = ch.Tag;
            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)diam_butt.Tag;
            diam_butt.Click -= new EventHandler(this.button_diameter2_click);
            diam_butt.Click += new EventHandler(this.button_diameter2_click);

        }
        /// <summary>
        /// Starts the width tool with gistype diameterbutton, after the same aux lookup as
        /// button_distance_click.
        /// </summary>
        private void button_diameter2_click(object sender, System.EventArgs e)
        {
            bool testAux = true;
            penmapcore.net.pmBitButton ch = (penmapcore.net.pmBitButton)(sender);
            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)ch.Tag;
            String methodString = COLLECTIONMETHOD;
            String mymethodString = "";
            if (df.pc != null)
            {
                foreach (String me in df.pc.Keys)
                {
                    if (me == methodString)
                    {
                        mymethodString = (String)df.pc[me];
                        break;
                    }
                }
            }

            string[] callparts = mymethodString.Split(new String[] { ";" }, StringSplitOptions.None);
            if (callparts.Length > 2)
            {
                if (callparts[2].ToLower().Trim() == "aux")
                {
                    testAux = true;
                }
                else
                {
                    testAux = false;
                }
            }
            else
            {
                testAux = true;
            }
            Hide();
            df.gistype = penmapcore.net.GIScontroltype.diameterbutton;
            penmapcore.net.@global.intface.GISsensorEvent += new penmapcore.net.intaface.GISsensorEventHandler(this.GISsensorreturnevent);
            penmapcore.net.@global.intface.addGISwidthtool(testAux, df); ;
        }
        /// <summary>
        /// Same as button_diameter2_click, but marks the request as diam2.
        /// </summary>
        private void button_diameter3_click(object sender, System.EventArgs e)
        {
            bool testAux = true;
            penmapcore.net.pmBitButton ch = (penmapcore.net.pmBitButton)(sender);
            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)ch.Tag;
            String methodString = COLLECTIONMETHOD;
            String mymethodString = "";
            if (df.pc != null)
            {
                foreach (String me in df.pc.Keys)
                {
                    if (me == methodString)
                    {
                        mymethodString = (String)df.pc[me];
                        break;
                    }
                }
            }

            string[] callparts = mymethodString.Split(new String[] { ";" }, StringSplitOptions.None);
            if (callparts.Length > 2)
            {
                if (callparts[2].ToLower().Trim() == "aux")
                {
                    testAux = true;
                }
                else
                {
                    testAux = false;
                }
            }
            else
            {
                testAux = true;
            }
            Hide();
            df.gistype = penmapcore.net.GIScontroltype.diam2;
            penmapcore.net.@global.intface.GISsensorEvent += new penmapcore.net.intaface.GISsensorEventHandler(this.GISsensorreturnevent);
            penmapcore.net.@global.intface.addGISwidthtool(testAux, df);
        }
        /// <summary>
        /// Marks the request as diam3 and calls addGISsepDisttool instead of the width tool.
        /// </summary>
        private void button_diameter4_click(object sender, System.EventArgs e)
        {
            bool testAux = true;
            penmapcore.net.pmBitButton ch = (penmapcore.net.pmBitButton)(sender);
            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)ch.Tag;
            String methodString = COLLECTIONMETHOD;
            String mymethodString = "";
            if (df.pc != null)
            {
                foreach (String me in df.pc.Keys)
                {
                    if (me == methodString)
                    {
                        mymethodString = (String)df.pc[me];
                        break;
                    }
                }
            }

            string[] callparts = mymethodString.Split(new String[] { ";" }, StringSplitOptions.None);
            if (callparts.Length > 2)
            {
                if (callparts[2].ToLower().Trim() == "aux")
                {
                    testAux = true;
                }
                else
                {
                    testAux = false;
                }
            }
            else
            {
                testAux = true;
            }
            Hide();
            df.gistype = penmapcore.net.GIScontroltype.diam3;
            penmapcore.net.@global.intface.GISsensorEvent += new penmapcore.net.intaface.GISsensorEventHandler(this.GISsensorreturnevent);
            penmapcore.net.@global.intface.addGISsepDisttool(testAux, df); 
        }

        

        /// <summary>
        /// Opens the tree picker for the column behind the button. Any exception while loading the
        /// row or looking up the tree returns without a dialog and leaves the button unchanged.
        /// </summary>
        private void buttonTree_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            lastphotobut = null;
            lastsketchbut = null;
            lastfprintbut = null;
            lastxfilebut = null;
            Button b = (Button)sender;

            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)b.Tag;
            penmapcore.net.form_TreePick treeeditor = null;
            try
            {
                intface.gismain.WRAP_GIS_GetRow(df.dt, 0);
                int tind = intface.gismain.TreeStore.TreeIndex(df.dc.Table.TableName, df.dc.ColumnName);
                penmapcore.net.GIStreelist thislist = intface.gismain.TreeStore.GetTreeAtIndex(tind);
                treeeditor = new penmapcore.net.form_TreePick(ref thislist, df.dc.Caption, b.Text);
            }
            catch { return; }

            if (penmapcore.net.@global.Show_Dialog(treeeditor) == DialogResult.OK)
            {
                string selp = treeeditor.selectedPath;
                // The selected path is '^'-separated: "A^B^C" shows "C" on the button and stores
                // the whole path in columnstring. A path without '^' is shown whole.
                string[] indivs = selp.Split(new char[1] { '^' });
                // A chosen layer name is kept in lastTreeLayer only when it is non-empty, so an
                // empty choice keeps the previous one.
                if (treeeditor.speclayername != null && treeeditor.speclayername != "")
                {
                    lastTreeLayer = treeeditor.speclayername;
                }

                b.Text = indivs[indivs.Length - 1];
                df.columnstring = selp;

            }

            BringToFront();

        }




        /// <summary>
        /// Starts the height tool with gistype heightbutton; apart from the type, it matches
        /// button_distance_click.
        /// </summary>
        private void button_height_click(object sender, System.EventArgs e)
        {
            bool testAux = true;
            penmapcore.net.pmBitButton ch = (penmapcore.net.pmBitButton)(sender);
            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)ch.Tag;
            String methodString = COLLECTIONMETHOD;
            String mymethodString = "";
            if (df.pc != null)
            {
                foreach (String me in df.pc.Keys)
                {
                    if (me == methodString)
                    {
                        mymethodString = (String)df.pc[me];
                        break;
                    }
                }
            }

            string[] callparts = mymethodString.Split(new String[] { ";" }, StringSplitOptions.None);
            if (callparts.Length > 2)
            {
                if (callparts[2].ToLower().Trim() == "aux")
                {
                    testAux = true;
                }
                else
                {
                    testAux = false;
                }
            }
            else
            {
                testAux = true;
            }
            Hide();
            df.gistype = penmapcore.net.GIScontroltype.heightbutton;
            penmapcore.net.@global.intface.GISsensorEvent += new penmapcore.net.intaface.GISsensorEventHandler(this.GISsensorreturnevent);
            penmapcore.net.@global.intface.addGISheighttool(testAux, df);
        }

        /// <summary>
        /// Handles one sensor reading by writing the value, with three invariant decimals, into the
        /// requesting button's text. The form is shown and the handler detached whatever the type,
        /// so each subscription handles one event.
        /// </summary>
        public void GISsensorreturnevent(object sender, penmapcore.net.GISsensorEventArgs fe)
        {
            if (fe.thetype == penmapcore.net.gissensortype.distance)
            {
                double val = fe.val;
                {

                    if (fe.displaytextbuttoninfo != null)
        			{
                        penmapcore.net.buttgisinfo ds1 = fe.displaytextbuttoninfo;
                        if (ds1.displaytextbutton != null)
                        {
                            Button ds = ds1.displaytextbutton;
                            ds.Text = val.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                    }
                }
            }
            // This is a separate if, not else-if, so a distance reading is tested here too.
            // Because thetype holds one value, only one branch writes.
            if (fe.thetype == penmapcore.net.gissensortype.taperAngle)
            {
                double val = fe.val;
                {

                    if (fe.displaytextbuttoninfo != null)
                    {
                        penmapcore.net.buttgisinfo ds1 = fe.displaytextbuttoninfo;
                        if (ds1.displaytextbutton != null)
                        {
                            Button ds = ds1.displaytextbutton;
                            ds.Text = val.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                    }
                }
            }
            else if (fe.thetype == penmapcore.net.gissensortype.diamHor)
            {
                double val = fe.val;
                {

                    if (fe.displaytextbuttoninfo != null)
        			{
                        penmapcore.net.buttgisinfo ds1 = fe.displaytextbuttoninfo;
                        if (ds1.displaytextbutton != null)
                        {
                            Button ds = ds1.displaytextbutton;
                            ds.Text = val.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                    }
                }
            }
            else if (fe.thetype == penmapcore.net.gissensortype.diamCyl)
            {
                // Only cylinder diameters feed the diameter page labels and the averaging buffer.
                double val = fe.val;
                {

                    if (fe.displaytextbuttoninfo != null)
        			{
                        penmapcore.net.buttgisinfo ds1 = fe.displaytextbuttoninfo;
                        if (ds1.displaytextbutton != null)
                        {
                            Button ds = ds1.displaytextbutton;
                            ds.Text = val.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                            // Outside averaging mode, each positive reading restarts the buffer:
                            // it goes into slot 0 and arrayAvCount returns to 0. A non-positive
                            // reading shows -1.0 in both labels and is not stored.
                            if (averageButtpress == false)
                            {
                                if (val <= 0)
                                {
                                    Diamlabel.Text = "-1.0";
                                    DiamLabel2.Text = "-1.0";
                                }
                                else
                                {
                                    Diamlabel.Text = val.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                                    DiamLabel2.Text = val.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                                }

                                // Any exception from storing the reading is swallowed and the
                                // labels keep what was just written.
                                try
                                {
                                    if (val > 0)
                                    {
                                        avArray[0] = val;
                                        arrayAvCount = 0;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                //av diam
                                if (val <= 0)
                                {
                                    // A non-positive reading is reported and leaves the buffer
                                    // unchanged.
                                    MessageBox.Show(GalsaNor.AATools.GetTrText("_gisErrorBadDia") + " " + val.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                    Diamlabel.Text = "-1.0";
                                    DiamLabel2.Text = "-1.0";
                                }
                                else
                                {
                                    DiamLabel2.Text = val.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                                    // The reading fills the slot chosen by Plus_Click. Example:
                                    // slot 0 holds 30, Plus moves to slot 1, a reading of 34 fills
                                    // it, and getAverage gives (30 + 34) / 2 = 32. Diamlabel then
                                    // shows "32.000" and DiamLabel2 "34.000".
                                    avArray[arrayAvCount] = val;
                                }
                                try
                                {
                                    if (val > 0)
                                    {

                                        // avDiam is parsed from the label only as a starting
                                        // value; getAverage overwrites it.
                                        double avDiam = penmapcore.net.convert.ToDouble(Diamlabel.Text);
                                        getAverage(val, ref avDiam);
                                        DiamLabel2.Text = val.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                                        Diamlabel.Text = avDiam.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                                    }
                                }
                                catch
                                {
                                    // If parsing Diamlabel or averaging fails, only DiamLabel2 is
                                    // marked -1.0.
                                    DiamLabel2.Text = "-1.0";
                                }
                            }
                            // A calculated value in lsrBtn overrides the sensor reading in the
                            // requesting button.
                            if (lsrBtn.Text != GalsaNor.AATools.GetTrText("_gisCalc") && lsrBtn.Text != GalsaNor.AATools.GetTrText("_gisRecalc"))
                            {
                                ds.Text = lsrBtn.Text;
                            }
                        }
                    }
                }
            }

            // Shows the form that the button handler hid and detaches, ending the measurement.
            Show();
            penmapcore.net.@global.intface.GISsensorEvent -= new penmapcore.net.intaface.GISsensorEventHandler(this.GISsensorreturnevent);

        }


        /// <summary>
        /// Sets avDiam to the mean of avArray slots 0 through arrayAvCount inclusive, so each of
        /// those slots should hold a reading. Example: count 2 with 30, 34 and 38 gives 102 / 3 =
        /// 34.
        /// </summary>
        private void getAverage(double diam, ref double avDiam)
        {
            double avtot = 0;

            for (int av = 0; av <= arrayAvCount; av++)
            {
                avtot += avArray[av];
            }
            avDiam = avtot / (arrayAvCount + 1);
        }


        /// <summary>
        /// Same width-tool request as button_diameter2_click, with gistype diameterbutton.
        /// </summary>
        private void diam_butt_Click(object sender, System.EventArgs e)
        {
            bool testAux = true;
            penmapcore.net.pmBitButton ch = (penmapcore.net.pmBitButton)(sender);
            penmapcore.net.buttgisinfo df = (penmapcore.net.buttgisinfo)ch.Tag;
            String methodString = COLLECTIONMETHOD;
            String mymethodString = "";
            if (df.pc != null)
            {
                foreach (String me in df.pc.Keys)
                {
                    if (me == methodString)
                    {
                        mymethodString = (String)df.pc[me];
                        break;
                    }
                }
            }

            string[] callparts = mymethodString.Split(new String[] { ";" }, StringSplitOptions.None);
            if (callparts.Length > 2)
            {
                if (callparts[2].ToLower().Trim() == "aux")
                {
                    testAux = true;
                }
                else
                {
                    testAux = false;
                }
            }
            else
            {
                testAux = true;
            }
            Hide();
            df.gistype = penmapcore.net.GIScontroltype.diameterbutton;
            penmapcore.net.@global.intface.GISsensorEvent += new penmapcore.net.intaface.GISsensorEventHandler(this.GISsensorreturnevent);
            penmapcore.net.@global.intface.addGISwidthtool(testAux, df);


        }



        /// <summary>
        /// Shows the laser panel over the manual entry panel; ManEntButt_Click does the reverse.
        /// </summary>
        private void btnFlip_Click(object sender, System.EventArgs e)
        {
            panel_laser.Show();
            panel_manual.Hide();
            panel_laser.BringToFront();
        }
        private void ManEntButt_Click(object sender, System.EventArgs e)
        {
            panel_laser.Hide();
            panel_manual.Show();
            panel_manual.BringToFront();
        }

        /// <summary>
        /// Enters averaging mode and advances to the next slot for the next cylinder reading.
        /// Beyond slot 9, the translated limit message is shown, slot 9 is cleared and the count
        /// stays at 9, so the next reading replaces slot 9.
        /// </summary>
        private void Plus_Click(object sender, System.EventArgs e)
        {
            averageButtpress = true;
            arrayAvCount++;
            if (arrayAvCount > 9)
            {
                MessageBox.Show(GalsaNor.AATools.GetTrText("_gisErrorMaxCount"));
                avArray[9] = 0;
                arrayAvCount = 9;
            }
        }
        /// <summary>
        /// Drops the current slot: it is zeroed and the count steps back, but not below 0. Example:
        /// 30, 34 and 38 with count 2 leave count 1. The loop then runs through slot 2, which was
        /// just zeroed, so 30 + 34 + 0 = 64 over 2 gives "32.000".
        /// </summary>
        private void Minus_Click(object sender, System.EventArgs e)
        {
            avArray[arrayAvCount] = 0;
            arrayAvCount--;
            double avDiam = 0;
            if (arrayAvCount < 0)
            {
                arrayAvCount = 0;
            }
            if (arrayAvCount > 0)
            {

                int count;
                for (count = 0; count <= arrayAvCount + 1; count++)
                {
                    avDiam += avArray[count];
                }
                double newAvDiam = avDiam / (arrayAvCount + 1);
                Diamlabel.Text = newAvDiam.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
 
            }
            else if (arrayAvCount == 0)
            {
                // With only slot 0 left, both labels show it. When slot 0 itself was dropped, it
                // now reads 0.000.
                Diamlabel.Text = avArray[0].ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                DiamLabel2.Text = avArray[0].ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
            }

            // DiamLabel2 always ends on the value in the current slot.
            DiamLabel2.Text = avArray[arrayAvCount].ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Resets the buffer through clearavArray and returns both labels to "0.0".
        /// averageButtpress is left as it is, so averaging mode continues.
        /// </summary>
        private void clear_Click(object sender, System.EventArgs e)
        {
            clearavArray();
            arrayAvCount = 0;
            DiamLabel2.Text = "0.0";
            Diamlabel.Text = "0.0";
        }

        public void positioncontrol(int shiftx, int shifty)
        {
        }

        /// <summary>
        /// Hides the keyboard, and closes the form only when automatic_close is set; otherwise the
        /// form stays open.
        /// </summary>
        private void menuItem_CANCEL_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            if (automatic_close)
            {
                closeme();
            }
        }
    }
}
