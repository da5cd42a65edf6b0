/*
 * Shows a cloud of tags loaded from the tag file and returns the one the user taps. Tapping a tag
 * stores it in TagSelected and closes the form with OK. The Back menu clears it and closes with
 * Cancel. After the dialog returns, UpdateTextBox can append the chosen tag to a text box.
 * UpdateTags adds tags through this form, and the static UpdateTagsMany adds them without one;
 * both write the tag file back afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DalroRo;
using DalroRo.TagCloud;

using Microsoft.WindowsCE.Forms;

namespace galnevex
{
	public class Form_TagCloud : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem_back;
		private DalroRo.TagCloud.TagCloudControl tagCloudControl;
		private string tagSelected = "";

		// Form that displays the tags
		public Form_TagCloud(System.Drawing.Rectangle screenPosition)
		{
			InitializeComponent();

			// These four lines leave a 5-pixel margin on every side, so 240x268 at (0,0) becomes
			// 230x258 at (5,5).
			this.tagCloudControl.Width -= 10;
			this.tagCloudControl.Height -= 10;
			this.tagCloudControl.Left += 5;
			this.tagCloudControl.Top += 5;
			this.tagCloudControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tagCloudControl.ReadTagFile();
		}

		public string TagSelected
		{
			get { return tagSelected; }
		}

		public void UpdateTags(string tag)
		{
			// Called to add another tag to the list
			this.tagCloudControl.AddItem(tag);
			// The file is rewritten after every single tag that is added.
			this.tagCloudControl.WriteTagFile();
		}
		// ------------------------------------------------------------------------------
		public static void UpdateTagsMany(string tags)
		{
			// Input is trimmed and split on single spaces, so "  rock tree " adds "rock" and
			// "tree" and then writes the file once. Blank input returns without reading the file.
			tags = tags.Trim();
			if (tags.Length > 0)
			{
				TagCloudControl TCC = new TagCloudControl();
				TCC.ReadTagFile();
				string[] fields = tags.Split(' ');
				foreach (string field in fields)
				{
					TCC.AddItem(field);
				}
				TCC.WriteTagFile();
				TCC.Dispose();
			}
		}
		// ------------------------------------------------------------------------------
		public void UpdateTextBox(System.Windows.Forms.TextBox tb)
		{
			// Contains is a substring test, so the tag "tree" is not added when the box already
			// holds "trees". A space separates it from any existing text.
			if (this.tagSelected != "" && !tb.Text.Contains(this.tagSelected))
			{
				// Selected tag
				if (tb.Text == "")
				{
					tb.Text = this.tagSelected;
				}
				else
				{
					tb.Text += " ";
					tb.Text += this.tagSelected;
				}
			}
		}
		// ------------------------------------------------------------------------------
		private void tagCloudControl_clickHandler(string Text, double Occurrence)
		{
			tagSelected = Text;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void pictureBoxBack_Click(object sender, EventArgs e)
		{
			// Clearing the tag makes a later UpdateTextBox call leave the box unchanged.
			tagSelected = "";
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{

				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// This method handles creating the actual tag cloud control.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem_back = new System.Windows.Forms.MenuItem();
			this.tagCloudControl = new DalroRo.TagCloud.TagCloudControl();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItem_back);
			// 
			// menuItem_back
			// 
			this.menuItem_back.Text = "Back";
			this.menuItem_back.Click += new System.EventHandler(this.pictureBoxBack_Click);
			// 
			// tagCloudControl
			// 
			this.tagCloudControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right;
			this.tagCloudControl.ControlBackColor = System.Drawing.Color.MintCream;
			this.tagCloudControl.ControlHeight = 198;
			this.tagCloudControl.ControlTextFrame = true;
			this.tagCloudControl.ControlTextUnderline = true;
			this.tagCloudControl.ControlWidth = 298;
			this.tagCloudControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular);
			this.tagCloudControl.Location = new System.Drawing.Point(0, 0);
			this.tagCloudControl.Name = "tagCloudControl";
			this.tagCloudControl.Size = new System.Drawing.Size(240, 268);
			this.tagCloudControl.TabIndex = 0;
			this.tagCloudControl.clickHandler += new DalroRo.TagCloud.TagCloudControl.OnUserControlClick(this.tagCloudControl_clickHandler);
			// 
			// Form_TagCloud
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.MintCream;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.tagCloudControl);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "Form_TagCloud";
			this.Text = "TagCloud";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
