using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// First-use page 3: the serial and registration to quote when asking for the licence key;
	/// with copy enabled they can be put on the clipboard. Next gives OK, Back gives Retry.
	/// </summary>
	public class Form_FU_3 : form_parent
	{
		private SOL_O_RoundRectButtonCol BI_BACK;
		private SOL_O_RoundRectButtonCol BI_NEXT;
		private TextBox TX_Serial;
		private Button BN_Copy;

		public Form_FU_3(string part1, string part2, bool copyenabled)
		{
			int y = FormParts.MakeFUPage(this, "Form_FU_3", "Form_FU_3.LL_Text", "Quote these when you ask for your licence key.", out BI_BACK, out BI_NEXT);
			TX_Serial = FormParts.AddLines(this, "TX_Serial", y, 44);
			TX_Serial.Text = part1 + Environment.NewLine + part2;
			BN_Copy = FormParts.AddButton(this, "BN_Copy", AATools.GetTrText("_gl_Copy", "Copy"), DialogResult.None, new System.Drawing.Rectangle(60, 176, 120, 30));
			BN_Copy.Visible = copyenabled;
			BN_Copy.Click += new EventHandler(BN_Copy_Click);
		}

		private void BN_Copy_Click(object sender, EventArgs e)
		{
			try { Clipboard.SetDataObject(TX_Serial.Text, true); }
			catch { }
		}
	}
}
