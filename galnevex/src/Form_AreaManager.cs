/*
 * Lets the user pick a data table, choose up to three of its fields to show, and list that table's
 * foreground and background records, then zoom the map to a chosen record or leave with a stake
 * request. Settings carry over between openings in the static AreaManGlobal fields: table name,
 * filter mode, view and match field names, sort column and direction, and column widths. Loading
 * is deferred: the first Activated event starts a one-shot timer, and its tick runs dostuff.
 * dostuff restores the settings, fills the settings buttons, and then either lists the records or
 * opens the settings panel. Each list row ends with an F_ or B_ tag plus the record index, which
 * button_map_Click parses back. exitmode, nodeidx and isfixed are public and are set before the
 * dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using penmapcore.net;
using penmapcore;
using GalsaNor;
using TagLibLight;

namespace galnevex
{
    internal partial class Form_AreaManager : AAForm
    {
        /// <summary>
        /// Records which column the list is ordered by and in which direction; SortByColumn uses it
        /// to tell whether a repeated click on a column can simply reverse the list instead of
        /// sorting again.
        /// </summary>
        public enum sortstatus : int
        {
            unknown,
            c1normal,
            c2normal,
            c3normal,
            c4normal,
            c5normal,
            c6normal,
            c1reversed,
            c2reversed,
            c3reversed,
            c4reversed,
            c5reversed,
            c6reversed
        }

        /// <summary>
        /// Shared icon store from penmapcore.net.global, read in dostuff to give each image button
        /// its icon.
        /// </summary>
        buttonIconStore BIS;
        /// <summary>
        /// Field names of the selected table as returned by GIS_GetDatafieldNames; the match and
        /// view buttons list these, so BI_ok maps their SelectedIndex back through this list.
        /// </summary>
        private List<string> cols = new List<string>(0);
        /// <summary>
        /// Set from the selected row in listView1_SelectedIndexChanged, or -1 when the read throws;
        /// NodeIndexValid checks it before staking.
        /// </summary>
        public int nodeidx = -1;
        /// <summary>
        /// When false, SortByColumn returns lists unchanged; the constructor then also clears the
        /// stored sort column, and dostuff sets this back to true.
        /// </summary>
        private bool withSort = true;
        private int CallSource = -1;
        private int Old_PtMan_Mode = -1;
        /// <summary>
        /// Set before closing with OK: 0 from the constructor, -1 after zooming the map to a
        /// record, 5 after choosing to stake.
        /// </summary>
        public int exitmode;
        /// <summary>
        /// Updated only in filter mode 2, from the third column of the selected row.
        /// </summary>
        public bool isfixed;
        private int dclickcount;

        private sortstatus SortStatus;
        /// <summary>
        /// Guards Form_AreaManager_Activated so that the deferred load runs only on the first
        /// activation.
        /// </summary>
        private bool doneinit;
        private intaface intface;
        /// <summary>
        /// Filter mode captions, four translated texts added in dostuff; AreaManGlobal.filtmode
        /// indexes this list, and the chosen entry also becomes the form caption.
        /// </summary>
        private List<string> filt = new List<string>(4);
        /// <summary>
        /// Table names shown by but_table; its selected index picks AreaManGlobal.dbname from this
        /// list.
        /// </summary>
        private List<string> tnames = new List<string>();

        /// <summary>
        /// Copies the table names into a list of its own and stores the settings; nothing is loaded
        /// here, because dostuff does that after the form has been activated.
        /// </summary>
        public Form_AreaManager(bool withsort, int callsource, intaface iface, List<string> tabnames)
        {
            intface = iface;
            foreach (string s in tabnames) tnames.Add(s);
            withSort = withsort;
            CallSource = callsource;
            if (!withSort) AreaManGlobal.sortedcolumn = -1;
            exitmode = 0;
            InitializeComponent();
        }

        /// <summary>
        /// Runs once, from the deferred timer tick. It restores saved column widths, icons and the
        /// selected table, loads that table's field names, and fills the filter and view buttons.
        /// It then either fills the list or opens the settings panel. tnames must hold at least one
        /// name, since tnames[0] is the fallback table.
        /// </summary>
        public void dostuff()
        {
            SuspendLayout();
            listView1.SuspendLayout();
            // A stored width of zero or less keeps the designer width; prepareexit saves the
            // widths when the form closes.
            if (AreaManGlobal.c1w > 0) ch_1.Width = AreaManGlobal.c1w;
            if (AreaManGlobal.c2w > 0) ch_2.Width = AreaManGlobal.c2w;
            if (AreaManGlobal.c3w > 0) ch_3.Width = AreaManGlobal.c3w;
            BIS = penmapcore.net.global.ButtonIconStore;
            BI_ok.image = BIS.GetImageFromNameIfAvailable("#M_OK");
            BI_Close.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
            button_map.image = BIS.GetImageFromNameIfAvailable("#PM_MAP");
            button_stake.image = BIS.GetImageFromNameIfAvailable("#PM_STAKE");
            button_settings.image = BIS.GetImageFromNameIfAvailable("#PM_SETTINGS");
            button_close.image = BIS.GetImageFromNameIfAvailable("#PM_CLOSE");
            // The settings panel starts hidden so the list shows; it is shown again below when the
            // stored table is not found.
            panel_settings.Hide();
            panel_settings.SendToBack();
            bool badinput = false;
            cols.Clear();
            but_table.Items = tnames;
            bool selmade = false;
            // With no stored table, the first offered name is taken and the user is asked for
            // settings.
            if (AreaManGlobal.dbname == "")
            {
                AreaManGlobal.dbname = tnames[0];
                but_table.SelectedIndex = 0;
                selmade = true;
            }
            else
            {
                // Looks for the stored table among the offered names; a hit means the list can be
                // filled straight away without first showing the settings panel.
                int i = 0;
                foreach (string s in tnames)
                {
                    if (AreaManGlobal.dbname.CompareTo(s) == 0)
                    {
                        selmade = true;
                        but_table.SelectedIndex = i;
                        cols = intface.gismain.GIS_GetDatafieldNames(AreaManGlobal.dbname, false);
                        badinput = true;
                    }
                    i++;
                }
                // The stored table is no longer offered, so the code falls back to the first name
                // and lets the user confirm the settings.
                if (!selmade)
                {
                    AreaManGlobal.dbname = tnames[0];
                    but_table.SelectedIndex = 0;
                    selmade = true;
                }
            }
            // Every path above sets selmade to true, so the field names are loaded for whichever
            // table ended up chosen.
            if (selmade)
            {
                cols = intface.gismain.GIS_GetDatafieldNames(AreaManGlobal.dbname, false);
            }

            // One caption per filter mode 0 to 3. PopulateListView reads mode 1 as foreground
            // only, 2 as background only, 3 as both with matching, and 0 as both.
            filt.Add(AATools.GetTrText("_PAMF1"));
            filt.Add(AATools.GetTrText("_PAMF2"));
            filt.Add(AATools.GetTrText("_PAMF3"));
            filt.Add(AATools.GetTrText("_PAMF4"));

            // Runs after filt is filled, so a stored filtmode outside 0 to 3 is reset to 0 before
            // it is used as an index.
            CorrectGlobals();
            but_filter.Items = filt;
            but_filter.SelectedIndex = AreaManGlobal.filtmode;
            // Mode 3 is the only mode that uses a match field, so only then are its label and
            // button shown.
            if (but_filter.SelectedIndex == 3)
            {
                lab_match.Show(); but_match.Show();
            }
            else
            {
                lab_match.Hide(); but_match.Hide();
            }

            SetCaption();
            SortOutViewButtons();
            SetColumnHeaders();
            SetEnables();

            // With no stored widths, the list width less a margin (15 on QVGA, else 30) is split
            // into thirds. For example, a 240 pixel list outside QVGA gives (240 - 30) / 3 = 70
            // per column.
            if ((AreaManGlobal.c1w < 0) && (AreaManGlobal.c2w < 0) && (AreaManGlobal.c3w < 0))
            {
                int add = 15;
                if (!penmapcore.net.global.useQVGA) add = 30;
                int ww = listView1.Width - add;
                ch_1.Width = ww / 3;
                ch_2.Width = ww / 3;
                ch_3.Width = ww / 3;
            }

            listView1.ResumeLayout();
            ResumeLayout();

            // Only columns 0 to 2 exist, so any other stored sort column, including the -1 set by
            // the constructor, becomes column 0 before the first fill.
            if ((AreaManGlobal.sortedcolumn < (int)0)
            || (AreaManGlobal.sortedcolumn > (int)2)) AreaManGlobal.sortedcolumn = 0;
            withSort = true;
            LL_Wait.Hide();
            // badinput is set only when the stored table name was found above. Otherwise the user
            // goes to the settings panel first, and with BI_Close hidden, BI_ok is the panel's
            // only way out.
            if (badinput)
            {
                PopulateListView();
            }
            else
            {
                panel_settings.Show();
                panel_settings.BringToFront();
                BI_Close.Hide();
            }
        }

        /// <summary>
        /// Gives the match button and the three view buttons the current field list, and selects in
        /// each the stored field name at the first index where it occurs. A name that is not found
        /// falls back to a default position: match and view 1 take index 0, view 2 takes 1, and
        /// view 3 takes 2. The global is overwritten with that field, or set empty with no
        /// selection when the table has too few fields. For example, with fields [ID, NAME], an
        /// unmatched view 3 gets index -1 and c3name "".
        /// </summary>
        public void SortOutViewButtons()
        {
            but_match.Items = cols;
            but_view1.Items = cols;
            but_view2.Items = cols;
            but_view3.Items = cols;
            int i = 0;
            bool gotmatch = false, gotview1 = false, gotview2 = false, gotview3 = false;
            foreach (string s in cols)
            {
                if (!gotmatch && s.CompareTo(AreaManGlobal.matchname) == 0)
                {
                    but_match.SelectedIndex = i;
                    gotmatch = true;
                }
                if (!gotview1 && s.CompareTo(AreaManGlobal.c1name) == 0)
                {
                    but_view1.SelectedIndex = i;
                    gotview1 = true;
                }
                if (!gotview2 && s.CompareTo(AreaManGlobal.c2name) == 0)
                {
                    but_view2.SelectedIndex = i;
                    gotview2 = true;
                }
                if (!gotview3 && s.CompareTo(AreaManGlobal.c3name) == 0)
                {
                    but_view3.SelectedIndex = i;
                    gotview3 = true;
                }
                i++;
            }

            if (!gotmatch)
            {
                if (cols.Count > 0)
                {
                    but_match.SelectedIndex = 0;
                    AreaManGlobal.matchname = cols[0];
                }
                else
                {
                    but_match.SelectedIndex = -1;
                    AreaManGlobal.matchname = "";
                }
            }
            but_match.RefreshQuick();

            if (!gotview1)
            {
                if (cols.Count > 0)
                {
                    but_view1.SelectedIndex = 0;
                    AreaManGlobal.c1name = cols[0];
                }
                else
                {
                    but_view1.SelectedIndex = -1;
                    AreaManGlobal.c1name = "";
                }
            }
            but_view1.RefreshQuick();

            if (!gotview2)
            {
                if (cols.Count > 1)
                {
                    but_view2.SelectedIndex = 1;
                    AreaManGlobal.c2name = cols[1];
                }
                else
                {
                    but_view2.SelectedIndex = -1;
                    AreaManGlobal.c2name = "";
                }
            }
            but_view2.RefreshQuick();

            if (!gotview3)
            {
                if (cols.Count > 2)
                {
                    but_view3.SelectedIndex = 2;
                    AreaManGlobal.c3name = cols[2];
                }
                else
                {
                    but_view3.SelectedIndex = -1;
                    AreaManGlobal.c3name = "";
                }
            }
            but_view3.RefreshQuick();
        }

        /// <summary>
        /// Replaces the designer's waiting text with the translated _PleaseWait text plus two dots.
        /// </summary>
        protected override bool AdditionalManualTranslation()
        {
            LL_Wait.Text = AATools.GetTrText("_PleaseWait") + "..";
            return true;
        }

        /// <summary>
        /// Brings stored settings back in range for the current lists: a filtmode outside 0 to
        /// filt.Count - 1 becomes 0, and a view name not found in cols is cleared. matchname is not
        /// checked here; SortOutViewButtons deals with it.
        /// </summary>
        private void CorrectGlobals()
        {
            if ((penmapcore.net.AreaManGlobal.filtmode < 0)
            || (penmapcore.net.AreaManGlobal.filtmode >= filt.Count)) penmapcore.net.AreaManGlobal.filtmode = 0;
            if (!cols.Contains(AreaManGlobal.c1name)) AreaManGlobal.c1name = "";
            if (!cols.Contains(AreaManGlobal.c2name)) AreaManGlobal.c2name = "";
            if (!cols.Contains(AreaManGlobal.c3name)) AreaManGlobal.c3name = "";
        }

        /// <summary>
        /// The caption is the entry of filt for the current filter mode; CorrectGlobals first keeps
        /// that index valid.
        /// </summary>
        private void SetCaption()
        {
            CorrectGlobals();
            Text = filt[AreaManGlobal.filtmode];
        }

        /// <summary>
        /// Headers take the stored view names, so an empty name gives an empty header.
        /// </summary>
        private void SetColumnHeaders()
        {
            try
            {
                CorrectGlobals();
                ch_1.Text = AreaManGlobal.c1name;
                ch_2.Text = AreaManGlobal.c2name;
                ch_3.Text = AreaManGlobal.c3name;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the list contents with the new rows. When the stored sort column is 0 to 2, the
        /// rows are sorted first with fromstartup true, so the stored direction is used rather than
        /// toggled. Any other value adds the rows in the order given. BeginUpdate and EndUpdate
        /// stop the control from redrawing after each added row.
        /// </summary>
        private void PopulateTransfer(List<ListViewItem> lvinew)
        {
            Cursor.Current = Cursors.WaitCursor;
            listView1.BeginUpdate();
            listView1.Items.Clear();
            List<ListViewItem> li;
            switch (AreaManGlobal.sortedcolumn)
            {
                //in the specific cases
                case 0:
                case 1:
                case 2:
                    li = SortByColumn(AreaManGlobal.sortedcolumn, true, lvinew);
                    foreach (ListViewItem lvi in li) listView1.Items.Add(lvi);
                    break;
                //in all other cases
                default:
                    foreach (ListViewItem lvi in lvinew) listView1.Items.Add(lvi);
                    break;
            }

            switch (AreaManGlobal.sortedcolumn)
            {
                case 0:
                    SortStatus = sortstatus.c1normal;
                    break;
                case 1:
                    SortStatus = sortstatus.c2normal;
                    break;
                case 2:
                    SortStatus = sortstatus.c3normal;
                    break;
                default:
                    SortStatus = sortstatus.unknown;
                    break;
            }
            listView1.EndUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Fetches the selected table's foreground and/or background records for the chosen view
        /// fields, and builds one row per record. Each row holds the field values in view order and
        /// ends with a tag, F_ or B_ plus the record index, which button_map_Click reads back.
        /// Foreground rows are white on dark green and background rows black on lavender blush,
        /// matching the Lab_Fore and Lab_Back legend.
        /// </summary>
        private void PopulateListView()
        {
            List<ListViewItem> AddToLV = new List<ListViewItem>(400);
            // This local list hides the cols field: it holds only the non-empty view names, in
            // order, so each empty name removes a slot from the rows.
            List<string> cols = new List<string>();
            if (AreaManGlobal.c1name != "") cols.Add(AreaManGlobal.c1name);
            if (AreaManGlobal.c2name != "") cols.Add(AreaManGlobal.c2name);
            if (AreaManGlobal.c3name != "") cols.Add(AreaManGlobal.c3name);
            List<stringsplusindex> fs = null, bs = null;
            bool usematching = false;
            switch (AreaManGlobal.filtmode)
            {
                case 1:
                    fs = intface.gismain.GIS_GetSpecificForegroundData(AreaManGlobal.dbname, cols);
                    break;
                case 2:
                    bs = intface.gismain.GIS_GetSpecificBackgroundData(AreaManGlobal.dbname, cols);
                    break;
                // In mode 3 the match field is requested as an extra, last column; when no match
                // field is set, the mode behaves like mode 0.
                case 3:
                    if (AreaManGlobal.matchname != "")
                    {
                        usematching = true;
                        cols.Add(AreaManGlobal.matchname);
                    }
                    fs = intface.gismain.GIS_GetSpecificForegroundData(AreaManGlobal.dbname, cols);
                    bs = intface.gismain.GIS_GetSpecificBackgroundData(AreaManGlobal.dbname, cols);
                    break;
                default:
                    fs = intface.gismain.GIS_GetSpecificForegroundData(AreaManGlobal.dbname, cols);
                    bs = intface.gismain.GIS_GetSpecificBackgroundData(AreaManGlobal.dbname, cols);
                    break;
            }
            // Collects the match values of the foreground records. A background record whose match
            // value equals one of them is left out, so only background records without a
            // foreground counterpart appear.
            List<string> avoid = new List<string>();
            if (fs != null)
            {
                foreach (stringsplusindex s in fs)
                {
                    string[] sar = null;
                    // With matching on, foreground records only supply match values and get no row
                    // of their own.
                    if (usematching) avoid.Add(s.str[s.str.Count - 1]);
                    else
                    {
                        // One slot per requested field plus the tag; values missing from s.str
                        // leave their slots null. For example, fields [A, B] and index 5 give {a,
                        // b, "F_5"}.
                        sar = new string[cols.Count + 1];
                        for (int i = 0; i < sar.Length; i++)
                        {
                            if (s.str.Count > i) sar[i] = s.str[i];
                        }
                        sar[cols.Count] = "F_" + s.index.ToString();
                        ListViewItem lvi = new ListViewItem(sar);
                        lvi.BackColor = Color.DarkGreen;
                        lvi.ForeColor = Color.White;
                        AddToLV.Add(lvi);
                    }
                }
            }
            if (bs != null)
            {
                foreach (stringsplusindex s in bs)
                {
                    string[] sar = null;
                    if (usematching)
                    {
                        // The match value is the last returned string, because the match field was
                        // appended last to cols.
                        string testfor = s.str[s.str.Count - 1];
                        bool found = false;
                        foreach (string ss in avoid)
                        {
                            if ((!found) && (ss.CompareTo(testfor) == 0)) found = true;
                        }
                        if (!found)
                        {
                            // The row has only cols.Count slots, so the tag takes the match
                            // field's slot and the match value is not shown. For example, fields
                            // [A, B, M] and index 12 give {a, b, "B_12"}.
                            sar = new string[cols.Count];
                            for (int i = 0; i < sar.Length - 1; i++)
                            {
                                if (s.str.Count > i) sar[i] = s.str[i];
                            }
                            sar[cols.Count - 1] = "B_" + s.index.ToString();
                            ListViewItem lvi = new ListViewItem(sar);
                            lvi.BackColor = Color.LavenderBlush;
                            lvi.ForeColor = Color.Black;
                            AddToLV.Add(lvi);
                        }
                    }
                    else
                    {
                        sar = new string[cols.Count + 1];
                        for (int i = 0; i < sar.Length; i++)
                        {
                            if (s.str.Count > i) sar[i] = s.str[i];
                        }
                        sar[cols.Count] = "B_" + s.index.ToString();
                        ListViewItem lvi = new ListViewItem(sar);
                        lvi.BackColor = Color.LavenderBlush;
                        lvi.ForeColor = Color.Black;
                        AddToLV.Add(lvi);
                    }
                }
            }
            PopulateTransfer(AddToLV);
        }

        /// <summary>
        /// Enables the map button and disables the stake button, whatever is selected.
        /// </summary>
        private void SetEnables()
        {
            button_map.Enabled = true;
            button_stake.Enabled = false;
        }

        /// <summary>
        /// Scans final from startat to endat for the first row whose text in the given column is
        /// not less than s1 and returns its index, or -1 when every row in the range is less, in
        /// which case the caller appends. Because a new row is inserted before rows with equal
        /// text, rows with the same key end up in reverse input order.
        /// </summary>
        private int SortSub(ref List<ListViewItem> final, int startat, int endat, string s1, int numlength, int column)
        {
            int i = startat; string s = "";
            while (i <= endat)
            {
                ListViewItem lvi = final[i];
                s = lvi.SubItems[column].Text;
                if (s.CompareTo(s1) < 0) i++;
                else return i;
            }
            return -1;
        }

        /// <summary>
        /// Where s1 falls relative to a sorted section: before its first row, after its last row,
        /// or within it.
        /// </summary>
        private enum TrikSortResult : int
        {
            before,
            after,
            within
        }

        /// <summary>
        /// Compares s1 only with the section's first and last rows. The result is before when the
        /// first row is not less than s1, after when the last row is also less, and within
        /// otherwise. This relies on final being in ascending order, which holds while SortByColumn
        /// builds it, since any reverse happens only at the end.
        /// </summary>
        private TrikSortResult InSortSection(ref List<ListViewItem> final, int startat, int endat, string s1, int numlength, int column)
        {
            string s = "";
            ListViewItem lvi;
            lvi = final[startat];
            s = lvi.SubItems[column].Text;
            if (s.CompareTo(s1) < 0)
            {
                lvi = final[endat];
                s = lvi.SubItems[column].Text;
                if (s.CompareTo(s1) < 0) return TrikSortResult.after;
                else return TrikSortResult.within;
            }
            else
                return TrikSortResult.before;
        }

        /// <summary>
        /// Returns the rows ordered by the text of one column, using string.CompareTo, which
        /// compares culture-sensitively. A user click (fromstartup false) on the column already
        /// sorted flips the stored direction; when SortStatus knows the current order, the list is
        /// just reversed in place. A click on another column resets the direction to ascending.
        /// Otherwise rows are insertion-sorted into final, and the result is reversed at the end
        /// when the stored direction is descending.
        /// </summary>
        private List<ListViewItem> SortByColumn(int column, bool fromstartup, List<ListViewItem> lvilist)
        {
            //no need to sort if sorting output unwanted
            if (!withSort) return lvilist;
            if ((column < (int)0) || (column > (int)2)) return lvilist;
            // True when the clicked column is the one already sorted, so the click toggles the
            // direction.
            bool againstreverse = column == penmapcore.net.AreaManGlobal.sortedcolumn;
            if (!fromstartup)
            {
                if (againstreverse)
                {
                    AreaManGlobal.sortednormal = !penmapcore.net.AreaManGlobal.sortednormal;
                    sortstatus newsorted = sortstatus.unknown;
                    switch (SortStatus)
                    {
                        case sortstatus.c1normal: newsorted = sortstatus.c1reversed; break;
                        case sortstatus.c2normal: newsorted = sortstatus.c2reversed; break;
                        case sortstatus.c3normal: newsorted = sortstatus.c3reversed; break;
                        case sortstatus.c1reversed: newsorted = sortstatus.c1normal; break;
                        case sortstatus.c2reversed: newsorted = sortstatus.c2normal; break;
                        case sortstatus.c3reversed: newsorted = sortstatus.c3normal; break;
                    }
                    SortStatus = newsorted;
                    // When SortStatus is unknown, the list is sorted afresh instead, using the
                    // direction just flipped.
                    if (SortStatus != sortstatus.unknown)
                    {
                        lvilist.Reverse();
                        return lvilist;
                    }
                }
                else
                    AreaManGlobal.sortednormal = true;
            }

            string s1 = "";
            int namelength = 18, count = 0;
            if (lvilist.Count > 0) count = lvilist.Count;

            List<ListViewItem> final = new List<ListViewItem>(count);

            if (lvilist.Count > 0)
            {
                final.Add(lvilist[0]);
                lvilist.RemoveAt(0);
                while (lvilist.Count > 0)
                {
                    ListViewItem tojoin = lvilist[0];
                    lvilist.RemoveAt(0);
                    s1 = tojoin.SubItems[column].Text;
                    int startat = 0;
                    int endat = (final.Count - 1);
                    int insertat = -1;
                    // Once final holds more than 8 rows, the code halves the range while it spans
                    // more than 4 rows. Each step asks whether s1 lies before, after or within the
                    // first half, and, if after, asks the same of the second half. A before answer
                    // fixes the insert point at that half's start, and after for the second half
                    // means past the end. For example, with rows 0..19 the split is 9; if s1 is
                    // beyond row 9 but not beyond row 19, the range narrows to 10..19.
                    if (final.Count > 8)
                    {
                        startat = 0;
                        endat = (final.Count - 1);
                        while ((endat - startat > 4) && (insertat < 0))
                        {
                            int split = (startat + endat) / 2;
                            TrikSortResult tsr, tsr1;
                            tsr = InSortSection(ref final, startat, split, s1, namelength, column);
                            switch (tsr)
                            {
                                case TrikSortResult.before:
                                    insertat = startat; break;

                                case TrikSortResult.after:
                                    tsr1 = InSortSection(ref final, split + 1, endat, s1, namelength, column);
                                    switch (tsr1)
                                    {
                                        case TrikSortResult.before:
                                            insertat = split + 1; break;
                                        case TrikSortResult.after:
                                            insertat = endat + 1; break; //end of list
                                        case TrikSortResult.within:
                                            startat = split + 1; break;
                                    }
                                    break;

                                case TrikSortResult.within:
                                    endat = split;
                                    break;
                            }
                        }
                    }
                    // With no fixed point yet, the code scans the remaining range, which now
                    // contains s1's place, or the whole list when it held 8 rows or fewer.
                    if (insertat < 0)
                    {
                        int inhere = SortSub(ref final, startat, endat, s1, namelength, column);
                        if (inhere >= 0) final.Insert(inhere, tojoin);
                        else final.Add(tojoin);
                    }
                    else
                    {
                        // insertat equals final.Count when s1 is greater than every row, so the
                        // row is appended.
                        if (insertat < final.Count)
                        {
                            final.Insert(insertat, tojoin);
                        }
                        else
                        {
                            final.Add(tojoin);
                        }
                    }
                }
                // final is built ascending, so descending order is produced by one reverse at the
                // end.
                if (!AreaManGlobal.sortednormal) final.Reverse();
            }
            // The column and direction stay in AreaManGlobal, so the next fill, including one
            // after reopening, sorts the same way.
            AreaManGlobal.sortedcolumn = column;
            switch (AreaManGlobal.sortedcolumn)
            {
                case 0: SortStatus = AreaManGlobal.sortednormal ? sortstatus.c1normal : sortstatus.c1reversed; break;
                case 1: SortStatus = AreaManGlobal.sortednormal ? sortstatus.c2normal : sortstatus.c2reversed; break;
                case 2: SortStatus = AreaManGlobal.sortednormal ? sortstatus.c3normal : sortstatus.c3reversed; break;
                default: SortStatus = sortstatus.unknown; break;
            }
            return final;
        }

        /// <summary>
        /// Copies the rows out, empties the control, sorts the copy with fromstartup false so that
        /// repeated clicks toggle the direction, and adds the rows back. The rows must leave the
        /// ListView before being added again, because a ListViewItem can belong to only one list.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<ListViewItem> lvilist = new List<ListViewItem>(listView1.Items.Count);
            foreach (ListViewItem lvi in listView1.Items) lvilist.Add(lvi);
            listView1.BeginUpdate();
            listView1.Items.Clear(); listView1.EndUpdate();
            List<ListViewItem> li = SortByColumn(e.Column, false, lvilist);
            listView1.BeginUpdate();
            foreach (ListViewItem lvi in li) listView1.Items.Add(lvi);
            listView1.EndUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads the first selected row to update nodeidx, which becomes -1 if reading throws. In
        /// filter mode 2 it also sets isfixed when the third column equals the translated
        /// Picker_InstrumentSetup.But_KnownStn text.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                int i = listView1.SelectedIndices[0];
                if ((i >= (int)0) && (i < listView1.Items.Count))
                {
                    ListViewItem lvi = listView1.Items[i];
                    try { nodeidx = primitives.getint(lvi.SubItems[6].Text, -1); }
                    catch { nodeidx = -1; }
                    if (AreaManGlobal.filtmode == 2)
                    {
                        if ((lvi.SubItems.Count > 2) && (lvi.SubItems[2].Text == AATools.GetTrText("Picker_InstrumentSetup.But_KnownStn")))
                        {
                            isfixed = true;
                        }
                        else
                        {
                            isfixed = false;
                        }
                    }
                }
            }
            SetEnables();
        }

        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                int i = listView1.SelectedIndices[0];
                if ((i >= (int)0) && (i < listView1.Items.Count))
                {
                    ListViewItem lvi = listView1.Items[i];
                }
            }
            SetEnables();
        }

        /// <summary>
        /// Opens the settings panel over the list, together with its cancel button, which dostuff
        /// may have hidden.
        /// </summary>
        private void button_settings_Click(object sender, EventArgs e)
        {
            panel_settings.Show();
            panel_settings.BringToFront();
            BI_Close.Show();
        }

        /// <summary>
        /// Applies the panel's choices. The filter mode and view fields go to AreaManGlobal, while
        /// the table and match field were already stored by their buttons' handlers. The caption,
        /// headers and rows are then rebuilt, and an index outside cols clears that view field.
        /// </summary>
        private void BI_ok_Click(object sender, EventArgs e)
        {
            AreaManGlobal.filtmode = but_filter.SelectedIndex;
            if ((but_view1.SelectedIndex >= 0) && (but_view1.SelectedIndex < cols.Count)) AreaManGlobal.c1name = cols[but_view1.SelectedIndex];
            else AreaManGlobal.c1name = "";
            if ((but_view2.SelectedIndex >= 0) && (but_view2.SelectedIndex < cols.Count)) AreaManGlobal.c2name = cols[but_view2.SelectedIndex];
            else AreaManGlobal.c2name = "";
            if ((but_view3.SelectedIndex >= 0) && (but_view3.SelectedIndex < cols.Count)) AreaManGlobal.c3name = cols[but_view3.SelectedIndex];
            else AreaManGlobal.c3name = "";
            SetCaption();
            SetColumnHeaders();
            PopulateListView();
            SetEnables();
            panel_settings.Hide();
            panel_settings.SendToBack();
        }

        /// <summary>
        /// Leaves the panel without applying the view or filter choices; a table or match field
        /// change already made stays stored.
        /// </summary>
        private void BI_Close_Click(object sender, EventArgs e)
        {
            panel_settings.Hide();
            panel_settings.SendToBack();
        }

        /// <summary>
        /// Saves the current column widths so dostuff restores them the next time the form opens.
        /// </summary>
        private void prepareexit()
        {
            AreaManGlobal.c1w = ch_1.Width;
            AreaManGlobal.c2w = ch_2.Width;
            AreaManGlobal.c3w = ch_3.Width;
        }

        /// <summary>
        /// Shows the translated _tbds_Mess16 message when the check fails, so a false result has
        /// already been reported to the user.
        /// </summary>
        private bool NodeIndexValid
        {
            get
            {
                if (global.intface.st.IsValidNodeIndex(nodeidx)) return true;
                else
                {
                    MessageBox.Show(AATools.GetTrText("_tbds_Mess16"));
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads the tag in the selected row's last column: F_ marks a foreground record, B_ a
        /// background one, and the digits after the two-character prefix are the index; for
        /// example, "B_42" gives n = 42. An unparsable number leaves n at -1, and nothing happens.
        /// The dialog closes only when the record's bounds are valid, after the map has been zoomed
        /// to them and redrawn.
        /// </summary>
        private void button_map_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 1)
            {
                ListViewItem lvi = listView1.Items[listView1.SelectedIndices[0]];
                if (lvi != null)
                {
                    int n = -1;
                    string s = lvi.SubItems[lvi.SubItems.Count - 1].Text;
                    bool foreground = s.StartsWith("F_");
                    try { n = int.Parse(s.Substring(2)); }
                    catch
                    {
                    }
                    if (n >= 0)
                    {
                        if (foreground)
                        {
                            // n is the record's row, as for a background record below
                            rboxrec ar = intface.GetDbackObjectBounds(n);
                            if (ar.isvalidrect())
                            {
                                exitmode = -1;
                                intface.setzoomtocoordpair(ar.mincoord, ar.maxcoord, 10.0);
                                // The two branches differ only in the second argument passed to
                                // SetWmsZoomAndCenter.
                                intface.SetWmsZoomAndCenter(false, 8);
                                intface.RedrawMap(RedrawMapMode.RepaintImmediately);
                                this.DialogResult = DialogResult.OK;
                            }
                        }
                        else
                        {
                            rboxrec ar = intface.GetDbackObjectBounds(n);
                            if (ar.isvalidrect())
                            {
                                exitmode = -1;
                                intface.setzoomtocoordpair(ar.mincoord, ar.maxcoord, 10.0);
                                intface.SetWmsZoomAndCenter(false, 7);
                                intface.RedrawMap(RedrawMapMode.RepaintImmediately);
                                this.DialogResult = DialogResult.OK;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes with exitmode 5 only when nodeidx passes NodeIndexValid, after setting the render
        /// flag on global.intface.
        /// </summary>
        private void button_stake_Click(object sender, EventArgs e)
        {
            if (NodeIndexValid)
            {
                exitmode = 5;
                global.intface.Renderinhibit_special_process = true;
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Closes without touching exitmode, so it keeps whatever value it already holds, 0 unless
        /// set earlier.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Only the fourth double-click plays the sound; later ones do not, because the count keeps
        /// rising past 4.
        /// </summary>
        private void panel_settings_DoubleClick(object sender, EventArgs e)
        {
            dclickcount++;
            if (dclickcount == 4)
                global.intface.Sound(oursounds.trickalert);
        }

        /// <summary>
        /// Starts a 250 ms timer on the first activation, so the form appears before dostuff does
        /// its work; doneinit stops later activations from starting the load again.
        /// </summary>
        private void Form_AreaManager_Activated(object sender, EventArgs e)
        {
            if (!doneinit)
            {
                doneinit = true;
                Timer tim = new Timer();
                tim.Enabled = false;
                tim.Tick += new EventHandler(dostufftimer_Tick);
                tim.Interval = 250;
                tim.Enabled = true;
            }
        }

        /// <summary>
        /// The timer acts as one-shot: it is stopped and unhooked before dostuff runs so that it
        /// cannot fire again, and it is disposed afterwards.
        /// </summary>
        private void dostufftimer_Tick(object sender, EventArgs e)
        {
            Timer tim = (Timer)sender;
            tim.Enabled = false;
            tim.Tick -= new EventHandler(dostufftimer_Tick);
            dostuff();
            tim.Dispose();
        }

        /// <summary>
        /// Saves the column widths however the form is closed.
        /// </summary>
        private void Form_AreaManager_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            prepareexit();
        }

        private void Form_AreaManager_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A table change takes effect at once: dbname is stored, the field list is reloaded, and
        /// SortOutViewButtons reselects the stored view and match names in the new fields or falls
        /// back to defaults. Reselecting the current table does nothing.
        /// </summary>
        private void but_table_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
        {
            if ((fe != null) && (fe.NewIndex >= 0) && (AreaManGlobal.dbname != tnames[fe.NewIndex]))
            {
                cols.Clear();
                AreaManGlobal.dbname = tnames[fe.NewIndex];
                cols = intface.gismain.GIS_GetDatafieldNames(AreaManGlobal.dbname, false);
                SortOutViewButtons();
            }
        }

        /// <summary>
        /// Only shows or hides the match controls; the mode itself is stored by BI_ok.
        /// </summary>
        private void but_filter_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
        {
            if ((fe != null))
            {
                if (fe.NewIndex == 3) { lab_match.Show(); but_match.Show(); }
                else
                {
                    lab_match.Hide(); but_match.Hide();
                }
            }
        }

        /// <summary>
        /// Stores the match field at once, by its text rather than by its index.
        /// </summary>
        private void but_match_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
        {
            if ((fe != null) && (fe.NewText != null))
            {
                AreaManGlobal.matchname = fe.NewText;
            }
        }
    }
}
