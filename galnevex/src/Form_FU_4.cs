using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// First-use page 4: the user data the licence key holds (none without a key), to confirm;
	/// with copy enabled they can be put on the clipboard. Next gives OK, Back gives Retry.
	/// </summary>
	public class Form_FU_4 : form_parent
	{
		private SOL_O_RoundRectButtonCol BI_BACK;
		private SOL_O_RoundRectButtonCol BI_NEXT;
		private TextBox TX_Data;
		private Button BN_Copy;

		public Form_FU_4(bool copyenabled)
		{
			int y = FormParts.MakeFUPage(this, "Form_FU_4", "Form_FU_4.LL_Text", "Your licence:", out BI_BACK, out BI_NEXT);
			TX_Data = FormParts.AddLines(this, "TX_Data", y, 84);
			BN_Copy = FormParts.AddButton(this, "BN_Copy", AATools.GetTrText("_gl_Copy", "Copy"), DialogResult.None, new System.Drawing.Rectangle(60, 176, 120, 30));
			BN_Copy.Visible = copyenabled;
			BN_Copy.Click += delegate { try { Clipboard.SetDataObject(TX_Data.Text, true); } catch { } };
		}

		public void SetData(List<string> cud)
		{
			if (cud == null || cud.Count == 0)
				TX_Data.Text = AATools.GetTrText("_P_nolicence", "No licence key");
			else
				TX_Data.Text = string.Join(Environment.NewLine, cud.ToArray());
		}
	}
}
