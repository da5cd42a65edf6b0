#undef DESKTOP
#define CEDEVICE
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalroRo;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	public class Form_SHAREsetup : GalsaNor.AAForm
	{
		private penmapcore.net.buttonIconStore BIS;

		List<penmapcore.net.SHAREservice> Services = new List<penmapcore.net.SHAREservice>();
		public penmapcore.net.SHAREconfig ShareConfig = new penmapcore.net.SHAREconfig();

		public Form_SHAREsetup(penmapcore.net.SHAREconfig shareConfig, List<penmapcore.net.SHAREservice> services)
		{
			InitializeComponent();
#if CEDEVICE
			this.SuspendLayout();
#endif
			BIS = penmapcore.net.global.ButtonIconStore;
			BI_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
			BI_Cancel.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");

			ShareConfig.CopyFrom(shareConfig);

			// always include a "no cloud" option by default
			Services.Add(new SHAREservice(AATools.GetTrText("Form_SHAREsetup_NoCloud"), ""));
			// add available services providers
			foreach (SHAREservice service in services)
			{
				Services.Add(service);
			}

			string cloudServiceName = ShareConfig.Name.ToLower();
			int selectedIndex = -1;

			// add services to the combobox
			for (int i = 0; i < Services.Count; i++)
			{
				SHAREservice service = Services[i];
				CX_ServiceName.Items.Add(service.Name);
				if (service.Name.ToLower().CompareTo(cloudServiceName) == 0) { selectedIndex = i; }
			}

			// initialise form
			if (selectedIndex >= 0) { CX_ServiceName.SelectedIndex = selectedIndex; }
			else if (CX_ServiceName.Items.Count > 0) { CX_ServiceName.SelectedIndex = 0; }

			if (selectedIndex == 0) { ShareConfig.UseCloud = false; }
			else { ShareConfig.UseCloud = true; }

			TX_Password.Text = ShareConfig.Password;
			TX_UserID.Text = ShareConfig.UserID;

			CB_Include.Checked = true;
			TX_Folder.Text = ShareConfig.Folder;
#if CEDEVICE
			this.ResumeLayout();
#endif
		}

		private void BI_OK_Click(object sender, EventArgs e)
		{
			// no cloud option
			if (CX_ServiceName.SelectedIndex == 0)
			{
				ShareConfig.UseCloud = false;
				ShareConfig.Name = (string)CX_ServiceName.Items[CX_ServiceName.SelectedIndex];
				ShareConfig.IncludePMfiles = true;
				DialogResult = DialogResult.OK;
			}
			// valid option
			else if (CX_ServiceName.SelectedIndex > 0 && CX_ServiceName.SelectedIndex < CX_ServiceName.Items.Count)
			{
				// try to find relevant service
				ShareConfig.Name = (string)CX_ServiceName.Items[CX_ServiceName.SelectedIndex];
				foreach (SHAREservice service in Services)
				{
					if (service.Name.ToLower() == ShareConfig.Name.ToLower())
					{
						ShareConfig.Mode = service.Mode;
						ShareConfig.URL = service.URL;
					}
				}
				// assign inputs
				ShareConfig.UserID = TX_UserID.Text.Trim();
				ShareConfig.Password = TX_Password.Text.Trim();
				ShareConfig.Folder = TX_Folder.Text.Trim();
				ShareConfig.IncludePMfiles = true;
				ShareConfig.UseCloud = true;
				DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(AATools.GetTrText("$_nosel"));
				ShareConfig.UseCloud = false;
			}
		}

		private void BI_Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		#region Dispose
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
		#endregion
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private GalsaNor.AALabel LL_ServiceName;
		private GalsaNor.SOL_O_RoundRectButtonCol BI_OK;
		private GalsaNor.SOL_O_RoundRectButtonCol BI_Cancel;
		private GalsaNor.AALabel LL_UserID;
		private GalsaNor.AALabel LL_Password;
		private System.Windows.Forms.ComboBox CX_ServiceName;
		private penmapcore.net.TextBoxPop TX_UserID;
		private penmapcore.net.TextBoxPop TX_Password;
		private GalsaNor.AACheckBox CB_Include;
		private penmapcore.net.TextBoxPop TX_Folder;
		private GalsaNor.AALabel LL_Folder;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.LL_ServiceName = new GalsaNor.AALabel(this.components);
			this.BI_OK = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.BI_Cancel = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.LL_UserID = new GalsaNor.AALabel(this.components);
			this.LL_Password = new GalsaNor.AALabel(this.components);
			this.CX_ServiceName = new System.Windows.Forms.ComboBox();
			this.TX_UserID = new penmapcore.net.TextBoxPop(this.components);
			this.TX_Password = new penmapcore.net.TextBoxPop(this.components);
			this.CB_Include = new GalsaNor.AACheckBox(this.components);
			this.TX_Folder = new penmapcore.net.TextBoxPop(this.components);
			this.LL_Folder = new GalsaNor.AALabel(this.components);
			this.SuspendLayout();
			// 
			// LL_ServiceName
			// 
			this.LL_ServiceName.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.LL_ServiceName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.LL_ServiceName.ForeColor = System.Drawing.Color.Black;
			this.LL_ServiceName.Location = new System.Drawing.Point(4, 0);
			this.LL_ServiceName.Name = "LL_ServiceName";
			this.LL_ServiceName.Size = new System.Drawing.Size(232, 16);
			this.LL_ServiceName.Text = "Caster Name:";
			// 
			// BI_OK
			// 
			this.BI_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.BI_OK.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
			this.BI_OK.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_OK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_OK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_OK.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_OK.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.BI_OK.Location = new System.Drawing.Point(184, 171);
			this.BI_OK.Name = "BI_OK";
			this.BI_OK.Size = new System.Drawing.Size(40, 40);
			this.BI_OK.TabIndex = 51;
			this.BI_OK.Click += new System.EventHandler(this.BI_OK_Click);
			// 
			// BI_Cancel
			// 
			this.BI_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.BI_Cancel.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
			this.BI_Cancel.BorderColour = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_Cancel.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.BI_Cancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BI_Cancel.ForeColor = System.Drawing.Color.FromArgb(61, 61, 61);
			this.BI_Cancel.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.BI_Cancel.Location = new System.Drawing.Point(16, 171);
			this.BI_Cancel.Name = "BI_Cancel";
			this.BI_Cancel.Size = new System.Drawing.Size(40, 40);
			this.BI_Cancel.TabIndex = 50;
			this.BI_Cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
			// 
			// LL_UserID
			// 
			this.LL_UserID.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.LL_UserID.ForeColor = System.Drawing.Color.Black;
			this.LL_UserID.Location = new System.Drawing.Point(4, 43);
			this.LL_UserID.Name = "LL_UserID";
			this.LL_UserID.Size = new System.Drawing.Size(232, 16);
			this.LL_UserID.Text = "User ID:";
			// 
			// LL_Password
			// 
			this.LL_Password.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.LL_Password.ForeColor = System.Drawing.Color.Black;
			this.LL_Password.Location = new System.Drawing.Point(4, 85);
			this.LL_Password.Name = "LL_Password";
			this.LL_Password.Size = new System.Drawing.Size(232, 16);
			this.LL_Password.Text = "Password:";
			// 
			// CX_ServiceName
			// 
			this.CX_ServiceName.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.CX_ServiceName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.CX_ServiceName.Location = new System.Drawing.Point(4, 16);
			this.CX_ServiceName.Name = "CX_ServiceName";
			this.CX_ServiceName.Size = new System.Drawing.Size(232, 27);
			this.CX_ServiceName.TabIndex = 85;
			// 
			// TX_UserID
			// 
			this.TX_UserID.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.TX_UserID.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TX_UserID.ForeColor = System.Drawing.Color.Black;
			this.TX_UserID.Location = new System.Drawing.Point(4, 59);
			this.TX_UserID.Name = "TX_UserID";
			this.TX_UserID.Size = new System.Drawing.Size(232, 26);
			this.TX_UserID.TabIndex = 88;
			// 
			// TX_Password
			// 
			this.TX_Password.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.TX_Password.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TX_Password.ForeColor = System.Drawing.Color.Black;
			this.TX_Password.Location = new System.Drawing.Point(4, 101);
			this.TX_Password.Name = "TX_Password";
			this.TX_Password.PasswordChar = '*';
			this.TX_Password.Size = new System.Drawing.Size(232, 26);
			this.TX_Password.TabIndex = 89;
			// 
			// CB_Include
			// 
			this.CB_Include.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.CB_Include.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.CB_Include.ForeColor = System.Drawing.Color.Black;
			this.CB_Include.Location = new System.Drawing.Point(4, 142);
			this.CB_Include.Name = "CB_Include";
			this.CB_Include.Size = new System.Drawing.Size(232, 20);
			this.CB_Include.TabIndex = 93;
			this.CB_Include.Text = "Include Penmap files";
			this.CB_Include.Visible = false;
			// 
			// TX_Folder
			// 
			this.TX_Folder.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.TX_Folder.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TX_Folder.ForeColor = System.Drawing.Color.Black;
			this.TX_Folder.Location = new System.Drawing.Point(4, 143);
			this.TX_Folder.Name = "TX_Folder";
			this.TX_Folder.Size = new System.Drawing.Size(232, 26);
			this.TX_Folder.TabIndex = 98;
			// 
			// LL_Folder
			// 
			this.LL_Folder.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.LL_Folder.ForeColor = System.Drawing.Color.Black;
			this.LL_Folder.Location = new System.Drawing.Point(4, 127);
			this.LL_Folder.Name = "LL_Folder";
			this.LL_Folder.Size = new System.Drawing.Size(232, 16);
			this.LL_Folder.Text = "Folder:";
			// 
			// Form_SHAREsetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.ClientSize = new System.Drawing.Size(240, 214);
			this.ControlBox = false;
			this.Controls.Add(this.TX_Folder);
			this.Controls.Add(this.LL_Folder);
			this.Controls.Add(this.CB_Include);
			this.Controls.Add(this.TX_Password);
			this.Controls.Add(this.TX_UserID);
			this.Controls.Add(this.CX_ServiceName);
			this.Controls.Add(this.LL_Password);
			this.Controls.Add(this.LL_UserID);
			this.Controls.Add(this.LL_ServiceName);
			this.Controls.Add(this.BI_OK);
			this.Controls.Add(this.BI_Cancel);
			this.MinimizeBox = false;
			this.Name = "Form_SHAREsetup";
			this.Text = "Share Setup";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
