/*
 * Builds the licence text line by line into a list, joins it into the multi-line box, and adds two
 * buttons. Neither button has a handler: each closes the form with its DialogResult, and the
 * caller acts on Yes or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// The licence: the model the key file gives (none without a key), the serial and the demo
	/// days left. Upgrade gives Yes, which starts the key upgrade sequence; Close gives Cancel.
	/// </summary>
	public class FormProp_Licence : AAForm
	{
		private intaface intface;

		public FormProp_Licence(intaface iface)
		{
			intface = iface;
			FormParts.MakeDialog(this, "FormProp_Licence", "_P_licence", "Licence");
			TextBox tx = FormParts.AddLines(this, "TX_Licence", 6, 110);
			List<string> lines = new List<string>();
			intaface.model m = intaface.currentmodel;
			// The UNKNOWN model shows the translated no-key text; any other model shows its enum
			// name.
			lines.Add(AATools.GetTrText("FormProp_Licence.LL_Model", "Licence") + ": " + (m == intaface.model.UNKNOWN ? AATools.GetTrText("_P_nolicence", "No licence key") : m.ToString()));
			List<string> serial = intaface.loadserialfile();
			// The serial line appears only when the file gives at least two entries; the first two
			// are joined by a space and any others are ignored.
			if (serial.Count > 1)
				lines.Add(AATools.GetTrText("FormProp_Licence.LL_Serial", "Serial") + ": " + serial[0] + " " + serial[1]);
			// Without a licence key there is no days line.
			if (m != intaface.model.UNKNOWN)
				lines.Add(AATools.GetTrText("FormProp_Licence.LL_Days", "Days remaining") + ": " + intaface.remdemodays(365).ToString());
			if (intaface.DealerVersionString.Length > 0)
				lines.Add(intaface.DealerVersionString);
			tx.Text = string.Join(Environment.NewLine, lines.ToArray());
			// Each button takes half the width less the gaps: with FormParts.Width 240, w is 114,
			// Close sits at x 4 and Upgrade at 240 - 4 - 114 = 122, which leaves a 4-pixel gap.
			int w = (FormParts.Width - 12) / 2;
			AcceptButton = FormParts.AddButton(this, "BN_Upgrade", AATools.GetTrText("FormProp_Licence.BN_Upgrade", "Upgrade"), DialogResult.Yes, new System.Drawing.Rectangle(FormParts.Width - 4 - w, 122, w, 30));
			CancelButton = FormParts.AddButton(this, "BN_Close", AATools.GetTrText("_gl_Close", "Close"), DialogResult.Cancel, new System.Drawing.Rectangle(4, 122, w, 30));
			// The height of 156 is the button top 122 plus the 30-pixel buttons and a 4-pixel
			// margin.
			ClientSize = new System.Drawing.Size(FormParts.Width, 156);
		}
	}
}
