using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// First-use page 5: whether the settings the licence key brings are to replace the current
	/// ones. Yes (Next) gives OK, No gives Ignore, Back gives Retry. Without data in the key there
	/// is nothing to take, and Yes is not offered.
	/// </summary>
	public class Form_FU_5 : form_parent
	{
		private SOL_O_RoundRectButtonCol BI_BACK;
		private SOL_O_RoundRectButtonCol BI_NEXT;
		private TextBox TX_Data;
		private Button BN_No;

		public Form_FU_5(bool copyenabled)
		{
			int y = FormParts.MakeFUPage(this, "Form_FU_5", "Form_FU_5.LL_Text", "Use the settings of your licence? (Next: yes)", out BI_BACK, out BI_NEXT);
			TX_Data = FormParts.AddLines(this, "TX_Data", y, 84);
			BN_No = FormParts.AddButton(this, "BN_No", AATools.GetTrText("_gl_No", "No"), DialogResult.Ignore, new System.Drawing.Rectangle(60, 176, 120, 30));
		}

		public void SetCud(List<string> cud)
		{
			bool any = cud != null && cud.Count > 0;
			TX_Data.Text = any ? string.Join(Environment.NewLine, cud.ToArray()) : AATools.GetTrText("_P_nolicence", "No licence key");
			BI_NEXT.Visible = any;
		}
	}
}
