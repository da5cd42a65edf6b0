using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// First-use page 7: the set-up is finished; Next (OK) ends the wizard. There is no way back.
	/// </summary>
	public class Form_FU_7 : form_parent
	{
		private SOL_O_RoundRectButtonCol BI_BACK;
		private SOL_O_RoundRectButtonCol BI_NEXT;

		public Form_FU_7()
		{
			FormParts.MakeFUPage(this, "Form_FU_7", "Form_FU_7.LL_Text", "The set-up is finished.", out BI_BACK, out BI_NEXT);
			BI_BACK.Visible = false;
		}
	}
}
