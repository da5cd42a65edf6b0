/*
 * Shows one chosen string from a list on a round-rectangle button and lets the user change it. A
 * click with one item selects that item directly. With more items, it opens a SOL_List popup over
 * the parent, whose menu event comes back to Doemask_SOL_MenuEvent. Each accepted choice updates
 * SelectedIndex and Text and raises SelectedIndexChanged with the new index and text.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using PflCanvas;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace GalsaNor
{
	[DesignTimeVisible(true)]
	public class SOL_ListButton : SOL_O_RoundRectButton
	{
		public delegate void SelectedIndexChangedHandler(object sender, Sol_ListButtonEventArgs fe);

		private SOL_ListButton.SelectedIndexChangedHandler selectedIndexChangedHandler;

		private List<string> items = new List<string>();
		/// <summary>
		/// Index into items, or -1 after the setter meets an out-of-range value; it is 0 before any
		/// set.
		/// </summary>
		private int selection;
		private string noseltext="";
		/// <summary>
		/// Colour for a real selection, taken from ForeColor at construction; it is restored
		/// because an empty selection switches ForeColor to dark blue.
		/// </summary>
		private System.Drawing.Color textcolour = System.Drawing.Color.Black;
		/// <summary>
		/// Passed on to SOL_List, which applies it only when it is above 10.
		/// </summary>
		private int minimumItemHeight = -1;

		private System.ComponentModel.IContainer components;
		
		public event SOL_ListButton.SelectedIndexChangedHandler SelectedIndexChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.selectedIndexChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.selectedIndexChangedHandler -= value;
			}
		}

		public SOL_ListButton() {			
			InitializeComponent();
			this.textcolour = this.ForeColor;
		}
		
		public SOL_ListButton(IContainer container) {
			container.Add(this);
			InitializeComponent();
			this.textcolour = this.ForeColor;
		}

		/// <summary>
		/// Tries Tahoma at 14, 12, 10 and 9 points until the longest item fits the button, falling
		/// back to 8 points. The font replaced is not disposed: it may be the parent's, shared with other
		/// controls.
		/// </summary>
		public void DoAutoFont(System.Drawing.Graphics ggg) {
			// Starts as one space, so with no items, or only empty ones, a single space is
			// measured. The longest item is the one with the most characters, not the widest when
			// drawn.
			string longest = " ";
			foreach (string item in this.Items) {
				if (item.Length > longest.Length) {
					longest = item;
				}
			}
			if (longest.Length > 0) {
				SizeF textSize;
				bool done = false;
				int step = 0;
				while (!done) {
					switch (step) {
						case 0:
							this.Font = new System.Drawing.Font("Tahoma", 14f, FontStyle.Regular);
							break;
						case 1:
							this.Font = new System.Drawing.Font("Tahoma", 12f, FontStyle.Regular);
							break;
						case 2:
							this.Font = new System.Drawing.Font("Tahoma", 10f, FontStyle.Regular);
							break;
						case 3:
							this.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Regular);
							break;
						default:
							this.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
							done = true;
							break;
					}
					textSize = ggg.MeasureString(longest, this.Font);
					// Width and height must both fit strictly; the 8-point font is kept even when
					// it does not fit.
					if (textSize.Width < this.Width && textSize.Height < this.Height) {
						done = true;
					}
					step++;
				}
			}
		}

		public override bool SkipAutoTranslate {
			get {
				return true;
			}
		}
		
		/// <summary>
		/// Setting copies the values into the existing list and logs each one. A null value leaves
		/// the list empty. The values are taken before the list is cleared, as they may be the
		/// list itself.
		/// </summary>
		public List<string> Items
		{
			get
			{
				return this.items;
			}
			set
			{
				List<string> list = value == null ? null : new List<string>(value);
				this.items.Clear();
				AATools.Report("* --SOL_ListButton List--");
                if (list == null)
                {
                    AATools.Report("NULL LIST");
                }
                else
                {
                    AATools.Report("*$" + AATools.GetReportName(this));
                    foreach (string item in list)
                    {
                        this.items.Add(item);
                        AATools.Report("*#" + item);
                    }
                }
                AATools.Report("* --List End--");
			}
		}

		public string NoSelText {
			get {
				return noseltext;
			}
			set {
				noseltext = value;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return this.selection;
			}
			// Any value outside 0 to Count-1 shows NoSelText in dark blue and stores -1; for
			// example, 5 with three items reads back as -1. Exceptions while updating the display
			// are ignored.
			set
			{
				this.selection = value;
				try {
					if (this.selection < 0 || this.selection >= this.items.Count) {
						this.ForeColor = System.Drawing.Color.DarkBlue;
						this.Text = noseltext;
						this.selection = -1;
					} else {
						this.ForeColor = this.textcolour;
						this.Text = this.items[this.selection];
					}
				} catch {
				}
			}
		}
		/// <summary>
		/// Returns an empty string rather than throwing when there is no valid selection.
		/// </summary>
		public string SelectedItem
		{
			get
			{
				if (this.SelectedIndex < 0 || this.SelectedIndex >= this.items.Count)
				{
					return "";
				}
				return this.items[this.SelectedIndex];
			}
		}

		public int MinimumItemHeight {
			get {
				return this.minimumItemHeight;
			}
			set {
				this.minimumItemHeight = value;
			}
		}
		
		/// <summary>
		/// No items: nothing happens. One item: it is chosen without a popup, and the event is
		/// raised even if it was already selected. Otherwise the items are copied to an array and a
		/// SOL_List is built at this button's position, no narrower than the button and limited by
		/// the parent's client height. The list adds itself to the parent, so no reference is kept
		/// here.
		/// </summary>
		private void SOL_ListButton_Click(object sender, System.EventArgs e) {
			if (this.items.Count == 0) {
				return;
			}
			if (this.items.Count == 1) {
				this.ForeColor = this.textcolour;
				this.Text = this.items[0];
				this.SelectedIndex = 0;
				this.SendSOL_ListButtonEvent(0, this.items[0]);
				return;
			}
			this.ForeColor = this.textcolour;
			string[] array = new string[this.items.Count];
			int index = 0;
			foreach (string text in this.items) {
				array[index++] = text;
			}
			new SOL_List(array, this.SelectedIndex, this.Parent, this, new SOL_AutoSelector.SOL_MenuEventHandler(Doemask_SOL_MenuEvent),this.Left,this.Top,this.Parent.ClientSize.Height, this.Width, this.Font.Size,this.ForeColor,this.minimumItemHeight);
		}
		
		/// <summary>
		/// Sender is the SOL_List that raised the event, and its capture is released first. A
		/// selection outside the item range changes nothing and raises no event.
		/// </summary>
		private void Doemask_SOL_MenuEvent(object sender, SOL_Menu_EventArgs e) {
            SOL_List list = (SOL_List)sender;
            list.Capture = false;
			if (e.selection >= 0 && e.selection < this.items.Count) {
				this.SelectedIndex = e.selection;
				this.Text = this.items[e.selection];
				this.Refresh();
				this.SendSOL_ListButtonEvent(this.SelectedIndex, this.Text);
			}
		}
		
		public virtual void SendSOL_ListButtonEvent(int newindex, string newtext) {
			Sol_ListButtonEventArgs args = new Sol_ListButtonEventArgs(newindex, newtext);
			if (this.selectedIndexChangedHandler != null) {
				this.selectedIndexChangedHandler(this, args);
			}
		}
		
		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.SuspendLayout();
			this.Click += new System.EventHandler(this.SOL_ListButton_Click);
			this.ResumeLayout(false);
		}
	}
}
