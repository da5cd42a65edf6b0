/*
 * Lets the user choose the make, model and connection of a total station, either the primary
 * instrument (ts7 globals, intface.TSunit) or the secondary one (tsrf7 globals, intface.TSRFunit).
 * The constructor reads the stored make and model from the global settings, then calls SetByMake.
 * SetByMake rebuilds the model list, coerces the model to one the list shows and reloads the
 * matching connection settings into cs (serial) or trm (SDK). Choices in the make or model list go
 * back through SetByMake. The connection, Advanced and Test buttons first hand the current
 * selection to intface to set up a device, then act on the device it returns. OK returns the
 * remote trigger choice through RemoteTrigResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Three index tables must stay in step: the make item order in the constructor, the make
	/// switches in the constructor and but_make_SelectedIndexChanged, and, per make, the model item
	/// order in SetByMake with the index switch in but_model_SelectedIndexChanged.
	/// </summary>
	public class Form_TotalStation : AAForm
	{
		#region variables
		/// <summary>
		/// Copied from the remote trigger checkbox only when OK is pressed. Hiding the checkbox
		/// also unchecks it, so an instrument without remote support always yields false.
		/// </summary>
		public bool RemoteTrigResult = false;
		private tsmanufacturer localmake;
		private tsmodel localmodel;
		/// <summary>
		/// True works on the primary instrument (ts7 globals, TSunit, SetTSdevice); false works on
		/// the secondary one (tsrf7 globals, TSRFunit, SetTS_RFdevice), which never takes the SDK
		/// connection path.
		/// </summary>
		public bool IsPrimary = true;
		/// <summary>
		/// Port name passed to SetTSdevice or SetTS_RFdevice; SetByMake sets it to empty when a
		/// primary SDK model is chosen.
		/// </summary>
		public string theportname = "";
		private intaface  intface;
		private buttonIconStore BIS;
		private int theportindex;
		private commsform_mode theformmode;
		/// <summary>
		/// Serial settings for models outside the SDK set, loaded from the globals and replaced by
		/// the port dialog's result.
		/// </summary>
		public comparams cs = new comparams();
		/// <summary>
		/// Connection settings for the five primary SDK models, copied field by field from
		/// global.TrmPSDK_TS.
		/// </summary>
		public BrimetoPrecisionSDKparams trm= new BrimetoPrecisionSDKparams();
		private string ProductID="";
		/// <summary>
		/// Translated once when the form is built and used as the port dialog's title.
		/// </summary>
		private string fc_title = AATools.GetTrText("_serconf");

		private System.ComponentModel.IContainer components;
		private SOL_O_RoundRectButtonCol but_ok;
		private SOL_O_RoundRectButtonCol but_close;
		private SOL_ListButton but_make;
		private AALabel label_make;
		private SOL_ListButton but_model;
		private AALabel label_model;
		private AALabel label_comm;
		private SOL_O_RoundRectButton but_comm;
		private SOL_O_RoundRectButton but_test;
		private SOL_O_RoundRectButton but_adv;
		private AALabel label_coms;
		private AALabel label_oem;
		private AACheckBox CBX_Remote;
		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the lists, loads the stored selection and only then hooks the list handlers, so
		/// the selections made here do not run those handlers.
		/// </summary>
		public Form_TotalStation(intaface iface, string OEMcopy, bool primary)
		{
			ProductID = OEMcopy;
			IsPrimary = primary;

			intface = iface;
			InitializeComponent();
			label_oem.Text = OEMcopy;
			BIS = global.ButtonIconStore;
			but_ok.image = BIS.GetImageFromNameIfAvailable("#M_OK");
			but_close.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");


			// Item order fixes the make index: 0 TCPS, 1 geodimeter, 2 sokkia, 3 alrinor, 4
			// topcon, 5 brimeto, 6 foif, 7 brimeto_CU.
			but_make.Items = new List<string>();
			but_make.Items.Add(intface.TSmanuName(tsmanufacturer.TCPS));
			but_make.Items.Add(intface.TSmanuName(tsmanufacturer.geodimeter));
			but_make.Items.Add(intface.TSmanuName(tsmanufacturer.sokkia));
			but_make.Items.Add(intface.TSmanuName(tsmanufacturer.alrinor));
			but_make.Items.Add(intface.TSmanuName(tsmanufacturer.topcon));
			but_make.Items.Add(intface.TSmanuName(tsmanufacturer.brimeto));
			but_make.Items.Add(intface.TSmanuName(tsmanufacturer.foif));
			but_make.Items.Add(intface.TSmanuName(tsmanufacturer.brimeto_CU));		
		
			if (IsPrimary)
			{
				// LocalMake is set before LocalModel because the LocalModel setter compares the
				// model and this make with the live unit.
				LocalMake = global.ts7_manu;
				LocalModel = global.ts7_model;
				// A stored brimeto_S6DR_USB selection is rewritten to brimeto_S6DR_S, both here
				// and in the global setting, so the model list and the SDK branch below see a
				// model they can show.
				if (LocalModel == tsmodel.brimeto_S6DR_USB)
				{
					LocalModel = tsmodel.brimeto_S6DR_S;
					global.ts7_model = tsmodel.brimeto_S6DR_S;
				}
				// These five models use the SDK connection in trm rather than the serial settings
				// in cs; the same set is tested in SetByMake and UpdateSerialDisplay.
				if ((LocalModel == tsmodel.brimeto_S6DRP_USB) || (LocalModel == tsmodel.brimeto_S6DRP_USBPIPE) || (LocalModel == tsmodel.brimeto_S6DR_S) || (LocalModel == tsmodel.alrinor_TM30) || (LocalModel == tsmodel.alrinor_TS30))
				{
                    trm.Connection = global.TrmPSDK_TS.Connection;
                    trm.Port = global.TrmPSDK_TS.Port;
                    trm.Channel = global.TrmPSDK_TS.Channel;
                    trm.NetworkID = global.TrmPSDK_TS.NetworkID;
                    trm.Host = global.TrmPSDK_TS.Host;
                    trm.PortIP = global.TrmPSDK_TS.PortIP;
                    trm.BTName = global.TrmPSDK_TS.BTName;
                    trm.BTAdress = global.TrmPSDK_TS.BTAdress;
                }
				else
				{
					// Serial models start from the stored ts7 port settings, and the connection
					// button shows the stored port name.
					cs.bluetooth = global.ts7_portBT;
					cs.baud = global.ts7_baud;
					cs.data = global.ts7_data;
					cs.parity = global.ts7_parity;
					cs.stop = global.ts7_stop;
					cs.flow = global.ts7_flow;
					set_but_comm_Text(global.ts7_portname);
					theportname = global.ts7_portname;
				}
			}
			else
			{
				// Secondary instruments always take their settings from the tsrf7 serial globals.
				LocalMake = global.tsrf7_manu;
				LocalModel = global.tsrf7_model;
				cs.bluetooth = global.tsrf7_portBT;
				cs.baud = global.tsrf7_baud;
				cs.data = global.tsrf7_data;
				cs.parity = global.tsrf7_parity;
				cs.stop = global.tsrf7_stop;
				cs.flow = global.tsrf7_flow;
				set_but_comm_Text(global.tsrf7_portname);
				theportname = global.tsrf7_portname;
			}
			// With no stored make the user is only warned: SetByMake is not called, so the make
			// list has no selection and the model list stays empty.
			if (LocalMake==tsmanufacturer.unknown)
			{
				MessageBox.Show(AATools.GetTrText("_messBx083"),AATools.GetTrText("_messBx044"));
			}
			else
			{
				switch (LocalMake){
					case tsmanufacturer.TCPS:
						but_make.SelectedIndex = 0;
						break;
					case tsmanufacturer.geodimeter:
						but_make.SelectedIndex = 1;
						break;
					case tsmanufacturer.sokkia:
						but_make.SelectedIndex = 2;
						break;
					case tsmanufacturer.alrinor:
						but_make.SelectedIndex = 3;
						break;
					case tsmanufacturer.topcon:
						but_make.SelectedIndex = 4;
						break;
					case tsmanufacturer.brimeto:
						but_make.SelectedIndex = 5;
						break;
					case tsmanufacturer.foif:
						but_make.SelectedIndex = 6;
						break;
					case tsmanufacturer.brimeto_CU:
						but_make.SelectedIndex = 7;
						break;
				}
				
				if (IsPrimary)
				{
					// Re-reads the stored model (already rewritten above for S6DR_USB) so
					// SetByMake can match it to a list entry; this assignment runs the
					// remote-trigger check again.
					LocalModel = global.ts7_model;
				}
				else
				{
					LocalModel = global.tsrf7_model;
				}
				// Passing true makes SetByMake also select and repaint the make entry.
				SetByMake(LocalMake, true);
				
			}

			// Hooked only now, so the SelectedIndex assignments above and in SetByMake do not
			// reach these handlers during construction.
			but_make.SelectedIndexChanged+= new SOL_ListButton.SelectedIndexChangedHandler(but_make_SelectedIndexChanged);
			but_model.SelectedIndexChanged+= new SOL_ListButton.SelectedIndexChangedHandler(but_model_SelectedIndexChanged);
			// Removed again in the OK and Close handlers before the dialog result is set.
			intface.GeneralSignal_Event += new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
		}

		private void intface_GeneralSignal_Event(object sender, GeneralSignalEventArgs e)
		{
			//handle Signals if anything to do
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label_make = new AALabel(this.components);
			this.label_model = new AALabel(this.components);
			this.label_comm = new AALabel(this.components);
			this.label_coms = new AALabel(this.components);
			this.but_adv = new SOL_O_RoundRectButton();
			this.but_test = new SOL_O_RoundRectButton();
			this.but_comm = new SOL_O_RoundRectButton();
			this.but_model = new SOL_ListButton(this.components);
			this.but_make = new SOL_ListButton(this.components);
			this.but_ok = new SOL_O_RoundRectButtonCol();
			this.but_close = new SOL_O_RoundRectButtonCol();
			this.label_oem = new AALabel(this.components);
			this.CBX_Remote = new AACheckBox(this.components);
			this.SuspendLayout();
			// 
			// label_make
			// 
			this.label_make.Location = new System.Drawing.Point(0, 19);
			this.label_make.Name = "label_make";
			this.label_make.Size = new System.Drawing.Size(90, 32);
			this.label_make.Text = "Manufacturer:";
			this.label_make.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_model
			// 
			this.label_model.Location = new System.Drawing.Point(0, 56);
			this.label_model.Name = "label_model";
			this.label_model.Size = new System.Drawing.Size(90, 32);
			this.label_model.Text = "Model:";
			this.label_model.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_comm
			// 
			this.label_comm.Location = new System.Drawing.Point(0, 93);
			this.label_comm.Name = "label_comm";
			this.label_comm.Size = new System.Drawing.Size(90, 32);
			this.label_comm.Text = "Connection:";
			this.label_comm.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_coms
			// 
			this.label_coms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label_coms.ForeColor = System.Drawing.Color.DarkBlue;
			this.label_coms.Location = new System.Drawing.Point(3, 126);
			this.label_coms.Name = "label_coms";
			this.label_coms.Size = new System.Drawing.Size(233, 16);
			this.label_coms.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// but_adv
			// 
			this.but_adv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.but_adv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.but_adv.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.but_adv.ForeColor = System.Drawing.Color.Black;
			this.but_adv.Location = new System.Drawing.Point(3, 170);
			this.but_adv.Name = "but_adv";
			this.but_adv.Size = new System.Drawing.Size(75, 40);
			this.but_adv.TabIndex = 57;
			this.but_adv.Text = "Advanced";
			this.but_adv.Click += new System.EventHandler(this.but_adv_Click);
			// 
			// but_test
			// 
			this.but_test.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.but_test.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.but_test.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.but_test.ForeColor = System.Drawing.Color.Black;
			this.but_test.Location = new System.Drawing.Point(86, 170);
			this.but_test.Name = "but_test";
			this.but_test.Size = new System.Drawing.Size(54, 40);
			this.but_test.TabIndex = 56;
			this.but_test.Text = "Test";
			this.but_test.Click += new System.EventHandler(this.but_test_Click);
			// 
			// but_comm
			// 
			this.but_comm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.but_comm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.but_comm.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.but_comm.ForeColor = System.Drawing.Color.Black;
			this.but_comm.Location = new System.Drawing.Point(93, 93);
			this.but_comm.Name = "but_comm";
			this.but_comm.Sculpted = true;
			this.but_comm.SculptLength = 8;
			this.but_comm.Size = new System.Drawing.Size(143, 32);
			this.but_comm.TabIndex = 55;
			this.but_comm.Click += new System.EventHandler(this.but_comm_Click);
			// 
			// but_model
			// 
			this.but_model.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.but_model.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.but_model.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_model.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.but_model.ForeColor = System.Drawing.Color.Black;
			this.but_model.Location = new System.Drawing.Point(93, 56);
			this.but_model.Name = "but_model";
			this.but_model.Sculpted = true;
			this.but_model.SculptLength = 8;
			this.but_model.Size = new System.Drawing.Size(144, 32);
			this.but_model.TabIndex = 50;
			// 
			// but_make
			// 
			this.but_make.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.but_make.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.but_make.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_make.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.but_make.ForeColor = System.Drawing.Color.Black;
			this.but_make.Location = new System.Drawing.Point(93, 19);
			this.but_make.Name = "but_make";
			this.but_make.Sculpted = true;
			this.but_make.SculptLength = 8;
			this.but_make.Size = new System.Drawing.Size(144, 32);
			this.but_make.TabIndex = 47;
			// 
			// but_ok
			// 
			this.but_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.but_ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.but_ok.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.but_ok.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_ok.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.but_ok.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.but_ok.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.but_ok.Location = new System.Drawing.Point(151, 170);
			this.but_ok.Name = "but_ok";
			this.but_ok.Size = new System.Drawing.Size(40, 40);
			this.but_ok.TabIndex = 33;
			this.but_ok.Click += new System.EventHandler(this.but_ok_Click);
			// 
			// but_close
			// 
			this.but_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.but_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.but_close.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.but_close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_close.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.but_close.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
			this.but_close.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.but_close.Location = new System.Drawing.Point(196, 170);
			this.but_close.Name = "but_close";
			this.but_close.Size = new System.Drawing.Size(40, 40);
			this.but_close.TabIndex = 32;
			this.but_close.Click += new System.EventHandler(this.but_close_Click);
			// 
			// label_oem
			// 
			this.label_oem.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label_oem.ForeColor = System.Drawing.Color.DarkBlue;
			this.label_oem.Location = new System.Drawing.Point(0, 1);
			this.label_oem.Name = "label_oem";
			this.label_oem.Size = new System.Drawing.Size(240, 17);
			this.label_oem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// CBX_Remote
			// 
			this.CBX_Remote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CBX_Remote.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.CBX_Remote.ForeColor = System.Drawing.Color.Black;
			this.CBX_Remote.Location = new System.Drawing.Point(90, 143);
			this.CBX_Remote.Name = "CBX_Remote";
			this.CBX_Remote.Size = new System.Drawing.Size(147, 25);
			this.CBX_Remote.TabIndex = 61;
			this.CBX_Remote.Text = "Remote Trigger";
			this.CBX_Remote.Visible = false;
			// 
			// Form_TotalStation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.ControlBox = false;
			this.Controls.Add(this.CBX_Remote);
			this.Controls.Add(this.label_oem);
			this.Controls.Add(this.label_coms);
			this.Controls.Add(this.but_adv);
			this.Controls.Add(this.but_test);
			this.Controls.Add(this.but_comm);
			this.Controls.Add(this.label_comm);
			this.Controls.Add(this.but_model);
			this.Controls.Add(this.label_model);
			this.Controls.Add(this.but_make);
			this.Controls.Add(this.label_make);
			this.Controls.Add(this.but_ok);
			this.Controls.Add(this.but_close);
			this.MinimizeBox = false;
			this.Name = "Form_TotalStation";
			this.Text = "Instrument";
			this.ResumeLayout(false);
		}
		#endregion

		#region properties
		/// <summary>
		/// Plain store with no side effects; the LocalModel setter reads it, so set the make first.
		/// </summary>
		public tsmanufacturer LocalMake 
		{
			get { return (localmake); }
			set { localmake = value; }
		}
		/// <summary>
		/// Besides storing the model, each assignment on the primary instrument refreshes the
		/// remote trigger checkbox. It reads the flags from the live TSunit when that unit has this
		/// make and model, and otherwise from a device object loaded for the chosen pair.
		/// </summary>
		public tsmodel LocalModel
		{
			get { return (localmodel); }
			set 
			{
				localmodel = value;

				tsmodel unitmodel = tsmodel.unknown;
				tsmanufacturer unitmanu = tsmanufacturer.unknown;
				
				TS_DeviceParent devpar = null;
				bool suppports = false;
				bool enabled = false;

				if (IsPrimary)
				{
					if (intface.TSunit != null)
					{
						unitmodel = intface.TSunit.TS_model;
						unitmanu = intface.TSunit.TS_manufacturer;
					}
					// When TSunit is null, unitmanu and unitmodel stay unknown, and the live unit's
					// flags are only read when the unit exists.
					if ((intface.TSunit != null) && (LocalMake == unitmanu) && (localmodel == unitmodel))
					{
						suppports = intface.TSunit.SupportsRemote;
						enabled = intface.TSunit.RemoteEnabled;
					}
					else
					{
						// For example, if TSunit is topcon_ES and the user picks alrinor_TM30, the
						// flags come from a device loaded for alrinor_TM30, not from the connected
						// unit.
						devpar = intface.LoadAnyTSForProperties(LocalMake, localmodel);
						suppports = devpar.SupportsRemote;
						enabled = devpar.RemoteEnabled;
					}
					// supports drives visibility and enabled drives the check state.
					UpdateRemoteTriggerDisplay(suppports, enabled);
				}
				else
				{
					// For the secondary instrument the checkbox is left as it is.
					if (intface.TSRFunit != null)
					{
						unitmodel = intface.TSRFunit.TS_model;
						unitmanu = intface.TSRFunit.TS_manufacturer;
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Turns a model list index into a tsmodel for the current make, then rebuilds the form
		/// through SetByMake.
		/// </summary>
		private void but_model_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
		{
			// A negative index means no selection and changes nothing.
			if (fe.NewIndex >= 0)
			{
				switch (LocalMake)
				{
					case tsmanufacturer.unknown:
					case tsmanufacturer.brimeto_PSDK:
						LocalModel = tsmodel.unknown;
						break;
					case tsmanufacturer.geodimeter:
						LocalModel = tsmodel.geodimeter_System600;
						break;
					case tsmanufacturer.brimeto:
						// Follows the brimeto list order in SetByMake: NetCom, S6DR_S, S6DRP_USB.
						switch (fe.NewIndex)
						{
							case 0:
								LocalModel = tsmodel.brimeto_NetCom;
								break;
							case 1:
								LocalModel = tsmodel.brimeto_S6DR_S;
								break;
							case 2:
								LocalModel = tsmodel.brimeto_S6DRP_USB;
								break;
							default:
								LocalModel = tsmodel.brimeto_S6DRP_USB;
								break;
						}
						break;
					case tsmanufacturer.sokkia:
						LocalModel = tsmodel.sokkia_SetSeries;
						break;
					case tsmanufacturer.alrinor:
						// Index 2 is the brimeto_S6DRP_USBPIPE entry that SetByMake adds as the
						// third item of the alrinor list.
						switch (fe.NewIndex)
						{
							case 0:
								LocalModel = tsmodel.alrinor_TM30;
								break;
							case 1:
								LocalModel = tsmodel.alrinor_TS30;
								break;
							case 2:
								LocalModel = tsmodel.brimeto_S6DRP_USBPIPE;
								break;
							default:
								LocalModel = tsmodel.alrinor_TM30;
								break;
						}
						break;
					case tsmanufacturer.topcon:
						switch (fe.NewIndex)
						{
							case 0:
								LocalModel = tsmodel.topcon_IS;
								break;
							case 1:
								LocalModel = tsmodel.topcon_ES;
								break;
							default:
								LocalModel = tsmodel.topcon_ES;
								break;
						}
						break;
					case tsmanufacturer.TCPS:
						// TCPS_605 is the first item of the TCPS list, so index 0 is handled by
						// the default case.
						switch (fe.NewIndex)
						{
							case 1:
								LocalModel = tsmodel.TCPS_601;
								break;
							case 2:
								LocalModel = tsmodel.TCPS_602;
								break;
							case 3:
								LocalModel = tsmodel.TCPS_603;
								break;
							case 4:
								LocalModel = tsmodel.TCPS_604;
								break;
							case 5:
								LocalModel = tsmodel.TCPS_mmif;
								break;
							case 6:
								LocalModel = tsmodel.TCPS_pdf;
								break;
							default:
								LocalModel = tsmodel.TCPS_605;
								break;
						}
						break;
					case tsmanufacturer.foif:
						LocalModel = tsmodel.foif_TCPS901;
						break;
					case tsmanufacturer.brimeto_CU:
						LocalModel = tsmodel.brimeto_CU;
						break;
				}
				// false: the make list already shows the user's choice. The call reloads the
				// connection settings stored for the newly chosen model.
				SetByMake(LocalMake, false);
			}
		}
		/// <summary>
		/// Maps a make list index to a manufacturer using the order the constructor used to fill
		/// the list.
		/// </summary>
		private void but_make_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
		{
			switch (fe.NewIndex)
			{
				case 0:
					SetByMake(tsmanufacturer.TCPS, false);
					break;
				case 1:
					SetByMake(tsmanufacturer.geodimeter, false);
					break;
				case 2:
					SetByMake(tsmanufacturer.sokkia, false);
					break;
				case 3:
					SetByMake(tsmanufacturer.alrinor, false);
					break;
				case 4:
					SetByMake(tsmanufacturer.topcon, false);
					break;
				case 5:
					SetByMake(tsmanufacturer.brimeto, false);
					break;
				case 6:
					// Clears the connection text at once; SetByMake sets it again after loading
					// the settings.
					set_but_comm_Text("");
					SetByMake(tsmanufacturer.foif, false);
					break;
				case 7:
					set_but_comm_Text("");
					SetByMake(tsmanufacturer.brimeto_CU, false);
					break;
				// Any index outside 0 to 7 is treated as foif.
				default:
					set_but_comm_Text("");
					SetByMake(tsmanufacturer.foif, false);
					break;
			}
		}
		/// <summary>
		/// Rebuilds the model list for manu, chooses which buttons are shown, coerces LocalModel to
		/// an entry of that list and loads the stored connection settings for the resulting model.
		/// updatemake is true only when called from the constructor, where the make list still
		/// needs its selection set.
		/// </summary>
		private void SetByMake(tsmanufacturer manu, bool updatemake)
		{
			bool bt = false;

			// Set first so every LocalModel assignment below is checked against the new make.
			LocalMake = manu;
			
			// The list is cleared and then replaced, so no entries of the previous make remain.
			but_model.Items.Clear();
			but_model.Text = "";
			switch (manu)
			{
				case tsmanufacturer.TCPS:
					but_model.Items = new List<string>();
					but_model.Items.Add(intface.TSmodelName(tsmodel.TCPS_605));
					but_model.Items.Add(intface.TSmodelName(tsmodel.TCPS_601));
					but_model.Items.Add(intface.TSmodelName(tsmodel.TCPS_602));
					but_model.Items.Add(intface.TSmodelName(tsmodel.TCPS_603));
					but_model.Items.Add(intface.TSmodelName(tsmodel.TCPS_604));
					but_model.Items.Add(intface.TSmodelName(tsmodel.TCPS_mmif));
					but_model.Items.Add(intface.TSmodelName(tsmodel.TCPS_pdf));
					but_model.Enabled = true;
					if (updatemake) but_make.SelectedIndex = 0;
					but_comm.Enabled = true;
					but_adv.Visible = false;
					but_test.Visible = false;
					// A stored model is kept if it is in the TCPS list; any other is replaced by
					// TCPS_605.
					switch (LocalModel){
						case tsmodel.TCPS_601:
							but_model.SelectedIndex = 1;
							break;
						case tsmodel.TCPS_602:
							but_model.SelectedIndex = 2;
							break;
						case tsmodel.TCPS_603:
							but_model.SelectedIndex = 3;
							break;
						case tsmodel.TCPS_604:
							but_model.SelectedIndex = 4;
							break;
						case tsmodel.TCPS_mmif:
							but_model.SelectedIndex = 5;
							break;
						case tsmodel.TCPS_pdf:
							but_model.SelectedIndex = 6;
							break;
						// For example, a stored topcon_ES with make TCPS lands here and becomes
						// TCPS_605 at index 0.
						default:
							LocalModel = tsmodel.TCPS_605;
							but_model.SelectedIndex = 0;
							break;

					}
					
					// Placeholder text; the connection step after this switch sets the button text
					// again on every path.
					set_but_comm_Text("");
					break;
				case tsmanufacturer.geodimeter:
					but_model.Items = new List<string>();
					but_model.Items.Add(intface.TSmodelName(tsmodel.geodimeter_System600));
					LocalModel = tsmodel.geodimeter_System600;
					but_model.Enabled = true;
					but_model.SelectedIndex = 0;
					if (updatemake) but_make.SelectedIndex = 1;
					set_but_comm_Text("");
					but_comm.Enabled = true;
					but_adv.Visible = false;
					but_test.Visible = false;
					break;
				case tsmanufacturer.sokkia:
					but_model.Items = new List<string>();
					but_model.Items.Add(intface.TSmodelName(tsmodel.sokkia_SetSeries));
					LocalModel = tsmodel.sokkia_SetSeries;
					but_model.Enabled=true;
					but_model.SelectedIndex = 0;
					if (updatemake) but_make.SelectedIndex = 2;
					set_but_comm_Text("");
					but_comm.Enabled = true;
					but_adv.Visible = false;
					but_test.Visible = false;
					break;
				// The test button is shown only for alrinor and brimeto, the two makes whose lists
				// hold SDK models.
				case tsmanufacturer.alrinor:
					but_model.Items = new List<string>();
					but_model.Items.Add(intface.TSmodelName(tsmodel.alrinor_TM30));
					but_model.Items.Add(intface.TSmodelName(tsmodel.alrinor_TS30));
					but_model.Items.Add(intface.TSmodelName(tsmodel.brimeto_S6DRP_USBPIPE));
					but_model.Enabled = true;
					if (updatemake)
						but_make.SelectedIndex = 3;
					but_comm.Enabled = true;
					but_test.Enabled = true;
					but_test.Visible = true;
					but_adv.Visible = false;
					switch (LocalModel)
					{
						case tsmodel.alrinor_TS30:
							but_model.SelectedIndex = 1;
							break;
						case tsmodel.brimeto_S6DRP_USBPIPE:
							but_model.SelectedIndex = 2;
							break;
						default:
							LocalModel = tsmodel.alrinor_TM30;
							but_model.SelectedIndex = 0;
							break;
					}
					set_but_comm_Text("");
					break;
				case tsmanufacturer.topcon:
					but_model.Items = new List<string>();
					but_model.Items.Add(intface.TSmodelName(tsmodel.topcon_IS));
					but_model.Items.Add(intface.TSmodelName(tsmodel.topcon_ES));
					but_model.Enabled = true;
					if (updatemake) but_make.SelectedIndex = 4;
					but_comm.Enabled = true;
					but_adv.Visible = false;
					but_test.Visible = false;
					// topcon_IS is kept; any other model, including one from another make, becomes
					// topcon_ES at index 1.
					switch (LocalModel)
					{
                        case tsmodel.topcon_IS:
                            but_model.SelectedIndex = 0;
                            break;
						default:
							LocalModel = tsmodel.topcon_ES;
							but_model.SelectedIndex = 1;
							break;
					}
					set_but_comm_Text("");
					break;
				case tsmanufacturer.brimeto:
					but_model.Items = new List<string>();
					but_model.Items.Add(intface.TSmodelName(tsmodel.brimeto_NetCom));
					but_model.Items.Add(intface.TSmodelName(tsmodel.brimeto_S6DR_S));
					but_model.Items.Add(intface.TSmodelName(tsmodel.brimeto_S6DRP_USB));
					but_model.Enabled = true;
					if (updatemake)
						but_make.SelectedIndex = 5;
					but_comm.Enabled = true;
					but_test.Enabled = true;
					but_test.Visible = true;
					but_adv.Visible = false;
					switch (LocalModel)
					{
						case tsmodel.brimeto_NetCom:
							but_model.SelectedIndex = 0;
							break;
						// S6DR_USB shares the S6DR_S entry, so a stored USB model still shows as
						// selected.
						case tsmodel.brimeto_S6DR_USB:
						case tsmodel.brimeto_S6DR_S:
							but_model.SelectedIndex = 1;
							break;
						default:
							LocalModel = tsmodel.brimeto_S6DRP_USB;
							but_model.SelectedIndex = 2;
							break;
					}
					set_but_comm_Text("");
					break;
				case tsmanufacturer.foif:
					but_model.Items = new List<string>();
					but_model.Items.Add(intface.TSmodelName(tsmodel.foif_TCPS901));
					LocalModel = tsmodel.foif_TCPS901;
					but_model.Enabled = true;
					but_model.SelectedIndex = 0;
					if (updatemake) but_make.SelectedIndex = 6;
					set_but_comm_Text("");
					// For foif and brimeto_CU the connection button is disabled; setup goes
					// through the Advanced button for foif, and for brimeto_CU nothing is offered.
					but_comm.Enabled = false;
					but_adv.Visible = true;
					but_test.Visible = false;
					break;
				case tsmanufacturer.brimeto_CU:
					but_model.Items = new List<string>();
					but_model.Items.Add(intface.TSmodelName(tsmodel.brimeto_CU));
					LocalModel = tsmodel.brimeto_CU;
					but_model.Enabled = true;
					but_model.SelectedIndex = 0;
					if (updatemake) but_make.SelectedIndex = 7;
					set_but_comm_Text("");
					but_comm.Enabled = false;
					but_adv.Visible = false;
					but_test.Visible = false;
					break;
				// An unlisted make leaves the model list disabled, but the connection settings
				// below are still loaded.
				default:
					but_model.Enabled = false;
					break;
			}
	
			if (bt)
			{
				if (IsPrimary)
				{
					global.LoadPenmap7BT_TSconfig(LocalMake, LocalModel);
					set_but_comm_Text(AATools.GetTrText("_BTunpair", "Unpair"));
					SetBTname(global.ts7_BTdevicename);
				}
				else
				{
					global.LoadPenmap7BT_TSRFconfig(LocalMake, LocalModel);
					set_but_comm_Text(AATools.GetTrText("_BTunpair", "Unpair"));
					SetBTname(global.tsrf7_BTdevicename);
				}
			}
			else
			{ 
				if (IsPrimary)
				{
					// Same five SDK models as in the constructor; for these the port name is
					// cleared and the button shows the connection type.
					if (    (LocalModel == tsmodel.brimeto_S6DRP_USB) 
						 || (LocalModel == tsmodel.brimeto_S6DRP_USBPIPE) 
						 || (LocalModel == tsmodel.brimeto_S6DR_S) 
						 || (LocalModel == tsmodel.alrinor_TM30) 
						 || (LocalModel == tsmodel.alrinor_TS30) )
					{
                        // Loads the stored SDK settings for this make and model into
                        // global.TrmPSDK_TS, which are then copied into trm.
                        global.loadPenmapTrmTSDevice(LocalMake, LocalModel);
                        theportname = "";
                        set_but_comm_Text(global.TrmPSDK_TS.Connection.ToString());
                        trm.Connection = global.TrmPSDK_TS.Connection;
                        trm.Port = global.TrmPSDK_TS.Port;
                        trm.Channel = global.TrmPSDK_TS.Channel;
                        trm.NetworkID = global.TrmPSDK_TS.NetworkID;
                        trm.Host = global.TrmPSDK_TS.Host;
                        trm.PortIP = global.TrmPSDK_TS.PortIP;
                        trm.BTName = global.TrmPSDK_TS.BTName;
                        trm.BTAdress = global.TrmPSDK_TS.BTAdress;
                    }
					else
					{
						// Loads the stored serial settings for this make and model into the ts7
						// globals, which are then copied into cs and theportname.
						global.loadPenmap7tsCOM(LocalMake, LocalModel);
						theportname = global.ts7_portname;
						set_but_comm_Text(theportname);
						cs.bluetooth = global.ts7_portBT;
						cs.baud = global.ts7_baud;
						cs.data = global.ts7_data;
						cs.parity = global.ts7_parity;
						cs.stop = global.ts7_stop;
						cs.flow = global.ts7_flow;
					}
				}
				else
				{
					// The secondary instrument always loads serial settings, whatever the model.
					global.loadPenmap7tsrfCOM(LocalMake,LocalModel);
					theportname = global.tsrf7_portname;
					set_but_comm_Text(theportname);
					cs.bluetooth = global.tsrf7_portBT;
					cs.baud = global.tsrf7_baud;
					cs.data = global.tsrf7_data;
					cs.parity = global.tsrf7_parity;
					cs.stop = global.tsrf7_stop;
					cs.flow = global.tsrf7_flow;
				}
			}
			but_model.Refresh();
			if (updatemake) but_make.Refresh();
			but_comm.Refresh();
			// Runs last so the status line reflects the cs or trm values just loaded.
			UpdateSerialDisplay();
		}

		/// <summary>
		/// tsname must not be null, since its Length is read directly; an empty name shows the
		/// translated unset text.
		/// </summary>
		private void SetBTname(string tsname)
		{
			string sr0 = tsname;
			if (sr0.Length < 1)
			{
				sr0 = international.GetString("aa_Unset");
			}
			label_coms.Text = sr0;
			label_coms.Refresh();
		}

		/// <summary>
		/// The first parameter is whether the instrument supports remote triggering and the second
		/// whether it is enabled. Unsupported means hidden and unchecked, which sets
		/// RemoteTrigResult to false on OK.
		/// </summary>
		private void UpdateRemoteTriggerDisplay(bool isenabled, bool ischecked)
		{
			if (isenabled)
			{
				CBX_Remote.Checked = ischecked;
				CBX_Remote.Visible = true;
				CBX_Remote.Show();
			}
			else
			{
				CBX_Remote.Checked = false;
				CBX_Remote.Visible = false;
				CBX_Remote.Hide();
			}

		}

		/// <summary>
		/// Writes the connection summary in label_coms. It is cleared for makes configured
		/// elsewhere and shows serial settings or the SDK summary for the others, depending on the
		/// model.
		/// </summary>
		private void UpdateSerialDisplay()
		{
			switch (LocalMake)
			{
				case tsmanufacturer.unknown:
				case tsmanufacturer.foif:
				case tsmanufacturer.brimeto_CU:
					label_coms.Text = "";
					break;
				case tsmanufacturer.geodimeter:
				case tsmanufacturer.brimeto:
				case tsmanufacturer.TCPS:
				case tsmanufacturer.topcon:
				case tsmanufacturer.alrinor:
					// A model not listed for its make, such as S6DR_USB, clears the label.
					switch (LocalModel)
					{
						case tsmodel.geodimeter_System600:
						case tsmodel.brimeto_NetCom:
						case tsmodel.brimeto_TSS5:
						case tsmodel.TCPS_601:
						case tsmodel.TCPS_602:
						case tsmodel.TCPS_603:
						case tsmodel.TCPS_604:
						case tsmodel.TCPS_605:
						case tsmodel.TCPS_mmif:
						case tsmodel.TCPS_pdf:
						case tsmodel.sokkia_SetSeries:
						case tsmodel.topcon_IS:
						case tsmodel.topcon_ES:
							// Serial models show the cs summary, or the translated Bluetooth text
							// when cs.bluetooth is set.
							if (cs.bluetooth == false)
							{
								label_coms.Text = cs.ToString();
							}
							else
							{
								label_coms.Text = international.GetString("RA_bluetooth");
							}
							break;
						// SDK models show the trm summary.
						case tsmodel.alrinor_TM30:
						case tsmodel.alrinor_TS30:
						case tsmodel.brimeto_S6DRP_USB:
						case tsmodel.brimeto_S6DRP_USBPIPE:
						case tsmodel.brimeto_S6DR_S:
							label_coms.Text = trm.ToString();
							break;
						default:
							label_coms.Text = "";
							break;
					}
					break;
				// Makes not listed, such as sokkia, leave the label text unchanged.
				default:
					break;
			}
		}

		/// <summary>
		/// Stores the remote trigger choice before closing. Setting DialogResult on a modal form
		/// closes it.
		/// </summary>
		private void but_ok_Click(object sender, EventArgs e)
		{
			RemoteTrigResult = CBX_Remote.Checked;
			// Removing a newly made delegate works because delegates compare by target and method.
			intface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancel closes at once unless no primary make is stored yet. In that case the user must
		/// confirm, and the No button is the default.
		/// </summary>
		private void but_close_Click(object sender, EventArgs e)
		{
			// Tests the stored primary make even when this form edits the secondary instrument.
			if (global.ts7_manu == tsmanufacturer.unknown)
			{
				DialogResult dr;
				dr = MessageBox.Show(AATools.GetTrText("_err016"), AATools.GetTrText("_gl_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.Yes)
				{
					intface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
					this.DialogResult = DialogResult.Cancel;
				}
			}
			else
			{
				intface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
				this.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Hands the current selection to intface to set up a device, then opens the dialog that
		/// matches the device. SDK devices get the SDK connection dialog, direct Bluetooth devices
		/// are unpaired, and all others get the serial port dialog.
		/// </summary>
		private void but_comm_Click(object sender, EventArgs e)
		{
			if (IsPrimary)
			{
				// The device is rebuilt on every click, so the checks below reflect the make and
				// model currently chosen.
				intface.SetTSdevice(LocalMake, LocalModel, theportname,cs, trm,intface_tsdetail.device);
				if (intface.TSunit != null)
				{
					if (intface.TSunit.BrimetoPrecisionSDK)
					{
                        form_TrmConnection fnewsetts = new form_TrmConnection(intface, localmodel, trm);
						// Without a valid license the SDK dialog is not shown and nothing changes.
						if (fnewsetts.LicenseOK == false)
						{
							return;
						}
						else
						{
							if (global.Show_Dialog(fnewsetts) == DialogResult.OK)
							{
								trm.CopyFrom(fnewsetts.Parameters);
								string aan = fnewsetts.SelectedConnectionType.ToString();
								// Port -1 means no port number; otherwise the text becomes the
								// connection type, " - " and the port, for example ending in " -
								// 3" for port 3.
								if (fnewsetts.Port != -1)
								{
									aan = aan + " - " + fnewsetts.Port.ToString();
								}
								set_but_comm_Text(aan);
								UpdateSerialDisplay();
							}
						}
					}
					else
					{
						// Clears the stored pairing, saves it and unpairs the device, so the label
						// shows the unset text.
						if (intface.TSunit.BluetoothDirect)
						{
							global.ts7_BTdevicename = "";
							global.ts7_BTdevicebond = "";
							global.SavePenmap7BT_TSconfig();
							set_but_comm_Text(AATools.GetTrText("_BTunpair ", "Unpair"));
							SetBTname(global.ts7_BTdevicename);
							intface.TSunit.ForceBTunpair();
						}
						else
						{
							// On OK the new port name and settings replace theportname and cs, and
							// the button and status line are refreshed.
							form_commsform fnewsetts = new form_commsform(intface, cs, theportname, fc_title, "Port", theformmode);
							if (global.Show_Dialog(fnewsetts) == System.Windows.Forms.DialogResult.OK)
							{
								cs.CopyFrom(fnewsetts.new_settings);
								theportindex = fnewsetts.newportindex;
								theportname = fnewsetts.portnameback;
								set_but_comm_Text(theportname);
								cs.CopyFrom(fnewsetts.new_settings);
								UpdateSerialDisplay();
							}
						}
					}
				}
			}
			else
			{
				// The secondary instrument has no SDK branch: its device is either direct
				// Bluetooth or serial.
				intface.SetTS_RFdevice(LocalMake, LocalModel, theportname, cs, intface_tsdetail.device);
				if (intface.TSRFunit != null)
				{
					if (intface.TSRFunit.BluetoothDirect)
					{
						global.tsrf7_BTdevicename = "";
						global.tsrf7_BTdevicebond = "";
						global.SavePenmap7BT_TSRFconfig();
						set_but_comm_Text(AATools.GetTrText("_BTunpair ", "Unpair"));
						SetBTname(global.tsrf7_BTdevicename);
						intface.TSRFunit.ForceBTunpair();
					}
					else
					{
						form_commsform fnewsetts = new form_commsform(intface, cs, theportname, fc_title, "Port", theformmode);
						if (global.Show_Dialog(fnewsetts) == System.Windows.Forms.DialogResult.OK)
						{
							cs.CopyFrom(fnewsetts.new_settings);
							theportindex = fnewsetts.newportindex;
							theportname = fnewsetts.portnameback;
							set_but_comm_Text(theportname);
							cs.CopyFrom(fnewsetts.new_settings);
							UpdateSerialDisplay();
						}
					}
				}
			}
		}
		/// <summary>
		/// Refresh repaints the button right away instead of waiting for the next paint.
		/// </summary>
		private void set_but_comm_Text(string newtext)
		{
			but_comm.Text = newtext;
			but_comm.Refresh();
		}
		#region test_buttons
		/// <summary>
		/// Only foif shows this button; it sets up the device in advanced mode and opens its own
		/// configuration screen.
		/// </summary>
		private void but_adv_Click(object sender, EventArgs e)
		{
			if (IsPrimary)
			{
				intface.SetTSdevice(LocalMake, LocalModel, theportname, cs, trm, intface_tsdetail.advanced);
				if (intface.TSunit != null)
				{
					intface.TSunit.ShowConfig();
				}
			}
			else
			{
				intface.SetTS_RFdevice(LocalMake, LocalModel, theportname, cs, intface_tsdetail.advanced);
				if (intface.TSRFunit != null)
				{
					intface.TSRFunit.ShowConfig();
				}
			}
		}
		/// <summary>
		/// Sets up the device in test mode, reads its information and sends it out as two parallel
		/// lists.
		/// </summary>
		private void but_test_Click(object sender, EventArgs e)
		{
			if (IsPrimary)
			{
				intface.SetTSdevice(LocalMake, LocalModel, theportname, cs, trm, intface_tsdetail.test);
				if (intface.TSunit != null)
				{
					DeviceInfo di = intface.TSunit.GetInfo();
					List<string> values = new List<string>();
					List<string> items = new List<string>();
					// values holds keys and items holds display text at the same index; the first
					// pair is a section marker with a translated heading, so both lists must grow
					// in step.
					values.Add("#SECTION#");
					items.Add(AATools.GetTrText("Form_TotalStation"));
					values.Add("Manufacturer");
					items.Add(di.Manufacturer);
					values.Add("DeviceName");
					items.Add(di.DeviceName);
					values.Add("Firmware");
					items.Add(di.Firmware);
					values.Add("Serial");
					items.Add(di.Serial);
					values.Add("Expire");
					items.Add(di.Expire);
					values.Add("Service");
					items.Add(di.Service);
					// The form passes itself as sender together with the two lists.
					intface.SendGetInstrumentInfoSignal(this, values, items);
					
				}
			}
			else
			{
				// Same report built from the secondary unit.
				intface.SetTS_RFdevice(LocalMake, LocalModel, theportname, cs, intface_tsdetail.test);
				if (intface.TSRFunit != null)
				{
					DeviceInfo di = intface.TSRFunit.GetInfo();
					List<string> values = new List<string>();
					List<string> items = new List<string>();
					values.Add("#SECTION#");
					items.Add(AATools.GetTrText("Form_TotalStation"));
					values.Add("Manufacturer");
					items.Add(di.Manufacturer);
					values.Add("DeviceName");
					items.Add(di.DeviceName);
					values.Add("Firmware");
					items.Add(di.Firmware);
					values.Add("Serial");
					items.Add(di.Serial);
					values.Add("Expire");
					items.Add(di.Expire);
					values.Add("Service");
					items.Add(di.Service);
					intface.SendGetInstrumentInfoSignal(this, values, items);
				}
			}
		}

		#endregion
	}
}
