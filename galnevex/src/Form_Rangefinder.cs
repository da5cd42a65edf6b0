/*
 * Shows a settings dialog for choosing a rangefinder instrument, setting its serial connection,
 * and editing the declination, convergence, GMA and pole height held in @global. The constructor
 * loads the saved values and fills the instrument list with a "None" entry followed by every
 * instrument flagged as a rangefinder, then selects the one matching @global.ins2type. Choosing
 * another entry replaces @global.inst2, and sercom follows it. The insetup flag stops the change
 * handlers from acting until the constructor finishes. OK writes the four values back, saves them,
 * saves the connection settings and records the chosen instrument in config.
 */
using GalsaNor;


namespace galnevex
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using penmapcore.net;


	public class Form_Rangefinder : AAForm
	{
		private buttonIconStore BIS;
		private static BaseTerm sercom;
		private intaface intface; // the interface back down into the C libraries

		public Form_Rangefinder(intaface iface)
		{
			intface = iface;
			InitializeComponent();
			BIS = @global.ButtonIconStore;

			but_ok.image = BIS.GetImageFromNameIfAvailable("#M_OK");
			but_close.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");

			numBox_declin.padtype = Keypadtype.UKBUTTONPAD;
			numBox_conver.padtype = Keypadtype.UKBUTTONPAD;
			numBox_gma.padtype = Keypadtype.UKBUTTONPAD;
			numBox_ht.padtype = Keypadtype.UKBUTTONPAD;

			// Entry 0 is "None", which is the fallback selection when the current instrument's
			// name is not in the list.
			but_make.Items.Add(AATools.GetTrText("_gl_None"));
			// Setting Text raises TextChanged, but calcGMA does nothing while insetup is true, so
			// the stored GMA is shown rather than recalculated.
			numBox_declin.Text = @global.RFdeclination.ToString("F1");
			numBox_conver.Text = @global.RFconvergence.ToString("F1");
			numBox_gma.Text = @global.RFgma.ToString("F1");
			numBox_ht.Text = @global.RFpoleht.ToString("F3");

			// If the parameter list can't be obtained, the list holds only "None" and no selection
			// is made.
			if (primitives.GetInstrumentParameterList(ref insts))
			{
				foreach (instparameters inst in insts)
				{
					if (inst.rangefinder)
					{
						but_make.Items.Add(inst.name);
					}
				}

				string currentinst="";
				currentinst = primitives.GetInstrumentName(@global.ins2type); // make a note of which we were using
				sercom = @global.inst2;

				if (sercom != null)
				{
					set_but_comm_Text(sercom.settings.port);

					// The receiver type gets fixed connection settings in
					// but_make_SelectedIndexChanged, so its port button is disabled.
					if (@global.ins2type == (int)primitives.Instruments.RECEIVER)
					{
						but_comm.Enabled = false;
					}
					else
					{
						but_comm.Enabled = true;
					}
				}

				int selindex = 0;
				// Linear search by name. With items "None", "A", "B" and current "B", selindex
				// becomes 2; an empty name keeps 0.
				if (currentinst.Length > 0)
				{
					int item = 0;
					foreach (string listitem in but_make.Items)
					{
						if (currentinst == listitem)
						{
							selindex = item;
							break;
						}
						item++;
					}
				}
				// This runs while insetup is still true, so the selection handler ignores this
				// programmatic change.
				but_make.SelectedIndex = selindex;
			}

			insetup = false;
		}

		bool insetup = true;
		ArrayList insts = new ArrayList();
		/// <summary>
		/// Set by but_make_SelectedIndexChanged and saved under "Instrument2" when OK is pressed.
		/// </summary>
		string currentinst = "";

		/// <summary>
		/// Gives each keypad popup the translated text of its label as a title.
		/// </summary>
		protected override bool AdditionalManualTranslation()
		{
			numBox_declin.poptitle = label_declin.Text;
			numBox_conver.poptitle = label_conver.Text;
			numBox_gma.poptitle = label_gma.Text;
			numBox_ht.poptitle = label_ht.Text;
			return true;
		}

		private void set_but_comm_Text(string newtext)
		{
			but_comm.Text = newtext;
			but_comm.Refresh();
		}


		private void but_comm_Click(object sender, EventArgs e)
		{
			if (sercom != null)
			{
				// The dialog edits the settings in place through ref, and the new port is shown
				// afterwards.
				intface.primary_comms_dialog(ref sercom.settings);
				set_but_comm_Text(sercom.settings.port);
			}
		}


		private void but_ok_Click(object sender, EventArgs e)
		{
			// GMA is read from its own box, which has no change handler, so a value typed by hand
			// after the automatic calculation is the one saved.
			@global.RFdeclination = primitives.getdouble(numBox_declin.Text, 0);
			@global.RFconvergence = primitives.getdouble(numBox_conver.Text, 0);
			@global.RFgma = primitives.getdouble(numBox_gma.Text, 0);
			@global.RFpoleht = primitives.getdouble(numBox_ht.Text, 0);
			@global.saveRFadjust();

			if (sercom != null) sercom.SaveSettings();
			config.UpdateEntry("Instrument2", currentinst);

			DialogResult = DialogResult.OK;
		}

		private void but_close_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// GMA is declination minus convergence, shown to one decimal. For example, 2.5 and 0.8
		/// give "1.7".
		/// </summary>
		private void calcGMA()
		{
			if (!insetup)
			{
				double dec = primitives.getdouble(numBox_declin.Text, 0);
				double conv = primitives.getdouble(numBox_conver.Text, 0);
				double gma = dec - conv;
				numBox_gma.Text = gma.ToString("F1");
			}
		}

		private void numBox_declin_TextChanged(object sender, EventArgs e)
		{
			calcGMA();
		}

		private void numBox_conver_TextChanged(object sender, EventArgs e)
		{
			calcGMA();
		}

		private void but_make_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs e)
		{
			if (!insetup)
			{
				int selindex = but_make.SelectedIndex;
				currentinst = but_make.Items[selindex];
				int index = primitives.GetInstrumentKey(currentinst);
				primitives.GetInstrumentParameterList();

				// Picking the type already in use leaves the open instrument untouched.
				if (index == @global.ins2type)
				{
					return; // no change
				}

				instrum inst2 = primitives.getrangefinderinst(index); 

				// No instrument could be created, so a message is shown and the entry named for
				// the current type is selected again. That selection raises this handler once
				// more, and it returns at the no-change check.
				if (inst2 == null)
				{
					string hed = international.GetString("gp_noinstrumtitle");
					string mes = international.GetString("gp_noinstrum");
					tempmessage message = new tempmessage(hed, mes, 2);
					message.Show();
					string def = "";
					def = primitives.GetInstrumentName(@global.ins2type);
					selindex = 0;
					foreach (string item in but_make.Items)
					{
						if (def == item) break;
						selindex++;
					}

					if (selindex >= 0)
					{
						this.but_make.SelectedIndex = selindex; // put it back the way it was
						return;
					}
				}
				else
				{
					// The old instrument is closed before it is replaced, so only one stays open.
					// sercom is then pointed at the new one, so the port button and OK act on it.
					if (@global.inst2 != null) @global.inst2.Close();
					@global.ins2type = index;
					@global.inst2 = inst2;
					sercom = @global.inst2; 

					instparameters pars = primitives.GetInstrumentParameters(currentinst);

					// Without parameters no defaults can be applied, so the port text is cleared.
					if (pars == null)
					{
						set_but_comm_Text("");
						return;
					}

					// A receiver is forced to COM6 at 38400 baud, 8 data bits, one stop bit and no
					// parity. Its port button is disabled so these settings can't be changed here.
					if (@global.ins2type == (int)primitives.Instruments.RECEIVER)
					{
						if (inst2.settings != null) inst2.settings.port = "COM6";
						pars.baud = 38400;
						pars.data_bits = 8;
						pars.stop_bits = System.IO.Ports.StopBits.One;
						pars.parity = System.IO.Ports.Parity.None;
						but_comm.Enabled = false;
					}
					else
					{
						but_comm.Enabled = true;
					}

					// The parameters become the defaults, and the resulting port is then shown.
					sercom.DefaultSettings(pars);
					set_but_comm_Text(sercom.settings.port);
				}
			}
		}



		#region Windows Form Designer generated the code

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
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label_coms = new GalsaNor.AALabel(this.components);
			this.but_comm = new GalsaNor.SOL_O_RoundRectButton();
			this.label_comm = new GalsaNor.AALabel(this.components);
			this.but_make = new GalsaNor.SOL_ListButton(this.components);
			this.label_make = new GalsaNor.AALabel(this.components);
			this.but_ok = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_close = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.label_declin = new GalsaNor.AALabel(this.components);
			this.label_conver = new GalsaNor.AALabel(this.components);
			this.label_gma = new GalsaNor.AALabel(this.components);
			this.numBox_declin = new penmapcore.net.NumBoxPop(this.components);
			this.numBox_conver = new penmapcore.net.NumBoxPop(this.components);
			this.numBox_gma = new penmapcore.net.NumBoxPop(this.components);
			this.label_ht = new GalsaNor.AALabel(this.components);
			this.numBox_ht = new penmapcore.net.NumBoxPop(this.components);
			this.SuspendLayout();
			// 
			// label_coms
			// 
			this.label_coms.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.label_coms.ForeColor = System.Drawing.Color.DarkBlue;
			this.label_coms.Location = new System.Drawing.Point(96, 69);
			this.label_coms.Name = "label_coms";
			this.label_coms.Size = new System.Drawing.Size(142, 32);
			this.label_coms.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// but_comm
			// 
			this.but_comm.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (232)))), ((int) (((byte) (232)))), ((int) (((byte) (232)))));
			this.but_comm.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.but_comm.ForeColor = System.Drawing.Color.Black;
			this.but_comm.Location = new System.Drawing.Point(3, 69);
			this.but_comm.Name = "but_comm";
			this.but_comm.Sculpted = true;
			this.but_comm.SculptLength = 8;
			this.but_comm.Size = new System.Drawing.Size(90, 32);
			this.but_comm.TabIndex = 63;
			this.but_comm.Click += new System.EventHandler(this.but_comm_Click);
			// 
			// label_comm
			// 
			this.label_comm.Location = new System.Drawing.Point(3, 53);
			this.label_comm.Name = "label_comm";
			this.label_comm.Size = new System.Drawing.Size(90, 15);
			this.label_comm.Text = "Connection:";
			// 
			// but_make
			// 
			this.but_make.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.but_make.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (232)))), ((int) (((byte) (232)))), ((int) (((byte) (232)))));
			this.but_make.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_make.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.but_make.ForeColor = System.Drawing.Color.Black;
			this.but_make.Location = new System.Drawing.Point(2, 17);
			this.but_make.Name = "but_make";
			this.but_make.Sculpted = true;
			this.but_make.SculptLength = 8;
			this.but_make.Size = new System.Drawing.Size(236, 32);
			this.but_make.TabIndex = 62;
			this.but_make.SelectedIndexChanged += new GalsaNor.SOL_ListButton.SelectedIndexChangedHandler(this.but_make_SelectedIndexChanged);
			// 
			// label_make
			// 
			this.label_make.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.label_make.Location = new System.Drawing.Point(2, 1);
			this.label_make.Name = "label_make";
			this.label_make.Size = new System.Drawing.Size(236, 15);
			this.label_make.Text = "Rangefinder:";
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
			this.but_ok.Location = new System.Drawing.Point(151, 169);
			this.but_ok.Name = "but_ok";
			this.but_ok.Size = new System.Drawing.Size(40, 40);
			this.but_ok.TabIndex = 61;
			this.but_ok.Click += new System.EventHandler(this.but_ok_Click);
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
			this.but_close.Location = new System.Drawing.Point(196, 169);
			this.but_close.Name = "but_close";
			this.but_close.Size = new System.Drawing.Size(40, 40);
			this.but_close.TabIndex = 60;
			this.but_close.Click += new System.EventHandler(this.but_close_Click);
			// 
			// label_declin
			// 
			this.label_declin.Location = new System.Drawing.Point(3, 111);
			this.label_declin.Name = "label_declin";
			this.label_declin.Size = new System.Drawing.Size(76, 16);
			this.label_declin.Text = "Declination:";
			// 
			// label_conver
			// 
			this.label_conver.Location = new System.Drawing.Point(82, 111);
			this.label_conver.Name = "label_conver";
			this.label_conver.Size = new System.Drawing.Size(76, 16);
			this.label_conver.Text = "Convergence:";
			// 
			// label_gma
			// 
			this.label_gma.Location = new System.Drawing.Point(161, 111);
			this.label_gma.Name = "label_gma";
			this.label_gma.Size = new System.Drawing.Size(76, 16);
			this.label_gma.Text = "GMA:";
			// 
			// numBox_declin
			// 
			this.numBox_declin.Font = new System.Drawing.Font("Tahoma", 12F);
			this.numBox_declin.Location = new System.Drawing.Point(3, 129);
			this.numBox_declin.Name = "numBox_declin";
			this.numBox_declin.Size = new System.Drawing.Size(76, 28);
			this.numBox_declin.TabIndex = 72;
			this.numBox_declin.TextChanged += new System.EventHandler(this.numBox_declin_TextChanged);
			// 
			// numBox_conver
			// 
			this.numBox_conver.Font = new System.Drawing.Font("Tahoma", 12F);
			this.numBox_conver.Location = new System.Drawing.Point(82, 129);
			this.numBox_conver.Name = "numBox_conver";
			this.numBox_conver.Size = new System.Drawing.Size(76, 28);
			this.numBox_conver.TabIndex = 73;
			this.numBox_conver.TextChanged += new System.EventHandler(this.numBox_conver_TextChanged);
			// 
			// numBox_gma
			// 
			this.numBox_gma.Font = new System.Drawing.Font("Tahoma", 12F);
			this.numBox_gma.Location = new System.Drawing.Point(161, 129);
			this.numBox_gma.Name = "numBox_gma";
			this.numBox_gma.Size = new System.Drawing.Size(76, 28);
			this.numBox_gma.TabIndex = 74;
			// 
			// label_ht
			// 
			this.label_ht.Location = new System.Drawing.Point(3, 163);
			this.label_ht.Name = "label_ht";
			this.label_ht.Size = new System.Drawing.Size(133, 16);
			this.label_ht.Text = "Instrument Ht:";
			// 
			// numBox_ht
			// 
			this.numBox_ht.Font = new System.Drawing.Font("Tahoma", 12F);
			this.numBox_ht.Location = new System.Drawing.Point(3, 181);
			this.numBox_ht.Name = "numBox_ht";
			this.numBox_ht.Size = new System.Drawing.Size(76, 28);
			this.numBox_ht.TabIndex = 83;
			// 
			// Form_Rangefinder
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (165)))), ((int) (((byte) (165)))), ((int) (((byte) (165)))));
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.ControlBox = false;
			this.Controls.Add(this.numBox_ht);
			this.Controls.Add(this.label_ht);
			this.Controls.Add(this.numBox_gma);
			this.Controls.Add(this.numBox_conver);
			this.Controls.Add(this.numBox_declin);
			this.Controls.Add(this.label_gma);
			this.Controls.Add(this.label_conver);
			this.Controls.Add(this.label_declin);
			this.Controls.Add(this.label_coms);
			this.Controls.Add(this.but_comm);
			this.Controls.Add(this.label_comm);
			this.Controls.Add(this.but_make);
			this.Controls.Add(this.label_make);
			this.Controls.Add(this.but_ok);
			this.Controls.Add(this.but_close);
			this.MinimizeBox = false;
			this.Name = "Form_Rangefinder";
			this.Text = "Rangefinder Settings";
			this.ResumeLayout(false);

		}
		#endregion

		private GalsaNor.AALabel label_coms;
		private GalsaNor.SOL_O_RoundRectButton but_comm;
		private GalsaNor.AALabel label_comm;
		private GalsaNor.SOL_ListButton but_make;
		private GalsaNor.AALabel label_make;
		private GalsaNor.SOL_O_RoundRectButtonCol but_ok;
		private GalsaNor.SOL_O_RoundRectButtonCol but_close;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private GalsaNor.AALabel label_declin;
		private GalsaNor.AALabel label_conver;
		private GalsaNor.AALabel label_gma;
		private penmapcore.net.NumBoxPop numBox_declin;
		private penmapcore.net.NumBoxPop numBox_conver;
		private penmapcore.net.NumBoxPop numBox_gma;
		private GalsaNor.AALabel label_ht;
		private penmapcore.net.NumBoxPop numBox_ht;
	}
}
