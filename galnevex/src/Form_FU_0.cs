/*
 * Builds a language chooser from the lookup.txt list in the languages folder and preselects the
 * language file named in lang.txt in the settings folder. Only lookup entries whose language file
 * exists are offered. Clicking the Next button writes the chosen file name back to lang.txt, loads
 * that translation file and reports the outcome through DialogResult. Clicking the logo picture
 * more than five times plays a sound and raises the public clipenabled flag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

using penmapcore.net;
using GalsaNor;

namespace galnevex
{
	// ********** ********** ********** Form_FU_0 ********** ********** **********
	// ********** ********** ********** Form_FU_0 ********** ********** **********
	// ********** ********** ********** Form_FU_0 ********** ********** **********

	#region Form_FU_0

	/// <summary>
	/// Summary description for Form_FU_0.
	/// </summary>
	#region class Form_FU_0

	public class Form_FU_0 : form_parent
	{
		#region Declarations
		/// <summary>
		/// Becomes true once the logo has been clicked more than five times; nothing in this form
		/// clears it again.
		/// </summary>
		public bool clipenabled = false;
		private GalsaNor.SOL_O_RoundRectButtonCol BI_NEXT;
		private GalsaNor.AALabel LL_Title;
		private System.Windows.Forms.ComboBox CX_Language;
		/// <summary>
		/// Maps each language's display name (the key) to its file name in the languages folder, so
		/// the Next handler can turn the combo text back into a file.
		/// </summary>
		private SortedList<string,string> langlist = new SortedList<string, string>();
		/// <summary>
		/// Counts logo clicks and is never reset.
		/// </summary>
		private int counter = 0;
		private DalroRo.PM_TransparentPictureBox pictureBox1;
		private System.ComponentModel.Container components = null;
		private DalroRo.PM_TransparentPictureBox pictureBox2;
		#endregion
		// ---------- ---------- Construct/Destruct ---------- ----------
		#region Construct/Destruct
		public Form_FU_0()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// load the icons
			BI_NEXT.image  = global.ButtonIconStore.GetImageFromNameIfAvailable("#M_MORE");
            pictureBox1.Image = global.ButtonIconStore.GetImageFromNameIfAvailable("#FU_LOGO");
            pictureBox2.Image = global.ButtonIconStore.GetImageFromNameIfAvailable("#LANG");

			// fill language box
			filllanguage();
		}
		#endregion
		// ---------- ---------- methods ---------- ----------
		#region methods
		protected void filllanguage()
		{
			string languageFolder = PEFolders.PE_folders.Folder_Languages;
			string preferedlanguagefile = "";
			
			try 
			{
				// A missing or unreadable lang.txt is swallowed by the empty catch, which leaves
				// preferedlanguagefile empty so no entry is preselected.
				string languageFile = PEFolders.PE_folders.Folder_Settings + @"\lang.txt";
				using (TextReader langRead = new StreamReader(languageFile))
				{
					string languageSelected = langRead.ReadLine();
					if (languageSelected != null && languageSelected != "")
					{
						preferedlanguagefile = languageSelected;
					}
					langRead.Close();
				}
			}
			catch
			{
			}

			// count is the next combo index; it only advances when an item is actually added, so
			// indexfound stays in step with CX_Language.Items.
			int indexfound = -1;
			int count = 0;
			string lookalleged = languageFolder + @"\lookup.txt";
			List<string> lookuplines = primitives.ReadTextListFromFile(lookalleged);
			char[] equalsplit = {'='};
			string[] myparts;
			foreach (string myline in lookuplines)
			{
				// Lines look like file=display; a line without '=' is skipped, and with several
				// '=' only the first two pieces are used.
				myparts = myline.Split(equalsplit);
				if (myparts.Length>1)
				{
					lookalleged = languageFolder + @"\" +myparts[0];
					if (File.Exists(lookalleged))
					{
						// The match ignores case, so a lang.txt holding FRENCH.TXT still selects
						// the entry french.txt=Francais.
						if (myparts[0].ToLower().CompareTo(preferedlanguagefile.ToLower())==0)
						{
							indexfound=count;
						}
						// SortedList.Add throws on a key that is already present, so each display
						// name in lookup.txt must be unique.
						langlist.Add(myparts[1],myparts[0]);
						CX_Language.Items.Add(myparts[1]);
						count+=1;
					}

				}
			}
			if (indexfound != -1)
			{
				CX_Language.SelectedIndex = indexfound;
			}
		}
		#endregion
		// ---------- ---------- Events ---------- ----------
		#region Events 
		private void BI_NEXT_Click(object sender, System.EventArgs e)
		{
			// hope we find the language !!
			if (CX_Language.SelectedIndex>=0)
			{
                // The combo text is the display name; langlist turns it back into the language
                // file name.
                string tx = (string)CX_Language.SelectedItem;
				if ( langlist.ContainsKey(tx))
				{
					string ref_lang = langlist.Values[langlist.IndexOfKey(tx)];
					
					ArrayList mylangs = new ArrayList(1);
					mylangs.Add(ref_lang);
					string folder = PEFolders.PE_folders.Folder_Languages;
					// Stores the choice as a one-line list so the next filllanguage call reads it
					// from the first line of lang.txt.
					primitives.WriteTextListToFile(PEFolders.PE_folders.Folder_Settings + @"\lang.txt",ref mylangs);
					AATools.ReadTRListFromFile(folder +@"\" +ref_lang);

					this.DialogResult = DialogResult.OK;
				}
				else
				{
					this.DialogResult = DialogResult.Cancel;
				}
			}
			else
			{
				// Retry means nothing was selected in the combo box.
				this.DialogResult = DialogResult.Retry;
			}
		}
		#endregion

		// ---------- ---------- ---------- ----------
		private void pictureBox1_Click(object sender, System.EventArgs e)
		{

			counter++;

			// The sixth click is the first to pass this test, and every later click plays the
			// sound again.
			if (counter>5)
			{
				global.intface.Sound(oursounds.clippy);
				clipenabled = true;
			}
		}
		#region Dispose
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
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BI_NEXT = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.LL_Title = new GalsaNor.AALabel(this.components);
			this.CX_Language = new System.Windows.Forms.ComboBox();
			this.pictureBox1 = new DalroRo.PM_TransparentPictureBox();
			this.pictureBox2 = new DalroRo.PM_TransparentPictureBox();
			this.SuspendLayout();
			// 
			// BI_NEXT
			// 
			this.BI_NEXT.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.BI_NEXT.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.BI_NEXT.BorderColour = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.BI_NEXT.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_NEXT.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_NEXT.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.BI_NEXT.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.BI_NEXT.Location = new System.Drawing.Point(197, 171);
			this.BI_NEXT.Name = "BI_NEXT";
			this.BI_NEXT.Sculpted = true;
			this.BI_NEXT.SculptLength = 6;
			this.BI_NEXT.Size = new System.Drawing.Size(40, 40);
			this.BI_NEXT.TabIndex = 37;
			this.BI_NEXT.Click += new System.EventHandler(this.BI_NEXT_Click);
			// 
			// LL_Title
			// 
			this.LL_Title.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.LL_Title.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.LL_Title.ForeColor = System.Drawing.Color.Black;
			this.LL_Title.Location = new System.Drawing.Point(3, 0);
			this.LL_Title.Name = "LL_Title";
			this.LL_Title.Size = new System.Drawing.Size(234, 35);
			this.LL_Title.Text = "Penmap";
			this.LL_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// CX_Language
			// 
			this.CX_Language.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.CX_Language.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.CX_Language.Location = new System.Drawing.Point(3, 139);
			this.CX_Language.Name = "CX_Language";
			this.CX_Language.Size = new System.Drawing.Size(234, 27);
			this.CX_Language.TabIndex = 38;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.pictureBox1.Location = new System.Drawing.Point(90, 35);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(60, 60);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TransparentColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pictureBox2.Location = new System.Drawing.Point(27, 95);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(186, 44);
			// 
			// Form_FU_0
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(155)), ((System.Byte)(188)));
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.CX_Language);
			this.Controls.Add(this.LL_Title);
			this.Controls.Add(this.BI_NEXT);
			this.ForeColor = System.Drawing.Color.Black;
			this.MinimizeBox = false;
			this.Name = "Form_FU_0";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		// ---------- ---------- ---------- ----------
	}
	#endregion


	#endregion
	// ---------- ---------- ---------- ----------




}
