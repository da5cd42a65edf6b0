/*
 * Shows the program's points (store nodes) in a three-column list and closes with an exitmode code
 * and DialogResult that report which action the user picked. The constructor records the sort and
 * filter options and may override the shared filter mode. The first Activated event starts a 250
 * ms one-shot timer whose tick runs dostuff, which builds the label lists, restores the shared
 * settings, fills the list and reselects the entry node. Filter mode, visible columns, sort column
 * and direction, and column widths all live in PointManGlobal, and Closing writes the widths back.
 * Column clicks re-sort through SortByColumn, a halving-then-scan insertion sort.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MapView;
using System.Collections.Generic;
using GalsaNor; using penmapcore.net;

namespace galnevex {
	internal class Form_PointManager : AAForm
	{
        /// <summary>
        /// Records which of the first three list columns is sorted and in which direction. This
        /// form only ever assigns unknown and the c1–c3 values.
        /// </summary>
        public enum sortstatus
        {
            unknown = 0,
            c1normal = 1, c2normal = 2, c3normal = 3, c4normal = 4, c5normal = 5, c6normal = 6,
            c1reversed = 7, c2reversed = 8, c3reversed = 9, c4reversed = 10, c5reversed = 11, c6reversed = 12
        }

        /// <summary>
        /// Fourteen column labels added in dostuff. A chosen index is stored in PtMan_V1..V3 and
        /// cast straight to PointManColumn, so each label's position must match that enum.
        /// </summary>
        List<string> cols = new List<string>(14);
        /// <summary>
        /// Filter labels; the index is PtMan_Mode. dostuff adds four, and mode 2 and mode 3 get
        /// their own populate routines.
        /// </summary>
        List<string> filt = new List<string>(3);
        /// <summary>
        /// Map zoom scale labels, metric or imperial. The selected index is kept in
        /// PointManGlobal.mapzoomscaleindex.
        /// </summary>
        List<string> scales = new List<string>(4);
        /// <summary>
        /// Fixed headers used in place of cols whenever PtMan_Mode is 2.
        /// </summary>
        List<string> stcols = new List<string>(3);

		private buttonIconStore BIS;

		// other globals
		public int nodeidx = -1;
		/// <summary>
		/// Exit codes set here: 0 cancel, 1 map, 2 add, 3 edit, 4 delete, 5 stake, 6 undelete, 7
		/// edit in modes 2 and 3, 9 OK with filter 3, 10 OK from measure, plot or direction.
		/// </summary>
		public int exitmode = 0;

        /// <summary>
        /// While false, SortByColumn hands lists back unsorted. dostuff sets it true after the
        /// first fill, so later column clicks do sort.
        /// </summary>
        private bool withSort = true;
        /// <summary>
        /// Cast to M_buttonbarfunc in buttonOK_Click to choose between exit code 10 and a cancel.
        /// </summary>
        private int CallSource = -1;

        /// <summary>
        /// PtMan_Mode as it was before a constructor filter overrode it; prepareexit puts it back.
        /// </summary>
        private int Old_PtMan_Mode = -1;
        /// <summary>
        /// Filter forced by the caller, or -1 for none. Value 3 also changes what buttonOK_Click
        /// returns.
        /// </summary>
        private int Filter = -1;

		/// <summary>
		/// Only updated while PtMan_Mode is 2, from the third column text of the selected row.
		/// </summary>
		public bool isfixed = false;

		/// <summary>
		/// Double-clicks on the settings panel. The fourth one reveals the extra controls.
		/// </summary>
		int dclickcount = 0;


        /// <summary>
        /// Lets a repeat click on the same column just reverse the list instead of sorting it
        /// again.
        /// </summary>
        private sortstatus SortStatus = sortstatus.unknown;


        /// <summary>
        /// Only stores options; the list is filled later by dostuff from the timer.
        /// </summary>
        public Form_PointManager(bool withsort, int callsource, int filter)
		{
            withSort = withsort;
            CallSource = callsource;

            // A sortedcolumn of -1 makes PopulateTransfer add the items in their source order on
            // the first fill.
            if (!withSort)
                PointManGlobal.sortedcolumn = -1;

            // A forced filter replaces the shared mode for the life of this form. prepareexit
            // restores Old_PtMan_Mode on close so the override does not persist.
            if (filter >= 0)
            {
                Filter = filter;
                Old_PtMan_Mode = PointManGlobal.PtMan_Mode;
                PointManGlobal.PtMan_Mode = filter;
            }

            exitmode = 0;

			InitializeComponent();
		}

        /// <summary>
        /// Activated fires every time the form regains focus, so this flag limits the setup to the
        /// first activation.
        /// </summary>
        private bool doneinit = false;

        private void Form_PointManager_Activated(object sender, EventArgs e)
        {
            if (doneinit)
                return;

            doneinit = true;


            // Bodge because of problems with clicking buttons - it becomes a change selection event.
            Timer PtManTimer = new Timer();
            // The timer is disabled while it is configured. dostufftimer_Tick disables, unhooks
            // and disposes it, so dostuff runs exactly once about 250 ms after first activation.
            PtManTimer.Enabled = false;
            PtManTimer.Tick += new EventHandler(dostufftimer_Tick);
            PtManTimer.Interval = 250;
            PtManTimer.Enabled = true;
        }

        /// <summary>
        /// Builds and fills the whole view. Order matters: cols and filt must be filled before
        /// CorrectGlobals and SetCaption, which clamp against their counts. With an empty filt, the
        /// mode would clamp to 0 and filt[0] would throw.
        /// </summary>
        public void dostuff()
        {

            // serious bug... cant analyse - try
            this.SuspendLayout();
            listView1.SuspendLayout();

            #region setup columns
            // Positive widths come from a previous close through prepareexit. If all three are
            // negative, the autofit block at the end sizes the columns instead.
            if (PointManGlobal.c1w > 0)
                ch_1.Width = PointManGlobal.c1w;
            if (PointManGlobal.c2w > 0)
                ch_2.Width = PointManGlobal.c2w;
            if (PointManGlobal.c3w > 0)
                ch_3.Width = PointManGlobal.c3w;
            #endregion

            #region Intitial Format and Screen Settings

            BIS = @global.ButtonIconStore;
			BI_ok.image = BIS.GetImageFromNameIfAvailable("#M_OK");

			BI_Close.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
            
            button_extra.image = BIS.GetImageFromNameIfAvailable("#M_EXPORT");
			
			button_map.image = BIS.GetImageFromNameIfAvailable("#PM_MAP");
			button_add.image = BIS.GetImageFromNameIfAvailable("#PM_ADD");
			button_edit.image = BIS.GetImageFromNameIfAvailable("#PM_EDIT");

			// When undelete holds entries, the delete button shows the alternate icon, and its
			// right-click can close with exit code 6.
			if (undelete.Count > 0)
				button_delete.image = BIS.GetImageFromNameIfAvailable("#PM_DELETEU");
			else
				button_delete.image = BIS.GetImageFromNameIfAvailable("#PM_DELETE");

			button_stake.image = BIS.GetImageFromNameIfAvailable("#PM_STAKE");
			button_settings.image = BIS.GetImageFromNameIfAvailable("#PM_SETTINGS");
			button_close.image = BIS.GetImageFromNameIfAvailable("#PM_CLOSE");

            // The scale selector and extra button only show once addextra has been set, for
            // example by four double-clicks on the settings panel.
            button_extra.Visible = PointManGlobal.addextra;
            but_scale.Visible = PointManGlobal.addextra;

			// the right click for undelete
            button_delete.ContextMenu = new SOL_contextMenuIntercept(new SOL_contextMenuIntercept.SOL_CMIEventHandler(button_delete_RightClick));

            // The panel docks to fill the form and covers the list and buttons when shown, so it
            // starts hidden.
            panel_settings.Hide();
            panel_settings.SendToBack();

            cols.Add(AATools.GetTrText("_PMV1")); 
            cols.Add(AATools.GetTrText("_PMV2")); 
            cols.Add(AATools.GetTrText("_PMV3")); 
            cols.Add(AATools.GetTrText("_PMV4")); 
            cols.Add(AATools.GetTrText("_PMV5")); 
            cols.Add(AATools.GetTrText("_PMV6"));

            cols.Add(AATools.GetTrText("$_gp_verifydata")); 
            cols.Add(AATools.GetTrText("$_Easting")); 
            cols.Add(AATools.GetTrText("$_Northing")); 
            cols.Add(AATools.GetTrText("$_Level")); 

            cols.Add(AATools.GetTrText("_PMV11")); 
            cols.Add(AATools.GetTrText("_PMV12")); 
            cols.Add(AATools.GetTrText("_PMV13"));

            // The only column label not passed through translation.
            cols.Add("GPS Fix Status");


            stcols.Add(AATools.GetTrText("_PMV3"));
            stcols.Add(AATools.GetTrText("_PMV4"));
            stcols.Add(AATools.GetTrText("$_aa_Type"));


            // Positions here are the PtMan_Mode values: 2 is the resection view and 3 the fixed
            // GNSS view.
            filt.Add(AATools.GetTrText("_PMF1"));
            filt.Add(AATools.GetTrText("_PMF2"));

            filt.Add(AATools.GetTrText("$_resec","Stationing"));

            filt.Add(AATools.GetTrText("_PMF4", "Fixed GNSS only"));

            // Both unit systems give four entries, so a saved scale index stays in range whichever
            // units are active.
            if (@global.distanceunit == distunittype.metric)
            {
                scales.Add("10m"); scales.Add("50m"); scales.Add("300m"); scales.Add("1km");
            }
            else
            {
                scales.Add("25ft"); scales.Add("250ft"); scales.Add("1/4 mile"); scales.Add("1/2 mile");
            }
			
			// Must run after cols and filt are filled, because its ranges come from their counts.
			CorrectGlobals();

			SetCaption();

			but_view1.Items = cols;
            but_view2.Items = cols;
            but_view3.Items = cols;
			but_filter.Items = filt;
            
            
            // The selected index is PtMan_Mode, already clamped by CorrectGlobals to 0..3.
            but_filter.SelectedIndex = PointManGlobal.PtMan_Mode;
            // Indices above 13 fall outside the fourteen cols entries and are reset to the usual
            // first three columns.
            if(PointManGlobal.PtMan_V1 > 13)
                PointManGlobal.PtMan_V1 = 0;
            if (PointManGlobal.PtMan_V2 > 13)
                PointManGlobal.PtMan_V2 = 1;
            if (PointManGlobal.PtMan_V3 > 13)
                PointManGlobal.PtMan_V3 = 2;
            but_view1.SelectedIndex = PointManGlobal.PtMan_V1;
            but_view2.SelectedIndex = PointManGlobal.PtMan_V2;
            but_view3.SelectedIndex = PointManGlobal.PtMan_V3;


            but_scale.Items = scales;
            but_scale.SelectedIndex = PointManGlobal.mapzoomscaleindex;

            SetColumnHeaders();

            // points key
            switch (PointManGlobal.PtMan_Mode)
			{
				// Mode 3 lists fixed GNSS points and mode 2 resection data. Every other mode uses
				// the general list.
				case 3:
					PopulateListViewWithFixedGNSS();
					break;
				case 2:
					PopulateListViewWithResection();
					break;
				default:
					PopulateListView();
					break;
			}
            try
            {
                // Reselects the point the caller asked for. Rows carry their node index as text in
                // subitem 6, so an entryindex of 42 matches the first row whose subitem 6 reads
                // "42". Any exception while searching is swallowed and leaves nothing selected.
                if (@global.intface.st.IsValidNodeIndex(PointManGlobal.entryindex))
                {
                    string pointcode = PointManGlobal.entryindex.ToString();

                    int lvix = -1;
                    for (int ix = 0; ix < listView1.Items.Count; ix++)
                    {
                        // The lvix < 0 test keeps only the first match, although the loop still
                        // visits every row.
                        if (lvix < 0 && pointcode.CompareTo(listView1.Items[ix].SubItems[6].Text) == 0)
                            lvix = ix;
                    }

                    if (lvix >= 0)
                    {
                        ListViewItem i;
                        i = listView1.Items[lvix];
                        i.Selected = true;
                        // Set directly rather than through the selection event, so the action
                        // buttons work at once.
                        nodeidx = PointManGlobal.entryindex;
                    }
                }

               
            }
            catch { }
            // points key






			PointManGlobal.entryindex = -1;

            #endregion

            #region Disable As Appropriate

            // Enables the action buttons for the current mode.
            SetEnables();

            #endregion            

            #region Autofit Columns
            // Only runs when no widths were restored. The list width, less a scroll bar allowance,
            // is split evenly: a 240-pixel list outside QVGA gives (240 - 30) / 3 = 70 per column.
            if (PointManGlobal.c1w < 0 && PointManGlobal.c2w < 0 && PointManGlobal.c3w < 0)
			{
				// setup column widths
				int sbw = 15;
				if (!@global.useQVGA)
					sbw = 30;

				int lisw = listView1.Width - sbw;
				ch_1.Width = lisw/3;
				ch_2.Width = lisw/3;
				ch_3.Width = lisw/3;
			}
            // Pairs with the SuspendLayout calls at the start of dostuff.
            listView1.ResumeLayout();
            // serious bug... cant analyse - try
            this.ResumeLayout();
            #endregion


            #region Check Sort Column
            // adjust sort order by whats on
            if (PointManGlobal.sortedcolumn < 0 || PointManGlobal.sortedcolumn > 2)
                PointManGlobal.sortedcolumn = 0;

            // so it doesnt want to know about the sort
            withSort = true;
            #endregion

            // Removes the loading text once the list is filled.
            LL_Wait.Hide();
		}

		
		/// <summary>
		/// Sets the wait label text alongside the form's other translated text.
		/// </summary>
		protected override bool AdditionalManualTranslation()
		{
			LL_Wait.Text = AATools.GetTrText("_PleaseWait") + "..";

			return true;
		}

		#region Housekeeping
		/// <summary>
		/// Pulls the shared mode and view indices back into the ranges of filt and cols.
		/// Out-of-range views fall back to columns 0, 1 and 2, so each header stays distinct.
		/// </summary>
		private void CorrectGlobals()
		{
			if(PointManGlobal.PtMan_Mode < 0 || PointManGlobal.PtMan_Mode >= filt.Count)
				PointManGlobal.PtMan_Mode = 0;
			if(PointManGlobal.PtMan_V1 < 0 || PointManGlobal.PtMan_V1 >= cols.Count)
				PointManGlobal.PtMan_V1 = 0;
			if(PointManGlobal.PtMan_V2 < 0 || PointManGlobal.PtMan_V2 >= cols.Count)
				PointManGlobal.PtMan_V2 = 1;
			if(PointManGlobal.PtMan_V3 < 0 || PointManGlobal.PtMan_V3 >= cols.Count)
				PointManGlobal.PtMan_V3 = 2;

		}

		/// <summary>
		/// The form title is the label of the active filter mode.
		/// </summary>
		private void SetCaption() 
		{
			
			CorrectGlobals();
			this.Text = filt[PointManGlobal.PtMan_Mode];
		}

		/// <summary>
		/// In mode 2 the headers are fixed from stcols whatever the view selectors hold. Otherwise
		/// each header is the cols label chosen for that position.
		/// </summary>
		private void SetColumnHeaders() 
		{
			CorrectGlobals();

            if (PointManGlobal.PtMan_Mode == 2)  // resection column headers can vary!
            {
                ch_1.Text = stcols[0];
                ch_2.Text = stcols[1];
                ch_3.Text = stcols[2];
                return;
            }

			ch_1.Text = cols[PointManGlobal.PtMan_V1];
			ch_2.Text = cols[PointManGlobal.PtMan_V2];
			ch_3.Text = cols[PointManGlobal.PtMan_V3];
		}
		#endregion

		#region Populate
		/// <summary>
		/// Replaces the list contents with lvinew inside Begin/EndUpdate. If a sort column 0–2 is
		/// recorded, the items are sorted with fromstartup true, so the stored direction is kept
		/// rather than toggled.
		/// </summary>
		private void PopulateTransfer(List<ListViewItem> lvinew)
		{

			Cursor.Current = Cursors.WaitCursor;

			listView1.BeginUpdate();
			listView1.Items.Clear();

           

			List<ListViewItem> sortednew;

            // sort how should?
            switch (PointManGlobal.sortedcolumn)
            {
                case 0:
                case 1:
                case 2:
                    // SortByColumn empties lvinew as it builds the sorted copy, so only its result
                    // is added.
                    sortednew = SortByColumn(PointManGlobal.sortedcolumn, true, lvinew);

                    foreach (ListViewItem newitem in sortednew)
                        listView1.Items.Add(newitem);

                    break;
                default:

                    foreach (ListViewItem newitem in lvinew)
                        listView1.Items.Add(newitem);

                    break;
            }

            // Records the column as sorted, so that a following click on the same column can
            // reverse the list directly.
            switch (PointManGlobal.sortedcolumn)
            {
                case 0:
                    SortStatus = sortstatus.c1normal; break;
                case 1:
                    SortStatus = sortstatus.c2normal; break;
                case 2:
                    SortStatus = sortstatus.c3normal; break;
                default:
                    SortStatus = sortstatus.unknown; break;
            }

			
			listView1.EndUpdate();

			Cursor.Current = Cursors.Default;
			
		}
		/// <summary>
		/// Asks PointManTools for a row for every node from the highest index down to 0 and keeps
		/// the non-null ones. Only non-null rows are listed, so the tool decides which nodes pass
		/// the fixed GNSS filter.
		/// </summary>
		private void PopulateListViewWithFixedGNSS()
		{
			PointManTools pmt = new PointManTools(@global.intface);

			// 400 is just a bloody guess
			List<ListViewItem> lvinew = new List<ListViewItem>(400);

			// get report as ints
			for (int ix = @global.intface.st.WRAP.NODE_FreenodeCount - 1; ix >= 0; ix--)
			{
				// Passes false where the other populate methods pass PtMan_Mode < 1. Six columns
				// are requested, although this form only lets the user change the first three.
				ListViewItem i = pmt.GetFixedGNSSonlyDescription(ix, false, (PointManColumn)PointManGlobal.PtMan_V1, (PointManColumn)PointManGlobal.PtMan_V2, (PointManColumn)PointManGlobal.PtMan_V3, (PointManColumn)PointManGlobal.PtMan_V4, (PointManColumn)PointManGlobal.PtMan_V5, (PointManColumn)PointManGlobal.PtMan_V6);
				if (i != null)
					lvinew.Add(i);
			}

			PopulateTransfer(lvinew);

		}
		/// <summary>
		/// General list for modes 0 and 1. The second argument is true only in mode 0, which is how
		/// the two modes differ here.
		/// </summary>
		private void PopulateListView()
		{
			PointManTools pmt = new PointManTools(@global.intface);

			// 400 is just a bloody guess
			List<ListViewItem> lvinew = new List<ListViewItem>(400);

			// get report as ints
			for (int ix = @global.intface.st.WRAP.NODE_FreenodeCount - 1; ix >= 0; ix--)
			{
				ListViewItem i = pmt.GetDescription(ix, PointManGlobal.PtMan_Mode < 1, (PointManColumn)PointManGlobal.PtMan_V1, (PointManColumn)PointManGlobal.PtMan_V2, (PointManColumn)PointManGlobal.PtMan_V3, (PointManColumn)PointManGlobal.PtMan_V4, (PointManColumn)PointManGlobal.PtMan_V5, (PointManColumn)PointManGlobal.PtMan_V6);
				if (i != null)
					lvinew.Add(i);
			}

			PopulateTransfer(lvinew);

		}
		/// <summary>
		/// Resection list with a fixed set of columns. The headers come from stcols rather than
		/// from the view selectors.
		/// </summary>
		private void PopulateListViewWithResection()
		{
			PointManTools pmt = new PointManTools(@global.intface);

			// 400 is just a bloody guess
			List<ListViewItem> lvinew = new List<ListViewItem>(400);

			// get report as ints
			for (int ix = @global.intface.st.WRAP.NODE_FreenodeCount - 1; ix >= 0; ix--)
			{
				ListViewItem i = pmt.GetResectionDescription(ix, PointManGlobal.PtMan_Mode < 1, PointManColumn.method, PointManColumn.heighttype, PointManColumn.resection_type, PointManColumn.eastings, PointManColumn.northings, PointManColumn.level);
				if (i != null)
					lvinew.Add(i);
			}

			PopulateTransfer(lvinew);

		}
		#endregion

		#region Enables
		/// <summary>
		/// In mode 2 only edit stays enabled; every other mode enables all five action buttons.
		/// </summary>
		private void SetEnables() 
		{
            if (PointManGlobal.PtMan_Mode == 2)
            {
                button_map.Enabled = false;
                button_add.Enabled = false;
                button_edit.Enabled = true;
                button_delete.Enabled = false;
                button_stake.Enabled = false;
            }
            else
            {
                button_map.Enabled = true;
                button_add.Enabled = true;
                button_edit.Enabled = true;
                button_delete.Enabled = true;
                button_stake.Enabled = true;
            }
		}
		#endregion




		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Releases the designer container and then the base form.
			base.Dispose( disposing );
		}

		#region Sorting

		/// <summary>
		/// This method quickly pads out a number - it uses a preset incase the user
		/// has many many many many points
		/// </summary>
		/// <param name="padneeded"></param>
		/// <returns></returns>
		private string QuickPad(int padneeded)
		{
			// Returns padneeded zeros for 1 to 24. Zero, negative values (text already longer than
			// maxlen) and anything above 24 give an empty string, leaving the text unpadded.
			switch (padneeded)
			{
				case 1:
					return "0";
				case 2:
					return "00";
				case 3:
					return "000";
				case 4:
					return "0000";
				case 5:
					return "00000";
				case 6:
					return "000000";
				case 7:
					return "0000000";
				case 8:
					return "00000000";
				case 9:
					return "000000000";
				case 10:
					return "0000000000";
				case 11:
					return "00000000000";
				case 12:
					return "000000000000";
				case 13:
					return "0000000000000";
				case 14:
					return "00000000000000";
				case 15:
					return "000000000000000";
				case 16:
					return "0000000000000000";
                case 17:
                    return "00000000000000000";
                case 18:
                    return "000000000000000000";
                case 19:
                    return "0000000000000000000";
                case 20:
                    return "00000000000000000000";
                case 21:
                    return "000000000000000000000";
                case 22:
                    return "0000000000000000000000";
                case 23:
                    return "00000000000000000000000";
                case 24:
                    return "000000000000000000000000";
				default:
					return "";
			}
		}
		/// <summary>
		/// Left-pads numeric text with zeros to maxlen so that a string comparison orders by value.
		/// With maxlen 5, "7" becomes "00007" and "12" becomes "00012", so 7 sorts before 12.
		/// </summary>
		private string EqualiseNumber(string instring, int maxlen)
		{
			int padneeded = maxlen - instring.Length;

			return QuickPad(padneeded) + instring;
		}

		/// <summary>
		/// Scans final from startat to endat and returns the first index whose key is not less than
		/// s1, or -1 when every key in the range is smaller. With keys 2, 5, 9 and s1 "6", it
		/// returns the index of 9.
		/// </summary>
		private int SortSub(ref List<ListViewItem> final, int startat, int endat, string s1, int numlength, bool isnumbers, int column)
		{
			int ii = startat;
			string s;
			while (ii <= endat)
			{
				ListViewItem i = final[ii];

				if (isnumbers)
					s = EqualiseNumber(i.SubItems[column].Text, numlength);
				else 
					s = i.SubItems[column].Text;

				if (s.CompareTo(s1) < 0)
					ii++;
				else
					return ii;
			}
			return -1;
		}

		/// <summary>
		/// Places s1 against the range startat..endat by checking only its two ends. If the first
		/// key is not less than s1 it returns before; if the last key is also less it returns
		/// after; otherwise it returns within. This relies on final already being in ascending
		/// order.
		/// </summary>
		private TrikSortResult InSortSection(ref List<ListViewItem> final, int startat, int endat, string s1, int numlength, bool isnumbers, int column)
		{
			string s = "";

			ListViewItem i = final[startat];

			if (isnumbers)
				s = EqualiseNumber(i.SubItems[column].Text, numlength);
			else
				s = i.SubItems[column].Text;

			if (s.CompareTo(s1) < 0)
			{
				i = final[endat];
				if (isnumbers)
					s = EqualiseNumber(i.SubItems[column].Text, numlength);
				else
					s = i.SubItems[column].Text;

				if (s.CompareTo(s1) < 0)
					return TrikSortResult.after;
				else
					return TrikSortResult.within;					
			}
			else
				return TrikSortResult.before;
		}

		/// <summary>
		/// Builds a new ascending list by inserting each item where it belongs, then reverses it if
		/// the direction is descending. Items are removed from lvilist as they are taken, so the
		/// caller's list is emptied. Columns outside 0–2 leave the list untouched.
		/// </summary>
		private List<ListViewItem> SortByColumn(int column, bool fromstartup, List<ListViewItem> lvilist)
		{
            if (!withSort)
                return lvilist;

			if (column < 0 || column > 2)
				return lvilist;

			bool isnumbers = false;
			// Numeric padding is only used when the column shows view index 0, the first cols
			// entry. Every other column compares as plain text.
			switch (column)
			{
				case 0:
					isnumbers = PointManGlobal.PtMan_V1 == 0;
					break;
				case 1:
					isnumbers = PointManGlobal.PtMan_V2 == 0;
					break;
				case 2:
					isnumbers = PointManGlobal.PtMan_V3 == 0;
					break;
			}

			bool thiscolumn = column == PointManGlobal.sortedcolumn;
			// A user click on the sorted column toggles the direction, and a click on another
			// column starts ascending. At startup the stored direction is kept.
			if (!fromstartup)
			{
				// if asking for the same column
				if (thiscolumn)
				{
					PointManGlobal.sortednormal = !PointManGlobal.sortednormal;

				    sortstatus news = sortstatus.unknown;

                    switch(SortStatus)
                    {
                        case sortstatus.c1normal: news = sortstatus.c1reversed; break;
                        case sortstatus.c2normal: news = sortstatus.c2reversed; break;
                        case sortstatus.c3normal: news = sortstatus.c3reversed; break;
                        case sortstatus.c1reversed: news = sortstatus.c1normal; break;
                        case sortstatus.c2reversed: news = sortstatus.c2normal; break;
                        case sortstatus.c3reversed: news = sortstatus.c3normal; break;
                    }
                    SortStatus = news;


				    // The list on screen is already sorted on this column, so reversing it gives
				    // the other direction without a full sort. If SortStatus was unknown, the full
				    // sort below runs with the toggled direction instead.
				    if(SortStatus != sortstatus.unknown)
				    {
					    lvilist.Reverse();
					    return lvilist;
				    }
                }
				else
				{
					PointManGlobal.sortednormal = true;
				}

			}

			string s = "";
			// Pad width used when no point system supplies a display length.
			int numlength = 18;
			if (@global.intface.st.pointsystem != null)
				numlength = @global.intface.st.pointsystem.getdisplaymaxlength();

			int cnt2 = 0;
			if (lvilist.Count > 0)
				cnt2 = lvilist.Count;

			List<ListViewItem> final = new List<ListViewItem>(cnt2);

			// the initial one is required
			if (lvilist.Count > 0)
			{
				// Seeds the output with the first item so the range checks below always have at
				// least one entry.
				final.Add(lvilist[0]);
				lvilist.RemoveAt(0);

				while (lvilist.Count > 0)
				{
					ListViewItem i = lvilist[0];
					lvilist.RemoveAt(0);

					if (isnumbers)
						s = EqualiseNumber(i.SubItems[column].Text, numlength);
					else
						s = i.SubItems[column].Text;

					int startat = 0;
					int endat = final.Count - 1;

					int foundit = -1;

					// When more than eight items are placed, the range is halved until it is at
					// most four wide or a slot is found. Example with keys 1..10 at indices 0..9,
					// inserting 7: middle is 4, so the first half is after and the second half is
					// within. startat becomes 5, and with a width of 4 the loop stops. SortSub
					// then returns 6, the slot before the existing 7.
					if (final.Count > 8) // experimental
					{
						startat = 0; endat = final.Count - 1;
						while ((endat - startat) > 4 && foundit < 0)
						{
							int middle = (startat + endat) / 2;

							TrikSortResult tri = InSortSection(ref final, startat, middle, s, numlength, isnumbers, column);
							switch (tri)
							{
								case TrikSortResult.before:
									// s1 is not greater than the first key in the range. Earlier
									// items are known to be smaller, so startat is the slot.
									foundit = startat; break;
								case TrikSortResult.after:
									TrikSortResult tri2 = InSortSection(ref final, middle + 1, endat, s, numlength, isnumbers, column);
									switch (tri2)
									{
										case TrikSortResult.before:
											foundit = middle + 1; break;
										case TrikSortResult.after:
											// s1 is greater than every key. endat + 1 can equal
											// final.Count, which the Add branch below handles.
											foundit = endat + 1; break;
										case TrikSortResult.within:
											startat = middle + 1;
											break;
									}
									break;
								case TrikSortResult.within:
									endat = middle; break;
							}

						}
					}

					
					// No slot was found by halving, so a linear scan of the remaining range finds
					// it. Appending covers the case where every key in the range is smaller.
					if (foundit < 0)
					{
                        int foundagain = SortSub(ref final, startat, endat, s, numlength, isnumbers, column);

						if (foundagain >= 0)
							final.Insert(foundagain, i);
						else
							final.Add(i);
					}
					else if (foundit < final.Count)
						final.Insert(foundit, i);
					else
						final.Add(i);

					
				}

				// The list is always built ascending, and a descending request is served by one
				// reverse at the end.
				if (!PointManGlobal.sortednormal)
					final.Reverse();
			}


            // Saved so that PopulateTransfer re-applies this sort after a repopulate, and so a
            // repeat click can toggle it.
            PointManGlobal.sortedcolumn = column;



            switch (PointManGlobal.sortedcolumn)
            {
                case 0:
                    SortStatus = PointManGlobal.sortednormal ? sortstatus.c1normal : sortstatus.c1reversed; break;
                case 1:
                    SortStatus = PointManGlobal.sortednormal ? sortstatus.c2normal : sortstatus.c2reversed; break;
                case 2:
                    SortStatus = PointManGlobal.sortednormal ? sortstatus.c3normal : sortstatus.c3reversed; break;
                default:
                    SortStatus = sortstatus.unknown; break;
            }
            

			return final;

		}




#endregion

		#region Menu Etc

        /// <summary>
        /// Copies the rows out, clears the view and then refills it with the sorted copy.
        /// SortByColumn consumes the copy, never the live Items collection. e.Column is 0–2 because
        /// the list has three columns.
        /// </summary>
        private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // retrieve all items from the listview
            List<ListViewItem> currentlvi = new List<ListViewItem>(listView1.Items.Count);
            foreach (ListViewItem i in listView1.Items)
                currentlvi.Add(i);

            listView1.BeginUpdate();
            listView1.Items.Clear();
            listView1.EndUpdate();

            List<ListViewItem> sortedlist = SortByColumn(e.Column, false, currentlvi);

            listView1.BeginUpdate();
            foreach (ListViewItem ii in sortedlist)
                listView1.Items.Add(ii);
            listView1.EndUpdate();


            Cursor.Current = Cursors.Default;
        }
		
		/// <summary>
		/// Reads the node index from subitem 6 of the first selected row. A failed parse leaves
		/// nodeidx at -1, which NodeIndexValid later rejects with a message.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listView1.SelectedIndices.Count > 0)
			{
				int si = listView1.SelectedIndices[0];

				if (si >= 0 && si < listView1.Items.Count)
				{
					ListViewItem lvi = listView1.Items[si];
					try
					{
						nodeidx = primitives.getint(lvi.SubItems[6].Text, -1);
					}
					catch
					{
						nodeidx = -1;
					}

					if(PointManGlobal.PtMan_Mode == 2)
					{
						// In the resection view, a row counts as fixed when its third column
						// matches the translated known-station label exactly.
						if (lvi.SubItems[2].Text == AATools.GetTrText("Picker_InstrumentSetup.But_KnownStn"))
							isfixed = true;
						else
							isfixed = false;
					}
				}
			}
            SetEnables();

		}

		/// <summary>
		/// Builds a details list for the activated row from four GetDescriptionArray calls. Each
		/// call requests six columns, but only the leading entries are shown. A call that returns
		/// null simply leaves its lines out, and the result is shown in a topmost
		/// Form_GeneralChoose.
		/// </summary>
		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			// this is an info dump

			if (listView1.SelectedIndices.Count > 0)
			{
				int si = listView1.SelectedIndices[0];

				if (si >= 0 && si < listView1.Items.Count)
				{
					// updated key for novatel
					ListViewItem lvi = listView1.Items[si];
					try
					{
						nodeidx = primitives.getint(lvi.SubItems[6].Text, -1);
					}
					catch
					{
						nodeidx = -1;
					}

					if (nodeidx >= 0)
					{
						PointManTools pmt = new PointManTools(@global.intface);

						List<string> fishes = new List<string>();
						string[] sa = pmt.GetDescriptionArray(nodeidx, true, PointManColumn.name, PointManColumn.code, 
							PointManColumn.method, PointManColumn.eastings, PointManColumn.northings, PointManColumn.level);
						if (sa != null)
						{
							fishes.Add(AATools.GetTrText("_PMV1") + ": " + sa[0]);
							fishes.Add(AATools.GetTrText("_PMV2") + ": " + sa[1]);
							fishes.Add(AATools.GetTrText("_PMV3") + ": " + sa[2]);
							fishes.Add(AATools.GetTrText("$_Easting") + ": " + sa[3]);
							fishes.Add(AATools.GetTrText("$_Northing") + ": " + sa[4]);
							fishes.Add(AATools.GetTrText("$_Level") + ": " + sa[5]);
						}
						sa = pmt.GetDescriptionArray(nodeidx, true, PointManColumn.verifydata, PointManColumn.heighttype, PointManColumn.code, 
							PointManColumn.eastings, PointManColumn.northings, PointManColumn.level);
						if (sa != null)
						{
							fishes.Add(AATools.GetTrText("$_gp_verifydata") + ": " + sa[0]);
							fishes.Add(AATools.GetTrText("_PMV4") + ": " + sa[1]);
						}
						sa = pmt.GetDescriptionArray(nodeidx, true, PointManColumn.date, PointManColumn.time, PointManColumn.code, 
							PointManColumn.eastings, PointManColumn.northings, PointManColumn.level);
						if (sa != null)
						{
							fishes.Add(AATools.GetTrText("_PMV5") + ": " + sa[0]);
							fishes.Add(AATools.GetTrText("_PMV6") + ": " + sa[1]);
						}
						sa = pmt.GetDescriptionArray(nodeidx, true, PointManColumn.confidence_east, PointManColumn.confidence_north, PointManColumn.confidence_level, 
							PointManColumn.eastings, PointManColumn.northings, PointManColumn.level);
						if (sa != null)
						{
							fishes.Add(AATools.GetTrText("_PMV11") + ": " + sa[0]);
							fishes.Add(AATools.GetTrText("_PMV12") + ": " + sa[1]);
							fishes.Add(AATools.GetTrText("_PMV13") + ": " + sa[2]);
						}

						Form_GeneralChoose frm = new Form_GeneralChoose(fishes, "Details", 9.0f, 0);
						frm.TopMost = true;
						@global.Show_Dialog(frm);

					}
				}
			}

            SetEnables();
		}

		#region button events

		/// <summary>
		/// Wired through the context menu interceptor. It closes with exit code 6 only when there
		/// is something to undelete.
		/// </summary>
		private void button_delete_RightClick(object sender, System.EventArgs e)
		{
			// undelete
			if (undelete.Count > 0)
			{
				exitmode = 6;
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Brings the filling settings panel over the list.
		/// </summary>
		private void button_settings_Click(object sender, System.EventArgs e)
		{
			panel_settings.Show();
			panel_settings.BringToFront();
		}
		/// <summary>
		/// Copies the selector choices into PointManGlobal, then refreshes the caption, headers,
		/// list and enables in that order. The scale is only taken when its selector is visible.
		/// The view choices are written to config except in mode 2, whose headers are fixed.
		/// </summary>
		private void BI_ok_Click(object sender, System.EventArgs e)
		{
			// set globals then go through populate method set
			if(but_scale.Visible)
				PointManGlobal.mapzoomscaleindex = but_scale.SelectedIndex;

			PointManGlobal.PtMan_Mode = but_filter.SelectedIndex;

            PointManGlobal.PtMan_V1 = but_view1.SelectedIndex;
            PointManGlobal.PtMan_V2 = but_view2.SelectedIndex;
            PointManGlobal.PtMan_V3 = but_view3.SelectedIndex;

            if (PointManGlobal.PtMan_Mode != 2)   // dont save this one separately - for ther point
            {
                config.UpdateEntry("PtManV1", PointManGlobal.PtMan_V1);
                config.UpdateEntry("PtManV2", PointManGlobal.PtMan_V2);
                config.UpdateEntry("PtManV3", PointManGlobal.PtMan_V3);
            }

			SetCaption();
			SetColumnHeaders();
			
			switch (PointManGlobal.PtMan_Mode)
			{
				case 3:
					PopulateListViewWithFixedGNSS();
					break;
				case 2:
					PopulateListViewWithResection();
					break;
				default:
					PopulateListView();
					break;
			}

			SetEnables();

		    panel_settings.Hide();
            panel_settings.SendToBack();
		}
		/// <summary>
		/// Hides the panel without copying any selector into PointManGlobal, so the list stays as
		/// it was.
		/// </summary>
		private void BI_Close_Click(object sender, System.EventArgs e)
		{
            panel_settings.Hide();
            panel_settings.SendToBack();
		}
		#endregion

		/// <summary>
		/// Saves the column widths so the next open restores them. It also undoes a forced filter
		/// so the caller's mode survives.
		/// </summary>
		private void prepareexit()
		{
			// column widths
			PointManGlobal.c1w = ch_1.Width;
			PointManGlobal.c2w = ch_2.Width;
			PointManGlobal.c3w = ch_3.Width;

			if (Filter >= 0)
				PointManGlobal.PtMan_Mode = Old_PtMan_Mode;

		}
		
		#region Buttons

		/// <summary>
		/// Has a side effect: an invalid nodeidx shows a message box before false is returned. Each
		/// guarded button therefore both checks and warns in a single read.
		/// </summary>
		private bool NodeIndexValid
		{
			// shared property check
			get
			{
				if (@global.intface.st.IsValidNodeIndex(nodeidx))
					return true;

				MessageBox.Show(AATools.GetTrText("_tbds_Mess16"));
				return false;
			}
		}

		private void button_map_Click(object sender, System.EventArgs e)
		{
			if (NodeIndexValid)
			{
				exitmode = 1;
				this.DialogResult= DialogResult.OK;
			}
			
		}

		/// <summary>
		/// Adding needs no selected point, so no index check is made.
		/// </summary>
		private void button_add_Click(object sender, System.EventArgs e)
		{
			exitmode = 2;
			this.DialogResult= DialogResult.OK;
		}

		private void button_edit_Click(object sender, System.EventArgs e)
		{
			if (NodeIndexValid)
			{
                // The resection and fixed GNSS views report edits with their own code, 7.
                if (PointManGlobal.PtMan_Mode == 2 || PointManGlobal.PtMan_Mode == 3)
                    exitmode = 7;
                else
                    exitmode = 3;


                this.DialogResult = DialogResult.OK;
			}
		}

		private void button_delete_Click(object sender, System.EventArgs e)
		{
			if (NodeIndexValid)
			{
				exitmode = 4;
				this.DialogResult= DialogResult.OK;
			}
		}

		private void button_stake_Click(object sender, System.EventArgs e)
		{
			if (NodeIndexValid)
			{
				exitmode = 5;
				// Sets the interface's render-inhibit flag before the dialog closes with the stake
				// code.
				@global.intface.Renderinhibit_special_process = true;
				this.DialogResult= DialogResult.OK;
			}
		}

        /// <summary>
        /// Handles button_close, as wired in InitializeComponent. A forced filter of 3 returns 9,
        /// and a call from measure, plot or direction returns OK with 10. Every other source
        /// cancels with 0.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (Filter == 3)
            {
                exitmode = 9;
                this.DialogResult = DialogResult.OK;
                return;
            }

            M_buttonbarfunc bbc = (M_buttonbarfunc)CallSource;

            switch (bbc)
            {
                case M_buttonbarfunc.MEASURE:
                case M_buttonbarfunc.PLOT:
                case M_buttonbarfunc.DIRECTION:
                    exitmode = 10;
                    this.DialogResult = DialogResult.OK;
                    return;
                default:
                    exitmode = 0;
                    this.DialogResult = DialogResult.Cancel;
                    break;
            }
        }
		
		#endregion

#endregion

		
		/// <summary>
		/// Only the click that brings the count to exactly 4 takes effect. It sets addextra, which
		/// dostuff reads on later opens to show these controls.
		/// </summary>
		private void panel_settings_DoubleClick(object sender, System.EventArgs e)
		{
			dclickcount++;
			if (dclickcount == 4)
			{
				@global.intface.Sound(oursounds.samsung);
				PointManGlobal.addextra = true;
                
				but_scale.Visible = true;
                but_scale.Show();

				button_extra.Visible = true;
				button_extra.Show();

			}

		}

		/// <summary>
		/// Runs prepareexit so the widths and the mode are settled whichever button closed the
		/// form.
		/// </summary>
		private void Form_PointManager_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			prepareexit();
		}

		private void Form_PointManager_Load(object sender, System.EventArgs e)
		{
		
		}

		// internal time to try keyboard bodge
		private void dostufftimer_Tick(object sender, EventArgs e)
		{
			// One-shot: disabling and unhooking first prevents a second tick from running dostuff
			// again while it is busy.
			Timer t = (Timer)sender;
			t.Enabled = false;
			t.Tick -= new EventHandler(dostufftimer_Tick);
			dostuff();
			t.Dispose();
		}

		private void button_extra_Click(object sender, EventArgs e)
		{
			@global.intface.GenerateDescriptions(false);
		}

		/// <summary>
		/// Opens the point number configuration. A format change wipes the stored point number
		/// data, sends the update and points-changed signals, and redraws the map. Otherwise the
		/// map is redrawn only if the dialog asks for it.
		/// </summary>
		private void BN_PNsystem_Click(object sender, EventArgs e)
		{
			Form_PNconfig frm = new Form_PNconfig();
			if (@global.Show_Dialog(frm) == DialogResult.OK)
			{

				if (frm.point_format_changed)
				{
					
					@global.thestore.WipePointNumberData();
					@global.intface.SendPointNumberUpdate(null, null);
					@global.intface.SendGeneralSignal(this, GeneralSignal.points_changed);
					@global.intface.SendPointNumberUpdate(null, null);
					@global.intface.RedrawMap(RedrawMapMode.addition);

				}
				else if (frm.needsredraw)
				{
					@global.intface.RedrawMap(RedrawMapMode.addition);
				}
				
			}
		}

		#region Designer PForms 

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader ch_1;
		private System.Windows.Forms.ColumnHeader ch_2;
		private System.Windows.Forms.ColumnHeader ch_3;
		private System.Windows.Forms.Panel panel_settings;
		/// <summary>
		/// Filter selector; its index becomes PtMan_Mode in BI_ok_Click.
		/// </summary>
		private SOL_ListButton but_filter;
		private AALabel label_filter;
		private SOL_O_RoundRectButtonCol BI_ok;
		private SOL_O_RoundRectButtonCol BI_Close;
		private SOL_ListButton but_view1;
		private AALabel label_view3;
		private AALabel label_view2;
		private AALabel label_view1;
		private AALabel label_view;
		private SOL_ListButton but_view3;
		private SOL_ListButton but_view2;
		private SOL_O_RectButton button_map;
		private SOL_O_RectButton button_add;
		private SOL_O_RectButton button_edit;
		private SOL_O_RectButton button_delete;
		private SOL_O_RectButton button_stake;
		private SOL_O_RectButton button_settings;
		private SOL_O_RectButton button_close;
		private SOL_O_RoundRectButtonCol button_extra;
		/// <summary>
		/// Hidden until the extras are revealed. BI_ok_Click only stores its index while it is
		/// visible.
		/// </summary>
		private SOL_ListButton but_scale;
		private SOL_O_RoundRectButton BN_PNsystem;
		private AALabel LL_Wait;

		/// <summary>
		/// Lays out the controls. panel_settings goes into Controls first, so it sits on top of the
		/// list and buttons and covers them when shown. button_close is wired to buttonOK_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listView1 = new System.Windows.Forms.ListView();
			this.ch_1 = new System.Windows.Forms.ColumnHeader();
			this.ch_2 = new System.Windows.Forms.ColumnHeader();
			this.ch_3 = new System.Windows.Forms.ColumnHeader();
			this.panel_settings = new System.Windows.Forms.Panel();
			this.LL_Wait = new AALabel(this.components);
			this.BN_PNsystem = new SOL_O_RoundRectButton();
			this.but_scale = new SOL_ListButton(this.components);
			this.button_extra = new SOL_O_RoundRectButtonCol();
			this.label_view3 = new AALabel(this.components);
			this.label_view2 = new AALabel(this.components);
			this.label_view1 = new AALabel(this.components);
			this.label_view = new AALabel(this.components);
			this.but_view3 = new SOL_ListButton(this.components);
			this.but_view2 = new SOL_ListButton(this.components);
			this.but_view1 = new SOL_ListButton(this.components);
			this.but_filter = new SOL_ListButton(this.components);
			this.label_filter = new AALabel(this.components);
			this.BI_ok = new SOL_O_RoundRectButtonCol();
			this.BI_Close = new SOL_O_RoundRectButtonCol();
			this.button_map = new SOL_O_RectButton();
			this.button_add = new SOL_O_RectButton();
			this.button_edit = new SOL_O_RectButton();
			this.button_delete = new SOL_O_RectButton();
			this.button_stake = new SOL_O_RectButton();
			this.button_settings = new SOL_O_RectButton();
			this.button_close = new SOL_O_RectButton();
			this.panel_settings.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.BackColor = System.Drawing.Color.White;
			this.listView1.Columns.Add(this.ch_1);
			this.listView1.Columns.Add(this.ch_2);
			this.listView1.Columns.Add(this.ch_3);
			this.listView1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(240, 180);
			this.listView1.TabIndex = 0;
			this.listView1.FullRowSelect = true;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			// 
			// ch_1
			// 
			this.ch_1.Text = "Number";
			this.ch_1.Width = 76;
			// 
			// ch_2
			// 
			this.ch_2.Text = "Code";
			this.ch_2.Width = 74;
			// 
			// ch_3
			// 
			this.ch_3.Text = "Method";
			this.ch_3.Width = 60;
			// 
			// panel_settings
			// 
			this.panel_settings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.panel_settings.Controls.Add(this.LL_Wait);
			this.panel_settings.Controls.Add(this.BN_PNsystem);
			this.panel_settings.Controls.Add(this.but_scale);
			this.panel_settings.Controls.Add(this.button_extra);
			this.panel_settings.Controls.Add(this.label_view3);
			this.panel_settings.Controls.Add(this.label_view2);
			this.panel_settings.Controls.Add(this.label_view1);
			this.panel_settings.Controls.Add(this.label_view);
			this.panel_settings.Controls.Add(this.but_view3);
			this.panel_settings.Controls.Add(this.but_view2);
			this.panel_settings.Controls.Add(this.but_view1);
			this.panel_settings.Controls.Add(this.but_filter);
			this.panel_settings.Controls.Add(this.label_filter);
			this.panel_settings.Controls.Add(this.BI_ok);
			this.panel_settings.Controls.Add(this.BI_Close);
			this.panel_settings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_settings.Location = new System.Drawing.Point(0, 0);
			this.panel_settings.Name = "panel_settings";
			this.panel_settings.Size = new System.Drawing.Size(240, 214);
			this.panel_settings.DoubleClick += new System.EventHandler(this.panel_settings_DoubleClick);
			// 
			// LL_Wait
			// 
			this.LL_Wait.BackColor = System.Drawing.Color.Gainsboro;
			this.LL_Wait.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LL_Wait.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.LL_Wait.ForeColor = System.Drawing.Color.DarkGray;
			this.LL_Wait.Location = new System.Drawing.Point(0, 0);
			this.LL_Wait.Name = "LL_Wait";
			this.LL_Wait.Size = new System.Drawing.Size(240, 214);
			this.LL_Wait.Text = "Loading data...";
			this.LL_Wait.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// BN_PNsystem
			// 
			this.BN_PNsystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.BN_PNsystem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.BN_PNsystem.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.BN_PNsystem.ForeColor = System.Drawing.Color.Black;
			this.BN_PNsystem.Location = new System.Drawing.Point(23, 173);
			this.BN_PNsystem.Name = "BN_PNsystem";
			this.BN_PNsystem.Size = new System.Drawing.Size(120, 34);
			this.BN_PNsystem.TabIndex = 68;
			this.BN_PNsystem.Text = "Settings";
			this.BN_PNsystem.Click += new System.EventHandler(this.BN_PNsystem_Click);
			// 
			// but_scale
			// 
			this.but_scale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.but_scale.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.but_scale.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_scale.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.but_scale.ForeColor = System.Drawing.Color.Black;
			this.but_scale.Location = new System.Drawing.Point(51, 175);
			this.but_scale.Name = "but_scale";
			this.but_scale.Sculpted = true;
			this.but_scale.SculptLength = 8;
			this.but_scale.Size = new System.Drawing.Size(92, 30);
			this.but_scale.TabIndex = 62;
			this.but_scale.Visible = false;
			// 
			// button_extra
			// 
			this.button_extra.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button_extra.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.button_extra.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.button_extra.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.button_extra.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.button_extra.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.button_extra.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_extra.Location = new System.Drawing.Point(5, 170);
			this.button_extra.Name = "button_extra";
			this.button_extra.Size = new System.Drawing.Size(40, 40);
			this.button_extra.TabIndex = 55;
			this.button_extra.Visible = false;
			this.button_extra.Click += new System.EventHandler(this.button_extra_Click);
			// 
			// label_view3
			// 
			this.label_view3.Location = new System.Drawing.Point(3, 87);
			this.label_view3.Name = "label_view3";
			this.label_view3.Size = new System.Drawing.Size(20, 24);
			this.label_view3.Text = "3.";
			this.label_view3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label_view2
			// 
			this.label_view2.Location = new System.Drawing.Point(3, 54);
			this.label_view2.Name = "label_view2";
			this.label_view2.Size = new System.Drawing.Size(20, 24);
			this.label_view2.Text = "2.";
			this.label_view2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label_view1
			// 
			this.label_view1.Location = new System.Drawing.Point(3, 21);
			this.label_view1.Name = "label_view1";
			this.label_view1.Size = new System.Drawing.Size(20, 24);
			this.label_view1.Text = "1.";
			this.label_view1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label_view
			// 
			this.label_view.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label_view.Location = new System.Drawing.Point(23, 1);
			this.label_view.Name = "label_view";
			this.label_view.Size = new System.Drawing.Size(192, 18);
			this.label_view.Text = "View:";
			// 
			// but_view3
			// 
			this.but_view3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.but_view3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.but_view3.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_view3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.but_view3.ForeColor = System.Drawing.Color.Black;
			this.but_view3.Location = new System.Drawing.Point(23, 84);
			this.but_view3.Name = "but_view3";
			this.but_view3.Sculpted = true;
			this.but_view3.SculptLength = 8;
			this.but_view3.Size = new System.Drawing.Size(194, 30);
			this.but_view3.TabIndex = 53;
			// 
			// but_view2
			// 
			this.but_view2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.but_view2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.but_view2.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_view2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.but_view2.ForeColor = System.Drawing.Color.Black;
			this.but_view2.Location = new System.Drawing.Point(23, 51);
			this.but_view2.Name = "but_view2";
			this.but_view2.Sculpted = true;
			this.but_view2.SculptLength = 8;
			this.but_view2.Size = new System.Drawing.Size(194, 30);
			this.but_view2.TabIndex = 52;
			// 
			// but_view1
			// 
			this.but_view1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.but_view1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.but_view1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_view1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.but_view1.ForeColor = System.Drawing.Color.Black;
			this.but_view1.Location = new System.Drawing.Point(23, 18);
			this.but_view1.Name = "but_view1";
			this.but_view1.Sculpted = true;
			this.but_view1.SculptLength = 8;
			this.but_view1.Size = new System.Drawing.Size(194, 30);
			this.but_view1.TabIndex = 51;
			// 
			// but_filter
			// 
			this.but_filter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.but_filter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.but_filter.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_filter.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.but_filter.ForeColor = System.Drawing.Color.Black;
			this.but_filter.Location = new System.Drawing.Point(23, 135);
			this.but_filter.Name = "but_filter";
			this.but_filter.Sculpted = true;
			this.but_filter.SculptLength = 8;
			this.but_filter.Size = new System.Drawing.Size(194, 30);
			this.but_filter.TabIndex = 49;
			// 
			// label_filter
			// 
			this.label_filter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label_filter.Location = new System.Drawing.Point(23, 117);
			this.label_filter.Name = "label_filter";
			this.label_filter.Size = new System.Drawing.Size(194, 18);
			this.label_filter.Text = "Filter:";
			// 
			// BI_ok
			// 
			this.BI_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BI_ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.BI_ok.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BI_ok.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_ok.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_ok.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BI_ok.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.BI_ok.Location = new System.Drawing.Point(149, 170);
			this.BI_ok.Name = "BI_ok";
			this.BI_ok.Size = new System.Drawing.Size(40, 40);
			this.BI_ok.TabIndex = 48;
			this.BI_ok.Click += new System.EventHandler(this.BI_ok_Click);
			// 
			// BI_Close
			// 
			this.BI_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BI_Close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.BI_Close.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BI_Close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_Close.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_Close.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BI_Close.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.BI_Close.Location = new System.Drawing.Point(196, 170);
			this.BI_Close.Name = "BI_Close";
			this.BI_Close.Size = new System.Drawing.Size(40, 40);
			this.BI_Close.TabIndex = 47;
			this.BI_Close.Click += new System.EventHandler(this.BI_Close_Click);
			// 
			// button_map
			// 
			this.button_map.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_map.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_map.Edges_Horiz = true;
			this.button_map.Edges_Vert = true;
			this.button_map.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_map.Location = new System.Drawing.Point(1, 180);
			this.button_map.Name = "button_map";
			this.button_map.Size = new System.Drawing.Size(34, 34);
			this.button_map.TabIndex = 1;
			this.button_map.Click += new System.EventHandler(this.button_map_Click);
			// 
			// button_add
			// 
			this.button_add.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_add.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_add.Edges_Horiz = true;
			this.button_add.Edges_Vert = true;
			this.button_add.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_add.Location = new System.Drawing.Point(35, 180);
			this.button_add.Name = "button_add";
			this.button_add.Size = new System.Drawing.Size(34, 34);
			this.button_add.TabIndex = 2;
			this.button_add.Click += new System.EventHandler(this.button_add_Click);
			// 
			// button_edit
			// 
			this.button_edit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_edit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_edit.Edges_Horiz = true;
			this.button_edit.Edges_Vert = true;
			this.button_edit.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_edit.Location = new System.Drawing.Point(69, 180);
			this.button_edit.Name = "button_edit";
			this.button_edit.Size = new System.Drawing.Size(34, 34);
			this.button_edit.TabIndex = 3;
			this.button_edit.Click += new System.EventHandler(this.button_edit_Click);
			// 
			// button_delete
			// 
			this.button_delete.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_delete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_delete.Edges_Horiz = true;
			this.button_delete.Edges_Vert = true;
			this.button_delete.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_delete.Location = new System.Drawing.Point(103, 180);
			this.button_delete.Name = "button_delete";
			this.button_delete.Size = new System.Drawing.Size(34, 34);
			this.button_delete.TabIndex = 4;
			this.button_delete.Click += new System.EventHandler(this.button_delete_Click);
			// 
			// button_stake
			// 
			this.button_stake.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_stake.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_stake.Edges_Horiz = true;
			this.button_stake.Edges_Vert = true;
			this.button_stake.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_stake.Location = new System.Drawing.Point(137, 180);
			this.button_stake.Name = "button_stake";
			this.button_stake.Size = new System.Drawing.Size(34, 34);
			this.button_stake.TabIndex = 5;
			this.button_stake.Click += new System.EventHandler(this.button_stake_Click);
			// 
			// button_settings
			// 
			this.button_settings.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_settings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_settings.Edges_Horiz = true;
			this.button_settings.Edges_Vert = true;
			this.button_settings.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_settings.Location = new System.Drawing.Point(171, 180);
			this.button_settings.Name = "button_settings";
			this.button_settings.Size = new System.Drawing.Size(34, 34);
			this.button_settings.TabIndex = 6;
			this.button_settings.Click += new System.EventHandler(this.button_settings_Click);
			// 
			// button_close
			// 
			this.button_close.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_close.Edges_Horiz = true;
			this.button_close.Edges_Vert = true;
			this.button_close.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.button_close.Location = new System.Drawing.Point(205, 180);
			this.button_close.Name = "button_close";
			this.button_close.Size = new System.Drawing.Size(34, 34);
			this.button_close.TabIndex = 7;
			this.button_close.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// Form_PointManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.ControlBox = false;
			this.Controls.Add(this.panel_settings);
			this.Controls.Add(this.button_close);
			this.Controls.Add(this.button_settings);
			this.Controls.Add(this.button_stake);
			this.Controls.Add(this.button_delete);
			this.Controls.Add(this.button_edit);
			this.Controls.Add(this.button_add);
			this.Controls.Add(this.button_map);
			this.Controls.Add(this.listView1);
			this.MinimizeBox = false;
			this.Name = "Form_PointManager";
			this.Text = "Point Manager";
			this.Activated += new System.EventHandler(this.Form_PointManager_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_PointManager_Closing);
			this.panel_settings.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
