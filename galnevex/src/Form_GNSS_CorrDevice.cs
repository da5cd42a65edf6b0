using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Picks the kind of a new correction service among those the receiver supports: selection
	/// 1 a GSM modem's call, 2 NTRIP over the internet (NAPTAR), 3 radio, 4 SBAS / L-band, 5 RTX
	/// (Form_GNSS_Corrections maps it to the correction mode). OK ends the form once one is
	/// picked; selection stays 0 otherwise.
	/// </summary>
	public class Form_GNSS_CorrDevice : AAForm
	{
		public int selection = 0;

		private intaface intface;

		public Form_GNSS_CorrDevice(intaface iface, bool gsm, bool gprs, bool radio, bool sbas, bool rtx)
		{
			intface = iface;
			FormParts.MakeDialog(this, "Form_GNSS_CorrDevice", "Form_GNSS_CorrDevice.Text", "Correction source");
			string[] texts = {
				AATools.GetTrText("Form_GNSS_CorrDevice.BN_GSM", "GSM"),
				AATools.GetTrText("Form_GNSS_CorrDevice.BN_GPRS", "NTRIP"),
				AATools.GetTrText("Form_GNSS_CorrDevice.BN_Radio", "Radio"),
				AATools.GetTrText("Form_GNSS_CorrDevice.BN_SBAS", "SBAS"),
				AATools.GetTrText("Form_GNSS_CorrDevice.BN_RTX", "RTX") };
			bool[] supported = { gsm, gprs, radio, sbas, rtx };
			int y = 6;
			for (int i = 0; i < texts.Length; i++)
			{
				int sel = i + 1;
				Button b = FormParts.AddButton(this, "BN_" + sel.ToString(), texts[i], DialogResult.OK, new System.Drawing.Rectangle(4, y, FormParts.Width - 8, 30));
				b.Enabled = supported[i];
				b.Click += delegate { selection = sel; };
				y += 34;
			}
			CancelButton = FormParts.AddButton(this, "BN_Cancel", AATools.GetTrText("_gl_Cancel", "Cancel"), DialogResult.Cancel, new System.Drawing.Rectangle(4, y + 4, FormParts.Width - 8, 30));
			ClientSize = new System.Drawing.Size(FormParts.Width, y + 38);
		}
	}
}
