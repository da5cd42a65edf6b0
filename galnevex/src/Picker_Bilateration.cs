using System;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// Picks the range mode of the bilateration method: 1 normal, 2 reflectorless, 3 prism, and 5
	/// opens the rangefinder setup (MainWindow.BilaterationPicker_Event has no tracking).
	/// </summary>
	public class Picker_Bilateration : Picker_BasicParent
	{
		public Picker_Bilateration(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef)
			: base(Desthandler, topRef, bottomRef)
		{
			FormParts.AddPickerButtons(this, "Picker_Bilateration", AATools.GetTrText("Picker_Bilateration.LL_Title", "Bilateration"),
				new string[] {
					AATools.GetTrText("_rfmode_normal", "Normal"),
					AATools.GetTrText("_rfmode_reflectorless", "Reflectorless"),
					AATools.GetTrText("_rfmode_prism", "Prism"),
					AATools.GetTrText("_rfmode_setup", "Rangefinder setup") },
				new int[] { 1, 2, 3, 5 }, new EventHandler(ProcessButtonClick));
		}
	}
}
