/*
 * A popup list of strings sized to the owner's client area, with one button per visible row, split
 * into pages when not every item fits. The constructor stores the settings and texts, then
 * PresentList measures and works out the page starts. It then creates the buttons, places the list
 * beside the creating control, fills the first page through AssignButtons and adds the list to the
 * owner. Clicks arrive through the inherited OnMouseUp, and ProcessClick turns pages in place for
 * arrow buttons, keeping the list open. For items it remembers the button's name and text and
 * starts a 100 ms timer whose tick raises SOL_MenuEvent and calls Finish.
 */
using System;
using System.ComponentModel;
using PflCanvas;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace GalsaNor
{
	[DesignTimeVisible(false)]
	public class SOL_List : SOL_AutoSelector
	{
        /// <summary>
        /// Row buttons created once in PresentList and relabelled by AssignButtons for each page.
        /// </summary>
        private List<SOL_ListChildButton> buts = new List<SOL_ListChildButton>();
		private bool hasscroll;
		/// <summary>
		/// Index of the selection passed in, highlighted wherever it appears; -1 matches no button,
		/// so nothing is highlighted.
		/// </summary>
		private int startsel = -1;
		private int currenttop;
		private int visbuttons;
		private int totalbuttons;
		private int max_ht = 240;
		private int min_wd = 24;
		private int x_org;
		private int y_org;
		private System.Windows.Forms.Timer clicktim;
		/// <summary>
		/// True when the latest click was an arrow; it tells the timer tick to retake capture
		/// instead of reporting and finishing.
		/// </summary>
		private bool clickcap;
		/// <summary>
		/// Name and text of the last item button clicked, reported later by the timer tick.
		/// </summary>
		private string memname = "";
		private string memtext = "";
		private int currentpage;
		private int selectedindex = -1;
		/// <summary>
		/// Ascending item index at which each page starts; page 0 always starts at 0.
		/// </summary>
		private List<int> pagestarts = new List<int>();
		private int minimumItemHeight = -1;

		private System.ComponentModel.IContainer components;
		
		public int SelectedIndex
		{
			get
			{
				return this.selectedindex;
			}
			set
			{
				this.selectedindex = value;
			}
		}

		public SOL_List()
		{
			InitializeComponent();
		}

        public SOL_List(string[] buttons, int curr_sel, System.Windows.Forms.Control owner, Control Creator, SOL_AutoSelector.SOL_MenuEventHandler Desthandler,
			int xorg, int yorg, int maxht, int minwd, float fontsize, System.Drawing.Color forecolour, int minItemHeight)
		{
			InitializeComponent();
			startsel = curr_sel;
			clicktim = new System.Windows.Forms.Timer();
            clicktim.Enabled = false;
            // One-shot delay between a click and reporting it; the tick disables the timer again.
            clicktim.Interval = 100;
            clicktim.Tick += new System.EventHandler(this.clicktim_Tick);
			ListMode = true;
			x_org = xorg;
			y_org = yorg;
			min_wd = minwd;
			max_ht = maxht;
			minimumItemHeight = minItemHeight;
			this.Tag = "SOL_AUTOSEL";
			this.Capture = true;
            this.SOL_MenuEvent += new SOL_AutoSelector.SOL_MenuEventHandler(Desthandler);
			// Font sizes below 6 points are replaced by 14.
			if (fontsize < 6f) {
				fontsize = 14f;
			}
			this.Font = new System.Drawing.Font("Tahoma", fontsize, FontStyle.Bold);
			this.BackColor = System.Drawing.Color.White;
			this.ForeColor = forecolour;
			this.button_texts = new string[buttons.Length];
			int index = 0;
			string[] array = buttons;
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				this.button_texts[index++] = text;
			}
            // Runs last because it needs the copied texts, the stored settings and startsel.
            this.PresentList(owner, Creator, curr_sel);
        }

        private void PresentList(System.Windows.Forms.Control owner, Control Creator, int curr_sel) {
			// Width starts at the minimum passed in, and each row is as tall as the tallest
			// caption plus 3; both then get padding.
			int buttonWidth = this.min_wd;
			int buttonHeight = 0;
			this.hasscroll = false;
			this.totalbuttons = this.button_texts.Length;
			string[] array = this.button_texts;
			for (int i = 0; i < array.Length; i++) {
				string text = array[i];
				SizeF textSize = this.measuretext(text);
				if (textSize.Width > buttonWidth) {
					buttonWidth = 1 + (int)textSize.Width;
				}
				if (textSize.Height > buttonHeight) {
					buttonHeight = 3 + (int)textSize.Height;
				}
			}
			int margin = 0;
			int topSpacing = 0;
			int gap = 0;
			if (SOL_global.MultipliersValid) {
				buttonWidth += SOL_global.rescaleforscreenwidth(2);
				buttonHeight += SOL_global.rescaleforscreenheight(2);
				margin = SOL_global.rescaleforscreenwidth(2);
				topSpacing = SOL_global.rescaleforscreenheight(2);
				gap = SOL_global.rescaleforscreenheight(1);
			} else {
				buttonWidth += 4;
				buttonHeight += 4;
				margin = 2;
				topSpacing = 2;
				gap = 1;
			}
			// A minimum item height of 10 or less, including the default -1, is ignored.
			if (this.minimumItemHeight > 10 && buttonHeight < this.minimumItemHeight) {
				buttonHeight = this.minimumItemHeight;
			}
			if (buttonWidth > owner.ClientRectangle.Width - margin - margin) {
				Rectangle clientRectangle = owner.ClientRectangle;
				buttonWidth = clientRectangle.Width - margin - margin;
			}
			// Counts the rows that fit the owner's client height, stepping by topSpacing plus row
			// height. For example, rows of 30 with topSpacing 2, gap 1 and a client 200 high:
			// totals 32 to 192 fit and 224 does not, so six rows are visible.
			this.visbuttons = 0;
			int totalHeight = 0;
			array = this.button_texts;
			for (int j = 0; j < array.Length; j++) {
				totalHeight += topSpacing + buttonHeight;
				if (totalHeight + gap <= owner.ClientRectangle.Height) {
					this.visbuttons++;
				}
			}
			totalHeight += gap;
			if (this.visbuttons < this.totalbuttons) {
				this.hasscroll = true;
			} else {
				this.hasscroll = false;
			}
			if (this.hasscroll) {
				// With fewer than 2×visible−1 items there are two pages. The first shows visible−1
				// items and a forward arrow, and the last shows a back arrow and the final
				// visible−1 items, starting at total−visible+1. For example, 9 items in 6 rows
				// give starts 0 and 4, so item 4 appears on both pages.
				if (this.totalbuttons < this.visbuttons + this.visbuttons - 1) {
					this.pagestarts.Add(0);
					this.pagestarts.Add(this.totalbuttons - this.visbuttons + 1);
				} else {
					bool done = false;
					// The first and last pages lose one slot to a single arrow; middle pages lose
					// two slots, one to each arrow. With only two slots a middle page still moves
					// on by one item, so the pages come to an end.
					int edgePageLength = this.visbuttons - 1;
					int middlePageLength = Math.Max(1, this.visbuttons - 2);
					int pageStart = 0;
					this.pagestarts.Add(0);
					pageStart += edgePageLength;
					this.pagestarts.Add(pageStart);
					// For example, 20 items in 6 rows give an edge length of 5 and a middle length
					// of 4, with starts 0, 5, 9 and 13. The next start, 17, would leave fewer than
					// five items, so the last page starts at 15 and overlaps the one before.
					do {
						pageStart += middlePageLength;
						if (pageStart + edgePageLength < this.button_texts.Length) {
							this.pagestarts.Add(pageStart);
						} else {
							pageStart -= middlePageLength;
							pageStart = this.button_texts.Length - edgePageLength;
							this.pagestarts.Add(pageStart);
							done = true;
						}
					} while (!done);
				}
			} else {
				this.pagestarts.Add(0);
			}
			base.SuspendLayout();
			// Buttons stack from topSpacing with only gap between them, so the final nextTop, the
			// last bottom plus gap, becomes the list height.
			int nextTop = topSpacing;
			for (int k = 0; k < this.visbuttons; k++) {
				SOL_ListChildButton button = new SOL_ListChildButton();
				this.buts.Add(button);
				button.ButtonID = k;
				button.ButtonFunction = -1;
				button.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
				button.Location = new System.Drawing.Point(margin, nextTop);
				nextTop += buttonHeight + gap;
				button.Name = k.ToString();
				button.Font = this.Font;
				button.Sculpted = true;
				button.SculptBold = false;
				button.SculptLength = SOL_global.rescaleforscreenheight(6);
				button.imageMaskColor = System.Drawing.Color.White;
				button.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
				button.ForeColor = this.ForeColor;
				this.Controls.Add(button);
			}
			this.Height = nextTop;
			int widthAdjust = 0;
			if (SOL_global.MultipliersValid) {
				this.Width = buttonWidth + SOL_global.rescaleforscreenwidth(4) - widthAdjust;
			} else {
				this.Width = buttonWidth + 4 - widthAdjust;
			}
			// If the list, aligned with the creator's top, would pass max_ht, its bottom is lined
			// up with the creator's bottom instead; if that would start above gap, it goes to the
			// top.
			if (Creator.Top + this.Height > this.max_ht) {
				if (Creator.Bottom - this.Height < gap) {
					this.Top = 0;
				} else {
					this.Top = Creator.Bottom - this.Height;
				}
			} else {
				this.Top = Creator.Top;
			}
			// The owner's client width, not its Right (its place in its own parent): a dialog away
			// from the screen's left edge would else get the list past its right edge.
			if (Creator.Left + this.Width < owner.ClientSize.Width) {
				this.Left = Creator.Left;
			} else {
				this.Left = owner.ClientSize.Width - this.Width;
			}
			// Opens on the last page whose start is at or before the selection; starts 0, 5, 9,
			// 13, 15 with selection 14 give page index 3. With no selection (-1) it stays on page
			// 0.
			int startPage = 0;
			for (int l = 0; l < this.pagestarts.Count; l++) {
				if (this.startsel >= this.pagestarts[l]) {
					startPage = l;
				}
			}
			this.AssignButtons(startPage, true);
			base.ResumeLayout();
			this.SelectedIndex = curr_sel;
			// The list adds itself to the owner, so callers need not keep or add it.
			owner.Controls.Add(this);
            Show();
			base.BringToFront();
		}

		/// <summary>
		/// Fills the row buttons for one page, clamping out-of-range page numbers. The first page
		/// has only a forward arrow, the last only a back arrow, and pages in between have both,
		/// each taking one slot. Arrows carry ButtonFunction -10 for back and -20 for forward, and
		/// item slots carry the item's index. The item equal to startsel is highlighted and drawn
		/// pushed. withredraw refreshes each button as it changes; the list itself is refreshed
		/// either way.
		/// </summary>
		protected void AssignButtons(int newpage, bool withredraw)
		{
			bool hasBack = false;
			bool hasForward = false;
			if (hasscroll) {
				if (newpage >= this.pagestarts.Count) {
					newpage = this.pagestarts.Count - 1;
				}
				if (newpage < 0) {
					newpage = 0;
				}
				this.currentpage = newpage;
				if (this.currentpage == 0) {
					hasForward = true;
					hasBack = false;
				} else {
					if (this.currentpage + 1 == this.pagestarts.Count) {
						hasForward = false;
						hasBack = true;
					} else {
						hasBack = true;
						hasForward = true;
					}
				}
				this.currenttop = this.pagestarts[this.currentpage];
				int textIndex = this.currenttop;
				int slot = 0;
				if (hasBack) {
					this.buts[slot].Text = "<---";
					this.buts[slot].Name = "-10";
					this.buts[slot].ButtonFunction = -10;
					this.buts[slot].BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
					this.buts[slot].ForeColor = System.Drawing.Color.FromArgb(0, 0, 128);
					this.buts[slot].Pushed = false;
					this.buts[slot].Sculpted = false;
					if (withredraw) {
						this.buts[slot].RefreshQuick();
					}
				} else {
					this.buts[slot].Text = this.button_texts[textIndex];
					this.buts[slot].Name = textIndex.ToString();
					this.buts[slot].ButtonFunction = textIndex++;
					this.buts[slot].Sculpted = true;
					if (this.buts[slot].ButtonFunction == this.startsel) {
						this.buts[slot].BackColor = System.Drawing.SystemColors.Highlight;
						this.buts[slot].ForeColor = System.Drawing.SystemColors.HighlightText;
						this.buts[slot].Pushed = true;
					} else {
						this.buts[slot].BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
						this.buts[slot].ForeColor = this.ForeColor;
						this.buts[slot].Pushed = false;
					}
					if (withredraw) {
						this.buts[slot].RefreshQuick();
					}
				}
				slot++;
				// Slot 0 is filled, and the remaining slots hold items, less one slot when a
				// forward arrow ends the page.
				int itemCount = this.visbuttons - 1;
				if (hasForward) {
					itemCount--;
				}
				for (int i = 0; i < itemCount; i++) {
					this.buts[slot].Text = this.button_texts[textIndex];
					this.buts[slot].Name = textIndex.ToString();
					this.buts[slot].ButtonFunction = textIndex++;
					this.buts[slot].Sculpted = true;
					if (this.buts[slot].ButtonFunction == this.startsel) {
						this.buts[slot].BackColor = System.Drawing.SystemColors.Highlight;
						this.buts[slot].ForeColor = System.Drawing.SystemColors.HighlightText;
						this.buts[slot].Pushed = true;
					} else {
						this.buts[slot].BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
						this.buts[slot].ForeColor = this.ForeColor;
						this.buts[slot].Pushed = false;
					}
					if (withredraw) {
						this.buts[slot].RefreshQuick();
					}
					slot++;
				}
				if (hasForward) {
					this.buts[slot].Text = "--->";
					this.buts[slot].Name = "-20";
					this.buts[slot].ButtonFunction = -20;
					this.buts[slot].BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
					this.buts[slot].ForeColor = System.Drawing.Color.FromArgb(0, 0, 128);
					this.buts[slot].Pushed = false;
					this.buts[slot].Sculpted = false;
					if (withredraw) {
						this.buts[slot].RefreshQuick();
					}
				}
			} else {
				// Without paging every item has its own slot, and its index equals the slot
				// number.
				this.currentpage = 0;
				for (int j = 0; j < this.visbuttons; j++) {
					this.buts[j].ButtonFunction = j;
					this.buts[j].Name = j.ToString();
					this.buts[j].Text = this.button_texts[j];
					this.buts[j].Sculpted = true;
					if (this.buts[j].ButtonFunction == this.startsel) {
						this.buts[j].BackColor = System.Drawing.SystemColors.Highlight;
						this.buts[j].ForeColor = System.Drawing.SystemColors.HighlightText;
						this.buts[j].Pushed = true;
					} else {
						this.buts[j].BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
						this.buts[j].ForeColor = this.ForeColor;
						this.buts[j].Pushed = false;
					}
					if (withredraw) {
						this.buts[j].RefreshQuick();
					}
				}
			}
			this.Refresh();
		}
        /// <summary>
        /// Always returns false, so the inherited OnMouseUp neither hides nor finishes the list;
        /// the timer tick does that. For controls tagged SOL_OBUTTON or SOL_DECAL, ButtonFunction
        /// becomes SelectedIndex. A value of -10 or -20 turns the page and sets repeat and
        /// clickcap, so the list stays open and the tick only retakes capture.
        /// </summary>
        public override bool ProcessClick(System.Windows.Forms.Control c, System.Windows.Forms.MouseEventArgs e) {
			this.clickcap = false;
			this.repeat = false;
			bool remember = false;
			bool isListButton = false;
			if ((string)c.Tag == "SOL_OBUTTON") {
				remember = true;
				isListButton = true;
			} else {
				if ((string)c.Tag == "SOL_DECAL") {
					remember = true;
					isListButton = true;
				} else {
					// Any other control is remembered only if its exact type is the plain Windows
					// Forms Button; a subclass does not match.
					remember = c.GetType().ToString() == "System.Windows.Forms.Button";
				}
			}
			if (remember) {
				this.memname = c.Name;
				this.memtext = c.Text;
			}
			if (isListButton) {
                ROOT_Button button = (ROOT_Button)c;
                this.SelectedIndex = button.ButtonFunction;
				int function = this.SelectedIndex;
				if (function != -20) {
					if (function == -10) {
						this.AssignButtons(this.currentpage - 1, true);
						base.Invalidate();
						this.Refresh();
						this.repeat = true;
						this.Capture = true;
						this.clickcap = true;
					}
				} else {
					this.AssignButtons(this.currentpage + 1, true);
					base.Invalidate();
					this.Refresh();
					this.repeat = true;
					this.Capture = true;
					this.clickcap = true;
				}
				// Disabling and re-enabling restarts the interval, so a second click within 100 ms
				// replaces the first before it is reported.
				this.clicktim.Enabled = false;
				this.clicktim.Interval = 100;				
				this.clicktim.Enabled = true;
			}
			c.Capture = false;
			return false;
		}
        /// <summary>
        /// Reports the remembered item and finishes, unless the last click was an arrow, in which
        /// case capture is retaken. An exception from a handler is ignored and Finish is still
        /// attempted; clickcap is cleared afterwards either way.
        /// </summary>
        private void clicktim_Tick(object sender, System.EventArgs e) {
			try {
				this.clicktim.Enabled = false;
				if (!this.clickcap) {
					this.SendSOL_MenuEvent(this.memname, this.memtext);
				}
			} catch {
			}
			try {
				if (this.clickcap) {
					this.Capture = true;
				} else {
					Finish();
				}
			} catch {
			}
			this.clickcap = false;
		}
        
        protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
	    {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "SOL_List";
            this.ResumeLayout(false);	
		}
	}
}
