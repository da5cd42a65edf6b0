/*
 * Lists the recent surveys that still exist on disk, by file name without extension, and returns
 * the chosen one's index into @global.recentlist through the public selection field. Missing files
 * are first removed from the shared list, so list box index i matches recentlist[i].
 */
using GalsaNor;


namespace galnevex
{
    using System;
	using System.Drawing;
	using System.Windows.Forms;
	using penmapcore.net;


	public class Form_RecentSurveys : AAForm
	{
		private buttonIconStore BIS;
		public int selection = -1;

		public Form_RecentSurveys()
		{
			InitializeComponent();
			BIS = @global.ButtonIconStore;

			but_ok.image = BIS.GetImageFromNameIfAvailable("#M_OK");
			but_close.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");

			// The callers take the selection as an index of the recent list, so a survey no longer
			// there leaves the list rather than shift the others.
			@global.recentlist.RemoveAll(delegate(string file) { return !System.IO.File.Exists(file); });
			foreach (string file in @global.recentlist)
			{
				if (System.IO.File.Exists(file))
				{
					string fn = SafePath.GetFileNameWithoutExtension(file);
					listBox_recent.Items.Add(fn);
				}
			}
		}


		private void but_ok_Click(object sender, EventArgs e)
		{
			selection = listBox_recent.SelectedIndex;
			// With nothing selected, SelectedIndex is -1, so the dialog stays open.
			if (selection >= 0 && selection < listBox_recent.Items.Count)
			{
				DialogResult = DialogResult.OK;
			}
		}

		private void but_close_Click(object sender, EventArgs e)
		{
			// Cancel always leaves selection at -1, even after an earlier valid pick.
			selection = -1;
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// A double-click takes the same path as OK.
		/// </summary>
		private void listBox_recent_DoubleClick(object sender, EventArgs e)
		{
			but_ok_Click(sender, e);
		}


		#region Windows Form Designer generated code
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

		private void InitializeComponent()
		{
			this.but_close = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.listBox_recent = new System.Windows.Forms.ListBox();
			this.but_ok = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.SuspendLayout();
			// 
			// but_close
			// 
			this.but_close.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.but_close.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (180)))), ((int) (((byte) (180)))), ((int) (((byte) (180)))));
			this.but_close.BorderColour = System.Drawing.Color.FromArgb(((int) (((byte) (61)))), ((int) (((byte) (61)))), ((int) (((byte) (61)))));
			this.but_close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_close.Font = new System.Drawing.Font("Tahoma", 10F);
			this.but_close.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (61)))), ((int) (((byte) (61)))), ((int) (((byte) (61)))));
			this.but_close.imageMaskColor = System.Drawing.Color.FromArgb(((int) (((byte) (165)))), ((int) (((byte) (165)))), ((int) (((byte) (165)))));
			this.but_close.Location = new System.Drawing.Point(197, 167);
			this.but_close.Name = "but_close";
			this.but_close.Size = new System.Drawing.Size(40, 40);
			this.but_close.TabIndex = 83;
			this.but_close.Click += new System.EventHandler(this.but_close_Click);
			// 
			// listBox_recent
			// 
			this.listBox_recent.Anchor = (System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.listBox_recent.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.listBox_recent.Location = new System.Drawing.Point(3, 3);
			this.listBox_recent.Name = "listBox_recent";
			this.listBox_recent.Size = new System.Drawing.Size(234, 158);
			this.listBox_recent.TabIndex = 84;
			this.listBox_recent.DoubleClick += new System.EventHandler(this.listBox_recent_DoubleClick);
			// 
			// but_ok
			// 
			this.but_ok.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.but_ok.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (180)))), ((int) (((byte) (180)))), ((int) (((byte) (180)))));
			this.but_ok.BorderColour = System.Drawing.Color.FromArgb(((int) (((byte) (61)))), ((int) (((byte) (61)))), ((int) (((byte) (61)))));
			this.but_ok.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_ok.Font = new System.Drawing.Font("Tahoma", 10F);
			this.but_ok.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (61)))), ((int) (((byte) (61)))), ((int) (((byte) (61)))));
			this.but_ok.imageMaskColor = System.Drawing.Color.FromArgb(((int) (((byte) (165)))), ((int) (((byte) (165)))), ((int) (((byte) (165)))));
			this.but_ok.Location = new System.Drawing.Point(140, 167);
			this.but_ok.Name = "but_ok";
			this.but_ok.Size = new System.Drawing.Size(40, 40);
			this.but_ok.TabIndex = 85;
			this.but_ok.Click += new System.EventHandler(this.but_ok_Click);
			// 
			// Form_RecentSurveys
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi  ;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (165)))), ((int) (((byte) (165)))), ((int) (((byte) (165)))));
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.Controls.Add(this.but_ok);
			this.Controls.Add(this.listBox_recent);
			this.Controls.Add(this.but_close);
			this.MinimizeBox = false;
			this.Name = "Form_RecentSurveys";
			this.Text = "Recent surveys";
			this.ResumeLayout(false);
		}
		#endregion

		private GalsaNor.SOL_O_RoundRectButtonCol but_close;
		private System.Windows.Forms.ListBox listBox_recent;
		private GalsaNor.SOL_O_RoundRectButtonCol but_ok;
		private System.ComponentModel.IContainer components;
	}
}
