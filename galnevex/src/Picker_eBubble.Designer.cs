namespace galnevex
{
	partial class Picker_eBubble
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LL_Title = new System.Windows.Forms.Label();
			this.But_Close = new GalsaNor.SOL_O_PlainButton();
			this.panel_Bubble = new System.Windows.Forms.Panel();
			this.label_Status = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// LL_Title
			// 
			this.LL_Title.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61))))) ;
			this.LL_Title.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Regular );
			this.LL_Title.ForeColor = System.Drawing.Color.White;
			this.LL_Title.Location = new System.Drawing.Point( 3, 2 );
			this.LL_Title.Name = "LL_Title";
			this.LL_Title.Size = new System.Drawing.Size( 55, 20 );
			this.LL_Title.Tag = "SOL_OBUTTON";
			this.LL_Title.Text = "eBubble";
			this.LL_Title.MouseMove += new System.Windows.Forms.MouseEventHandler( this.LL_Title_MouseMove );
			this.LL_Title.MouseDown += new System.Windows.Forms.MouseEventHandler( this.LL_Title_MouseDown );

			// 
			// But_Close
			// 
			this.But_Close.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61))))) ;
			this.But_Close.butTag = null;
			this.But_Close.ButtonFunction = 0;
			this.But_Close.ButtonID = -1;
			this.But_Close.ClickInterval = 200;
			this.But_Close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.But_Close.ContentMargin = ((byte)(8));
			this.But_Close.Edge_Color = System.Drawing.Color.Gray;
			this.But_Close.Edges_Horiz = true;
			this.But_Close.Edges_Vert = true;
			this.But_Close.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Bold );
			this.But_Close.ForeColor = System.Drawing.Color.White;
			this.But_Close.icon = null;
			this.But_Close.image = null;
			this.But_Close.imageMaskColor = System.Drawing.Color.FromArgb( ((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61))))) ;
			this.But_Close.Location = new System.Drawing.Point( 0, 0 );
			this.But_Close.Name = "But_Close";
			this.But_Close.Pushed = false;
			this.But_Close.RespondGroupChange = true;
			this.But_Close.SculptBold = false;
			this.But_Close.Sculpted = false;
			this.But_Close.SculptLength = 0;
			this.But_Close.ShowFocus = false;
			this.But_Close.Size = new System.Drawing.Size( 84, 24 );
			this.But_Close.TabIndex = 20;
			this.But_Close.Tag = "SOL_OBUTTON";
			this.But_Close.Text = "x";
			this.But_Close.TextCentre = false;
			this.But_Close.Click += new System.EventHandler( this.Button_Click );
			// 
			// panel_Bubble
			// 
			this.panel_Bubble.BackColor = System.Drawing.Color.Transparent;
			this.panel_Bubble.Location = new System.Drawing.Point( 3, 26 );
			this.panel_Bubble.Name = "panel_Bubble";
			this.panel_Bubble.Size = new System.Drawing.Size( 74, 74 );
			this.panel_Bubble.Paint += new System.Windows.Forms.PaintEventHandler( this.panel_Bubble_Paint );
			// 
			// label_Status
			// 
			this.label_Status.BackColor = System.Drawing.Color.Transparent;
			this.label_Status.Font = new System.Drawing.Font( "Tahoma", 8F, System.Drawing.FontStyle.Regular );
			this.label_Status.Location = new System.Drawing.Point( 3, 83 );
			this.label_Status.Name = "label_Status";
			this.label_Status.Size = new System.Drawing.Size( 74, 16 );
			this.label_Status.Text = "status";
			this.label_Status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler( this.timer1_Tick );
			// 
			// Picker_eBubble
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size( 80, 100 );
			this.ControlBox = false;
			this.Controls.Add( this.LL_Title );
			this.Controls.Add( this.But_Close );
			this.Controls.Add( this.panel_Bubble );
			this.Controls.Add( this.label_Status );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Picker_eBubble";
			this.TopMost = true;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.LL_Title_MouseDown );
			this.Closing += new System.ComponentModel.CancelEventHandler( this.Picker_eBubble_Closing );
			this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.LL_Title_MouseMove );
			this.ResumeLayout( false );

		}
		#endregion

		private System.Windows.Forms.Label LL_Title;
		private GalsaNor.SOL_O_PlainButton But_Close;
		private System.Windows.Forms.Panel panel_Bubble;
		private System.Windows.Forms.Label label_Status;
		private System.Windows.Forms.Timer timer1;
		
	}
}
