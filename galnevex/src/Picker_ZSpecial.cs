using System;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// The special zoom: 1 zooms to the survey's limits, 2 to 5 are handed to
	/// intaface.zoomplansection as the plan/section view (MainWindow.ZSpecialPicker_Event).
	/// </summary>
	public class Picker_ZSpecial : Picker_BasicParent
	{
		public Picker_ZSpecial(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef)
			: base(Desthandler, topRef, bottomRef)
		{
			FormParts.AddPickerButtons(this, "Picker_ZSpecial", AATools.GetTrText("Picker_ZSpecial.LL_Title", "Zoom"),
				new string[] {
					AATools.GetTrText("_zsp_limits", "Zoom to limits"),
					AATools.GetTrText("_zsp_view2", "Plan"),
					AATools.GetTrText("_zsp_view3", "Section"),
					AATools.GetTrText("_zsp_view4", "Plan and section"),
					AATools.GetTrText("_zsp_view5", "Section along line") },
				new int[] { 1, 2, 3, 4, 5 }, new EventHandler(ProcessButtonClick));
		}
	}
}
