using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// The NTRIP stream the receiver asks for: caster, port, mount point, user and password, and
	/// whether the receiver's own modem carries it (offered only when it has one); Caster... defines
	/// the caster in Form_NTRIPcaster. On OK, NTRIP
	/// and Bearer hold the entries; the caller copies them into the request.
	/// </summary>
	public class Form_NTRIPsetup : AAForm
	{
		public GPS_NTRIP_params NTRIP = new GPS_NTRIP_params();
		public GPS_Bearer_params Bearer = new GPS_Bearer_params();

		private intaface intface;
		private TextBox TX_Caster = new TextBox();
		private TextBox TX_Port = new TextBox();
		private TextBox TX_MountPoint = new TextBox();
		private TextBox TX_User = new TextBox();
		private TextBox TX_Password = new TextBox();
		private CheckBox CB_Internal = new CheckBox();

		public Form_NTRIPsetup(intaface iface, GPS_NTRIP_params ntrip, GPS_Bearer_params bearer, bool gprsInternAvailable)
		{
			intface = iface;
			if (ntrip != null) NTRIP.CopyFrom(ntrip);
			if (bearer != null) Bearer.CopyFrom(bearer);
			FormParts.MakeDialog(this, "Form_NTRIPsetup", "Form_NTRIPsetup.Text", "NTRIP");
			TX_Caster.Text = NTRIP.Caster;
			TX_Port.Text = NTRIP.Port;
			TX_MountPoint.Text = NTRIP.MountPoint;
			TX_User.Text = NTRIP.User;
			TX_Password.Text = NTRIP.Password;
			TX_Password.PasswordChar = '*';
			int y = FormParts.AddRow(this, AATools.GetTrText("Form_NTRIPsetup.LL_Caster", "Caster"), TX_Caster, 6);
			y = FormParts.AddRow(this, AATools.GetTrText("Form_NTRIPsetup.LL_Port", "Port"), TX_Port, y);
			y = FormParts.AddRow(this, AATools.GetTrText("Form_NTRIPsetup.LL_MountPoint", "Mount point"), TX_MountPoint, y);
			y = FormParts.AddRow(this, AATools.GetTrText("Form_NTRIPsetup.LL_User", "User"), TX_User, y);
			y = FormParts.AddRow(this, AATools.GetTrText("Form_NTRIPsetup.LL_Password", "Password"), TX_Password, y);
			CB_Internal.Text = AATools.GetTrText("Form_NTRIPsetup.CB_Internal", "Receiver's own modem");
			CB_Internal.Checked = gprsInternAvailable && (NTRIP.UseInternal || Bearer.UseInternal);
			CB_Internal.Enabled = gprsInternAvailable;
			CB_Internal.Bounds = new System.Drawing.Rectangle(4, y, FormParts.Width - 8, 24);
			Controls.Add(CB_Internal);
			Button BN_Caster = FormParts.AddButton(this, "BN_Caster", AATools.GetTrText("Form_NTRIPsetup.BN_Caster", "Caster..."), DialogResult.None, new System.Drawing.Rectangle(4, y + 28, FormParts.Width - 8, 26));
			BN_Caster.Click += new EventHandler(BN_Caster_Click);
			FormParts.AddOkCancel(this, y + 58, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).DialogResult = DialogResult.None;
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		/// <summary>
		/// The caster defined in Form_NTRIPcaster (typed, or from its source table) becomes the
		/// caster and port.
		/// </summary>
		private void BN_Caster_Click(object sender, EventArgs e)
		{
			Form_NTRIPcaster f = new Form_NTRIPcaster(intface);
			if (global.Show_Dialog(f) == DialogResult.OK)
			{
				TX_Caster.Text = f.caster.DomainIP;
				TX_Port.Text = f.caster.PortNumber;
			}
		}

		/// <summary>
		/// A caster and a port number are needed; otherwise the form stays open.
		/// </summary>
		private void but_ok_Click(object sender, EventArgs e)
		{
			int port;
			if (TX_Caster.Text.Trim().Length == 0 || !int.TryParse(TX_Port.Text.Trim(), out port) || port <= 0 || port > 65535)
			{
				MessageBox.Show(AATools.GetTrText("_NTRIPSmess01", "Enter the caster and its port."));
				return;
			}
			NTRIP.Caster = TX_Caster.Text.Trim();
			NTRIP.Port = port.ToString();
			NTRIP.MountPoint = TX_MountPoint.Text.Trim();
			NTRIP.User = TX_User.Text;
			NTRIP.Password = TX_Password.Text;
			NTRIP.UseInternal = CB_Internal.Checked;
			Bearer.UseInternal = CB_Internal.Checked;
			this.DialogResult = DialogResult.OK;
		}
	}
}
