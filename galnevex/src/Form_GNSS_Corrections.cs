/*
 * Shows the GPS unit's RTK correction configurations in a list and lets the user pick one, or add,
 * edit, copy or delete entries. OK returns the chosen entry's config number and name through
 * result and resname. The constructor fills the list through GetServices and subscribes to the
 * interface's general signal event; OK and Cancel unsubscribe again. Add, Edit and Copy open
 * sub-dialogs and hand a correction mode and names to the unit's RTK config screen. Each change
 * then clears the list and calls GetServices with a mode code and name, so the list is rebuilt
 * with the affected entry selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// This form is used to manage RTCM services for RTK positioning.
	/// </summary>
	public class Form_GNSS_Corrections : AAForm
	{
		/// <summary>
		/// Stays -1 unless OK runs with a unit present; OK stores the selected entry's config
		/// number, not its list position.
		/// </summary>
		public int result = -1;
		public string resname = "";
		private intaface intface;

		private buttonIconStore BIS;
		private SOL_ListButton BL_Service;
		private AALabel LL_ServiceName;
		private SOL_O_RoundRectButtonCol BI_OK;
		private SOL_O_RoundRectButtonCol BI_Cancel;
		/// <summary>
		/// Entry count as of the last GetServices; Add and Copy refuse to create a new entry once
		/// it reaches 8.
		/// </summary>
		private int configcount;
	  	private System.ComponentModel.IContainer components;
		private AALabel LL_Title;
		private SOL_O_RoundRectButton BN_Add;
		private SOL_O_RoundRectButton BN_Edit;
		private SOL_O_RoundRectButton BN_Delete;
		private SOL_O_RoundRectButton BN_Copy;
      
		/** Constructors
		*/
	 	/// <summary>
		/// DO NOT CALL THIS, USE Form_GNSS_Corrections(intaface) INSTEAD
		/// </summary>
		public Form_GNSS_Corrections()
		{
			// Only builds the controls; intface stays null, and the other constructor's setup and
			// every button handler read it.
			InitializeComponent();
		}

		public Form_GNSS_Corrections(intaface iface)
		{
			intface = iface;
			InitializeComponent();
			
			// Button images are assigned after InitializeComponent because the buttons only exist
			// once it has run.
			BIS = global.ButtonIconStore;
			BI_OK.image = BIS.GetImageFromNameIfAvailable (@"#M_OK");
			BI_Cancel.image = BIS.GetImageFromNameIfAvailable (@"#M_CANCEL");
			
			// Mode 0 without setting the default selects the entry for global.gps_lastconfig, or
			// else the first entry, and leaves the saved default as it is.
			GetServices(false, 0, "");
			
			BL_Service.SelectedIndexChanged +=new SOL_ListButton.SelectedIndexChangedHandler(BL_Service_SelectedIndexChanged);
			// Removed again in the OK and Cancel handlers, just before the dialog result is set.
			intface.GeneralSignal_Event += new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
		}
		
		/// <summary>
		/// Lets other parts of the program hide and reshow this dialog at once; every other signal
		/// is ignored.
		/// </summary>
		void intface_GeneralSignal_Event(object sender, GeneralSignalEventArgs e)
		{
			switch (e.Signal)
			{
				case GeneralSignal.HIDE_INSTANT:
					Hide();
					break;
				case GeneralSignal.SHOW_INSTANT:
					Show();
					break;
			}
		}
		

		/// <summary>
		/// Rebuilds the list from the unit, chooses which entry to select from mode and name, and
		/// enables Copy, Delete and Edit only when something is selected. With no unit, nothing
		/// changes.
		/// </summary>
		public void GetServices(bool setdefaultconfig, int mode, string name)
		// setdefaultconfig -> set or clear the default config
		// mode -> -1 = no change
		//          0 = at start up
		//          1 = copy selected
		//          2 = deleted selected
		//          3 = change settings
		//          4 = add new
		{
			int index = -1;
			int sd;
			string nm;
			
			if (intface.gpsunit != null)
			{
				intface.gpsunit.CreateCorrectionXList();
				BL_Service.Items = intface.gpsunit.CorrectionServices();
				configcount = intface.gpsunit.CorrXlist.Count;

				switch (mode)
				{
					case 1:
					case 3:
					case 4:
						// After a copy, edit or add, the entry is found by its new name so it ends
						// up selected.
						index = intface.gpsunit.CorrXlist.GetIndex (name);
						break;
					case 2:
						// After a delete, the saved default stays selected unless it was the
						// deleted name. Example: the default "Base A" is deleted, index becomes
						// -1, and the fallback below selects entry 0.
						sd = intface.gpsunit.CorrXlist.GetIndex (global.gps_lastconfig);
						index = sd;
						nm = intface.gpsunit.CorrXlist.GetConfigName(sd);
						if (name == nm)
						{
							index = -1;
						}
						break;
					default:
						index = intface.gpsunit.CorrXlist.GetIndex (global.gps_lastconfig);
						break;
				}
				// Falls back to the first entry, or to -1 when the list is empty.
				if (index < 0)
				{
					if (intface.gpsunit.CorrXlist.Count > 0)
					{
						index = 0;
					}
					else
					{
						index = -1;
					}
				}

				// Only Delete passes true; the saved default then becomes the new selection's
				// config number, or -1 for an empty list.
				if (setdefaultconfig)
				{
					if (index < 0)
					{
						global.gps_lastconfig = -1;
					}
					else
					{
						global.gps_lastconfig = intface.gpsunit.CorrXlist.GetConfigNumber (index);					
					}
				}
				BL_Service.SelectedIndex = index;
				BL_Service.Refresh();
				// Add stays enabled; the other three need a selected entry to act on.
				BN_Copy.Enabled   = !(BL_Service.SelectedIndex < 0);
				BN_Delete.Enabled = !(BL_Service.SelectedIndex < 0);
				BN_Edit.Enabled   = !(BL_Service.SelectedIndex < 0);
			} 
		}
		
		private void 	BL_Service_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
		{
			BL_Service.Refresh();
		}
		
		private void BI_OK_Click(object sender, EventArgs e)
		{
			// The returned number is the stored config number, not the list position; resname
			// stays empty when no listed entry is selected.
			int tsel = BL_Service.SelectedIndex;
			if ( intface.gpsunit != null )
			{
				result = intface.gpsunit.CorrXlist.GetConfigNumber(tsel);
			}
			else
			{
				result = -1;
			}
			// resname is read only for a valid result and an index inside the list, so
			// GetConfigName never gets -1 or an index past the end.
			if ( (result < 0) || (tsel < 0) || (tsel >= BL_Service.Items.Count) )
			{
				resname = "";
			}
			else
			{
				resname = intface.gpsunit.CorrXlist.GetConfigName(tsel);
			}

			// Removing a freshly created delegate works because delegate removal matches on target
			// and method, not on the instance.
			intface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
			DialogResult = DialogResult.OK;
			
		}
		
		private void BI_Cancel_Click(object sender, EventArgs e)
		{
			intface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(intface_GeneralSignal_Event);
			DialogResult = DialogResult.Cancel;
		}
		
		private void BN_Add_Click(object sender, EventArgs e)
		{
			if (intface.gpsunit != null)
			{
				// At most eight entries, matching the eight config slots (0 to 7) searched by Edit
				// and Delete.
				if ( configcount < 8 )
				{
					// Once a change starts, Cancel is hidden and the dialog can only be left
					// through OK.
					BI_Cancel.Hide();
					// Counts capability groups; internal and external GSM count once, as do GPRS.
					// Example: external GSM plus radio gives 2, so the chooser dialog is shown.
					int cap = 0;
					if (intface.gpsunit.supportsGSM || intface.gpsunit.supportsGSMExternal)
					{
						cap++;
					}
					if (intface.gpsunit.supportsGPRS || intface.gpsunit.supportsGPRSExternal)
					{
						cap++;
					}
					if (intface.gpsunit.supportsRADIO)
					{
						cap++;
					}
					if (intface.gpsunit.supportsSBAS)
					{
						cap++;
					}
					if (intface.gpsunit.supportsRTX)
					{
						cap++;
					}

					// Zero means no mode was chosen. It stays zero if the chooser is cancelled or
					// returns a selection outside 1 to 5, and then nothing else happens.
					GPS_CorrectionMode mode = 0;
					if ( cap > 1 )
					{
						Form_GNSS_CorrDevice fmc = new Form_GNSS_CorrDevice(intface,
						                                                    intface.gpsunit.supportsGSM || intface.gpsunit.supportsGSMExternal,
						                                                    intface.gpsunit.supportsGPRS || intface.gpsunit.supportsGPRSExternal,
						                                                    intface.gpsunit.supportsRADIO,
						                                                    intface.gpsunit.supportsSBAS,
						                                                    intface.gpsunit.supportsRTX);
						if (global.Show_Dialog(fmc) == DialogResult.OK)
						{
							switch (fmc.selection)
							{
								case 1:
									mode = GPS_CorrectionMode.CORRMODE_NTRIP;
									break;
								case 2:
									mode = GPS_CorrectionMode.CORRMODE_NAPTAR;
									break;
								case 3:
									mode = GPS_CorrectionMode.CORRMODE_RADIOTX;
									break;
								case 4:
									mode = GPS_CorrectionMode.CORRMODE_INTERNAL_LBAND;
									break;
								case 5:
									mode = GPS_CorrectionMode.CORRMODE_RTX;
									break;
							}
						}
					}
					else
					{
						// With at most one capability, the mode follows a fixed priority. A unit
						// whose only capability is GPRS, or that has none, gets NAPTAR.
						if (intface.gpsunit.supportsRADIO)
						{
							mode = GPS_CorrectionMode.CORRMODE_RADIOTX;
						}
						else if (intface.gpsunit.supportsGSM || intface.gpsunit.supportsGSMExternal)
						{
							mode = GPS_CorrectionMode.CORRMODE_NTRIP;
						}
						else if (intface.gpsunit.supportsRTX)
						{
							mode = GPS_CorrectionMode.CORRMODE_RTX;
						}
						else if (intface.gpsunit.supportsSBAS)
						{
							mode = GPS_CorrectionMode.CORRMODE_INTERNAL_LBAND;
						}
						else
						{
							mode = GPS_CorrectionMode.CORRMODE_NAPTAR;
						}
					}

					if (mode != 0)
					{
						// Asks for a name, then passes it to the unit as both the source and the
						// target name.
						Form_GNSS_AddService fas = new Form_GNSS_AddService (intface);
						if (global.Show_Dialog( fas ) == DialogResult.OK)
						{
							string nsn = fas.confname;
							
							if ( intface.gpsunit != null )
							{
								intface.gpsunit.ShowRTKConfig ( mode, nsn, nsn );
							}
							
							// Clearing first and rebuilding with mode 4 selects the entry just
							// added.
							BL_Service.Items.Clear();
							GetServices(false, 4, nsn);
						}
					}
				}
				else
				{
					intface.messx_Simple (this, AATools.GetTrText("_messx16"), AATools.GetTrText("_Blocked"));
				}
				
		  	}
		  	else
		  	{
				// Shown when no unit is present.
				MessageBox.Show (AATools.GetTrText("_messBx060"));
		  	}
		}

		private void BN_Edit_Click(object sender, EventArgs e)
		{
			if (intface.gpsunit != null)
			{
				// Repeats Add's capability count and choice of mode, but without the eight-entry
				// limit.
				int cap = 0;
				if (intface.gpsunit.supportsGSM || intface.gpsunit.supportsGSMExternal)
				{
					cap++;
				}
				if (intface.gpsunit.supportsGPRS || intface.gpsunit.supportsGPRSExternal)
				{
					cap++;
				}
				if (intface.gpsunit.supportsRADIO)
				{
					cap++;
				}
				if (intface.gpsunit.supportsSBAS)
				{
					cap++;
				}
				if (intface.gpsunit.supportsRTX)
				{
					cap++;
				}
				
				GPS_CorrectionMode mode = 0;
				if ( cap > 1 )
				{
					Form_GNSS_CorrDevice fmc = new Form_GNSS_CorrDevice (
						intface,
				        intface.gpsunit.supportsGSM || intface.gpsunit.supportsGSMExternal, 
				        intface.gpsunit.supportsGPRS || intface.gpsunit.supportsGPRSExternal, 
				        intface.gpsunit.supportsRADIO, 
				        intface.gpsunit.supportsSBAS, 
				        intface.gpsunit.supportsRTX);
					if (global.Show_Dialog (fmc) == DialogResult.OK)
					{
						switch (fmc.selection)
						{
							case 1:
								mode = GPS_CorrectionMode.CORRMODE_NTRIP;
								break;
							case 2:
								mode = GPS_CorrectionMode.CORRMODE_NAPTAR;
								break;
							case 3:
								mode = GPS_CorrectionMode.CORRMODE_RADIOTX;
								break;
							case 4:
								mode = GPS_CorrectionMode.CORRMODE_INTERNAL_LBAND;
								break;
							case 5:
								mode = GPS_CorrectionMode.CORRMODE_RTX;
								break;
						}
					}
				}
				else
				{
					if (intface.gpsunit.supportsRADIO)
					{
						mode = GPS_CorrectionMode.CORRMODE_RADIOTX;
					}
					else if (intface.gpsunit.supportsGSM || intface.gpsunit.supportsGSMExternal)
					{
						mode = GPS_CorrectionMode.CORRMODE_NTRIP;
					}
					else if (intface.gpsunit.supportsRTX)
					{
						mode = GPS_CorrectionMode.CORRMODE_RTX;
					}
					else if (intface.gpsunit.supportsSBAS)
					{
						mode = GPS_CorrectionMode.CORRMODE_INTERNAL_LBAND;
					}
					else
					{
						mode = GPS_CorrectionMode.CORRMODE_NAPTAR;
					}
				}
				
				if (mode != 0)
				{
					
					// Opens the name dialog prefilled with the current entry's name.
					Form_GNSS_AddService fas = new Form_GNSS_AddService (intface, BL_Service.Text);
					if (global.Show_Dialog (fas) == DialogResult.OK)
					{
						string nsn = fas.confname;
						
						// On a rename, the old name is overwritten in config slots 0 to 7 before
						// ShowRTKConfig is called. That call gets the new name as both arguments,
						// so the stored entry must already carry it.
						if (nsn != BL_Service.Text)
						{
							// The name has been changed, so we need to update the name in the config table
							string tn = intface.GPSunitRTPrefix;
							string tv;
							for ( int i = 0 ; i < 8 ; i++ )
							{
								tv = "";
								if (config.FindEntry(tn + i.ToString() + @"_name", ref tv))
								{
									if ( tv == BL_Service.Text )
									{
										// Found the service that has the original name - changing to new name.
										config.UpdateEntry(tn + i.ToString() + @"_name", nsn);
										break;
									}
								}
							}
						}
						BI_Cancel.Hide();
						intface.gpsunit.ShowRTKConfig ( mode, nsn, nsn );
							
						BL_Service.Items.Clear();
						GetServices(false, 3, nsn);
					}
				}
			}
		  	else
		  	{
				MessageBox.Show (AATools.GetTrText("_messBx060"));
		  	}
		}

		private void BN_Delete_Click(object sender, EventArgs e)
		{
			// Deleting is refused when the list holds fewer than two entries, so the last entry
			// can never be removed.
			if ( BL_Service.Items.Count < 2 )
			{
				intface.messx_Simple(this, AATools.GetTrText("_messx17"), AATools.GetTrText("_Blocked"));
				return;
			}

			int m = intface.messx_2Choice(this, AATools.GetTrText("_Delete")+@" "+BL_Service.Text, AATools.GetTrText("_Cancel"), AATools.GetTrText("_messx25"));
			// Zero is the first choice, the one labelled with Delete and the entry's name.
			if (m == 0)
			{
				BI_Cancel.Hide();
				string nm = "";
				string tn = intface.GPSunitRTPrefix;
				// When a slot matches, nm holds the deleted name, which GetServices mode 2
				// compares against the saved default.
				for ( int i = 0 ; i < 8 ; i++ )
				{
					if (config.FindEntry(tn + i.ToString() + @"_name", ref nm))
					{
						if ( nm == BL_Service.Text )
						{
							config.DeleteEntry(tn + i.ToString() + "_", true);
							break;
						}
					}
				}

			    BL_Service.Items.Clear();
				// Passes true so the saved default moves to whatever entry is selected after the
				// deletion.
				GetServices(true, 2, nm);
			}
		}
		
		private void BN_Copy_Click(object sender, EventArgs e)
		{
			if (BL_Service.SelectedIndex >= 0)
			{
				if ( configcount < 8 )
				{
					// The source name is captured before the name dialog opens, since the dialog
					// asks only for the new name.
					string nss = BL_Service.Text;

					BI_Cancel.Hide();
					Form_GNSS_AddService fas = new Form_GNSS_AddService (intface);
					if (global.Show_Dialog (fas) == DialogResult.OK)
					{
						string nsn = fas.confname;
						if (intface.gpsunit != null)
						{
							// The unit gets the UNKNOWN mode together with the source and new
							// names; no capability choice is made for a copy.
							intface.gpsunit.ShowRTKConfig(GPS_CorrectionMode.CORRMODE_UNKNOWN, nss, nsn);
						}
						BL_Service.Items.Clear();
						// Mode 1 selects the copy by its new name.
						GetServices(false, 1, nsn);
					}
				}
				else
				{
					intface.messx_Simple(this, AATools.GetTrText("_messx16"), AATools.GetTrText("_Blocked"));
				}
			}
		}

		
		#region Windows Forms Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only disposing from Dispose() releases the designer's component container; the base
			// class handles the rest.
			if( disposing )
			{
				if ( components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
   
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.BL_Service = new SOL_ListButton(components);
			this.LL_ServiceName = new AALabel(components);
			this.BI_OK = new SOL_O_RoundRectButtonCol();
			this.BI_Cancel = new SOL_O_RoundRectButtonCol();
			this.LL_Title = new AALabel(components);
			this.BN_Add = new SOL_O_RoundRectButton();
			this.BN_Edit = new SOL_O_RoundRectButton();
			this.BN_Delete = new SOL_O_RoundRectButton();
			this.BN_Copy = new SOL_O_RoundRectButton();
			SuspendLayout();
			// 
			// BL_Service
			// 
			this.BL_Service.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
			            | AnchorStyles.Right)));
			this.BL_Service.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.BL_Service.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BL_Service.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.BL_Service.ForeColor = System.Drawing.Color.Black;
			this.BL_Service.Location = new System.Drawing.Point(4, 45);
			this.BL_Service.Name = "BL_Service";
			this.BL_Service.Sculpted = true;
			this.BL_Service.SculptLength = 8;
			this.BL_Service.Size = new System.Drawing.Size(232, 32);
			this.BL_Service.TabIndex = 49;
			// 
			// LL_ServiceName
			// 
			this.LL_ServiceName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
			            | AnchorStyles.Right)));
			this.LL_ServiceName.ForeColor = System.Drawing.Color.Black;
			this.LL_ServiceName.Location = new System.Drawing.Point(4, 26);
			this.LL_ServiceName.Name = "LL_ServiceName";
			this.LL_ServiceName.Size = new System.Drawing.Size(232, 16);
			this.LL_ServiceName.Text = "Service name:";
			// 
			// BI_OK
			// 
			this.BI_OK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.BI_OK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.BI_OK.BorderColour = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.BI_OK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_OK.Font = new System.Drawing.Font("Tahoma", 10F);
			
			this.BI_OK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.BI_OK.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.BI_OK.Location = new System.Drawing.Point(149, 170);
			this.BI_OK.Name = "BI_OK";
			this.BI_OK.Size = new System.Drawing.Size(40, 40);
			this.BI_OK.TabIndex = 48;
			this.BI_OK.Click += new System.EventHandler(this.BI_OK_Click);
			// 
			// BI_Cancel
			// 
			this.BI_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.BI_Cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.BI_Cancel.BorderColour = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.BI_Cancel.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_Cancel.Font = new System.Drawing.Font("Tahoma", 10F);
			
			this.BI_Cancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.BI_Cancel.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.BI_Cancel.Location = new System.Drawing.Point(196, 170);
			this.BI_Cancel.Name = "BI_Cancel";
			this.BI_Cancel.Size = new System.Drawing.Size(40, 40);
			this.BI_Cancel.TabIndex = 47;
			this.BI_Cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
			// 
			// LL_Title
			// 
			this.LL_Title.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
			            | AnchorStyles.Right)));
			this.LL_Title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.LL_Title.ForeColor = System.Drawing.Color.Black;
			this.LL_Title.Location = new System.Drawing.Point(4, 0);
			this.LL_Title.Name = "LL_Title";
			this.LL_Title.Size = new System.Drawing.Size(232, 20);
			this.LL_Title.Text = "Real Time Corrections";
			this.LL_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// BN_Add
			// 
			this.BN_Add.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.BN_Add.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BN_Add.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.BN_Add.ForeColor = System.Drawing.Color.Black;
			this.BN_Add.Location = new System.Drawing.Point(40, 83);
			this.BN_Add.Name = "BN_Add";
			this.BN_Add.Sculpted = true;
			this.BN_Add.SculptLength = 8;
			this.BN_Add.Size = new System.Drawing.Size(73, 36);
			this.BN_Add.TabIndex = 53;
			this.BN_Add.Text = "New";
			this.BN_Add.Click += new System.EventHandler(this.BN_Add_Click);
			// 
			// BN_Edit
			// 
			this.BN_Edit.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.BN_Edit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.BN_Edit.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BN_Edit.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.BN_Edit.ForeColor = System.Drawing.Color.Black;
			this.BN_Edit.Location = new System.Drawing.Point(126, 83);
			this.BN_Edit.Name = "BN_Edit";
			this.BN_Edit.Sculpted = true;
			this.BN_Edit.SculptLength = 8;
			this.BN_Edit.Size = new System.Drawing.Size(74, 36);
			this.BN_Edit.TabIndex = 56;
			this.BN_Edit.Text = "Edit";
			this.BN_Edit.Click += new System.EventHandler(this.BN_Edit_Click);
			// 
			// BN_Delete
			// 
			this.BN_Delete.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.BN_Delete.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.BN_Delete.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BN_Delete.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.BN_Delete.ForeColor = System.Drawing.Color.Black;
			this.BN_Delete.Location = new System.Drawing.Point(126, 125);
			this.BN_Delete.Name = "BN_Delete";
			this.BN_Delete.Sculpted = true;
			this.BN_Delete.SculptLength = 8;
			this.BN_Delete.Size = new System.Drawing.Size(74, 36);
			this.BN_Delete.TabIndex = 57;
			this.BN_Delete.Text = "Delete";
			this.BN_Delete.Click += new System.EventHandler(this.BN_Delete_Click);
			// 
			// BN_Copy
			// 
			this.BN_Copy.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.BN_Copy.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BN_Copy.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.BN_Copy.ForeColor = System.Drawing.Color.Black;
			this.BN_Copy.Location = new System.Drawing.Point(40, 125);
			this.BN_Copy.Name = "BN_Copy";
			this.BN_Copy.Sculpted = true;
			this.BN_Copy.SculptLength = 8;
			this.BN_Copy.Size = new System.Drawing.Size(73, 36);
			this.BN_Copy.TabIndex = 60;
			this.BN_Copy.Text = "Copy";
			this.BN_Copy.Click += new System.EventHandler(this.BN_Copy_Click);
			// 
			// Form_GNSS_Corrections
			// 

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.ControlBox = false;
			this.Controls.Add(this.BN_Copy);
			this.Controls.Add(this.BN_Delete);
			this.Controls.Add(this.BN_Edit);
			this.Controls.Add(this.BN_Add);
			this.Controls.Add(this.LL_Title);
			this.Controls.Add(this.BL_Service);
			this.Controls.Add(this.LL_ServiceName);
			this.Controls.Add(this.BI_OK);
			this.Controls.Add(this.BI_Cancel);
			this.MinimizeBox = false;
			this.Name = "Form_GNSS_Corrections";
			this.Text = "Penmap";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
