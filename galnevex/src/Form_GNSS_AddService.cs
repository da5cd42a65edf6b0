using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Names a new correction service, or renames one (the name given). On OK confname holds
	/// the name; an empty name keeps the form open.
	/// </summary>
	public class Form_GNSS_AddService : AAForm
	{
		public string confname = "";

		private intaface intface;
		private TextBox TX_Name = new TextBox();

		public Form_GNSS_AddService(intaface iface)
			: this(iface, "")
		{
		}

		public Form_GNSS_AddService(intaface iface, string name)
		{
			intface = iface;
			FormParts.MakeDialog(this, "Form_GNSS_AddService", "Form_GNSS_AddService.Text", "Correction service");
			TX_Name.Text = name;
			int y = FormParts.AddRow(this, AATools.GetTrText("Form_GNSS_AddService.LL_Name", "Name"), TX_Name, 6);
			FormParts.AddOkCancel(this, y + 4, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).DialogResult = DialogResult.None;
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			string n = TX_Name.Text.Trim();
			if (n.Length == 0)
			{
				TX_Name.Focus();
				return;
			}
			confname = n;
			this.DialogResult = DialogResult.OK;
		}
	}
}
