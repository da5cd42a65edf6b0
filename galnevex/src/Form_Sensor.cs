/*
 * A dialog for the sensor settings: the constructor copies the global sensor model, link settings,
 * port name, add or subtract choice, reference mode and level into fields and controls. Changing
 * the model list swaps intface.sensor at once. The link button opens a separate dialog that gets
 * cs and theportname, and copies results back only on OK. OK turns the radio and text state into
 * the public fields, and Cancel only sets the dialog result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;


namespace galnevex
{
	/// <summary>
	/// This dialog edits the sensor model, its link, the add or subtract choice and the reference
	/// level. It starts from the global sensor settings and reports the choices back through public
	/// fields.
	/// </summary>
	public class Form_Sensor : GalsaNor.AAForm
	{		
		/// <summary>
		/// This tracks the model list selection and falls back to NONE for any stored model other
		/// than HT100 or SIMULATOR.
		/// </summary>
		public penmapcore.net.SensorModel themodel;
		/// <summary>
		/// Seeded from the global Sensor_Add and rewritten only by OK from RB_AddHt.Checked.
		/// </summary>
		public bool addmode = false;
		/// <summary>
		/// Set on OK from RB_FIXEDref.Checked.
		/// </summary>
		public bool refmode = false; //false = GPS,  true =Fixed
		/// <summary>
		/// Starts as the global Sensor_RefLevel and is replaced on OK by the parsed text of
		/// numBoxPop1.
		/// </summary>
		public double refval = 0.0;
		
		/// <summary>
		/// Shown on but_comm and replaced only when the link dialog returns OK.
		/// </summary>
		public string theportname = "";
		/// <summary>
		/// A new comparams filled field by field in the constructor, so the dialog edits this
		/// object rather than the global link settings.
		/// </summary>
		public penmapcore.net.comparams cs = new penmapcore.net.comparams();
		/// <summary>
		/// Translated once when the form is created and used as the link dialog's title.
		/// </summary>
		string fc_title = GalsaNor.AATools.GetTrText("_serconf");
		
		/// <summary>
		/// The sensor property of this interface is replaced by model changes and opened by the
		/// Advanced button.
		/// </summary>
		penmapcore.net.intaface intface;
		penmapcore.net.buttonIconStore BIS;
		int theportindex;
		penmapcore.net.commsform_mode theformmode;
		
		
		
		public Form_Sensor(penmapcore.net.intaface iface)
		{
			this.intface = iface;
			// This creates every control, so it must run before the icons, list items and radio
			// states below are set.
			InitializeComponent();
			
			this.BIS = penmapcore.net.global.ButtonIconStore; //only need read, just use the same one as the main gui
			
			
			this.but_ok.image = this.BIS.GetImageFromNameIfAvailable("#M_OK");
			this.but_close.image = this.BIS.GetImageFromNameIfAvailable("#M_CANCEL");
			
			// The item order fixes the indexes: 0 is none, 1 is HT100 and 2 is Simulation. The
			// switches in the constructor and in but_model_SelectedIndexChanged depend on this
			// order.
			this.but_model.Items = new System.Collections.Generic.List<string>();
			this.but_model.Items.Add(GalsaNor.AATools.GetTrText("_gl_None"));
			this.but_model.Items.Add("HT100");
			this.but_model.Items.Add("Simulation");
			
			switch(penmapcore.net.global.Sensor_model)
			{
				case penmapcore.net.SensorModel.HT100:
				{
					this.themodel = penmapcore.net.SensorModel.HT100;
					this.but_model.SelectedIndex = 1;
					break;
				}
				case penmapcore.net.SensorModel.SIMULATOR:
				{
					this.themodel = penmapcore.net.SensorModel.SIMULATOR;
					this.but_model.SelectedIndex = 2;
					break;
				}
				default:
				{
					this.themodel = penmapcore.net.SensorModel.NONE;
					this.but_model.SelectedIndex = 0;
					break;
				}
			}
			
			//store copies
			this.cs.bluetooth 	= penmapcore.net.global.Sensor_portBT;
			// The dialog reads these globals but never writes them.
			this.cs.baud 		= penmapcore.net.global.Sensor_baud;
			this.cs.data 		= penmapcore.net.global.Sensor_data;
			this.cs.parity 		= penmapcore.net.global.Sensor_parity;
			this.cs.stop 		= penmapcore.net.global.Sensor_stop;
			this.cs.flow 		= penmapcore.net.global.Sensor_flow;
			
			this.set_but_comm_Text(penmapcore.net.global.Sensor_portname);
			this.theportname = penmapcore.net.global.Sensor_portname;
			
			this.addmode = penmapcore.net.global.Sensor_Add;
			// Both buttons are set so that exactly one shows checked, whatever their starting
			// state.
			this.RB_AddHt.Checked = this.addmode;
			this.RB_SubHt.Checked = !this.addmode;
			
			
			this.refmode = penmapcore.net.global.Sensor_UseRef;
			// RB_GPSref is the inverse of refmode: false means satellite height and true means the
			// fixed level.
			this.RB_GPSref.Checked = !this.refmode;
			this.RB_FIXEDref.Checked = this.refmode;
			
			this.refval = penmapcore.net.global.Sensor_RefLevel;
			// This is shown with two decimals in expCult, so 12.3456 appears as "12.35". If the
			// text is left unchanged, that rounded value is what OK reads back.
			this.numBoxPop1.Text = this.refval.ToString("F2", penmapcore.net.global.expCult);
		}
		
		/// <summary>
		/// This runs on a language change so the unit suffix next to the level box follows the
		/// current survey unit.
		/// </summary>
		protected override bool AdditionalManualTranslation()
		{
			// Change any per-instance non-static strings to new language
			
			this.label_refunit.Text = penmapcore.net.global.intface.GetSurveyUnitSuffix();
			
			return true;
		}
		
		/// <summary>
		/// Called only after the link dialog returns OK, so label_coms shows nothing from the
		/// constructor.
		/// </summary>
		void UpdateSerialDisplay()
		{
			label_coms.Text = cs.ToString();
		}
		
		/// <summary>
		/// Picking a different model replaces intface.sensor at once with a new instance of that type, before
		/// OK is pressed. Closing with Cancel does not put the earlier sensor back.
		/// </summary>
		void but_model_SelectedIndexChanged(object sender,GalsaNor.Sol_ListButtonEventArgs fe)
		{
			// Each case keeps the held sensor when its Model already matches the choice, and
			// otherwise drops it and creates the matching type. For example, picking index 1 while
			// a simulator is held finds Model SIMULATOR, sets the sensor to null and creates a
			// Sensor_HT100.
			switch(fe.NewIndex)
			{
				case 1:
				{
					if(intface.sensor != null)
					{
						{
							if(intface.sensor.Model != penmapcore.net.SensorModel.HT100) intface.sensor = null;
						}
					}
					
					if(intface.sensor == null) intface.sensor = new penmapcore.net.Sensor_HT100(intface);
					
					this.themodel = penmapcore.net.SensorModel.HT100;
				
					break;
				}
				
				case 2:
				{
					if(intface.sensor != null)
					{
						{
							if(intface.sensor.Model != penmapcore.net.SensorModel.SIMULATOR) intface.sensor = null;
						}
					}
					
					if(intface.sensor == null) intface.sensor = new penmapcore.net.Sensor_Simul(intface);
					
					this.themodel = penmapcore.net.SensorModel.SIMULATOR;
					break;
				}
				// Index 0 and any index other than 1 or 2 land here and create a plain Sensor.
				default:
				{
					if(intface.sensor != null)
					{
						{
							if(intface.sensor.Model != penmapcore.net.SensorModel.NONE) intface.sensor = null;
						}
					}
					
					if(intface.sensor == null) intface.sensor = new penmapcore.net.Sensor(intface);
					this.themodel = penmapcore.net.SensorModel.NONE;
					break;
				}
			}
			
			
			
		}
		/// <summary>
		/// OK only copies the radio and text state into the public fields. The caller reads
		/// addmode, refmode, refval, cs, theportname and themodel, and nothing global is written
		/// here.
		/// </summary>
		void but_ok_Click(object sender, System.EventArgs e)
		{
			// The radio buttons have no handlers, so the add and reference fields change only
			// here.
			this.addmode = this.RB_AddHt.Checked;
			this.refmode = this.RB_FIXEDref.Checked;
			// The stored global level is passed as the second argument, next to the typed text.
			this.refval = penmapcore.net.primitives.getdouble(this.numBoxPop1.Text,penmapcore.net.global.Sensor_RefLevel);
			
			// Setting DialogResult closes the modal dialog and hands the fields to the caller.
			this.DialogResult = DialogResult.OK;
		}
		void but_close_Click(object sender, System.EventArgs e)
		{
			// The public fields keep their constructor values, apart from cs and theportname if
			// the link dialog already returned OK.
			this.DialogResult = DialogResult.Cancel;
		}
		
		void but_comm_Click(object sender, System.EventArgs e)
		{
			// The form gets the working cs, the current port name, the translated title, the fixed
			// caption "Port" and theformmode.
			penmapcore.net.form_commsform ss = new penmapcore.net.form_commsform(this.intface,this.cs,this.theportname,
			                                                                     this.fc_title,
			                                                                     "Port",
			                                                                     this.theformmode);
			
			// The new link settings and port name are taken only when the dialog returns OK.
			// Otherwise cs and theportname keep their values.
			if(penmapcore.net.global.Show_Dialog(ss) == DialogResult.OK)
				{
					
					this.cs.CopyFrom(ss.new_settings);
						
					// Stored alongside the name, but nothing in this form reads it.
					this.theportindex = ss.newportindex;
					this.theportname = ss.portnameback;
					this.set_but_comm_Text(this.theportname);
					
					this.cs.CopyFrom(ss.new_settings);
					
					// Refreshes the summary label from the updated cs.
					this.UpdateSerialDisplay();
				}
		}
		
		/// <summary>
		/// Refresh repaints the button right away, so the new port name shows before the link
		/// dialog's handler returns.
		/// </summary>
		private void set_but_comm_Text(string newtext)
		{
			this.but_comm.Text = newtext;
			this.but_comm.Refresh();
		}
		
		
		/// <summary>
		/// This opens the configuration of the sensor currently held by intface. That may be one
		/// just created by a model change in this dialog.
		/// </summary>
		void but_adv_Click(object sender, EventArgs e)
		{
			// With no sensor held, the Advanced button does nothing.
			if(intface.sensor != null)
			{
				intface.sensor.ShowConfigForm();
			}
		}

	
		
		void but_test_Click(object sender, System.EventArgs e)
		{			
			
		}
		
		
		void but_x_Click(object sender, System.EventArgs e)
		{			
			
		}

		/// <summary>
		/// Disposing components releases the labels and controls created with that container,
		/// before the base form cleans up the rest.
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
    	
    	#region Windows Form Designer generated code
    	
    	
    	
    	/// <summary>
    	/// This method is required for Windows Forms designer support.
    	/// Do not change the method contents inside the source code editor. The Forms designer might
    	/// not be able to load this method if it was changed manually.
    	/// </summary>
    	private void InitializeComponent()
    	{
    		this.components = new System.ComponentModel.Container();
    		this.label_model = new GalsaNor.AALabel(this.components);
    		this.label_comm = new GalsaNor.AALabel(this.components);
    		this.label_coms = new GalsaNor.AALabel(this.components);
    		this.but_adv = new GalsaNor.SOL_O_RoundRectButton();
    		this.but_comm = new GalsaNor.SOL_O_RoundRectButton();
    		this.but_model = new GalsaNor.SOL_ListButton(this.components);
    		this.but_ok = new GalsaNor.SOL_O_RoundRectButtonCol();
    		this.but_close = new GalsaNor.SOL_O_RoundRectButtonCol();
    		this.RB_AddHt = new GalsaNor.AARadioButton(this.components);
    		this.RB_SubHt = new GalsaNor.AARadioButton(this.components);
    		this.panel2 = new System.Windows.Forms.Panel();
    		this.panel1 = new System.Windows.Forms.Panel();
    		this.RB_FIXEDref = new GalsaNor.AARadioButton(this.components);
    		this.RB_GPSref = new GalsaNor.AARadioButton(this.components);
    		this.numBoxPop1 = new penmapcore.net.NumBoxPop(this.components);
    		this.label_refunit = new GalsaNor.AALabel(this.components);
    		this.panel2.SuspendLayout();
    		this.panel1.SuspendLayout();
    		this.SuspendLayout();
    		// 
    		// label_model
    		// 
    		this.label_model.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.label_model.ForeColor = System.Drawing.Color.Black;
    		this.label_model.Location = new System.Drawing.Point(0, 2);
    		this.label_model.Name = "label_model";
    		this.label_model.Size = new System.Drawing.Size(90, 32);
    		this.label_model.Text = "Model:";
    		this.label_model.TextAlign = System.Drawing.ContentAlignment.TopRight;
    		// 
    		// label_comm
    		// 
    		this.label_comm.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.label_comm.ForeColor = System.Drawing.Color.Black;
    		this.label_comm.Location = new System.Drawing.Point(0, 38);
    		this.label_comm.Name = "label_comm";
    		this.label_comm.Size = new System.Drawing.Size(90, 32);
    		this.label_comm.Text = "Connection:";
    		this.label_comm.TextAlign = System.Drawing.ContentAlignment.TopRight;
    		// 
    		// label_coms
    		// 
    		this.label_coms.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.label_coms.ForeColor = System.Drawing.Color.DarkBlue;
    		this.label_coms.Location = new System.Drawing.Point(3, 70);
    		this.label_coms.Name = "label_coms";
    		this.label_coms.Size = new System.Drawing.Size(233, 20);
    		this.label_coms.TextAlign = System.Drawing.ContentAlignment.TopRight;
    		// 
    		// but_adv
    		// 
    		this.but_adv.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.but_adv.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
    		this.but_adv.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
    		this.but_adv.ForeColor = System.Drawing.Color.Black;
    		this.but_adv.Location = new System.Drawing.Point(3, 170);
    		this.but_adv.Name = "but_adv";
    		this.but_adv.Size = new System.Drawing.Size(75, 40);
    		this.but_adv.TabIndex = 57;
    		this.but_adv.Text = "Advanced";
    		this.but_adv.Click += new System.EventHandler(this.but_adv_Click);
    		// 
    		// but_comm
    		// 
    		this.but_comm.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.but_comm.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
    		this.but_comm.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
    		this.but_comm.ForeColor = System.Drawing.Color.Black;
    		this.but_comm.Location = new System.Drawing.Point(93, 38);
    		this.but_comm.Name = "but_comm";
    		this.but_comm.Sculpted = true;
    		this.but_comm.SculptLength = 8;
    		this.but_comm.Size = new System.Drawing.Size(143, 32);
    		this.but_comm.TabIndex = 55;
    		this.but_comm.Click += new System.EventHandler(this.but_comm_Click);
    		// 
    		// but_model
    		// 
    		this.but_model.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.but_model.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
    		this.but_model.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
    		this.but_model.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
    		this.but_model.ForeColor = System.Drawing.Color.Black;
    		this.but_model.Location = new System.Drawing.Point(93, 2);
    		this.but_model.Name = "but_model";
    		this.but_model.Sculpted = true;
    		this.but_model.SculptLength = 8;
    		this.but_model.Size = new System.Drawing.Size(144, 32);
    		this.but_model.TabIndex = 47;
    		this.but_model.SelectedIndexChanged += new GalsaNor.SOL_ListButton.SelectedIndexChangedHandler(this.but_model_SelectedIndexChanged);
    		// 
    		// but_ok
    		// 
    		this.but_ok.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.but_ok.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
    		this.but_ok.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
    		this.but_ok.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
    		this.but_ok.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
    		this.but_ok.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
    		this.but_ok.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
    		this.but_ok.Location = new System.Drawing.Point(151, 170);
    		this.but_ok.Name = "but_ok";
    		this.but_ok.Size = new System.Drawing.Size(40, 40);
    		this.but_ok.TabIndex = 33;
    		this.but_ok.Click += new System.EventHandler(this.but_ok_Click);
    		// 
    		// but_close
    		// 
    		this.but_close.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.but_close.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
    		this.but_close.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
    		this.but_close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
    		this.but_close.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
    		this.but_close.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
    		this.but_close.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
    		this.but_close.Location = new System.Drawing.Point(196, 170);
    		this.but_close.Name = "but_close";
    		this.but_close.Size = new System.Drawing.Size(40, 40);
    		this.but_close.TabIndex = 32;
    		this.but_close.Click += new System.EventHandler(this.but_close_Click);
    		// 
    		// RB_AddHt
    		// 
    		this.RB_AddHt.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
    		this.RB_AddHt.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
    		this.RB_AddHt.ForeColor = System.Drawing.Color.DarkBlue;
    		this.RB_AddHt.Location = new System.Drawing.Point(3, 1);
    		this.RB_AddHt.Name = "RB_AddHt";
    		this.RB_AddHt.Size = new System.Drawing.Size(116, 24);
    		this.RB_AddHt.TabIndex = 60;
    		this.RB_AddHt.Text = "Add";
    		// 
    		// RB_SubHt
    		// 
    		this.RB_SubHt.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
    		this.RB_SubHt.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
    		this.RB_SubHt.ForeColor = System.Drawing.Color.DarkBlue;
    		this.RB_SubHt.Location = new System.Drawing.Point(121, 1);
    		this.RB_SubHt.Name = "RB_SubHt";
    		this.RB_SubHt.Size = new System.Drawing.Size(116, 24);
    		this.RB_SubHt.TabIndex = 61;
    		this.RB_SubHt.Text = "Subtract";
    		// 
    		// panel2
    		// 
    		this.panel2.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.panel2.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
    		this.panel2.Controls.Add(this.RB_SubHt);
    		this.panel2.Controls.Add(this.RB_AddHt);
    		this.panel2.Location = new System.Drawing.Point(0, 142);
    		this.panel2.Name = "panel2";
    		this.panel2.Size = new System.Drawing.Size(240, 26);
    		// 
    		// panel1
    		// 
    		this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.panel1.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
    		this.panel1.Controls.Add(this.label_refunit);
    		this.panel1.Controls.Add(this.numBoxPop1);
    		this.panel1.Controls.Add(this.RB_FIXEDref);
    		this.panel1.Controls.Add(this.RB_GPSref);
    		this.panel1.Location = new System.Drawing.Point(0, 90);
    		this.panel1.Name = "panel1";
    		this.panel1.Size = new System.Drawing.Size(240, 52);
    		// 
    		// RB_FIXEDref
    		// 
    		this.RB_FIXEDref.ForeColor = System.Drawing.Color.Black;
    		this.RB_FIXEDref.Location = new System.Drawing.Point(3, 26);
    		this.RB_FIXEDref.Name = "RB_FIXEDref";
    		this.RB_FIXEDref.Size = new System.Drawing.Size(134, 24);
    		this.RB_FIXEDref.TabIndex = 61;
    		this.RB_FIXEDref.Text = "Apply to fixed level";
    		// 
    		// RB_GPSref
    		// 
    		this.RB_GPSref.ForeColor = System.Drawing.Color.Black;
    		this.RB_GPSref.Location = new System.Drawing.Point(3, 1);
    		this.RB_GPSref.Name = "RB_GPSref";
    		this.RB_GPSref.Size = new System.Drawing.Size(116, 24);
    		this.RB_GPSref.TabIndex = 60;
    		this.RB_GPSref.Text = "Apply to GPS level";
    		// 
    		// numBoxPop1
    		// 
    		this.numBoxPop1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
    		this.numBoxPop1.ForeColor = System.Drawing.Color.Black;
    		this.numBoxPop1.Location = new System.Drawing.Point(137, 26);
    		this.numBoxPop1.Name = "numBoxPop1";
    		this.numBoxPop1.Size = new System.Drawing.Size(75, 24);
    		this.numBoxPop1.TabIndex = 62;
    		// 
    		// label_refunit
    		// 
    		this.label_refunit.Anchor = System.Windows.Forms.AnchorStyles.None;
    		this.label_refunit.ForeColor = System.Drawing.Color.Black;
    		this.label_refunit.Location = new System.Drawing.Point(213, 35);
    		this.label_refunit.Name = "label_refunit";
    		this.label_refunit.Size = new System.Drawing.Size(25, 15);
    		this.label_refunit.Text = "Model:";
    		this.label_refunit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
    		// 
    		// Form_Sensor
    		// 
    		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    		this.AutoScroll = true;
    		this.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
    		this.ClientSize = new System.Drawing.Size(240, 214);
    		this.ControlBox = false;
    		this.Controls.Add(this.panel1);
    		this.Controls.Add(this.panel2);
    		this.Controls.Add(this.label_coms);
    		this.Controls.Add(this.but_adv);
    		this.Controls.Add(this.but_comm);
    		this.Controls.Add(this.label_comm);
    		this.Controls.Add(this.but_model);
    		this.Controls.Add(this.label_model);
    		this.Controls.Add(this.but_ok);
    		this.Controls.Add(this.but_close);
    		this.MinimizeBox = false;
    		this.Name = "Form_Sensor";
    		this.Text = "Sensor";
    		this.panel2.ResumeLayout(false);
    		this.panel1.ResumeLayout(false);
    		this.ResumeLayout(false);
    	}
    	
    	#endregion
    	/// <summary>
    	/// Created in InitializeComponent and handed to most custom controls, and disposed in
    	/// Dispose.
    	/// </summary>
    	private IContainer components;
    	private GalsaNor.SOL_O_RoundRectButtonCol but_ok;
    	private GalsaNor.SOL_O_RoundRectButtonCol but_close;
    	private GalsaNor.SOL_ListButton but_model;
    	private GalsaNor.AALabel label_model;
    	private GalsaNor.AALabel label_comm;
    	private GalsaNor.SOL_O_RoundRectButton but_comm;
    	private GalsaNor.SOL_O_RoundRectButton but_adv;
    	private GalsaNor.AALabel label_coms;
    	private GalsaNor.AARadioButton RB_AddHt;
    	private GalsaNor.AARadioButton RB_SubHt;
    	private System.Windows.Forms.Panel panel2;
    	private System.Windows.Forms.Panel panel1;
    	private GalsaNor.AARadioButton RB_FIXEDref;
    	private GalsaNor.AARadioButton RB_GPSref;
    	private penmapcore.net.NumBoxPop numBoxPop1;
    	private GalsaNor.AALabel label_refunit;
	}
}
