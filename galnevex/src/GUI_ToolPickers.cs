/*
 * Two picker panels built on Picker_BasicParent, each a title strip over a grid of 58x66 buttons.
 * The handler constructor passes its arguments to the base, then InitializeComponent creates the
 * controls; SetButtons must come after that so SetOneButton can give each button its text, key
 * string, index and enabled state. Every click reaches ProcessButtonClick in the base class.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using penmapcore.net;
using GalsaNor;


namespace galnevex {
	public class Picker_Settings : Picker_BasicParent {
		#region Constructor &Cleanup
		/// <summary>
		/// Counts ButtonX clicks for the panel's lifetime and is never reset.
		/// </summary>
		private int special;
		public Picker_Settings() { InitializeComponent();  }
		public Picker_Settings(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef)
				: base(Desthandler, topRef, bottomRef)
				{ InitializeComponent();  SetButtons(true); }

		/// <summary>
		/// The title label and Button6 stay enabled whatever enabled says.
		/// </summary>
		protected void SetButtons(bool enabled) {
			SetOneButton(label1, AATools.GetTrText(AATools.GetFullName(label1)), "#PK_CLOSE", 0, true);
			SetOneButton(Button1, "", "#S_PROP", 1, enabled);
			SetOneButton(Button2, "", "#S_DTM", 2, enabled);
			SetOneButton(Button3, "", "#S_SYMLIB", 3, enabled);
			SetOneButton(Button4, AATools.GetTrText("Picker_Settings_CM"), "#S_CUST", 4, enabled);
			SetOneButton(Button5, "", "#S_FEATURES", 6, enabled);
			SetOneButton(Button6, "", "", 0, true);
		}

		private void Button_Click(object sender, EventArgs e) { ProcessButtonClick(sender, e); }

		/// <summary>
		/// special starts at 0, so the first two clicks do nothing. The third click sets the button
		/// up with index 7. The fourth click, and each later one, also reaches ProcessButtonClick.
		/// The call passes the panel's own Enabled property.
		/// </summary>
		private void ButtonX_Click(object sender, EventArgs e) {
			special++;
			if (special > 2) {
				SetOneButton(ButtonX, "", "", 7, Enabled);
			}
			if (special > 3) ProcessButtonClick(sender, e);
		}

		protected override void Dispose(bool disposing) { // User-written Dispose addition - do NOT remove
			if (disposing && (components != null)) { components.Dispose(); }
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private SOL_O_PlainButton Button4;
		private SOL_O_PlainButton Button3;
		private SOL_O_PlainButton Button2;
		private SOL_O_PlainButton Button1;
		private SOL_O_PlainButton Button5;
		private SOL_O_PlainButton Button6;
		/// <summary>
		/// Its fore and edge colors match the 61,61,61 background and its edges are off, so it is
		/// hard to see until ButtonX_Click sets it up.
		/// </summary>
		private SOL_O_PlainButton ButtonX;
		private SOL_O_PlainButton label1;

		private void InitializeComponent() {
			this.Button4 = new SOL_O_PlainButton();
			this.Button3 = new SOL_O_PlainButton();
			this.Button2 = new SOL_O_PlainButton();
			this.Button1 = new SOL_O_PlainButton();
			this.Button5 = new SOL_O_PlainButton();
			this.Button6 = new SOL_O_PlainButton();
			this.ButtonX = new SOL_O_PlainButton();
			this.label1 = new SOL_O_PlainButton();
			this.SuspendLayout();
			// 
			// Button4
			// 
			this.Button4.BackColor = Color.FromArgb(61, 61, 61);
			this.Button4.ContentAlign = HorizontalAlignment.Center;
			this.Button4.Edge_Color = Color.Gray;
			this.Button4.Edges_Horiz = true;
			this.Button4.Edges_Vert = true;
			this.Button4.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button4.ForeColor = Color.White;
			this.Button4.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button4.Location = new Point(0, 94);
			this.Button4.Name = "Button4";
			this.Button4.Size = new Size(58, 66);
			this.Button4.TabIndex = 25;
			this.Button4.Click += new EventHandler(this.Button_Click);
			// 
			// Button3
			// 
			this.Button3.BackColor = Color.FromArgb(61, 61, 61);
			this.Button3.ContentAlign = HorizontalAlignment.Center;
			this.Button3.Edge_Color = Color.Gray;
			this.Button3.Edges_Horiz = true;
			this.Button3.Edges_Vert = true;
			this.Button3.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button3.ForeColor = Color.White;
			this.Button3.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button3.Location = new Point(116, 28);
			this.Button3.Name = "Button3";
			this.Button3.Size = new Size(58, 66);
			this.Button3.TabIndex = 24;
			this.Button3.Click += new EventHandler(this.Button_Click);
			// 
			// Button2
			// 
			this.Button2.BackColor = Color.FromArgb(61, 61, 61);
			this.Button2.ContentAlign = HorizontalAlignment.Center;
			this.Button2.Edge_Color = Color.Gray;
			this.Button2.Edges_Horiz = true;
			this.Button2.Edges_Vert = true;
			this.Button2.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button2.ForeColor = Color.White;
			this.Button2.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button2.Location = new Point(58, 28);
			this.Button2.Name = "Button2";
			this.Button2.Size = new Size(58, 66);
			this.Button2.TabIndex = 23;
			this.Button2.Click += new EventHandler(this.Button_Click);
			// 
			// Button1
			// 
			this.Button1.BackColor = Color.FromArgb(61, 61, 61);
			this.Button1.ContentAlign = HorizontalAlignment.Center;
			this.Button1.Edge_Color = Color.Gray;
			this.Button1.Edges_Horiz = true;
			this.Button1.Edges_Vert = true;
			this.Button1.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button1.ForeColor = Color.White;
			this.Button1.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button1.Location = new Point(0, 28);
			this.Button1.Name = "Button1";
			this.Button1.Size = new Size(58, 66);
			this.Button1.TabIndex = 22;
			this.Button1.Click += new EventHandler(this.Button_Click);
			// 
			// Button5
			// 
			this.Button5.BackColor = Color.FromArgb(61, 61, 61);
			this.Button5.ContentAlign = HorizontalAlignment.Center;
			this.Button5.Edge_Color = Color.Gray;
			this.Button5.Edges_Horiz = true;
			this.Button5.Edges_Vert = true;
			this.Button5.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button5.ForeColor = Color.White;
			this.Button5.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button5.Location = new Point(58, 94);
			this.Button5.Name = "Button5";
			this.Button5.Size = new Size(58, 66);
			this.Button5.TabIndex = 27;
			this.Button5.Click += new EventHandler(this.Button_Click);
			// 
			// Button6
			// 
			this.Button6.BackColor = Color.FromArgb(61, 61, 61);
			this.Button6.ContentAlign = HorizontalAlignment.Center;
			this.Button6.Edge_Color = Color.Gray;
			this.Button6.Edges_Horiz = true;
			this.Button6.Edges_Vert = true;
			this.Button6.ForeColor = Color.White;
			this.Button6.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button6.Location = new Point(116, 94);
			this.Button6.Name = "Button6";
			this.Button6.Size = new Size(58, 66);
			this.Button6.TabIndex = 28;
			this.Button6.Click += new EventHandler(this.Button_Click);
			// 
			// ButtonX
			// 
			this.ButtonX.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.ButtonX.BackColor = Color.FromArgb(61, 61, 61);
			this.ButtonX.ContentAlign = HorizontalAlignment.Center;
			this.ButtonX.Edge_Color = Color.FromArgb(61, 61, 61);
			this.ButtonX.Edges_Horiz = false;
			this.ButtonX.Edges_Vert = false;
			this.ButtonX.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.ButtonX.ForeColor = Color.FromArgb(61, 61, 61);
			this.ButtonX.imageMaskColor = Color.FromArgb(127, 127, 127);
			this.ButtonX.Location = new Point(149, 1);
			this.ButtonX.Name = "ButtonX";
			this.ButtonX.Size = new Size(24, 24);
			this.ButtonX.TabIndex = 30;
			this.ButtonX.Click += new EventHandler(this.ButtonX_Click);
			// 
			// label1
			// 
			this.label1.BackColor = Color.FromArgb(61, 61, 61);
			this.label1.ContentAlign = HorizontalAlignment.Right;
			this.label1.ContentMargin = ((byte)(8));
			this.label1.Edge_Color = Color.Gray;
			this.label1.Edges_Horiz = true;
			this.label1.Edges_Vert = true;
			this.label1.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			this.label1.ForeColor = Color.White;
			this.label1.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.label1.Location = new Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(174, 28);
			this.label1.TabIndex = 42;
			this.label1.Text = "Settings";
			this.label1.Click += new EventHandler(this.Button_Click);
			// 
			// Picker_Settings
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(61, 61, 61);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Button6);
			this.Controls.Add(this.Button5);
			this.Controls.Add(this.Button4);
			this.Controls.Add(this.Button3);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.Button1);
			this.Controls.Add(this.ButtonX);
			this.ForeColor = Color.White;
			this.Name = "Picker_Settings";
			this.Size = new Size(174, 160);
			this.ResumeLayout(false);
		}
		#endregion
	}

	public class Picker_Workspace : Picker_BasicParent {
		#region Constructor &Cleanup

		public Picker_Workspace() { InitializeComponent(); }
		public Picker_Workspace(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef)
			: base(Desthandler, topRef, bottomRef) { InitializeComponent(); SetButtons(true); }

		protected void SetButtons(bool enabled) {
			SetOneButton(label1, AATools.GetTrText(AATools.GetFullName(label1)), "#PK_CLOSE", 0, true);
			SetOneButton(Button1, "", "#W_IMPUNV", 1, enabled);
			SetOneButton(Button3, "", "#W_IMPCSV", 3, enabled);
			SetOneButton(Button4, "", "#W_IMPSHP", 9, enabled);
			Button4.ClickSuppress = true;
			SetOneButton(Button5, "", "#W_TOC", 5, enabled);
			SetOneButton(Button6, "", "#W_BASEMAPS", 6, enabled);
			SetOneButton(Button7, "", "#W_LAYERS", 7, enabled);
			SetOneButton(Button8, "", "", 0, true);
		}

		/// <summary>
		/// Button2 is null until InitializeComponent runs, and the check skips that case. Button2
		/// gets index 2 only while global.GeneralDebug is set and is blanked otherwise. Returns
		/// true in every case.
		/// </summary>
		protected override bool AdditionalManualTranslation() {
			if (Button2 != null) {
				if (global.GeneralDebug) 
					SetOneButton(Button2, "", "#W_IMPDXF", 2, true);
				else BlankOneButton(Button2);
			}
			return true;
		}
		 
		private void Button_Click(object sender, EventArgs e) { ProcessButtonClick(sender, e); }

		protected override void Dispose(bool disposing) { // User-written Dispose addition - do NOT remove
			if (disposing && (components != null)) { components.Dispose(); }
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private SOL_O_PlainButton Button8;
		private SOL_O_PlainButton Button7;
		private SOL_O_PlainButton Button6;
		private SOL_O_PlainButton Button5;
		private SOL_O_PlainButton Button4;
		private SOL_O_PlainButton Button3;
		private SOL_O_PlainButton Button2;
		private SOL_O_PlainButton Button1;
		private SOL_O_PlainButton label1;

		private void InitializeComponent() {
			this.Button8 = new SOL_O_PlainButton();
			this.Button7 = new SOL_O_PlainButton();
			this.Button6 = new SOL_O_PlainButton();
			this.Button5 = new SOL_O_PlainButton();
			this.Button4 = new SOL_O_PlainButton();
			this.Button3 = new SOL_O_PlainButton();
			this.Button2 = new SOL_O_PlainButton();
			this.Button1 = new SOL_O_PlainButton();
			this.label1 = new SOL_O_PlainButton();
			this.SuspendLayout();
			// 
			// Button8
			// 
			this.Button8.BackColor = Color.FromArgb(61, 61, 61);
			this.Button8.ContentAlign = HorizontalAlignment.Center;
			this.Button8.Edge_Color = Color.Gray;
			this.Button8.Edges_Horiz = true;
			this.Button8.Edges_Vert = true;
			this.Button8.ForeColor = Color.White;
			this.Button8.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button8.Location = new Point(174, 94);
			this.Button8.Name = "Button8";
			this.Button8.Size = new Size(58, 66);
			this.Button8.TabIndex = 39;
			this.Button8.Click += new EventHandler(this.Button_Click);
			// 
			// Button7
			// 
			this.Button7.BackColor = Color.FromArgb(61, 61, 61);
			this.Button7.ContentAlign = HorizontalAlignment.Center;
			this.Button7.Edge_Color = Color.Gray;
			this.Button7.Edges_Horiz = true;
			this.Button7.Edges_Vert = true;
			this.Button7.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button7.ForeColor = Color.White;
			this.Button7.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button7.Location = new Point(116, 94);
			this.Button7.Name = "Button7";
			this.Button7.Size = new Size(58, 66);
			this.Button7.TabIndex = 38;
			this.Button7.Click += new EventHandler(this.Button_Click);
			// 
			// Button6
			// 
			this.Button6.BackColor = Color.FromArgb(61, 61, 61);
			this.Button6.ContentAlign = HorizontalAlignment.Center;
			this.Button6.Edge_Color = Color.Gray;
			this.Button6.Edges_Horiz = true;
			this.Button6.Edges_Vert = true;
			this.Button6.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button6.ForeColor = Color.White;
			this.Button6.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button6.Location = new Point(58, 94);
			this.Button6.Name = "Button6";
			this.Button6.Size = new Size(58, 66);
			this.Button6.TabIndex = 37;
			this.Button6.Click += new EventHandler(this.Button_Click);
			// 
			// Button5
			// 
			this.Button5.BackColor = Color.FromArgb(61, 61, 61);
			this.Button5.ContentAlign = HorizontalAlignment.Center;
			this.Button5.Edge_Color = Color.Gray;
			this.Button5.Edges_Horiz = true;
			this.Button5.Edges_Vert = true;
			this.Button5.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button5.ForeColor = Color.White;
			this.Button5.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button5.Location = new Point(0, 94);
			this.Button5.Name = "Button5";
			this.Button5.Size = new Size(58, 66);
			this.Button5.TabIndex = 36;
			this.Button5.Click += new EventHandler(this.Button_Click);
			// 
			// Button4
			// 
			this.Button4.BackColor = Color.FromArgb(61, 61, 61);
			this.Button4.ContentAlign = HorizontalAlignment.Center;
			this.Button4.Edge_Color = Color.Gray;
			this.Button4.Edges_Horiz = true;
			this.Button4.Edges_Vert = true;
			this.Button4.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button4.ForeColor = Color.White;
			this.Button4.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button4.Location = new Point(116, 28);
			this.Button4.Name = "Button4";
			this.Button4.Size = new Size(58, 66);
			this.Button4.TabIndex = 35;
			this.Button4.Click += new EventHandler(this.Button_Click);
			// 
			// Button3
			// 
			this.Button3.BackColor = Color.FromArgb(61, 61, 61);
			this.Button3.ContentAlign = HorizontalAlignment.Center;
			this.Button3.Edge_Color = Color.Gray;
			this.Button3.Edges_Horiz = true;
			this.Button3.Edges_Vert = true;
			this.Button3.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button3.ForeColor = Color.White;
			this.Button3.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button3.Location = new Point(58, 28);
			this.Button3.Name = "Button3";
			this.Button3.Size = new Size(58, 66);
			this.Button3.TabIndex = 34;
			this.Button3.Click += new EventHandler(this.Button_Click);
			// 
			// Button2
			// 
			this.Button2.BackColor = Color.FromArgb(61, 61, 61);
			this.Button2.ContentAlign = HorizontalAlignment.Center;
			this.Button2.Edge_Color = Color.Gray;
			this.Button2.Edges_Horiz = true;
			this.Button2.Edges_Vert = true;
			this.Button2.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button2.ForeColor = Color.White;
			this.Button2.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button2.Location = new Point(174, 28);
			this.Button2.Name = "Button2";
			this.Button2.Size = new Size(58, 66);
			this.Button2.TabIndex = 33;
			this.Button2.Click += new EventHandler(this.Button_Click);
			// 
			// Button1
			// 
			this.Button1.BackColor = Color.FromArgb(61, 61, 61);
			this.Button1.ContentAlign = HorizontalAlignment.Center;
			this.Button1.Edge_Color = Color.Gray;
			this.Button1.Edges_Horiz = true;
			this.Button1.Edges_Vert = true;
			this.Button1.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			this.Button1.ForeColor = Color.White;
			this.Button1.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.Button1.Location = new Point(0, 28);
			this.Button1.Name = "Button1";
			this.Button1.Size = new Size(58, 66);
			this.Button1.TabIndex = 32;
			this.Button1.Click += new EventHandler(this.Button_Click);
			// 
			// label1
			// 
			this.label1.BackColor = Color.FromArgb(61, 61, 61);
			this.label1.ContentAlign = HorizontalAlignment.Right;
			this.label1.ContentMargin = ((byte)(8));
			this.label1.Edge_Color = Color.Gray;
			this.label1.Edges_Horiz = true;
			this.label1.Edges_Vert = true;
			this.label1.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			this.label1.ForeColor = Color.White;
			this.label1.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.label1.Location = new Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(232, 28);
			this.label1.TabIndex = 41;
			this.label1.Text = "Export";
			this.label1.Click += new EventHandler(this.Button_Click);
			// 
			// Picker_Workspace
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(61, 61, 61);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Button8);
			this.Controls.Add(this.Button7);
			this.Controls.Add(this.Button6);
			this.Controls.Add(this.Button5);
			this.Controls.Add(this.Button4);
			this.Controls.Add(this.Button3);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.Button1);
			this.Font = new Font("Tahoma", 9F, FontStyle.Bold);
			this.ForeColor = Color.White;
			this.Name = "Picker_Workspace";
			this.Size = new Size(232, 160);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
