/*
 * Shows a modal panel of GNSS function buttons and reports which one was pressed. SetOneButton
 * stores a GNSSfunc code in each button's ButtonFunction, and ProcessButtonClick casts it back and
 * raises GNSSPicker_Event with a GNSSPicker_EventArgs. The constructor that takes a handler
 * subscribes it and then runs SetButtons, which reads the shared global receiver state to pick
 * each button's label, icon and enabled state. SetConnectText and UpdateSolution are called later
 * to refresh the button at the top right. They share RTXRunning, and UpdateSolution keeps
 * firstSolution and lastenableinit so that it only redraws when the enabled state changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GalsaNor;
using DalroRo;
using penmapcore.net;


namespace galnevex
{
	/// <summary>
	/// A SOL Modal Selector to select a GNSS function
	/// </summary>

	public class Picker_GNSS : SOL_ModalSelector
	{
		private System.ComponentModel.IContainer components = null;
		private GalsaNor.SOL_O_PlainButton LL_Title;
		private GalsaNor.SOL_O_PlainButton But_Mode;
		private GalsaNor.SOL_O_PlainButton But_calib;
		private GalsaNor.SOL_O_PlainButton But_settings;
		private GalsaNor.SOL_O_PlainButton But_stop;
		private GalsaNor.SOL_O_PlainButton But_skyplot;
		private GalsaNor.SOL_O_PlainButton But_connect;
		private GalsaNor.SOL_O_PlainButton But_rtxinit;
		private GalsaNor.SOL_O_PlainButton But_position;
		private GalsaNor.SOL_O_PlainButton But_Bubble;

		/// <summary>
		/// Without a handler and without SetButtons, the buttons keep their designer defaults and
		/// carry no function codes.
		/// </summary>
		public Picker_GNSS()
		{
	
			//Required for Windows form Designer support
			InitializeComponent();
		}

		public
		Picker_GNSS(GNSSPicker_EventHandler Desthandler, int topRef, int bottomRef)
		{
			// Required for Windows form Designer support
			InitializeComponent();

			topref=topRef;
			bottomref=bottomRef;
			// Present relies on this subscription having been made before the panel is shown.
			GNSSPicker_Event+=new GNSSPicker_EventHandler(Desthandler);
			SetButtons(true);
		}

		/// <summary>
		/// Treats a_bool as the connected flag. Any exception is swallowed, so a failed refresh
		/// leaves the button as it was.
		/// </summary>
		void gpsunit_CorrConnectEvent(object sender, MultiPurposeEventArgs fe)
		{
			try
			{
				SetConnectText(fe.a_bool);
			}
			catch {}
		}


		/// <summary>
		/// Event which is fired on a click of a function button
		/// </summary>
		public virtual event GNSSPicker_EventHandler GNSSPicker_Event;
		/// <summary>
		/// Handlers receive the pressed function in GNSSPicker_EventArgs.gnsssel.
		/// </summary>
		public delegate void GNSSPicker_EventHandler(object sender, GNSSPicker_EventArgs e);


		/// <summary>
		/// Forces the first RTX update to draw But_rtxinit even if the enabled state matches the
		/// default of lastenableinit.
		/// </summary>
		private bool firstSolution =true;
		

		/// <summary>
		/// The enabled argument sets the default state of every function button. Calibration,
		/// bubble and connect also apply their own conditions on top of it.
		/// </summary>
		protected void SetButtons (bool enabled)
		{
			// The title button is given GNSSfunc.none, so clicking it raises the event with none.
			SetOneButton(LL_Title,AATools.GetTrText(AATools.GetFullName(LL_Title)),"#PK_CLOSE",GNSSfunc.none,true);

			// In integrated surveying mode the calibration slot becomes a back-to-snap button, and
			// AdditionalManualTranslation relabels it.
			if (global.InIntegratedSurveyingMode)
				SetOneButton(But_calib,"","#GNP_BS_SNAP",GNSSfunc.backToSnap,enabled);
			else
			if ((global.current_projection!=null)&&(global.current_projection.ID==projectiontype.GPSlocalgrid))
			{
				// With a GPS local grid projection, calibration stays disabled whatever enabled
				// is.
				SetOneButton(But_calib,"","#GNP_CALIB",GNSSfunc.calibration,false);
			}
			else
				SetOneButton(But_calib,"","#GNP_CALIB",GNSSfunc.calibration,enabled);
		
			SetOneButton(But_position,"","#GNP_POSITION",GNSSfunc.position,enabled);
			SetOneButton(But_settings,"","#INS_GNSSSET",GNSSfunc.settings,enabled);

			SetOneButton(But_skyplot,"","#GNP_SKYPLOT",GNSSfunc.skyplot,enabled);
			SetOneButton(But_stop,"","#GNP_STOP",GNSSfunc.stop,enabled);
			// The e-bubble (MainWindow opens it for GNSSfunc.bubble) for a receiver with a tilt sensor.
			SetOneButton(But_Bubble,"","#GNP_BUBBLE",GNSSfunc.bubble,enabled && global.intface.gpsunit!=null && global.intface.gpsunit.supportsBubble);

			// With no receiver the mode button shows single, and the method returns before the
			// code below that reads gpsunit.
			if (global.intface.gpsunit == null)
			{
				SetOneButton	(But_Mode,AATools.GetTrText("_colmodelist0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
				return;
			}
			// But_connect and But_rtxinit sit at the same location, so exactly one of them is made
			// visible here.
			if (global.intface.gpsunit.CorrParams.mode == gpscorrmode.RTXMODE)
			{
				But_connect.Visible=false;
				But_rtxinit.Visible=true;
			}
			else
			{
				But_connect.Visible=true;
				But_rtxinit.Visible=false;
			}
			
			// The stored settings are checked in a fixed order: averaging epochs, then distance
			// interval, then time interval, then tilt mode. The first nonzero one picks the label.
			// Example: Mode SINGLE with epochs 0, distance 0.0 and time interval 5 gives the TIME
			// label. Tilt labels need supportsBubble, and every other case falls back to SINGLE.
			switch (global.intface.gpsunit.Mode)
			{
					
				case CollectionMode.SINGLE:
				
					if (global.gpscoll_ave_epochs != 0)
					{
						SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker1"),"#GNP_CM_AVG",GNSSfunc.mode,enabled);
					}
					else
						if (global.gpscoll_dist_interval !=0.0)
						{
							SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker3"),"#GNP_CM_DIST",GNSSfunc.mode,enabled);
						}
						else
							if (global.gpscoll_cont_interval !=0 )
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker2"),"#GNP_CM_TIME",GNSSfunc.mode,enabled);
							}
							else

							// determine the tilt mode:
							if ((global.intface.gpsunit.supportsBubble == true) && (global.gpscoll_tilt_mode == 1))
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker4"),"#GNP_CM_TILT",GNSSfunc.mode,enabled);
							}
							else
							if ((global.intface.gpsunit.supportsBubble == true) && (global.gpscoll_tilt_mode == 2))
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker5"),"#GNP_CM_TILTCOMP",GNSSfunc.mode,enabled);
							}
							else
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
							}
					break;


				// Averaging skips the epoch check and starts at the distance interval.
				case CollectionMode.AVERAGE:
					if (global.gpscoll_dist_interval !=0.0)
						{
							SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker3"),"#GNP_CM_DIST",GNSSfunc.mode,enabled);
						}
					else
						if (global.gpscoll_cont_interval !=0 )
						{
							SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker2"),"#GNP_CM_TIME",GNSSfunc.mode,enabled);
						}
						else

							// determine the tilt mode:
							if ((global.intface.gpsunit.supportsBubble == true) && (global.gpscoll_tilt_mode == 1))
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker4"),"#GNP_CM_TILT",GNSSfunc.mode,enabled);
							}
							else
								if ((global.intface.gpsunit.supportsBubble == true) && (global.gpscoll_tilt_mode == 2))
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker5"),"#GNP_CM_TILTCOMP",GNSSfunc.mode,enabled);
							}
							else
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
							}
					break;


				// Continuous mode looks only at the time interval before falling through to the
				// tilt checks.
				case CollectionMode.CONTINUOUS:
						if (global.gpscoll_cont_interval !=0 )
						{
							SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker2"),"#GNP_CM_TIME",GNSSfunc.mode,enabled);
						}
						else

							// determine the tilt mode:
							if ((global.intface.gpsunit.supportsBubble == true) && (global.gpscoll_tilt_mode == 1))
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker4"),"#GNP_CM_TILT",GNSSfunc.mode,enabled);
							}
							else
								if ((global.intface.gpsunit.supportsBubble == true) && (global.gpscoll_tilt_mode == 2))
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker5"),"#GNP_CM_TILTCOMP",GNSSfunc.mode,enabled);
							}
							else
							{
								SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
							}
					break;

				case CollectionMode.TILT:
					if ((global.intface.gpsunit.supportsBubble==true) && (global.gpscoll_tilt_mode==1)) 
					{
						SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker4"),"#GNP_CM_TILT",GNSSfunc.mode,enabled);
					}
					else
						if ((global.intface.gpsunit.supportsBubble==true) && (global.gpscoll_tilt_mode==2)) 
					{
						SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker5"),"#GNP_CM_TILTCOMP",GNSSfunc.mode,enabled);
					}
					else
					{
						SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
					}
					break;

				// TILTCOMP accepts only tilt mode 2. Tilt mode 1 here shows the SINGLE label.
				case CollectionMode.TILTCOMP:
					if ((global.intface.gpsunit.supportsBubble==true) && (global.gpscoll_tilt_mode==2)) 
						{
							SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker5"),"#GNP_CM_TILTCOMP",GNSSfunc.mode,enabled);
						}
					else
						{
							SetOneButton(But_Mode,AATools.GetTrText("_colmodelistPicker0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
						}
					break;

				case CollectionMode.NONE:
					SetOneButton	(But_Mode,AATools.GetTrText("_colmodelistPicker0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
					break;
				case CollectionMode.AVTILTAVE:						
				// These modes, CONTDX and any unlisted mode all show the SINGLE label.
				case CollectionMode.AVG_WHILE_TILTED:
					SetOneButton	(But_Mode,AATools.GetTrText("_colmodelistPicker0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
					break;
				case CollectionMode.CONTDX:
				default:
					SetOneButton	(But_Mode,AATools.GetTrText("_colmodelistPicker0"),"#GNP_CM_SINGLE",GNSSfunc.mode,enabled);
					break;
			}	
		}



		protected override bool AdditionalManualTranslation()
		{
			if (global.InIntegratedSurveyingMode)
			{
				// Runs as an extra translation step and overrides the calibration label with the
				// back-to-snap text.
				But_calib.Text=AATools.GetTrText("_H_TSback");
			}
			return true;
		}


		public virtual void Send_GNSSPicker_Event(GNSSfunc sel)
		{
			GNSSPicker_EventArgs e = new GNSSPicker_EventArgs(sel);
			// Raised only when at least one handler is subscribed.
			if (GNSSPicker_Event!=null) GNSSPicker_Event(this,e);
		}

		/// <summary>
		/// Method to present this GNSSPicker instance, and place in the "active" location
		/// It is currently assumed that the selected event handler is already assigned
		/// </summary>
		/// <param name="MainPanel">The active main panel of the main panels control</param>
		/// <param name="Creator">Reference to the picker's parent control (for usage in the on-created event of the event args)</param>
		public override void Present(SOL_MainPanel MainPanel, Control Creator)
		{
			base.PresentGeneral(MainPanel,Creator);
		}

		/// <summary>
		/// But_connect starts enabled. It is disabled when there is no correction mode, when the
		/// mode is invalid, when the receiver is not running, or when it has no valid position.
		/// With no receiver at all it stays enabled. Example: not RTX, running, no valid position
		/// gives a disabled button.
		/// </summary>
		public void SetConnectText (bool connected)
		{
			bool enabled=true;

			if (global.intface.gpsunit!=null)
			{
				switch (global.intface.gpsunit.CorrParams.mode)
				{
					case gpscorrmode.NOCORR:
					case gpscorrmode.INVALID:
						enabled=false;
						break;

					case gpscorrmode.RTXMODE:
						// In RTX mode But_connect is hidden, so only the flag is set and the
						// button is left untouched.
						RTXRunning=true;
						return;
				}

				if (global.intface.gpsunit.Running)
				{
					if (!global.intface.gpsunit.HasValidPosition())
						enabled=false;
				}
				else
					enabled=false;
			}

			if (!RTXRunning)
			{
				// Both labels carry GNSSfunc.connectto, so the handler has to decide from the
				// state whether to connect or disconnect.
				if (connected)
					SetOneButton (But_connect,AATools.GetTrText("_disconnect","Disconnect"),"#GNP_DISCONNECT",GNSSfunc.connectto,enabled);
				else
					SetOneButton (But_connect,AATools.GetTrText("_connect","Connect To"),"#GNP_CONNECT",GNSSfunc.connectto,enabled);
			}


		}

		/// <summary>
		/// The last fix quality passed to UpdateSolution.
		/// </summary>
		private penmapcore.net.gpsquality solution;

		/// <summary>
		/// Set in RTX mode by SetConnectText or UpdateSolution. While true, SetConnectText leaves
		/// But_connect alone.
		/// </summary>
		bool RTXRunning=false;

		/// <summary>
		/// Only acts when a receiver exists and its correction mode is RTX. Otherwise only solution
		/// is updated.
		/// </summary>
		public void UpdateSolution(penmapcore.net.gpsquality fixqual, int fixtype)
		{
			bool enable;

			solution=fixqual;

			if (global.intface.gpsunit==null)
				return;

			if (global.intface.gpsunit.CorrParams.mode!=gpscorrmode.RTXMODE)
				return;
			
			RTXRunning=true;

			enable=true;

			if (global.intface.gpsunit.Running)
			{
				// RTX init is enabled only while the receiver is running and the quality is
				// AUTO_SINGLE or AUTO_RTXFLOAT.
				if (solution==gpsquality.AUTO_SINGLE ||solution==gpsquality.AUTO_RTXFLOAT)
					enable=true;
				else
					enable=false;
			}
			else
				enable=false;

			// Redraws only on the first call or when the enabled state flips. Example: two
			// AUTO_SINGLE updates in a row call SetOneButton once.
			if (firstSolution || enable!=lastenableinit) {
				firstSolution=false;
				lastenableinit=enable;
				SetOneButton(But_rtxinit,AATools.GetTrText("_RTX_init","RTX init"),"#INS_BASESET",GNSSfunc.rtxinit,enable);
			}
		}

		/// <summary>
		/// The enabled state last applied to But_rtxinit, compared on each update.
		/// </summary>
		bool lastenableinit;

		/// <summary>
		/// The label is the result of AATools.GetTrText for the button's full name and Text. The
		/// function code is stored as an int. An empty iconame keeps the current image, and enabled
		/// is applied last.
		/// </summary>
		protected void SetOneButton(SOL_O_PlainButton btn,string Text,string iconame ,GNSSfunc func ,bool enabled) 
		{
			btn.Text = (AATools.GetTrText(AATools.GetFullName(btn), Text));
			btn.ButtonFunction=(int)func;
			if (iconame!="") btn.image= global.ButtonIconStore.GetImageFromNameIfAvailable(iconame); 
			btn.Enabled=enabled;
		}
                        

		protected virtual void ProcessButtonClick(object sender, System.EventArgs e)
		{
		
			try
			{
				Control TheControl=(Control)(sender);
				TheControl.Focus();
				// Failures in focusing or capturing are ignored, so the event below is still
				// raised.
				Capture=true;
			}
			catch {}

			try
			{
				// A sender that is not a ROOT_Button throws here. A message appears only when
				// SOL_global.Reporting is set, and no event is raised.
				ROOT_Button sol=(ROOT_Button)sender;
				Send_GNSSPicker_Event((GNSSfunc)(sol.ButtonFunction));
			}
			catch (Exception ex)
			{  
				if (SOL_global.Reporting){MessageBox.Show(AATools.GetTrText("_gl_Exception")+ex.Message);}
			}
		}


		/// <summary>
		/// The title button's Click is wired here, and the call is passed on unchanged.
		/// </summary>
		private void Button_Click(object sender, System.EventArgs e)
		{
			ProcessButtonClick(sender,e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only disposes components when disposing is true. The base class always gets the
			// call.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LL_Title = new GalsaNor.SOL_O_PlainButton();
			this.But_calib = new GalsaNor.SOL_O_PlainButton();
			this.But_settings = new GalsaNor.SOL_O_PlainButton();
			this.But_stop = new GalsaNor.SOL_O_PlainButton();
			this.But_skyplot = new GalsaNor.SOL_O_PlainButton();
			this.But_Mode = new GalsaNor.SOL_O_PlainButton();
			this.But_connect = new GalsaNor.SOL_O_PlainButton();
			this.But_rtxinit = new GalsaNor.SOL_O_PlainButton();
			this.But_position = new GalsaNor.SOL_O_PlainButton();
			this.But_Bubble = new GalsaNor.SOL_O_PlainButton();
			this.SuspendLayout();
			// 
			// LL_Title
			// 
			this.LL_Title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.LL_Title.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.LL_Title.ContentMargin = ((byte)(8));
			this.LL_Title.Edge_Color = System.Drawing.Color.Gray;
			this.LL_Title.Edges_Horiz = true;
			this.LL_Title.Edges_Vert = true;
			this.LL_Title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.LL_Title.ForeColor = System.Drawing.Color.White;
			this.LL_Title.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.LL_Title.Location = new System.Drawing.Point(0, 0);
			this.LL_Title.Name = "LL_Title";
			this.LL_Title.Size = new System.Drawing.Size(232, 28);
			this.LL_Title.TabIndex = 28;
			this.LL_Title.Text = "GNSS Method";
			this.LL_Title.Click += new System.EventHandler(this.Button_Click);
			// 
			// But_calib
			// 
			this.But_calib.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_calib.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_calib.Edge_Color = System.Drawing.Color.Gray;
			this.But_calib.Edges_Horiz = true;
			this.But_calib.Edges_Vert = true;
			this.But_calib.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_calib.ForeColor = System.Drawing.Color.White;
			this.But_calib.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_calib.Location = new System.Drawing.Point(116, 94);
			this.But_calib.Name = "But_calib";
			this.But_calib.Size = new System.Drawing.Size(58, 66);
			this.But_calib.TabIndex = 25;
			this.But_calib.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// But_settings
			// 
			this.But_settings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_settings.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_settings.Edge_Color = System.Drawing.Color.Gray;
			this.But_settings.Edges_Horiz = true;
			this.But_settings.Edges_Vert = true;
			this.But_settings.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_settings.ForeColor = System.Drawing.Color.White;
			this.But_settings.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_settings.Location = new System.Drawing.Point(58, 94);
			this.But_settings.Name = "But_settings";
			this.But_settings.Size = new System.Drawing.Size(58, 66);
			this.But_settings.TabIndex = 24;
			this.But_settings.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// But_stop
			// 
			this.But_stop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_stop.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_stop.Edge_Color = System.Drawing.Color.Gray;
			this.But_stop.Edges_Horiz = true;
			this.But_stop.Edges_Vert = true;
			this.But_stop.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_stop.ForeColor = System.Drawing.Color.White;
			this.But_stop.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_stop.Location = new System.Drawing.Point(0, 94);
			this.But_stop.Name = "But_stop";
			this.But_stop.Size = new System.Drawing.Size(58, 66);
			this.But_stop.TabIndex = 23;
			this.But_stop.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// But_skyplot
			// 
			this.But_skyplot.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_skyplot.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_skyplot.Edge_Color = System.Drawing.Color.Gray;
			this.But_skyplot.Edges_Horiz = true;
			this.But_skyplot.Edges_Vert = true;
			this.But_skyplot.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_skyplot.ForeColor = System.Drawing.Color.White;
			this.But_skyplot.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_skyplot.Location = new System.Drawing.Point(58, 28);
			this.But_skyplot.Name = "But_skyplot";
			this.But_skyplot.Size = new System.Drawing.Size(58, 66);
			this.But_skyplot.TabIndex = 22;
			this.But_skyplot.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// But_Mode
			// 
			this.But_Mode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_Mode.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_Mode.Edge_Color = System.Drawing.Color.Gray;
			this.But_Mode.Edges_Horiz = true;
			this.But_Mode.Edges_Vert = true;
			this.But_Mode.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_Mode.ForeColor = System.Drawing.Color.White;
			this.But_Mode.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_Mode.Location = new System.Drawing.Point(116, 28);
			this.But_Mode.Name = "But_Mode";
			this.But_Mode.Size = new System.Drawing.Size(58, 66);
			this.But_Mode.TabIndex = 21;
			this.But_Mode.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// But_connect
			// 
			this.But_connect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_connect.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_connect.Edge_Color = System.Drawing.Color.Gray;
			this.But_connect.Edges_Horiz = true;
			this.But_connect.Edges_Vert = true;
			this.But_connect.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_connect.ForeColor = System.Drawing.Color.White;
			this.But_connect.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_connect.Location = new System.Drawing.Point(174, 28);
			this.But_connect.Name = "But_connect";
			this.But_connect.Size = new System.Drawing.Size(58, 66);
			this.But_connect.TabIndex = 20;
			this.But_connect.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// But_rtxinit
			// 
			this.But_rtxinit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_rtxinit.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_rtxinit.Edge_Color = System.Drawing.Color.Gray;
			this.But_rtxinit.Edges_Horiz = true;
			this.But_rtxinit.Edges_Vert = true;
			this.But_rtxinit.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_rtxinit.ForeColor = System.Drawing.Color.White;
			this.But_rtxinit.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_rtxinit.Location = new System.Drawing.Point(174, 28);
			this.But_rtxinit.Name = "But_rtxinit";
			this.But_rtxinit.Size = new System.Drawing.Size(58, 66);
			this.But_rtxinit.TabIndex = 20;
			this.But_rtxinit.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// But_position
			// 
			this.But_position.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_position.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_position.Edge_Color = System.Drawing.Color.Gray;
			this.But_position.Edges_Horiz = true;
			this.But_position.Edges_Vert = true;
			this.But_position.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_position.ForeColor = System.Drawing.Color.White;
			this.But_position.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_position.Location = new System.Drawing.Point(0, 28);
			this.But_position.Name = "But_position";
			this.But_position.Size = new System.Drawing.Size(58, 66);
			this.But_position.TabIndex = 19;
			this.But_position.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// But_Bubble
			// 
			this.But_Bubble.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_Bubble.ButtonFunction = 0;
			this.But_Bubble.ButtonID = -1;
			this.But_Bubble.ClickInterval = 200;
			this.But_Bubble.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.But_Bubble.ContentMargin = ((byte)(3));
			this.But_Bubble.Edge_Color = System.Drawing.Color.Gray;
			this.But_Bubble.Edges_Horiz = true;
			this.But_Bubble.Edges_Vert = true;
			this.But_Bubble.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.But_Bubble.ForeColor = System.Drawing.Color.White;
			this.But_Bubble.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.But_Bubble.Location = new System.Drawing.Point(174, 94);
			this.But_Bubble.Name = "But_Bubble";
			this.But_Bubble.Pushed = false;
			this.But_Bubble.RespondGroupChange = true;
			this.But_Bubble.SculptBold = false;
			this.But_Bubble.Sculpted = false;
			this.But_Bubble.SculptLength = 0;
			this.But_Bubble.ShowFocus = false;
			this.But_Bubble.Size = new System.Drawing.Size(58, 66);
			this.But_Bubble.TabIndex = 29;
			this.But_Bubble.Tag = "SOL_OBUTTON";
			this.But_Bubble.TextCentre = false;
			this.But_Bubble.Click += new System.EventHandler(this.ProcessButtonClick);
			// 
			// Picker_GNSS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.Controls.Add(this.LL_Title);
			this.Controls.Add(this.But_Bubble);
			this.Controls.Add(this.But_calib);
			this.Controls.Add(this.But_settings);
			this.Controls.Add(this.But_stop);
			this.Controls.Add(this.But_skyplot);
			this.Controls.Add(this.But_Mode);
			this.Controls.Add(this.But_connect);
			this.Controls.Add(this.But_rtxinit);
			this.Controls.Add(this.But_position);
			this.Name = "Picker_GNSS";
			this.Size = new System.Drawing.Size(232, 160);
			this.ResumeLayout(false);

		}
		#endregion

	}


	/// <summary>
	/// Carries the GNSSfunc of the pressed button from Send_GNSSPicker_Event to the subscribed
	/// handlers.
	/// </summary>
	public class GNSSPicker_EventArgs : EventArgs
	{
		public GNSSfunc gnsssel;

		public GNSSPicker_EventArgs(GNSSfunc sel)
		{
			gnsssel=sel;
		}
	}



}
