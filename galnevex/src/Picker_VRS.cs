using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// The correction (VRS) picker of the top strip, of the same shape as Picker_GNSS: connect or
	/// disconnect the corrections, RTK statistics, position, sky plot and stop. The chosen
	/// GNSSfunc goes to the handler given at construction.
	/// </summary>
	public class Picker_VRS : SOL_ModalSelector
	{
		public delegate void GNSSPicker_EventHandler(object sender, GNSSPicker_EventArgs e);
		public virtual event GNSSPicker_EventHandler GNSSPicker_Event;

		private SOL_O_RoundRectButton But_connect;

		public Picker_VRS(GNSSPicker_EventHandler Desthandler, int topRef, int bottomRef)
		{
			topref = topRef;
			bottomref = bottomRef;
			GNSSPicker_Event += new GNSSPicker_EventHandler(Desthandler);

			FormParts.AddPickerButtons(this, "Picker_VRS", AATools.GetTrText("Picker_VRS.LL_Title", "Corrections"),
				new string[] {
					AATools.GetTrText("_connect", "Connect To"),
					AATools.GetTrText("Picker_VRS.but_rtkstat", "RTK status"),
					AATools.GetTrText("Picker_VRS.but_position", "Position"),
					AATools.GetTrText("Picker_VRS.but_skyplot", "Sky plot"),
					AATools.GetTrText("Picker_VRS.but_stop", "Stop") },
				new int[] { (int)GNSSfunc.connectto, (int)GNSSfunc.rtkstat, (int)GNSSfunc.position, (int)GNSSfunc.skyplot, (int)GNSSfunc.stop },
				new EventHandler(ProcessButtonClick));
			But_connect = (SOL_O_RoundRectButton)Controls["but_" + ((int)GNSSfunc.connectto).ToString()];
			// As Picker_GNSS's title, a tap on the title reports none: the picker closes without a choice.
			Controls["LL_Title"].Click += delegate { if (GNSSPicker_Event != null) GNSSPicker_Event(this, new GNSSPicker_EventArgs(GNSSfunc.none)); };
		}

		public override void Present(SOL_MainPanel MainPanel, Control Creator)
		{
			base.PresentGeneral(MainPanel, Creator);
		}

		/// <summary>
		/// The connect button offers the opposite of the current state; it is enabled only with a
		/// correction mode set and a running unit that holds a valid position.
		/// </summary>
		public void SetConnectText(bool connected)
		{
			bool enabled = true;
			if (global.intface != null && global.intface.gpsunit != null)
			{
				if (global.intface.gpsunit.CorrParams.mode == gpscorrmode.NOCORR || global.intface.gpsunit.CorrParams.mode == gpscorrmode.INVALID)
					enabled = false;
				else if (!global.intface.gpsunit.Running || !global.intface.gpsunit.HasValidPosition())
					enabled = false;
			}
			But_connect.Text = connected ? AATools.GetTrText("_disconnect", "Disconnect") : AATools.GetTrText("_connect", "Connect To");
			But_connect.Enabled = enabled;
		}

		private void ProcessButtonClick(object sender, EventArgs e)
		{
			ROOT_Button btn = sender as ROOT_Button;
			if (btn == null) return;
			if (GNSSPicker_Event != null) GNSSPicker_Event(this, new GNSSPicker_EventArgs((GNSSfunc)btn.ButtonFunction));
		}
	}
}
