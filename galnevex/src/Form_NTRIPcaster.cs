/*
 * Edits the details of one NTRIP caster in a CasterRecord, which are either typed by hand or
 * fetched from the caster's source table. The form opens showing only the Auto and Manual buttons.
 * SetMode then hides them and reveals the address and port, plus either Get Info or the detail
 * fields. Get Info stores the typed address and port in the record, fills the record and the boxes
 * from the first caster or data stream returned, and switches to manual mode for review. OK copies
 * the boxes back into the public caster record and closes the dialog, and the caller then reads
 * caster and lastwasverified.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using penmapcore.net;
using GalsaNor;
using PEFolders;

namespace galnevex
{
	public class Form_NTRIPcaster : AAForm
	{
		private intaface intface;
		private buttonIconStore BIS;

		/// <summary>
		/// Get Info fills this in part and OK completes it. The caller reads it after an OK result.
		/// </summary>
		public CasterRecord caster = new CasterRecord();
		public string confname = "";
		/// <summary>
		/// Stays false when the entry is typed without a successful Get Info.
		/// </summary>
		public bool lastwasverified = false;

		private System.ComponentModel.IContainer components;
		private AALabel LL_CasterName;
		private SOL_O_RoundRectButtonCol BI_OK;
		private SOL_O_RoundRectButtonCol BI_Cancel;
		private AALabel LL_IPaddress;
		private AALabel LL_Port;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private TextBoxPop TX_CasterName;
		private TextBoxPop TX_IPaddress;
		private NumBoxPop TX_Port;
		private AALabel LL_Country;
		private NumBoxPop TX_Latitude;
		private AALabel LL_Latitude;
		private NumBoxPop TX_Longitude;
		private AALabel LL_Longitude;
		private AALabel LL_NMEA;
		private AACheckBox CH_NMEA;
		private SOL_O_RoundRectButtonCol BI_Country;
		private AALabel LL_CountryValue;
		private SOL_O_RoundRectButton BN_Auto;
		private SOL_O_RoundRectButton BN_Manual;
		private SOL_O_RoundRectButton BN_GetInfo;

		/// <summary>
		/// Builds the controls only, so intface and the button images stay unset with this
		/// constructor.
		/// </summary>
		public Form_NTRIPcaster()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// This sets up the controls and the button images shared by the constructors that take an
		/// interface.
		/// </summary>
		public void CommonInit(intaface iface)
		{
			this.intface = iface;
			InitializeComponent();
			// The shared icon store supplies the button images. CommonInit also creates the
			// controls, so it must run once before the form is used.
			BIS = penmapcore.net.global.ButtonIconStore;

			this.BI_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
			this.BI_Cancel.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");

			this.BI_Country.image = BIS.GetImageFromNameIfAvailable("#M_GLOBE");
		}
		/// <summary>
		/// Opens an empty entry for a new caster.
		/// </summary>
		public Form_NTRIPcaster(intaface iface)
		{
			CommonInit(iface);
			TX_CasterName.Focus();
		}

		/// <summary>
		/// Pre-fills the caster name box with editname. The other boxes start empty and the record
		/// starts new.
		/// </summary>
		public Form_NTRIPcaster(intaface iface, string editname)
		{
			CommonInit(iface);
			TX_CasterName.Text = editname;
			TX_CasterName.Focus();
		}

		/// <summary>
		/// Runs for both the OK button and the Accept menu item. It reads only the boxes, so the
		/// stored address and port are whatever the boxes show, including numeric values that Get
		/// Info may have put there.
		/// </summary>
		private void BI_OK_Click(object sender, EventArgs e)
		{
			// All four fields must be non-empty. Otherwise nothing is written to the caster record
			// and the dialog stays open.
			if ((LL_CountryValue.Text != "") &&
				(this.TX_CasterName.Text != "") &&
				(this.TX_IPaddress.Text != "") &&
				(this.TX_Port.Text != ""))
			{
				// The country label holds a whole entry from the country list, and only its first
				// three characters are stored as the code. For example, a label of "ABC Name"
				// stores "ABC". A shorter label is stored as it is.
				if (LL_CountryValue.Text.Length > 3)
				{
					caster.CountryCode = LL_CountryValue.Text.Substring(0, 3);
				}
				else
				{
					caster.CountryCode = LL_CountryValue.Text;
				}
				caster.CasterName = this.TX_CasterName.Text;
				// Operator is filled from the caster name only when it is empty, so an operator
				// fetched by Get Info is kept.
				if (caster.Operator == "")
				{
					caster.Operator = this.TX_CasterName.Text;
				}
				caster.DomainIP = this.TX_IPaddress.Text;
				// Port, latitude and longitude are stored as text exactly as the boxes show them,
				// with no range check here.
				caster.PortNumber = this.TX_Port.Text;
				caster.LatNorth = this.TX_Latitude.Text;
				caster.LonEast = this.TX_Longitude.Text;
				caster.UsesGGA = CH_NMEA.Checked;
				// Setting DialogResult closes the modal dialog and returns OK to the caller.
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(AATools.GetTrText("_messBx026"));
			}
		}

		private void BI_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Lets the user pick a country from the text list in the NTRIP folder. Cancelling the
		/// picker leaves the label as it was.
		/// </summary>
		private void BI_Country_Click(object sender, EventArgs e)
		{
			ArrayList countries = new ArrayList();
			// Load countries
			string filename = "Countries.txt";
			string NTRIP_folder = PE_folders.Folder_NTRIP;
			filename = NTRIP_folder + @"\" + filename;

			primitives.ReadTextListFromFile(filename, ref countries);
			Form_ListPick frm_countries = new Form_ListPick(countries, AATools.GetTrText("_ListPickTitle2"), -1);
			if (global.Show_Dialog(frm_countries) == DialogResult.OK)
			{
				// The picker's selection is an index into the list that was passed to it.
				LL_CountryValue.Text = (string)countries[frm_countries.selection];
			}
		}

		private void BN_Auto_Click(object sender, EventArgs e)
		{
			// Auto shows only the address, port and Get Info, so the details come from the fetch.
			SetMode(false);
		}

		private void BN_Manual_Click(object sender, EventArgs e)
		{
			// Manual shows every field at once for typing.
			SetMode(true);
		}

		/// <summary>
		/// Fetches the source table from the typed address and port and copies the first usable
		/// record into caster and the boxes. If the address or port is empty, only a message
		/// appears; otherwise the form always ends in manual mode.
		/// </summary>
		private void BN_GetInfo_Click(object sender, EventArgs e)
		{
			bool ok = false;

			if ((this.TX_IPaddress.Text == "") ||
				(this.TX_Port.Text == ""))
			{
				MessageBox.Show(AATools.GetTrText("_messBx027"));
			}
			else
			{
				// The typed address and port are stored before the fetch, so they remain in the
				// caster record if the fetch fails.
				caster.DomainIP = this.TX_IPaddress.Text;
				caster.PortNumber = this.TX_Port.Text;
				Internet webby = new Internet();
				// Show busy
				Cursor.Current = Cursors.WaitCursor;
				// This ends true only when the fetch neither threw nor returned null, and it gates
				// the copy step.
				bool no_exception = true;
				SourceTable sources = null;
				try
				{
					sources = webby.GetSourceTable(caster.DomainIP, caster.PortNumber, "", "", "");
					// The busy cursor is reset on both the success and the exception path.
					Cursor.Current = Cursors.Default;
				}
				catch (Exception e1)
				{
					// Hide busy
					Cursor.Current = Cursors.Default;
					no_exception = false;

					MessageBox.Show(AATools.GetTrText("_gl_Exception") + e1.Message);
				}
				if (sources == null)
				{
					// The "no table" message appears only when no exception message was already
					// shown. Clearing no_exception then skips the copy step.
					if (no_exception)
					{
						MessageBox.Show(AATools.GetTrText("_messBx028"));
					}
					no_exception = false;
				}
				if (no_exception)
				{
					// If copying throws, the exception is dropped and ok stays false, so the
					// failure message follows. Any fields copied before the throw remain in
					// caster.
					try
					{
						// Caster records take precedence over data stream records, and only the
						// first record of either kind is used.
						if (sources.Casters.Count > 0)
						{
							SourceTable.NTRIPCaster source = sources.Casters[0];
							caster.CasterName = source.Identifier;
							caster.CountryCode = source.Country;
							caster.DomainIP = source.Host.Address;
							// Only the caster branch sets the fallback host. The data stream
							// branch leaves DomainIP and PortNumber as the typed values stored
							// before the fetch.
							caster.FallbackDomainIP = source.FallbackHost.Address;
							caster.FallbackPortNumber = source.FallbackHost.Port;
							// The invariant culture keeps the decimal point as '.' whatever the
							// system locale. "F2" rounds to two places, so 52.1266 becomes
							// "52.13".
							caster.LatNorth = source.Latitude.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo);
							caster.LonEast = source.Longitude.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo);
							caster.Operator = source.Operator;
							caster.PortNumber = source.Host.Port;
							caster.UsesGGA = source.NMEA;
							ok = true;
						}
						else if (sources.DataStreams.Count > 0)
						{
							SourceTable.NTRIPDataStream source = sources.DataStreams[0];
							
							caster.CasterName = source.NetWork;
							caster.CountryCode = source.Country;
							caster.LatNorth = source.Latitude.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo);
							caster.LonEast = source.Longitude.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo);
							caster.Operator = source.Generator;
							// Any nonzero NMEA flag counts as the stream wanting GGA position
							// reports.
							caster.UsesGGA = (source.NMEA == 0) ? false : true;
							ok = true;
						}
					}
					catch
					{
					}
				}
				// This records whether the last fetch produced usable details, so callers can tell
				// fetched entries from typed ones.
				lastwasverified = ok;
				if (ok)
				{
					// Set up and show details
					this.TX_CasterName.Text = caster.CasterName;
					// Load countries
					ArrayList countries = new ArrayList();
					string filename = "Countries.txt";
					string NTRIP_folder = PE_folders.Folder_NTRIP;
					filename = NTRIP_folder + @"\" + filename;
					primitives.ReadTextListFromFile(filename, ref countries);
					// The raw code is shown first and then replaced by the first list entry that
					// starts with it. This gives OK the same full-entry form that the country
					// picker produces.
					LL_CountryValue.Text = caster.CountryCode;
					foreach (string country in countries)
					{
						// For example, a code of "ABC" matches "ABC Name", which OK later cuts
						// back to "ABC". If nothing matches, the raw code stays shown.
						if (country.StartsWith(caster.CountryCode))
						{
							LL_CountryValue.Text = country;
							break;
						}
					}
					this.TX_Latitude.Text = caster.LatNorth;
					this.TX_Longitude.Text = caster.LonEast;
					this.CH_NMEA.Checked = caster.UsesGGA;
					// When the typed host resolves to an endpoint, the address and port boxes are
					// replaced with the resolved numeric values. Otherwise the typed text is left
					// unchanged.
					CasterHost adjusted = new CasterHost(this.TX_IPaddress.Text, this.TX_Port.Text);
					System.Net.IPEndPoint IPAddress = adjusted.IPTarget;
					if (IPAddress != null)
					{
						TX_IPaddress.Text = IPAddress.Address.ToString();
						TX_Port.Text = IPAddress.Port.ToString();
					}
					// Switching to manual mode reveals the fetched values for review before OK.
					SetMode(true);
				}
				else
				{
					MessageBox.Show(AATools.GetTrText("_messBx029"));
					// A failed fetch also leads to manual mode, so the details can be typed
					// instead.
					SetMode(true);
				}
			}
		}

		/// <summary>
		/// Both modes hide the Auto and Manual chooser and show the address and port. Manual mode
		/// shows the detail fields, while auto mode shows only Get Info.
		/// </summary>
		private void SetMode(bool manual)
		{
			// Layout is suspended while many controls change visibility, then resumed once at the
			// end.
			this.SuspendLayout();
			// Nothing here shows Auto or Manual again, so the mode choice cannot be redone in this
			// dialog. OK and Cancel stay hidden in both modes, which leaves the Accept and Cancel
			// menu items to close it.
			BN_Auto.Visible = false;
			BN_Manual.Visible = false;
			this.LL_IPaddress.Visible = true;
			this.LL_Port.Visible = true;
			this.TX_IPaddress.Visible = true;
			this.TX_Port.Visible = true;
			if (manual)
			{
				this.BI_OK.Visible = false;
				this.BI_Cancel.Visible = false;
				this.BN_GetInfo.Visible = false;
				this.LL_CasterName.Visible = true;
				this.TX_CasterName.Visible = true;
				LL_Country.Visible = true;
				TX_Latitude.Visible = true;
				LL_Latitude.Visible = true;
				TX_Longitude.Visible = true;
				LL_Longitude.Visible = true;
				LL_NMEA.Visible = true;
				CH_NMEA.Visible = true;
				BI_Country.Visible = true;
				LL_CountryValue.Visible = true;
			}
			else
			{
				this.BI_OK.Visible = false;
				this.BI_Cancel.Visible = false;
				this.BN_GetInfo.Visible = true;
				this.LL_CasterName.Visible = false;
				this.BI_OK.Visible = false;
				this.BI_Cancel.Visible = false;
				this.TX_CasterName.Visible = false;
				LL_Country.Visible = false;
				TX_Latitude.Visible = false;
				LL_Latitude.Visible = false;
				TX_Longitude.Visible = false;
				LL_Longitude.Visible = false;
				LL_NMEA.Visible = false;
				CH_NMEA.Visible = false;
				BI_Country.Visible = false;
				LL_CountryValue.Visible = false;
			}
			this.ResumeLayout();
		}

		/// <summary>
		/// Disposes the components container created in InitializeComponent before the base form's
		/// own disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates every control hidden except Auto and Manual, so the form first shows only the
		/// mode choice. The Cancel and Accept menu items are wired to the same handlers as the
		/// Cancel and OK buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.LL_CasterName = new AALabel(components);
			this.BI_OK = new SOL_O_RoundRectButtonCol();
			this.BI_Cancel = new SOL_O_RoundRectButtonCol();
			this.LL_IPaddress = new AALabel(components);
			this.LL_Port = new AALabel(components);
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.TX_CasterName = new TextBoxPop(components);
			this.TX_IPaddress = new TextBoxPop(components);
			this.TX_Port = new NumBoxPop(components);
			this.LL_Country = new AALabel(components);
			this.TX_Latitude = new NumBoxPop(components);
			this.LL_Latitude = new AALabel(components);
			this.TX_Longitude = new NumBoxPop(components);
			this.LL_Longitude = new AALabel(components);
			this.LL_NMEA = new AALabel(components);
			this.CH_NMEA = new AACheckBox(components);
			this.BI_Country = new SOL_O_RoundRectButtonCol();
			this.LL_CountryValue = new AALabel(components);
			this.BN_Auto = new SOL_O_RoundRectButton();
			this.BN_Manual = new SOL_O_RoundRectButton();
			this.BN_GetInfo = new SOL_O_RoundRectButton();
			this.SuspendLayout();
			// 
			// LL_CasterName
			// 
			this.LL_CasterName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_CasterName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.LL_CasterName.ForeColor = System.Drawing.Color.Black;
			this.LL_CasterName.Location = new System.Drawing.Point(50, 0);
			this.LL_CasterName.Name = "LL_CasterName";
			this.LL_CasterName.Size = new System.Drawing.Size(187, 16);
			this.LL_CasterName.Text = "Caster Name:";
			this.LL_CasterName.Visible = false;
			// 
			// BI_OK
			// 
			this.BI_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.BI_OK.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
			this.BI_OK.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_OK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_OK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_OK.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_OK.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.BI_OK.Location = new System.Drawing.Point(184, 142);
			this.BI_OK.Name = "BI_OK";
			this.BI_OK.Size = new System.Drawing.Size(40, 40);
			this.BI_OK.TabIndex = 51;
			this.BI_OK.Visible = false;
			this.BI_OK.Click += new System.EventHandler(this.BI_OK_Click);
			// 
			// BI_Cancel
			// 
			this.BI_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BI_Cancel.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
			this.BI_Cancel.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_Cancel.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_Cancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_Cancel.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_Cancel.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.BI_Cancel.Location = new System.Drawing.Point(16, 142);
			this.BI_Cancel.Name = "BI_Cancel";
			this.BI_Cancel.Size = new System.Drawing.Size(40, 40);
			this.BI_Cancel.TabIndex = 50;
			this.BI_Cancel.Visible = false;
			this.BI_Cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
			// 
			// LL_IPaddress
			// 
			this.LL_IPaddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_IPaddress.ForeColor = System.Drawing.Color.Black;
			this.LL_IPaddress.Location = new System.Drawing.Point(4, 71);
			this.LL_IPaddress.Name = "LL_IPaddress";
			this.LL_IPaddress.Size = new System.Drawing.Size(167, 16);
			this.LL_IPaddress.Text = "IP Address:";
			this.LL_IPaddress.Visible = false;
			// 
			// LL_Port
			// 
			this.LL_Port.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_Port.ForeColor = System.Drawing.Color.Black;
			this.LL_Port.Location = new System.Drawing.Point(177, 71);
			this.LL_Port.Name = "LL_Port";
			this.LL_Port.Size = new System.Drawing.Size(60, 16);
			this.LL_Port.Text = "Port:";
			this.LL_Port.Visible = false;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Cancel";
			this.menuItem1.Click += new System.EventHandler(this.BI_Cancel_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Accept";
			this.menuItem2.Click += new System.EventHandler(this.BI_OK_Click);
			// 
			// TX_CasterName
			// 
			this.TX_CasterName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.TX_CasterName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TX_CasterName.ForeColor = System.Drawing.Color.Black;
			this.TX_CasterName.Location = new System.Drawing.Point(50, 17);
			this.TX_CasterName.Name = "TX_CasterName";
			this.TX_CasterName.Size = new System.Drawing.Size(187, 27);
			this.TX_CasterName.TabIndex = 60;
			this.TX_CasterName.Visible = false;
			// 
			// TX_IPaddress
			// 
			this.TX_IPaddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.TX_IPaddress.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TX_IPaddress.ForeColor = System.Drawing.Color.Black;
			this.TX_IPaddress.Location = new System.Drawing.Point(4, 87);
			this.TX_IPaddress.Name = "TX_IPaddress";
			this.TX_IPaddress.Size = new System.Drawing.Size(167, 26);
			this.TX_IPaddress.TabIndex = 64;
			this.TX_IPaddress.Visible = false;
			// 
			// TX_Port
			// 
			this.TX_Port.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TX_Port.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TX_Port.Location = new System.Drawing.Point(177, 87);
			this.TX_Port.Name = "TX_Port";
			this.TX_Port.Size = new System.Drawing.Size(60, 26);
			this.TX_Port.TabIndex = 65;
			this.TX_Port.Visible = false;
			// 
			// LL_Country
			// 
			this.LL_Country.ForeColor = System.Drawing.Color.Black;
			this.LL_Country.Location = new System.Drawing.Point(4, 49);
			this.LL_Country.Name = "LL_Country";
			this.LL_Country.Size = new System.Drawing.Size(60, 16);
			this.LL_Country.Text = "Country:";
			this.LL_Country.Visible = false;
			// 
			// TX_Latitude
			// 
			this.TX_Latitude.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TX_Latitude.Location = new System.Drawing.Point(4, 134);
			this.TX_Latitude.Name = "TX_Latitude";
			this.TX_Latitude.Size = new System.Drawing.Size(72, 26);
			this.TX_Latitude.TabIndex = 70;
			this.TX_Latitude.Visible = false;
			// 
			// LL_Latitude
			// 
			this.LL_Latitude.ForeColor = System.Drawing.Color.Black;
			this.LL_Latitude.Location = new System.Drawing.Point(4, 118);
			this.LL_Latitude.Name = "LL_Latitude";
			this.LL_Latitude.Size = new System.Drawing.Size(72, 16);
			this.LL_Latitude.Text = "Lat. (North):";
			this.LL_Latitude.Visible = false;
			// 
			// TX_Longitude
			// 
			this.TX_Longitude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TX_Longitude.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TX_Longitude.Location = new System.Drawing.Point(99, 134);
			this.TX_Longitude.Name = "TX_Longitude";
			this.TX_Longitude.Size = new System.Drawing.Size(72, 26);
			this.TX_Longitude.TabIndex = 73;
			this.TX_Longitude.Visible = false;
			// 
			// LL_Longitude
			// 
			this.LL_Longitude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_Longitude.ForeColor = System.Drawing.Color.Black;
			this.LL_Longitude.Location = new System.Drawing.Point(99, 118);
			this.LL_Longitude.Name = "LL_Longitude";
			this.LL_Longitude.Size = new System.Drawing.Size(72, 16);
			this.LL_Longitude.Text = "Lon.(East):";
			this.LL_Longitude.Visible = false;
			// 
			// LL_NMEA
			// 
			this.LL_NMEA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_NMEA.ForeColor = System.Drawing.Color.Black;
			this.LL_NMEA.Location = new System.Drawing.Point(177, 118);
			this.LL_NMEA.Name = "LL_NMEA";
			this.LL_NMEA.Size = new System.Drawing.Size(60, 16);
			this.LL_NMEA.Text = "NMEA:";
			this.LL_NMEA.Visible = false;
			// 
			// CH_NMEA
			// 
			this.CH_NMEA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CH_NMEA.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.CH_NMEA.Location = new System.Drawing.Point(194, 134);
			this.CH_NMEA.Name = "CH_NMEA";
			this.CH_NMEA.Size = new System.Drawing.Size(26, 26);
			this.CH_NMEA.TabIndex = 77;
			this.CH_NMEA.Visible = false;
			// 
			// BI_Country
			// 
			this.BI_Country.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
			this.BI_Country.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_Country.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_Country.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_Country.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_Country.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.BI_Country.Location = new System.Drawing.Point(4, 4);
			this.BI_Country.Name = "BI_Country";
			this.BI_Country.Size = new System.Drawing.Size(40, 40);
			this.BI_Country.TabIndex = 50;
			this.BI_Country.Visible = false;
			this.BI_Country.Click += new System.EventHandler(this.BI_Country_Click);
			// 
			// LL_CountryValue
			// 
			this.LL_CountryValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LL_CountryValue.ForeColor = System.Drawing.Color.Black;
			this.LL_CountryValue.Location = new System.Drawing.Point(70, 49);
			this.LL_CountryValue.Name = "LL_CountryValue";
			this.LL_CountryValue.Size = new System.Drawing.Size(167, 16);
			this.LL_CountryValue.Visible = false;
			// 
			// BN_Auto
			// 
			this.BN_Auto.BackColor = System.Drawing.Color.Gainsboro;
			this.BN_Auto.ButtonFunction = 3;
			this.BN_Auto.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.BN_Auto.ForeColor = System.Drawing.Color.Black;
			this.BN_Auto.Location = new System.Drawing.Point(4, 17);
			this.BN_Auto.Name = "BN_Auto";
			this.BN_Auto.SculptBold = true;
			this.BN_Auto.Sculpted = true;
			this.BN_Auto.SculptLength = 16;
			this.BN_Auto.ShowFocus = false;
			this.BN_Auto.Size = new System.Drawing.Size(233, 63);
			this.BN_Auto.TabIndex = 94;
			this.BN_Auto.Text = "Auto entry";
			this.BN_Auto.Click += new System.EventHandler(this.BN_Auto_Click);
			// 
			// BN_Manual
			// 
			this.BN_Manual.BackColor = System.Drawing.Color.Gainsboro;
			this.BN_Manual.ButtonFunction = 3;
			this.BN_Manual.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.BN_Manual.ForeColor = System.Drawing.Color.Black;
			this.BN_Manual.Location = new System.Drawing.Point(4, 87);
			this.BN_Manual.Name = "BN_Manual";
			this.BN_Manual.SculptBold = true;
			this.BN_Manual.Sculpted = true;
			this.BN_Manual.SculptLength = 16;
			this.BN_Manual.ShowFocus = false;
			this.BN_Manual.Size = new System.Drawing.Size(233, 63);
			this.BN_Manual.TabIndex = 95;
			this.BN_Manual.Text = "Manual entry";
			this.BN_Manual.Click += new System.EventHandler(this.BN_Manual_Click);
			// 
			// BN_GetInfo
			// 
			this.BN_GetInfo.BackColor = System.Drawing.Color.Gainsboro;
			this.BN_GetInfo.ButtonFunction = 3;
			this.BN_GetInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.BN_GetInfo.ForeColor = System.Drawing.Color.Black;
			this.BN_GetInfo.Location = new System.Drawing.Point(4, 118);
			this.BN_GetInfo.Name = "BN_GetInfo";
			this.BN_GetInfo.SculptBold = true;
			this.BN_GetInfo.Sculpted = true;
			this.BN_GetInfo.SculptLength = 16;
			this.BN_GetInfo.ShowFocus = false;
			this.BN_GetInfo.Size = new System.Drawing.Size(233, 63);
			this.BN_GetInfo.TabIndex = 96;
			this.BN_GetInfo.Text = "Get Info";
			this.BN_GetInfo.Visible = false;
			this.BN_GetInfo.Click += new System.EventHandler(this.BN_GetInfo_Click);
			// 
			// Form_NTRIPcaster
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.ClientSize = new System.Drawing.Size(240, 188);
			this.ControlBox = false;
			this.Controls.Add(this.BN_Auto);
			this.Controls.Add(this.BN_GetInfo);
			this.Controls.Add(this.BN_Manual);
			this.Controls.Add(this.LL_CountryValue);
			this.Controls.Add(this.BI_Country);
			this.Controls.Add(this.CH_NMEA);
			this.Controls.Add(this.LL_NMEA);
			this.Controls.Add(this.TX_Longitude);
			this.Controls.Add(this.LL_Longitude);
			this.Controls.Add(this.TX_Latitude);
			this.Controls.Add(this.LL_Latitude);
			this.Controls.Add(this.LL_Country);
			this.Controls.Add(this.TX_Port);
			this.Controls.Add(this.TX_IPaddress);
			this.Controls.Add(this.TX_CasterName);
			this.Controls.Add(this.LL_Port);
			this.Controls.Add(this.LL_IPaddress);
			this.Controls.Add(this.LL_CasterName);
			this.Controls.Add(this.BI_OK);
			this.Controls.Add(this.BI_Cancel);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Form_NTRIPcaster";
			this.Text = "Add Caster";
			this.ResumeLayout(false);
		}
	}
}
