/*
 * Builds the attribute editor's pages and fills its data from field values coming from outside the
 * form. UpdateFromBackground finds the GIS table named by an escode and creates a new row for it.
 * It fills that row from the passed name/value list, first merging in the column default values
 * the list does not already hold. populatewindow and penMapRoutinePage turn the table's page
 * description and each column's extended properties into tab pages, using the '^'/'=' parsing
 * helpers below. Further helpers create buttons and text boxes for a page, and two loaders fill
 * combo boxes from text or DBF files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using PenMap;
using penmapcore.net;
using GalsaNor;
using PMWDwrap;

namespace galnevex
{
    /// <summary>
    /// Datenbearbeitungs-Funktionalität für Attributformulare
    /// </summary>
    public partial class GIS_Editor : AAForm
    {
        #region
        /// <summary>
        /// Fills a fresh row for theesc from backfields, and also appends column defaults to the
        /// caller's backfields list. The list must hold more than three entries and GISname must be
        /// non-empty, otherwise nothing happens.
        /// </summary>
        public void UpdateFromBackground(List<nameobj> backfields, escode theesc)
        {
            if (backfields != null && backfields.Count > 3 && theesc != null && theesc.GISname != null && theesc.GISname != "")
            {
                bool found = false;

                DataTable theTable = null;
                // Table names are matched ignoring case, and the found flag keeps the first match
                // when several tables differ only in case. If no table matches, theesc is left
                // unchanged.
                foreach (DataTable dt in intface.gismain.dataSet.Tables)
                {
                    if (!found && dt.TableName.ToUpper() == theesc.GISname.ToUpper())
                    {
                        theTable = dt;
                        found = true;
                    }
                }

                if (found)
                {

                    // NewRow gives a detached row with the table's schema and column defaults, and
                    // it replaces any row theesc held before. This method never adds it to the
                    // table.
                    theesc.Datarow = theTable.NewRow();

                    // changed[i] records which columns were matched by name in the first pass, so
                    // the truncated-name pass below only looks at the rest.
                    bool[] changed = new bool[theTable.Columns.Count];
                    List<nameobj> fromDBF = new List<nameobj>();
                    for (int i = 0; i < theTable.Columns.Count; i++)
                    {
                        changed[i] = false;
                        // Any parse failure, such as "abc" for an Int32 column or "300" for a Byte
                        // column, is caught per column, so that column simply contributes no
                        // default.
                        try
                        {
                            // Null or empty defaults produce no entry, so such a column can only
                            // be filled from backfields.
                            string defval = intface.gismain.GIS_getdefaultvalue(theTable.Columns[i], theTable, i);
                            if (defval != null && defval != "")
                            {
                                DataColumn dc = (theTable.Columns[i]);
                                if (dc != null)
                                {
                                    // The switch picks a parser from the lower-cased full type
                                    // name. All numeric parsing uses the invariant culture, so
                                    // "1.5" reads as one and a half whatever the user's locale.
                                    switch (dc.DataType.FullName.ToLower())
                                    {
                                        // Date and time columns never get a default entry, so they
                                        // can only be set from backfields.
                                        case "system.datetime":
                                        case "dateonly":
                                        case "timeonly":
                                            break; // exclude non-representable items
                                        case "system.double":
                                            {
                                                double d = double.Parse(defval, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)d));
                                                break;
                                            }
                                        case "system.decimal":
                                            {
                                                decimal d = decimal.Parse(defval, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)d));
                                                break;
                                            }
                                        case "system.byte":
                                            {
                                                byte b = byte.Parse(defval, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)b));
                                                break;
                                            }
                                        case "system.single":
                                            {
                                                float f = float.Parse(defval, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)f));
                                                break;
                                            }
                                        case "system.int16":
                                            {
                                                short sh = short.Parse(defval, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)sh));
                                                break;
                                            }
                                        case "system.int32":
                                            {
                                                int i32 = int.Parse(defval, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)i32));
                                                break;
                                            }
                                        case "system.int64":
                                            {
                                                long lg = long.Parse(defval, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)lg));
                                                break;
                                            }
                                        case "system.uint16":
                                            {
                                                ushort us = ushort.Parse(defval, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)us));
                                                break;
                                            }
                                        case "system.uint32":
                                            {
                                                uint ui = uint.Parse(defval, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)ui));
                                                break;
                                            }
                                        case "system.uint64":
                                            {
                                                ulong ul = ulong.Parse(defval, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)ul));
                                                break;
                                            }
                                        case "system.char":
                                            {
                                                // defval is known to be non-empty here, so its first
                                                // character exists. Any further characters are
                                                // dropped.
                                                char c = defval[0];
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)c));
                                                break;
                                            }
                                        case "system.boolean":
                                            {
                                                bool b = false;
                                                // Matching is a case-insensitive substring test:
                                                // "True" or "YES" gives true, while "1" or "no"
                                                // gives false.
                                                if (defval.ToLower().Contains("true")) b = true;
                                                if (defval.ToLower().Contains("yes")) b = true;
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)b));
                                                break;
                                            }
                                        default:
                                            {
                                                // Any other type, such as String, keeps the default
                                                // as the raw string.
                                                fromDBF.Add(new nameobj(dc.ColumnName, (object)defval));
                                                break;
                                            }
                                    }
                                }
                            }

                        }
                        catch { }
                    }

                    #region data

                    // A default is appended only when no backfield has the same name ignoring
                    // case, so values from the caller win over defaults. The caller's list grows
                    // as a side effect.
                    if (fromDBF.Count > 0)
                    {
                        foreach (nameobj d in fromDBF)
                        {
                            bool fr = false;
                            foreach (nameobj bf in backfields)
                            {
                                if (d.name.ToLower().CompareTo(bf.name.ToLower()) == 0)
                                {
                                    fr = true;
                                }
                            }
                            if (!fr)
                            {
                                backfields.Add(d);
                            }
                        }
                    }

                    // Columns 0 to 2 are never filled from backfields. Names must match exactly,
                    // case included. If several backfields share a name, the last one assigned
                    // wins. changed is set before the try, so a column whose assignment fails (for
                    // example a string into an Int32 column) still counts as matched.
                    for (int i = 3; i < theTable.Columns.Count; i++)
                    {
                        foreach (nameobj bf in backfields)
                        {
                            if (bf.name == theTable.Columns[i].ColumnName)
                            {
                                changed[i] = true;
                                try
                                {
                                    theesc.Datarow[i] = bf.obj;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    // workaround for DBF 10 name maximum
                    for (int i = 3; i < theTable.Columns.Count; i++)
                    {
                        // Only still-unmatched columns are retried, with their name cut to 10
                        // characters: a column "ELEVATION_M" matches a backfield named
                        // "ELEVATION_". Names of 10 characters or fewer compare exactly as in the
                        // first pass, so they cannot match here.
                        if (!changed[i])
                        {
                            string bbb = theTable.Columns[i].ColumnName;
                            if (bbb.Length > 10) bbb = bbb.Substring(0, 10);
                            foreach (nameobj bf in backfields)
                            {
                                if (bf.name == bbb)
                                {
                                    changed[i] = true;
                                    try
                                    {
                                        theesc.Datarow[i] = bf.obj;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        #endregion
        #region
        /// <summary>
        /// Control type for a column, delegated to gismain.
        /// </summary>
        protected GIScontroltype whichtype(DataColumn dc)
        {
            return intface.gismain.GIS_whichtype(dc);
        }
        /// <summary>
        /// Same lookup keyed by a type string instead of a column.
        /// </summary>
        protected GIScontroltype whichtype(string s)
        {
            return intface.gismain.GIS_whichtype(s);
        }
        /// <summary>
        /// Maps a database type name through gismain.
        /// </summary>
        protected GISdatabaseType whichDataBaseType(string databaseType)
        {
            return intface.gismain.GIS_whichDataBasetype(databaseType);
        }

        /// <summary>
        /// Linear search of AlwaysEnabledNames using CompareTo equal to zero. The read-only pass
        /// uses it to keep listed controls enabled. The list is cleared at the start of
        /// populatewindow.
        /// </summary>
        private bool AlwaysEnableMe(string name)
        {
            foreach (string e in AlwaysEnabledNames)
            {
                if (e.CompareTo(name) == 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the editor's tabs for pickedtable and editrow, then applies read-only mode.
        /// </summary>
        private void populatewindow()
        {
            AlwaysEnabledNames.Clear();
            // When the same table and row are already shown, the existing pages and control states
            // are kept. The name list has still been cleared by then.
            if (pickedtable == current_pickedtable && editrow == current_editrow) return;

            // Clearing and re-adding tab_main keeps the main page at index 0 for makeNewPage,
            // which fills the first page into tab_main and panel_main.
            tabControl1.TabPages.Clear();
            panel_main.Controls.Clear();

            tabControl1.TabPages.Add(tab_main);
            tabControl1.SelectedIndex = 0;
            comboBox_imglist.Items.Clear();
            comboBox_sketchlist.Items.Clear();
            comboBox_fprint.Items.Clear();
            comboBox_XFlist.Items.Clear();

            // makeNewPage increments pagecounter once per page, so default tab captions run P1,
            // P2, P3 in build order.
            pagecounter = 1;

            // Attribute pages are built first. The optional image, sketch, fingerprint and file
            // tabs are added after them, with their indices stored because they depend on how many
            // pages were built. The info tab always comes last. If the pages cannot be built, the
            // cancel handler runs as though Cancel had been pressed.
            if (penMapRoutinePage())
            {
                if (photab)
                {
                    tabControl1.TabPages.Add(this.tab_img);
                    tabIndexImage = tabControl1.TabPages.IndexOf(this.tab_img);
                }
                if (sketab)
                {
                    tabControl1.TabPages.Add(this.tab_sketch);
                    tabIndexSketch = tabControl1.TabPages.IndexOf(this.tab_sketch);
                }
                if (fpttab)
                {
                    tabControl1.TabPages.Add(this.tab_fingerprints);
                    tabIndexFp = tabControl1.TabPages.IndexOf(this.tab_fingerprints);
                }
                if (xftab)
                {
                    tabControl1.TabPages.Add(this.tab_xfile);
                    tabIndexXF = tabControl1.TabPages.IndexOf(this.tab_xfile);
                }
                tabControl1.SelectedIndex = 0;
                current_editrow = editrow;
                current_pickedtable = pickedtable;
                tabControl1.TabPages.Add(this.tab_info);
                tabControl1.BringToFront();

            }
            else { button_Cancel_Click(null, null); }

            #region ReadOnly
            // Walks five levels of controls below tabControl1. Anything that casts to Panel stays
            // enabled, because a disabled container would disable all its children. Every other
            // control is enabled only if its name is in AlwaysEnabledNames. Controls nested deeper
            // are not visited.
            if (ReadOnlyMode)
            {
                foreach (Control c in tabControl1.Controls)
                {
                    try
                    {
                        Panel p = (Panel)c;
                        c.Enabled = true;
                    }
                    catch
                    {
                        c.Enabled = AlwaysEnableMe(c.Name);
                    }
                    foreach (Control f in c.Controls)
                    {
                        try
                        {
                            Panel p = (Panel)f;
                            f.Enabled = true;
                        }
                        catch
                        {
                            f.Enabled = AlwaysEnableMe(f.Name);
                        }
                        foreach (Control ff in f.Controls)
                        {
                            try
                            {
                                Panel p = (Panel)ff;
                                ff.Enabled = true;
                            }
                            catch
                            {
                                ff.Enabled = AlwaysEnableMe(ff.Name);
                            }
                            foreach (Control fff in ff.Controls)
                            {
                                try
                                {
                                    Panel p = (Panel)fff;
                                    fff.Enabled = true;
                                }
                                catch
                                {
                                    fff.Enabled = AlwaysEnableMe(fff.Name);
                                }
                                foreach (Control f4 in fff.Controls)
                                {
                                    try
                                    {
                                        Panel p = (Panel)f4;
                                        f4.Enabled = true;
                                    }
                                    catch
                                    {
                                        f4.Enabled = AlwaysEnableMe(f4.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Creates one page for each slice of the table's page description and places the page's
        /// columns on it in rank order. Returns false, after a message, when the table does not
        /// exist.
        /// </summary>
        private bool penMapRoutinePage()
        {
            string pageNo = "";
            string pageTitle = "";
            string pageTab = "";
            System.Drawing.Color pageCol = new Color();
            int currenttab = 0;
            string rank = "";
            Control currentcontrol = new Control();

            // Tables[string] yields null for an unknown name, which is the case reported here.
            DataTable dt = intface.gismain.dataSet.Tables[this.pickedtable];
            if (dt == null)
            {
                MessageBox.Show(GalsaNor.AATools.GetTrText("_gisDefNotMess1") + " '" + this.pickedtable + "' " + GalsaNor.AATools.GetTrText("_gisDefNotMess2"));
                return false;
            }
            string pageProperties = penmapcore.net.primitives.FindProperty(dt, GIS_Editor.PAGEPROPERTIES);
            // Page descriptions are separated by ';', space or NUL, so a single description must
            // contain none of these characters.
            string[] pageslice = pageProperties.Split(new char[3] { ';', ' ', '\0' });
            int colindex = 0;
            List<PenmapGeneratedField> pc = null;
            // pageNo, pageTitle, pageTab and pageCol change only when a slice contains the
            // matching key. A slice that leaves one out reuses the value from the previous page.
            for (int i = 0; i < pageslice.Length; i++)
            {
                getThePageProperties(pageslice[i], ref pageNo, ref pageTitle, ref pageTab, ref pageCol);

                makeNewPage(pageTitle, pageTab, pageCol, currenttab, ref currentcontrol);


                ArrayList list = new ArrayList();
                string PageNo = "";
                int pagenum = 0;
                // A column appears on a page only if it is visible, has a PAGE property equal to
                // pageNo and has a RANK property. PAGE is converted to an integer before the
                // comparison, so a non-numeric PAGE on any visible column throws out of this
                // method.
                foreach (DataColumn dc in dt.Columns)
                {
                    if (intface.gismain.GIS_field_visible(dc))
                    {
                        if (dc.ExtendedProperties.Contains(GIS_Editor.PAGE))
                        {
                            PageNo = penmapcore.net.primitives.FindProperty(dc, GIS_Editor.PAGE);
                            pagenum = System.Convert.ToInt32(PageNo.Trim());
                            if (PageNo == pageNo)
                            {
                                if (dc.ExtendedProperties.Contains(GIS_Editor.RANK))
                                {
                                    rank = penmapcore.net.primitives.FindProperty(dc, GIS_Editor.RANK);
                                    addListData(rank, ref list, dc.ColumnName, pagenum);
                                }
                            }
                        }
                    }
                }
                // RankGenerator orders the collected MyListType entries, and that order sets the
                // top-to-bottom placement.
                list.Sort(new RankGenerator());



                // The local ystart starts from the field value on each page, and displayOnPage
                // advances it through ref as it places controls.
                int ystart = this.ystart;
                DataColumn thedc = new DataColumn();

                DataRow datard = null;
                // invekos is created once and reused for the tables "Schlag" and "Zwischenfrucht".
                // Other tables get a new InVeKoS on every page. datard starts as null on each
                // page, while pc is passed by ref across pages and on to displayOnPage.
                if (invekos == null) invekos = new InVeKoS(intface);
                if (pickedtable == "Schlag" || pickedtable == "Zwischenfrucht")
                    invekos.UpdatePenmapGeneratedValue(PMgraphics, dt, ref datard, ref pc); // update information
                else
                {
                    InVeKoS ins = new InVeKoS(intface);
                    ins.UpdatePenmapGeneratedValue(PMgraphics, dt, ref datard, ref pc); // update information
                }

                // Column objects are looked up by name again because the list stores only names,
                // page and rank.
                foreach (MyListType m in list)
                {
                    thedc = dt.Columns[m.ColumnName];
                    colindex = dt.Columns.IndexOf(m.ColumnName);

                    displayOnPage(thedc.ExtendedProperties, currenttab, thedc, ref currentcontrol, ref ystart, dt, colindex, ref pc);
                }

                // currenttab 0 means the fixed main tab. Higher values make makeNewPage add new
                // tab pages.
                currenttab++;
            }

            current_editrow = editrow;
            current_pickedtable = pickedtable;
            // nocomboresponse is true only while the first image and sketch entries are being
            // selected, and false again afterwards.
            nocomboresponse = true;
            if (comboBox_imglist.Items.Count > 0) comboBox_imglist.SelectedIndex = 0;
            if (comboBox_sketchlist.Items.Count > 0) comboBox_sketchlist.SelectedIndex = 0;
            nocomboresponse = false;
            return true;
        }


        /// <summary>
        /// Creates the title label and the container for one page, and returns that container
        /// through panelControl. Page 0 reuses tab_main and panel_main; later pages get a new
        /// TabPage holding a scrolling Panel.
        /// </summary>
        private void makeNewPage(string pageTitle, string pageTab, Color pageCol, int currentTab, ref Control panelControl)
        {
            string name = "";

            Label createdlabel = new Label();

            createdlabel.Name = "Title";
            createdlabel.Size = new System.Drawing.Size(maxpagewidth - 30, labelht);
            // A title of "non", in any case, leaves the label without text.
            if (pageTitle.ToLower() != "non")
                createdlabel.Text = pageTitle;
            // fontstyle is a shared field: it is set to Underline only while building the title
            // font and then reset, so controls created later use Regular.
            fontstyle = System.Drawing.FontStyle.Underline;
            createdlabel.Font = penmapcore.net.primitives.GetSafeFont(fontname, fontsize + 2, fontstyle);
            fontstyle = System.Drawing.FontStyle.Regular;
            createdlabel.Visible = true;

            if (currentTab > 0)
            {
                // A new page copies the main tab's back colour. Its inner panel takes panel_main's
                // size and position, the page's own colour and the pp tag.
                TabPage page = new TabPage();
                page.Height = tabControl1.Height;
                page.Width = maxpagewidth;
                page.BackColor = tab_main.BackColor;
                page.AutoScroll = false;

                tabControl1.Controls.Add(page);

                Panel panel = new Panel();
                panel.Controls.Clear();
                panel.AutoScroll = true;
                panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                panel.BackColor = pageCol;
                panel.Height = panel_main.Height;
                panel.Width = maxpagewidth;
                panel.Location = panel_main.Location;
                panel.Tag = pp;
                panel.Controls.Add(createdlabel);
                createdlabel.Location = new Point(titlextart, titleyStart);
                page.Controls.Add(panel);
                name = "P" + pagecounter.ToString();
                // A tab text of "Default" becomes "P" plus the counter: pagecounter starts at 1
                // and page 0 increments it, so the second page is "P2".
                if (pageTab.ToString() == "Default")
                {
                    page.Text = name.Trim();
                }
                else
                {
                    page.Text = pageTab;
                }
                panelControl = panel;
            }
            else
            {


                // The first page always takes its "Default" caption as "P1", independent of the
                // counter.
                if (pageTab.ToString() == "Default")
                {
                    tabControl1.TabPages[0].Text = "P1";
                }
                else
                {
                    tabControl1.TabPages[0].Text = pageTab;
                }

                panel_main.BackColor = pageCol;
                panel_main.Controls.Add(createdlabel);
                createdlabel.Location = new Point(titlextart, titleyStart);
                panelControl = panel_main;
            }
            // Each page is selected as it is built. populatewindow selects index 0 again
            // afterwards.
            tabControl1.SelectedIndex = currentTab;

            pagecounter++;

        }

        /// <summary>
        /// Intentionally empty event handler.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads a description such as "pageno=2^tabtext=Soil", giving pageNo "2" and pageTab
        /// "Soil". Keys are case-insensitive, and unknown keys or empty values are skipped. Outputs
        /// not named in s keep their incoming values.
        /// </summary>
        private void getThePageProperties(string s, ref string pageNo, ref string pageTitle, ref string pageTab, ref System.Drawing.Color pageCol)
        {
            int ii = 0;
            string text = "";
            string value = "";
            string[] subslice = s.Split(new char[1] { '^' });
            for (int i = 0; i < subslice.Length; i++)
            {
                processSubString(subslice[i], ref text, ref value);
                text = text.Trim();
                value = value.Trim();
                try
                {
                    if (value != "")
                    {
                        switch (text.ToLower())
                        {
                            case "pageno":
                                pageNo = value;
                                break;
                            case "pagetitle":
                                pageTitle = value;
                                break;
                            case "tabtext":
                                pageTab = value;
                                break;
                            case "pagecol":
                                try
                                {
                                    // pagecol must be a decimal integer, which Color.FromArgb
                                    // treats as packed ARGB. Anything non-numeric shows a message
                                    // and falls back to LightGray.
                                    ii = System.Convert.ToInt32(value.Trim());
                                    pageCol = Color.FromArgb(ii);
                                }
                                catch
                                {
                                    MessageBox.Show(AATools.GetTrText("_gisColNotMess"));
                                    pageCol = Color.LightGray;
                                }
                                break;

                        }
                    }
                }
                catch
                {
                    // Any other failure while handling a pair is reported, and parsing continues
                    // with the next pair.
                    MessageBox.Show(AATools.GetTrText("_gisErrorProcMess"));
                }
            }
        }

        /// <summary>
        /// Splits on '=' and keeps only the first two pieces, so "a=b=c" gives "a" and "b". Without
        /// any '=' both outputs are empty, and callers then skip the pair because value is empty.
        /// </summary>
        private void processSubString(string atributeandvalue, ref string text, ref string value)
        {
            int firstint = 0;
            int secondint = 1;
            text = "";
            value = "";
            string[] textandvalue = atributeandvalue.Split(new char[1] { '=' });
            if (textandvalue.Length > 1)
            {
                text = textandvalue[firstint];
                value = textandvalue[secondint];
            }
            text = text.Trim();
            value = value.Trim();
        }

        /// <summary>
        /// rank must be numeric. A FormatException here propagates out of penMapRoutinePage.
        /// </summary>
        private void addListData(string rank, ref ArrayList List, string ColumnName, int PageNo)
        {
            int converted = System.Convert.ToInt32(rank.Trim());
            List.Add(new MyListType(ColumnName, PageNo, converted));
        }
        /// <summary>
        /// Resets width, height and name to their defaults and consumes a nameseq number even when
        /// the key is missing. It then overrides them from '^'-separated pairs under key. x and y
        /// are never changed. mytext changes only when a "text" pair exists.
        /// </summary>
        private void getProperties(ref int x, ref int y, ref int height, ref int width, ref string name, ref string mytext, PropertyCollection pc, string key)
        {
            string text = "";
            string value = "";
            string thestr = "";
            width = mainwd;
            height = mainht;
            name = "X" + nameseq.ToString();
            nameseq++;
            text = "";
            if (pc.ContainsKey(key))
            {
                thestr = (String)pc[key];

            }
            else
            {
                return;
            }
            {

                string[] subslice = thestr.Split(new char[1] { '^' });
                for (int i = 0; i < subslice.Length; i++)
                {
                    processSubString(subslice[i], ref text, ref value);
                    text = text.Trim();
                    value = value.Trim();
                    try
                    {
                        if (value != "")
                        {
                            switch (text.ToLower())
                            {
                                case "height":
                                    // Heights below 20 are raised to 20, while width has no
                                    // minimum. A non-numeric value throws before the assignment
                                    // and is swallowed, so the earlier value stays.
                                    height = System.Convert.ToInt32(value); if (height < 20) height = 20;
                                    break;

                                case "width":
                                    width = System.Convert.ToInt32(value);
                                    break;
                                case "name":
                                    name = value;
                                    break;
                                case "text":
                                    mytext = value;
                                    break;

                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Creates a button on parent whose tag records no column (-1) and keeps the property
        /// collection pc for later use.
        /// </summary>
        private System.Windows.Forms.Button CreateAplButton(PropertyCollection pc, int x, int y, string caption, Control parent, int myheight, int mywidth, string _name, string _fontname, float _fontsize, System.Drawing.FontStyle _fontstyle)
        {
            System.Windows.Forms.Button createdbutton = new System.Windows.Forms.Button();

            createdbutton.Name = _name;
            createdbutton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;

            // x is adjusted before placement: 2 becomes 4, 50 becomes 120, while 20 and 100 stay
            // as they are.
            if (x < 4)
            {
                x = 4;
            }
            if (x < 95 && x > 30)
            {
                x = 120;
            }
            createdbutton.Location = new System.Drawing.Point(x, y);
            // Size minimums are 75 wide and 20 high, so a 40x10 request gives a 75x20 button.
            if (mywidth < 75) mywidth = 75;
            if (myheight < 20) myheight = 20;
            createdbutton.BackColor = Color.LightSlateGray;
            createdbutton.Size = new System.Drawing.Size(mywidth, myheight);
            createdbutton.Font = penmapcore.net.primitives.GetSafeFont(_fontname, _fontsize, _fontstyle);
            createdbutton.Visible = true;
            createdbutton.Show();
            createdbutton.Text = caption;

            createdbutton.Tag = new buttgisinfo(GIScontroltype.invisiblecontrol, -1, false, pc);
            parent.Controls.Add(createdbutton);

            return createdbutton;
        }

        /// <summary>
        /// Named variant: uses the caller's name and text and hooks focus and text-change events.
        /// The tag records the column's control type and ordinal so the box can be tied back to its
        /// column.
        /// </summary>
        private penmapcore.net.TextBoxPop CreateAplRichTextEditable(int x, int y, Control parent, DataTable dt, DataColumn dc, int myheight, int mywidth, string _name, string _fontname, float _fontsize, System.Drawing.FontStyle _fontstyle, string mytext)
        {
            penmapcore.net.TextBoxPop createdrichtextbox = new TextBoxPop();
            createdrichtextbox.Name = _name;
            createdrichtextbox.Text = mytext;
            createdrichtextbox.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            createdrichtextbox.Location = new System.Drawing.Point(x, y);
            createdrichtextbox.Size = new System.Drawing.Size(mywidth, myheight);
            createdrichtextbox.Font = penmapcore.net.primitives.GetSafeFont(_fontname, _fontsize, _fontstyle);

            createdrichtextbox.GotFocus += textBoxAny_GotFocusOrTextChanged;
            createdrichtextbox.TextChanged += textBoxAny_GotFocusOrTextChanged;

            createdrichtextbox.Tag = new buttgisinfo(whichtype(dc), dc.Ordinal, false);
            parent.Controls.Add(createdrichtextbox);

            return createdrichtextbox;
        }

        /// <summary>
        /// Unnamed variant: takes the next "X" name from nameseq, is multiline, starts empty and
        /// hooks no events.
        /// </summary>
        private penmapcore.net.TextBoxPop CreateAplRichTextEditable(int x, int y, Control parent, DataTable dt, DataColumn dc, int myheight, int mywidth, string _fontname, float _fontsize, System.Drawing.FontStyle _fontstyle)
        {
            penmapcore.net.TextBoxPop createdrichtextbox = new TextBoxPop();
            createdrichtextbox.Name = "X" + nameseq.ToString();
            nameseq++;
            createdrichtextbox.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            createdrichtextbox.Location = new System.Drawing.Point(x, y);
            createdrichtextbox.Multiline = true;
            createdrichtextbox.Size = new System.Drawing.Size(mywidth, myheight);
            createdrichtextbox.Font = penmapcore.net.primitives.GetSafeFont(_fontname, _fontsize, _fontstyle);

            createdrichtextbox.Tag = new buttgisinfo(whichtype(dc), dc.Ordinal, false);
            parent.Controls.Add(createdrichtextbox);

            return createdrichtextbox;
        }

        /// <summary>
        /// caption is cleared first, so a missing key or a missing caption pair yields "". If
        /// several caption pairs are present, the last one wins.
        /// </summary>
        private void getCaption(ref string caption, PropertyCollection pc, string key)
        {
            string text = "";
            string value = "";
            caption = "";
            string thestr = "";
            if (pc.ContainsKey(key))
            {
                thestr = (String)pc[key];
            }
            else
            {
                return;
            }
            string[] subslice = thestr.Split(new char[1] { '^' });
            for (int i = 0; i < subslice.Length; i++)
            {
                processSubString(subslice[i], ref text, ref value);
                text = text.Trim();
                value = value.Trim();
                try
                {
                    if (value != "")
                    {
                        switch (text.ToLower())
                        {
                            case "caption":
                                caption = value;
                                break;

                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns the column's Type property. For "penmap generated" or "calculation" (any case)
        /// it returns the first ';' piece of ADVANCEDTYPE instead, so "Double;x" gives "Double". An
        /// empty result falls back to the .NET type name, such as "String".
        /// </summary>
        string GetSystemType(DataColumn dc)
        {
            string X = penmapcore.net.primitives.FindProperty(dc, "Type");
            string Y = dc.DataType.Name;
            if (X.ToLower().Trim() == "penmap generated" || X.ToLower().Trim() == "calculation")
            {
                string AT_Property = penmapcore.net.primitives.FindProperty(dc, GIS_Editor.ADVANCEDTYPE);
                string[] slices = AT_Property.Split(new char[1] { ';' });
                if (slices.Length > 0)
                    X = slices[0];
            }
            if (X.Length > 0)
            {
                return X;
            }
            return Y;
        }
        #endregion
        #region
        /// <summary>
        /// Line breaks and commas both separate entries, because lines are joined with commas and
        /// then split again: lines "a, b" and "c" become the items "a", "b" and "c", each trimmed.
        /// </summary>
        public void loadtxtfile(string filename, ref System.Windows.Forms.ComboBox c)
        {
            string FullPath = filename;
            string Contents = "";

            try
            {
                TextReader Reader = new StreamReader(FullPath);

                string Line;
                while ((Line = Reader.ReadLine()) != null)
                {
                    Contents = Contents + Line + ",";

                }
                Reader.Close();
                // Removes the trailing comma. With an empty file Contents is "", so Substring
                // throws and the catch shows the file error message.
                Contents = Contents.Substring(0, Contents.Length - 1);

                if (Contents.Length > 0)
                {
                    string[] lines = Contents.Split(new char[1] { ',' });
                    foreach (string l in lines)
                    {
                        c.Items.Add(l.Trim());
                    }
                }
            }
            catch
            {
                MessageBox.Show(AATools.GetTrText("_gisErrorFileMess") + " " + filename);
            }
        }

        /// <summary>
        /// Always returns true. Read errors only show up as message boxes inside GIS_loadDBFfile.
        /// </summary>
        public bool loaddbffile(string filename, ref System.Windows.Forms.ComboBox c)
        {
            GIS_loadDBFfile(filename, ref c);
            return true;
        }
        /// <summary>
        /// A missing file does nothing and shows no message. Otherwise the read table is also
        /// copied into the dataSet member, and each row becomes one combo entry.
        /// </summary>
        public void GIS_loadDBFfile(string dbffilename, ref System.Windows.Forms.ComboBox c)
        {
            // read the DBF file - first get a structure definition, then read the rows

            string tablename = SafePath.GetFileNameWithoutExtension(dbffilename);

            System.Data.DataSet readDBFds = new System.Data.DataSet(); // has to be only one table!
            if (System.IO.File.Exists(dbffilename))
            {
                DBFreader theDBFReader60;
                DataTable readdt;
                try
                {
                    // The reader fills the local readDBFds, and the combo below is filled from
                    // that set, not from the copy.
                    theDBFReader60 = new DBFreader(readDBFds, dbffilename, tablename);
                    readdt = theDBFReader60.ReadRawDBFfile();
                    dataSet.Tables.Add(readdt.Copy());
                }
                catch (Exception e60)
                {
                    MessageBox.Show(AATools.GetTrText("_gisErrorDBFMess1") + " " + e60.Message + " " + AATools.GetTrText("_gisErrorDBFMess2") + " " + dbffilename);
                }
                // Runs even after a read failure, but only when the reader added a table. Each
                // combo entry is all field values of a row concatenated with no separator.
                if (readDBFds.Tables.Count > 0)
                foreach (DataRow r in readDBFds.Tables[0].Rows)
                {
                    string thestring = "";
                    for (int i = 0; i < r.ItemArray.Length; i++)
                    {
                        thestring = thestring + r.ItemArray[i].ToString();
                    }
                    c.Items.Add(thestring);
                }
            }
        }

        #endregion
    }
}
