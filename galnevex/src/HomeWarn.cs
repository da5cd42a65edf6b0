using System;
using System.Windows.Forms;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// The choice made on the home warning: 1 and 2 go home (ending or keeping the running
	/// feature code), 3 stays.
	/// </summary>
	public class HomeWarn_EventArgs : EventArgs
	{
		public int Choice;

		public HomeWarn_EventArgs(int choice)
		{
			Choice = choice;
		}
	}

	/// <summary>
	/// Warns, on the way back to the home menu, that a feature code is running, and sends the
	/// choice to the handler given at construction (MainWindow.HomeWarn_Event).
	/// </summary>
	public class HomeWarn : SOL_ModalSelector
	{
		public delegate void HomeWarn_EventHandler(object sender, HomeWarn_EventArgs e);
		public virtual event HomeWarn_EventHandler HomeWarn_Event;

		public HomeWarn(HomeWarn_EventHandler Desthandler)
		{
			HomeWarn_Event += new HomeWarn_EventHandler(Desthandler);
			FormParts.AddPickerButtons(this, "HomeWarn", AATools.GetTrText("HomeWarn.LL_Title", "A feature is running"),
				new string[] {
					AATools.GetTrText("HomeWarn.but_end", "End it and go home"),
					AATools.GetTrText("HomeWarn.but_keep", "Keep it and go home"),
					AATools.GetTrText("HomeWarn.but_stay", "Stay") },
				new int[] { 1, 2, 3 }, new EventHandler(ProcessButtonClick));
		}

		public override void Present(SOL_MainPanel MainPanel, Control Creator)
		{
			base.PresentGeneral(MainPanel, Creator);
		}

		private void ProcessButtonClick(object sender, EventArgs e)
		{
			ROOT_Button btn = sender as ROOT_Button;
			if (btn == null) return;
			if (HomeWarn_Event != null) HomeWarn_Event(this, new HomeWarn_EventArgs(btn.ButtonFunction));
		}
	}
}
