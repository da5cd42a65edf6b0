/*
 * A control shows a header control and eight buttons that share one click handler, which hands
 * each click to the base class's ProcessButtonClick. The full constructor builds the controls,
 * reads a config flag and then configures every button through SetOneButton, passing its text, key
 * string, index and enabled state. Button8 gets a test entry only when a global flag allows it.
 */
namespace galnevex {
	using System.Windows.Forms;
	using penmapcore.net;
	using GalsaNor;
	
	
	/// <summary>
	/// Picker offering the export formats.
	/// </summary>
	public class Picker_Export : Picker_BasicParent {
		
		/// <summary>
		/// Read from the _MOVE3_UI config entry and false when that entry is absent.
		/// </summary>
		private bool showMove3UI;

		private System.ComponentModel.IContainer components;

		private GalsaNor.SOL_O_PlainButton Button4;

		private GalsaNor.SOL_O_PlainButton Button3;

		private GalsaNor.SOL_O_PlainButton Button2;

		private GalsaNor.SOL_O_PlainButton Button1;

		private GalsaNor.SOL_O_PlainButton Button5;

		private GalsaNor.SOL_O_PlainButton Button6;

		private GalsaNor.SOL_O_PlainButton Button7;

		private GalsaNor.SOL_O_PlainButton Button8;

		private GalsaNor.SOL_O_PlainButton label1;

