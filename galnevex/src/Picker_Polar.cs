using System;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// Picks the range mode of the polar method: 1 normal, 2 reflectorless, 3 prism, 4 tracking,
	/// and 5 opens the rangefinder setup (MainWindow.PolarPicker_Event).
	/// </summary>
	public class Picker_Polar : Picker_BasicParent
	{
		public Picker_Polar(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef)
			: base(Desthandler, topRef, bottomRef)
		{
			FormParts.AddPickerButtons(this, "Picker_Polar", AATools.GetTrText("Picker_Polar.LL_Title", "Polar"),
				new string[] {
					AATools.GetTrText("_rfmode_normal", "Normal"),
					AATools.GetTrText("_rfmode_reflectorless", "Reflectorless"),
					AATools.GetTrText("_rfmode_prism", "Prism"),
					AATools.GetTrText("_rfmode_tracking", "Tracking"),
					AATools.GetTrText("_rfmode_setup", "Rangefinder setup") },
				new int[] { 1, 2, 3, 4, 5 }, new EventHandler(ProcessButtonClick));
		}
	}
}
