//#undef DESKTOP
//#define CEDEVICE

using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;
using DalroRo;
using DalroRo.Smooth_ListBox;
using DalroRo.Smooth_ListBox.ListItems;


namespace galnevex
{
	/// <summary>
	/// Shows a scrolling list of name/value rows, grouped under section headers that can be
	/// collapsed, and closes with OK. Callers set Title and then call AddItem once per row, in
	/// display order. Clicking a header shows or hides the rows that follow it, up to the next
	/// header.
	/// </summary>
	public class Form_TableView : penmapcore.net.form_parent
	{
		private global::penmapcore.net.buttonIconStore BIS;

		public Form_TableView()
		{
			InitializeComponent();
			this.BIS = penmapcore.net.global.ButtonIconStore;
			this.but_ok.image = this.BIS.GetImageFromNameIfAvailable("#M_OK");

			// The list is docked at the top, so its height is cut to end 8 pixels above the OK
			// button; in the designer layout that is 170 - 8 = 162.
			this.smoothListbox.Height = but_ok.Top - 8;

			this.smoothListbox.UnselectEnabled = true;

			this.Title = AATools.GetTrText("Form_TotalStation") + " " + AATools.GetTrText("$_aa_Properties");
		}

		private void but_ok_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		public string Title
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		public void AddItem(string item, string subitem)
		{
			// The marker "#SECTION#" makes this call add a header whose caption is subitem. Any
			// other item adds a name/value row.
			if (item == "#SECTION#")
			{
				this.smoothListbox.AddItem(new HeaderItem(subitem));
			}
			else
			{
				this.smoothListbox.AddItem(new SimpleItem(item, subitem));
			}
		}
		// -------------------------------------------
		private void smoothListbox_ListItemClicked(
			DalroRo.PM_SmoothListbox sender,
			System.Windows.Forms.Control listItem,
			bool isSelected)
		{
			// found becomes true once the loop reaches the clicked header. Only SimpleItems after
			// that point are toggled, and the loop stops at the next HeaderItem. A click on a
			// plain row toggles nothing, but the list is still refreshed.
			bool found = false;

			if (listItem.GetType() == typeof(HeaderItem))
			{
				foreach (Control ctl in this.smoothListbox.Items)
				{
					if (listItem == ctl) { found = true; }
					else if (found && ctl.GetType() == typeof(SimpleItem))
					{
						bool tmp = ctl.Visible;
						ctl.Visible = !tmp;
						// Hidden rows are given height 0 and shown rows a fixed 80, so a row shown
						// again always comes back at 80.
						if (ctl.Visible) { ctl.Height = 80; }
						else { ctl.Height = 0; }
					}
					else if (found && ctl.GetType() == typeof(HeaderItem))
						break;
				}
			}
			sender.Refresh();
		}
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer generated code

		private GalsaNor.SOL_O_RoundRectButtonCol but_ok;
		private DalroRo.PM_SmoothListbox smoothListbox;

		private System.ComponentModel.IContainer components = null;
		private void InitializeComponent()
		{
			this.but_ok = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.smoothListbox = new DalroRo.PM_SmoothListbox();
			this.SuspendLayout();
			// 
			// but_ok
			// 
			this.but_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.but_ok.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.but_ok.BorderColour = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_ok.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_ok.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.but_ok.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_ok.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.but_ok.Location = new System.Drawing.Point(189, 170);
			this.but_ok.Name = "but_ok";
			this.but_ok.Size = new System.Drawing.Size(40, 40);
			this.but_ok.TabIndex = 38;
			this.but_ok.Click += new System.EventHandler(this.but_ok_Click);
			// 
			// smoothListbox
			// 
			this.smoothListbox.BackColor = System.Drawing.Color.LightGray;
			this.smoothListbox.Dock = System.Windows.Forms.DockStyle.Top;
			this.smoothListbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.smoothListbox.Location = new System.Drawing.Point(0, 0);
			this.smoothListbox.MultiSelectEnabled = false;
			this.smoothListbox.Name = "smoothListbox";
			this.smoothListbox.Size = new System.Drawing.Size(240, 164);
			this.smoothListbox.TabIndex = 39;
			this.smoothListbox.SnapBackFactor = 0.6f;
			this.smoothListbox.DeaccelerationFactor = 0.9f;
			this.smoothListbox.UnselectEnabled = true;
			this.smoothListbox.ListItemClicked += new DalroRo.ListItemClickedHandler(this.smoothListbox_ListItemClicked);
			// 
			// Form_TableView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.LightGray;
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.ControlBox = false;
			this.Controls.Add(this.smoothListbox);
			this.Controls.Add(this.but_ok);

			this.Name = "Form_TableView";
			this.Text = "Properties";
			this.TopMost = true;

			this.ResumeLayout(false);

		}
		#endregion
	}
}
