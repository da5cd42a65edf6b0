namespace PenmapStart
{
	partial class Form_SyncSelect
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem_Next = new System.Windows.Forms.MenuItem();
			this.CB_MapPacks = new System.Windows.Forms.CheckBox();
			this.CB_BackgroundMaps = new System.Windows.Forms.CheckBox();
			this.CB_Templates = new System.Windows.Forms.CheckBox();
			this.BT_UnselectAll = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.BT_SelectAll = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.LL_Title = new System.Windows.Forms.Label();
			this.BT_OK = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.BT_Cancel = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.LB_SyncItems = new DalroRo.PM_SmoothListbox();
			this.BT_Next = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem_Next);
			// 
			// menuItem_Next
			// 
			this.menuItem_Next.Text = "Next";
			this.menuItem_Next.Click += new System.EventHandler(this.BT_NEXT_Click);
			// 
			// CB_MapPacks
			// 
			this.CB_MapPacks.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.CB_MapPacks.Location = new System.Drawing.Point(30, 111);
			this.CB_MapPacks.Name = "CB_MapPacks";
			this.CB_MapPacks.Size = new System.Drawing.Size(180, 32);
			this.CB_MapPacks.TabIndex = 2;
			this.CB_MapPacks.Text = "   Map packs";
			// 
			// CB_BackgroundMaps
			// 
			this.CB_BackgroundMaps.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.CB_BackgroundMaps.Location = new System.Drawing.Point(30, 66);
			this.CB_BackgroundMaps.Name = "CB_BackgroundMaps";
			this.CB_BackgroundMaps.Size = new System.Drawing.Size(180, 32);
			this.CB_BackgroundMaps.TabIndex = 1;
			this.CB_BackgroundMaps.Text = "   Background Maps";
			// 
			// CB_Templates
			// 
			this.CB_Templates.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.CB_Templates.Location = new System.Drawing.Point(30, 21);
			this.CB_Templates.Name = "CB_Templates";
			this.CB_Templates.Size = new System.Drawing.Size(180, 32);
			this.CB_Templates.TabIndex = 0;
			this.CB_Templates.Text = "   Templates";
			// 
			// BT_UnselectAll
			// 
			this.BT_UnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BT_UnselectAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.BT_UnselectAll.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_UnselectAll.ButtonFunction = 0;
			this.BT_UnselectAll.ButtonID = -1;
			this.BT_UnselectAll.ClickInterval = 200;
			this.BT_UnselectAll.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BT_UnselectAll.ContentMargin = ((byte)(3));
			this.BT_UnselectAll.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BT_UnselectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_UnselectAll.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.BT_UnselectAll.Location = new System.Drawing.Point(76, 221);
			this.BT_UnselectAll.Name = "BT_UnselectAll";
			this.BT_UnselectAll.Pushed = false;
			this.BT_UnselectAll.RespondGroupChange = true;
			this.BT_UnselectAll.SculptBold = false;
			this.BT_UnselectAll.Sculpted = false;
			this.BT_UnselectAll.SculptLength = 0;
			this.BT_UnselectAll.ShowFocus = false;
			this.BT_UnselectAll.Size = new System.Drawing.Size(70, 40);
			this.BT_UnselectAll.TabIndex = 4;
			this.BT_UnselectAll.Tag = "SOL_OBUTTON";
			this.BT_UnselectAll.Text = "None";
			this.BT_UnselectAll.TextCentre = false;
			this.BT_UnselectAll.Click += new System.EventHandler(this.BT_UnselectAll_Click);
			// 
			// BT_SelectAll
			// 
			this.BT_SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BT_SelectAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.BT_SelectAll.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_SelectAll.ButtonFunction = 0;
			this.BT_SelectAll.ButtonID = -1;
			this.BT_SelectAll.ClickInterval = 200;
			this.BT_SelectAll.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BT_SelectAll.ContentMargin = ((byte)(3));
			this.BT_SelectAll.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BT_SelectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_SelectAll.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.BT_SelectAll.Location = new System.Drawing.Point(4, 221);
			this.BT_SelectAll.Name = "BT_SelectAll";
			this.BT_SelectAll.Pushed = false;
			this.BT_SelectAll.RespondGroupChange = true;
			this.BT_SelectAll.SculptBold = false;
			this.BT_SelectAll.Sculpted = false;
			this.BT_SelectAll.SculptLength = 0;
			this.BT_SelectAll.ShowFocus = false;
			this.BT_SelectAll.Size = new System.Drawing.Size(70, 40);
			this.BT_SelectAll.TabIndex = 3;
			this.BT_SelectAll.Tag = "SOL_OBUTTON";
			this.BT_SelectAll.Text = "All";
			this.BT_SelectAll.TextCentre = false;
			this.BT_SelectAll.Click += new System.EventHandler(this.BT_SelectAll_Click);
			// 
			// LL_Title
			// 
			this.LL_Title.BackColor = System.Drawing.Color.WhiteSmoke;
			this.LL_Title.Dock = System.Windows.Forms.DockStyle.Top;
			this.LL_Title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.LL_Title.Location = new System.Drawing.Point(0, 0);
			this.LL_Title.Name = "LL_Title";
			this.LL_Title.Size = new System.Drawing.Size(240, 24);
			this.LL_Title.Text = "label1";
			// 
			// BT_OK
			// 
			this.BT_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BT_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.BT_OK.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_OK.ButtonFunction = 0;
			this.BT_OK.ButtonID = -1;
			this.BT_OK.ClickInterval = 200;
			this.BT_OK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BT_OK.ContentMargin = ((byte)(3));
			this.BT_OK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BT_OK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_OK.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.BT_OK.Location = new System.Drawing.Point(154, 221);
			this.BT_OK.Name = "BT_OK";
			this.BT_OK.Pushed = false;
			this.BT_OK.RespondGroupChange = true;
			this.BT_OK.SculptBold = false;
			this.BT_OK.Sculpted = false;
			this.BT_OK.SculptLength = 0;
			this.BT_OK.ShowFocus = false;
			this.BT_OK.Size = new System.Drawing.Size(40, 40);
			this.BT_OK.TabIndex = 7;
			this.BT_OK.Tag = "SOL_OBUTTON";
			this.BT_OK.TextCentre = false;
			this.BT_OK.Click += new System.EventHandler(this.BT_OK_Click);
			// 
			// BT_Cancel
			// 
			this.BT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BT_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.BT_Cancel.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_Cancel.ButtonFunction = 0;
			this.BT_Cancel.ButtonID = -1;
			this.BT_Cancel.ClickInterval = 200;
			this.BT_Cancel.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BT_Cancel.ContentMargin = ((byte)(3));
			this.BT_Cancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BT_Cancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_Cancel.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.BT_Cancel.Location = new System.Drawing.Point(196, 221);
			this.BT_Cancel.Name = "BT_Cancel";
			this.BT_Cancel.Pushed = false;
			this.BT_Cancel.RespondGroupChange = true;
			this.BT_Cancel.SculptBold = false;
			this.BT_Cancel.Sculpted = false;
			this.BT_Cancel.SculptLength = 0;
			this.BT_Cancel.ShowFocus = false;
			this.BT_Cancel.Size = new System.Drawing.Size(40, 40);
			this.BT_Cancel.TabIndex = 8;
			this.BT_Cancel.Tag = "SOL_OBUTTON";
			this.BT_Cancel.TextCentre = false;
			this.BT_Cancel.Click += new System.EventHandler(this.BT_Cancel_Click);
			// 
			// LB_SyncItems
			// 
			this.LB_SyncItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.LB_SyncItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_SyncItems.DeaccelerationFactor = 0.5F;
			this.LB_SyncItems.Dock = System.Windows.Forms.DockStyle.Top;
			this.LB_SyncItems.DragDistanceFactor = 50F;
			this.LB_SyncItems.KeyAcceleration = 80F;
			this.LB_SyncItems.Location = new System.Drawing.Point(0, 24);
			this.LB_SyncItems.MaxVelocity = 500F;
			this.LB_SyncItems.MultiSelectEnabled = false;
			this.LB_SyncItems.Name = "LB_SyncItems";
			this.LB_SyncItems.ScrollIndicator = true;
			this.LB_SyncItems.Size = new System.Drawing.Size(240, 190);
			this.LB_SyncItems.SnapBackFactor = 0.6F;
			this.LB_SyncItems.TabIndex = 9;
			this.LB_SyncItems.UnselectEnabled = true;
			this.LB_SyncItems.ListItemClicked += new DalroRo.ListItemClickedHandler(this.LB_SyncItems_ListItemClicked);
			// 
			// BT_Next
			// 
			this.BT_Next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BT_Next.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.BT_Next.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_Next.ButtonFunction = 0;
			this.BT_Next.ButtonID = -1;
			this.BT_Next.ClickInterval = 200;
			this.BT_Next.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BT_Next.ContentMargin = ((byte)(3));
			this.BT_Next.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BT_Next.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.BT_Next.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.BT_Next.Location = new System.Drawing.Point(111, 221);
			this.BT_Next.Name = "BT_Next";
			this.BT_Next.Pushed = false;
			this.BT_Next.RespondGroupChange = true;
			this.BT_Next.SculptBold = false;
			this.BT_Next.Sculpted = false;
			this.BT_Next.SculptLength = 0;
			this.BT_Next.ShowFocus = false;
			this.BT_Next.Size = new System.Drawing.Size(40, 40);
			this.BT_Next.TabIndex = 10;
			this.BT_Next.Tag = "SOL_OBUTTON";
			this.BT_Next.TextCentre = false;
			this.BT_Next.Visible = false;
			this.BT_Next.Click += new System.EventHandler(this.BT_NEXT_Click);
			// 
			// Form_SyncSelect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.LB_SyncItems);
			this.Controls.Add(this.BT_Next);
			this.Controls.Add(this.LL_Title);
			this.Controls.Add(this.CB_MapPacks);
			this.Controls.Add(this.CB_BackgroundMaps);
			this.Controls.Add(this.CB_Templates);
			this.Controls.Add(this.BT_UnselectAll);
			this.Controls.Add(this.BT_SelectAll);
			this.Controls.Add(this.BT_OK);
			this.Controls.Add(this.BT_Cancel);
			this.ForeColor = System.Drawing.Color.Black;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Form_SyncSelect";
			this.Text = "Select item to synchronize";
			this.TopMost = true;
			this.ResumeLayout(false);

		}

		#endregion

		private GalsaNor.SOL_O_RoundRectButtonCol BT_OK;
		private GalsaNor.SOL_O_RoundRectButtonCol BT_Cancel;
		private System.Windows.Forms.Label LL_Title;
		private GalsaNor.SOL_O_RoundRectButtonCol BT_SelectAll;
		private GalsaNor.SOL_O_RoundRectButtonCol BT_UnselectAll;
		private System.Windows.Forms.CheckBox CB_MapPacks;
		private System.Windows.Forms.CheckBox CB_BackgroundMaps;
		private System.Windows.Forms.CheckBox CB_Templates;
		private DalroRo.PM_SmoothListbox LB_SyncItems;
		private GalsaNor.SOL_O_RoundRectButtonCol BT_Next;
		private System.Windows.Forms.MenuItem menuItem_Next;
	}
}
