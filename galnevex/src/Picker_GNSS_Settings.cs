/*
 * Builds the GNSS settings picker: a title, four buttons that hand their clicks to the shared
 * ProcessButtonClick, a Close button, a receiver button and a map-scroll toggle. The full
 * constructor lays out the controls first and then sets the toggle text and the receiver button
 * from global GNSS state. The receiver button checks allowreceiversetup before forwarding its
 * click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// Picker for the GNSS settings.
	/// </summary>
	public class Picker_GNSS_Settings : Picker_BasicParent
	{
		/// <summary>
		/// Gates but_GNSS_Click; it stays false unless setconfigbutton runs, so a picker built with
		/// the parameterless constructor shows the error message instead.
		/// </summary>
		private bool allowreceiversetup = false;

		public Picker_GNSS_Settings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		public Picker_GNSS_Settings(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef) : base(Desthandler, topRef, bottomRef)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Both calls write to controls that InitializeComponent creates, so they must come
			// after it.
			setmapscrolltext();
			setconfigbutton();
		}

		void but_main_Click(object sender, System.EventArgs e)
		{
			ProcessButtonClick(sender, e);
		}
		
		/// <summary>
		/// The label reads OFF while gps_mapscroll_collectmode is true and ON while it is false,
		/// e.g. true gives the _pkGNSS_AS text, a space, then the _gu_OFF text.
		/// </summary>
		void setmapscrolltext()
		{
			GalsaNor.SOL_O_RoundRectButtonCol button = but_mapscroll;
			button.Text = AATools.GetTrText("_pkGNSS_AS") + " ";
			if( penmapcore.net.global.gps_mapscroll_collectmode )
				button.Text += AATools.GetTrText("_gu_OFF");
			else
				button.Text += AATools.GetTrText("_gu_ON");
			but_mapscroll.Refresh();
		}

        void setconfigbutton()
        {
            
            but_GNSS.Text = "GNSS Receiver";
            allowreceiversetup = false;
			
			// The null test must come before reading Running, which would otherwise throw.
			if( penmapcore.net.global.intface.gpsunit == null )
			{	//not connected at all
				allowreceiversetup = true;
				return;
			}
            	
			if ( penmapcore.net.global.intface.gpsunit.Running )
			{	//receiver connected
				
				// Caption becomes the manufacturer name, a space, then the model name, both looked
				// up from the stored gps7 codes.
				string whichmanu = penmapcore.net.global.intface.GPSmanuName(penmapcore.net.global.gps7_manu);
				
                but_GNSS.Text = whichmanu + " " + penmapcore.net.global.intface.GPSmodelName(penmapcore.net.global.gps7_model);
			    allowreceiversetup = true;
   
            }
            else
			{ 	//receiver (or phone internal) not connected
				allowreceiversetup = true;
			}
        }

        void but_mapscroll_Click(object sender, System.EventArgs e)
		{
			// Flips the global flag, then rebuilds the label so it matches the new state.
			penmapcore.net.global.gps_mapscroll_collectmode = !penmapcore.net.global.gps_mapscroll_collectmode;
			setmapscrolltext();
		}

        void but_GNSS_Click(object sender, System.EventArgs e)
		{
			if ( allowreceiversetup )
				ProcessButtonClick(sender, e);
			else
				MessageBox.Show( AATools.GetTrText("_pkGNSS_ErrorMess") );
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.but_quality = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_collectmode = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_realtime = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_coordsystem = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.label1 = new GalsaNor.AALabel();
			this.but_GNSS = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_close = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_mapscroll = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.SuspendLayout();
			// 
			// but_quality
			// 
			this.but_quality.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.but_quality.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_quality.BorderColour = System.Drawing.Color.White;
			this.but_quality.ButtonFunction = 1;
			this.but_quality.ButtonID = 0;
			this.but_quality.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_quality.ForeColor = System.Drawing.Color.White;
			this.but_quality.Location = new System.Drawing.Point(3, 20);
			this.but_quality.Name = "but_quality";
			this.but_quality.Size = new System.Drawing.Size(216, 28);
			this.but_quality.TabIndex = 7;
			this.but_quality.Text = "Quality";
			this.but_quality.Click += new System.EventHandler(this.but_main_Click);
			// 
			// but_collectmode
			// 
			this.but_collectmode.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.but_collectmode.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_collectmode.BorderColour = System.Drawing.Color.White;
			this.but_collectmode.ButtonFunction = 2;
			this.but_collectmode.ButtonID = 0;
			this.but_collectmode.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_collectmode.ForeColor = System.Drawing.Color.White;
			this.but_collectmode.Location = new System.Drawing.Point(3, 53);
			this.but_collectmode.Name = "but_collectmode";
			this.but_collectmode.Size = new System.Drawing.Size(216, 28);
			this.but_collectmode.TabIndex = 8;
			this.but_collectmode.Text = "Collection Mode";
			this.but_collectmode.Click += new System.EventHandler(this.but_main_Click);
			// 
			// but_realtime
			// 
			this.but_realtime.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.but_realtime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_realtime.BorderColour = System.Drawing.Color.White;
			this.but_realtime.ButtonFunction = 3;
			this.but_realtime.ButtonID = 0;
			this.but_realtime.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_realtime.ForeColor = System.Drawing.Color.White;
			this.but_realtime.Location = new System.Drawing.Point(3, 86);
			this.but_realtime.Name = "but_realtime";
			this.but_realtime.Size = new System.Drawing.Size(216, 28);
			this.but_realtime.TabIndex = 9;
			this.but_realtime.Text = "Real-time Corrections";
			this.but_realtime.Click += new System.EventHandler(this.but_main_Click);
			// 
			// but_coordsystem
			// 
			this.but_coordsystem.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.but_coordsystem.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_coordsystem.BorderColour = System.Drawing.Color.White;
			this.but_coordsystem.ButtonFunction = 4;
			this.but_coordsystem.ButtonID = 0;
			this.but_coordsystem.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_coordsystem.ForeColor = System.Drawing.Color.White;
			this.but_coordsystem.Location = new System.Drawing.Point(3, 119);
			this.but_coordsystem.Name = "but_coordsystem";
			this.but_coordsystem.SculptBold = false;
			this.but_coordsystem.Sculpted = false;
			this.but_coordsystem.SculptLength = 0;
			this.but_coordsystem.Size = new System.Drawing.Size(216, 28);
			this.but_coordsystem.TabIndex = 10;
			this.but_coordsystem.Text = "Coordinate System";
			this.but_coordsystem.Click += new System.EventHandler(this.but_main_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(2, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(218, 18);
			this.label1.Text = "GNSS Settings";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// but_GNSS
			// 
			this.but_GNSS.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.but_GNSS.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_GNSS.BorderColour = System.Drawing.Color.White;
			this.but_GNSS.ButtonFunction = 5;
			this.but_GNSS.ButtonID = 0;
			this.but_GNSS.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_GNSS.ForeColor = System.Drawing.Color.White;
			this.but_GNSS.Location = new System.Drawing.Point(3, 152);
			this.but_GNSS.Name = "but_GNSS";
			this.but_GNSS.Sculpted = false;
			this.but_GNSS.SculptLength = 0;
			this.but_GNSS.Size = new System.Drawing.Size(216, 28);
			this.but_GNSS.TabIndex = 13;
			this.but_GNSS.Text = "GNSS Receiver";
			this.but_GNSS.Click += new System.EventHandler(this.but_GNSS_Click);
			// 
			// but_close
			// 
			this.but_close.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.but_close.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_close.BorderColour = System.Drawing.Color.White;
			this.but_close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_close.ForeColor = System.Drawing.Color.White;
			this.but_close.Location = new System.Drawing.Point(147, 185);
			this.but_close.Name = "but_close";
			this.but_close.Size = new System.Drawing.Size(72, 28);
			this.but_close.TabIndex = 14;
			this.but_close.Text = "Close";
			this.but_close.Click += new System.EventHandler(this.but_main_Click);
			// 
			// but_mapscroll
			// 
			this.but_mapscroll.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.but_mapscroll.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_mapscroll.BorderColour = System.Drawing.Color.White;
			this.but_mapscroll.ButtonFunction = 5;
			this.but_mapscroll.ButtonID = 0;
			this.but_mapscroll.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_mapscroll.ForeColor = System.Drawing.Color.White;
			this.but_mapscroll.Location = new System.Drawing.Point(3, 185);
			this.but_mapscroll.Name = "but_mapscroll";
			this.but_mapscroll.Sculpted = false;
			this.but_mapscroll.SculptLength = 0;
			this.but_mapscroll.Size = new System.Drawing.Size(138, 28);
			this.but_mapscroll.TabIndex = 16;
			this.but_mapscroll.Text = "GNSS Receiver";
			this.but_mapscroll.Click += new System.EventHandler(this.but_mapscroll_Click);
			// 
			// Picker_GNSS_Settings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Controls.Add(this.but_mapscroll);
			this.Controls.Add(this.but_close);
			this.Controls.Add(this.but_GNSS);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.but_coordsystem);
			this.Controls.Add(this.but_realtime);
			this.Controls.Add(this.but_collectmode);
			this.Controls.Add(this.but_quality);
			this.Name = "Picker_GNSS_Settings";
			this.Size = new System.Drawing.Size(222, 216);
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components;
		private GalsaNor.SOL_O_RoundRectButtonCol but_quality;
		private GalsaNor.SOL_O_RoundRectButtonCol but_collectmode;
		private GalsaNor.SOL_O_RoundRectButtonCol but_realtime;
		private GalsaNor.SOL_O_RoundRectButtonCol but_coordsystem;
		private GalsaNor.AALabel label1;
		private GalsaNor.SOL_O_RoundRectButtonCol but_GNSS;
		private GalsaNor.SOL_O_RoundRectButtonCol but_close;
		private GalsaNor.SOL_O_RoundRectButtonCol but_mapscroll;
	}
}