		/// <summary>
		/// Constructor.
		/// </summary>
		public Picker_Export() {
			// Builds the controls only; SetButtons is not called here, so the buttons keep their
			// designer state.
			InitializeComponent();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Picker_Export(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef) : 
				base(Desthandler, topRef, bottomRef) {
			InitializeComponent();
			if(!penmapcore.net.config.FindEntry("_MOVE3_UI", ref showMove3UI)) {
				showMove3UI = false;
			}
			// Runs after InitializeComponent because SetButtons needs the button objects to exist.
			SetButtons(true);
		}
		
		override protected bool AdditionalManualTranslation() {
			return base.AdditionalManualTranslation();
		}
		
        /// <param name="enabled">
        /// Pass false to disable the new buttons, true to enable them.
        /// </param>
		protected void SetButtons(bool enabled) {
			// The header always stays enabled whatever is passed, and its text is looked up by its
			// full name.
			SetOneButton(label1, GalsaNor.AATools.GetTrText(GalsaNor.AATools.GetFullName(label1)), "#PK_CLOSE", 0, true);
			SetOneButton(Button1, "", "#X_UNV", 1, enabled);
			SetOneButton(Button2, "", "#X_DXF", 2, enabled);
			SetOneButton(Button3, "", "#X_SAVE", 3, enabled);
			SetOneButton(Button4, "", "#X_CSV", 4, enabled);
			SetOneButton(Button5, "", "#X_SHP", 5, enabled);
			// Button6 gets an empty key and index 0 and is always enabled.
			SetOneButton(Button6, "", "", 0, true);
			SetOneButton(Button7, "", "#X_REPORT", 7, enabled);
			if(@global.AllowTestOnExportPicker) {
				SetOneButton(Button8, "TEST", "#KP_CLEAR", 8, true);
			}
			else {
				SetOneButton(Button8, "", "", 0, true);
			}
		}
		
		/// <summary>
		/// Every button and the header are wired to this handler.
		/// </summary>
		private void Button_Click(object sender, System.EventArgs e) {
			ProcessButtonClick(sender, e);
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The 232 by 28 header sits on top, and two rows of four 58 by 66 buttons at y 28 and y 94
		/// fill the 232 pixel width.
		/// </summary>
		private void InitializeComponent() {
			this.Button4 = new GalsaNor.SOL_O_PlainButton();
			this.Button3 = new GalsaNor.SOL_O_PlainButton();
			this.Button2 = new GalsaNor.SOL_O_PlainButton();
			this.Button1 = new GalsaNor.SOL_O_PlainButton();
			this.Button5 = new GalsaNor.SOL_O_PlainButton();
			this.Button6 = new GalsaNor.SOL_O_PlainButton();
			this.Button7 = new GalsaNor.SOL_O_PlainButton();
			this.Button8 = new GalsaNor.SOL_O_PlainButton();
			this.label1 = new GalsaNor.SOL_O_PlainButton();
			this.SuspendLayout();
			// 
			// Button4
			// 
			this.Button4.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button4.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button4.Edge_Color = System.Drawing.Color.Gray;
			this.Button4.Edges_Horiz = true;
			this.Button4.Edges_Vert = true;
			this.Button4.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button4.ForeColor = System.Drawing.Color.White;
			this.Button4.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button4.Location = new System.Drawing.Point(116, 28);
			this.Button4.Name = "Button4";
			this.Button4.Size = new System.Drawing.Size(58, 66);
			this.Button4.TabIndex = 25;
			this.Button4.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button3
			// 
			this.Button3.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button3.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button3.Edge_Color = System.Drawing.Color.Gray;
			this.Button3.Edges_Horiz = true;
			this.Button3.Edges_Vert = true;
			this.Button3.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button3.ForeColor = System.Drawing.Color.White;
			this.Button3.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button3.Location = new System.Drawing.Point(0, 94);
			this.Button3.Name = "Button3";
			this.Button3.Size = new System.Drawing.Size(58, 66);
			this.Button3.TabIndex = 24;
			this.Button3.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button2
			// 
			this.Button2.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button2.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button2.Edge_Color = System.Drawing.Color.Gray;
			this.Button2.Edges_Horiz = true;
			this.Button2.Edges_Vert = true;
			this.Button2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button2.ForeColor = System.Drawing.Color.White;
			this.Button2.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button2.Location = new System.Drawing.Point(58, 28);
			this.Button2.Name = "Button2";
			this.Button2.Size = new System.Drawing.Size(58, 66);
			this.Button2.TabIndex = 23;
			this.Button2.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button1
			// 
			this.Button1.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button1.Edge_Color = System.Drawing.Color.Gray;
			this.Button1.Edges_Horiz = true;
			this.Button1.Edges_Vert = true;
			this.Button1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button1.ForeColor = System.Drawing.Color.White;
			this.Button1.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button1.Location = new System.Drawing.Point(0, 28);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(58, 66);
			this.Button1.TabIndex = 22;
			this.Button1.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button5
			// 
			this.Button5.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button5.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button5.Edge_Color = System.Drawing.Color.Gray;
			this.Button5.Edges_Horiz = true;
			this.Button5.Edges_Vert = true;
			this.Button5.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button5.ForeColor = System.Drawing.Color.White;
			this.Button5.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button5.Location = new System.Drawing.Point(174, 28);
			this.Button5.Name = "Button5";
			this.Button5.Size = new System.Drawing.Size(58, 66);
			this.Button5.TabIndex = 27;
			this.Button5.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button6
			// 
			this.Button6.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button6.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button6.Edge_Color = System.Drawing.Color.Gray;
			this.Button6.Edges_Horiz = true;
			this.Button6.Edges_Vert = true;
			this.Button6.ForeColor = System.Drawing.Color.White;
			this.Button6.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button6.Location = new System.Drawing.Point(174, 94);
			this.Button6.Name = "Button6";
			this.Button6.Size = new System.Drawing.Size(58, 66);
			this.Button6.TabIndex = 28;
			this.Button6.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button7
			// 
			this.Button7.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button7.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button7.Edge_Color = System.Drawing.Color.Gray;
			this.Button7.Edges_Horiz = true;
			this.Button7.Edges_Vert = true;
			this.Button7.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button7.ForeColor = System.Drawing.Color.White;
			this.Button7.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button7.Location = new System.Drawing.Point(58, 94);
			this.Button7.Name = "Button7";
			this.Button7.Size = new System.Drawing.Size(58, 66);
			this.Button7.TabIndex = 30;
			this.Button7.Click += new System.EventHandler(this.Button_Click);
			// 
			// Button8
			// 
			this.Button8.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button8.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Button8.Edge_Color = System.Drawing.Color.Gray;
			this.Button8.Edges_Horiz = true;
			this.Button8.Edges_Vert = true;
			this.Button8.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Button8.ForeColor = System.Drawing.Color.White;
			this.Button8.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Button8.Location = new System.Drawing.Point(116, 94);
			this.Button8.Name = "Button8";
			this.Button8.Size = new System.Drawing.Size(58, 66);
			this.Button8.TabIndex = 31;
			this.Button8.Click += new System.EventHandler(this.Button_Click);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.label1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.label1.ContentMargin = ((byte)(8));
			this.label1.Edge_Color = System.Drawing.Color.Gray;
			this.label1.Edges_Horiz = true;
			this.label1.Edges_Vert = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.imageMaskColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 28);
			this.label1.TabIndex = 42;
			this.label1.Text = "Workspace Manager";
			this.label1.Click += new System.EventHandler(this.Button_Click);
			// 
			// Picker_Export
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Button8);
			this.Controls.Add(this.Button7);
			this.Controls.Add(this.Button6);
			this.Controls.Add(this.Button5);
			this.Controls.Add(this.Button4);
			this.Controls.Add(this.Button3);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.Button1);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "Picker_Export";
			this.Size = new System.Drawing.Size(232, 160);
			this.ResumeLayout(false);
		}
	}
}
