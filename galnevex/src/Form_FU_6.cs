using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// First-use page 6: the disclaimer, accepted with Next (OK); Back gives Retry. fromlicense
	/// tells that the licence's settings were taken on the page before.
	/// </summary>
	public class Form_FU_6 : form_parent
	{
		private SOL_O_RoundRectButtonCol BI_BACK;
		private SOL_O_RoundRectButtonCol BI_NEXT;

		public Form_FU_6(bool fromlicense)
		{
			int y = FormParts.MakeFUPage(this, "Form_FU_6", "Form_FU_6.LL_Text", "Disclaimer", out BI_BACK, out BI_NEXT);
			TextBox tx = FormParts.AddLines(this, "TX_Disclaimer", y, 84);
			tx.Text = AATools.GetTrText("_FU_disclaimer", "Measurements taken with this program must be checked by the user before they are relied on. Next accepts this.");
			if (fromlicense)
				tx.Text += Environment.NewLine + AATools.GetTrText("_FU_fromlicence", "The settings of your licence are used.");
		}
	}
}
