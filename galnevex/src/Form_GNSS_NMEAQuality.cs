using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// The quality settings of a receiver that reports no RMS (plain NMEA): the elevation mask
	/// and the fix quality the cursor asks for (0 to 4, as Form_GNSS_Quality's slider). On OK the
	/// settings are set; the caller saves them.
	/// </summary>
	public class Form_GNSS_NMEAQuality : AAForm
	{
		private static readonly double[] masks = { 0, 5, 10, 13, 15, 20, 30 };

		private intaface intface;
		private ComboBox CX_Elevmask = new ComboBox();
		private TrackBar trackBar_fix = new TrackBar();

		public Form_GNSS_NMEAQuality(intaface iface)
		{
			intface = iface;
			FormParts.MakeDialog(this, "Form_GNSS_NMEAQuality", "Form_GNSS_NMEAQuality.Text", "GNSS quality");
			CX_Elevmask.DropDownStyle = ComboBoxStyle.DropDownList;
			int sel = 0;
			for (int i = 0; i < masks.Length; i++)
			{
				CX_Elevmask.Items.Add(masks[i].ToString() + " deg.");
				if (global.gpselevmask > masks[i] + 0.01) sel = i + 1;
			}
			CX_Elevmask.SelectedIndex = Math.Min(sel, masks.Length - 1);
			trackBar_fix.Minimum = 0;
			trackBar_fix.Maximum = 4;
			trackBar_fix.Value = Math.Max(0, Math.Min(4, global.gpscursor_fixmode));
			int y = FormParts.AddRow(this, AATools.GetTrText("Form_GNSS_Quality.label_elevmask", "Elevation mask"), CX_Elevmask, 6);
			y = FormParts.AddRow(this, AATools.GetTrText("Form_GNSS_NMEAQuality.LL_Fix", "Fix quality"), trackBar_fix, y);
			FormParts.AddOkCancel(this, y + 12, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			global.gpselevmask = masks[CX_Elevmask.SelectedIndex];
			global.gpscursor_fixmode = trackBar_fix.Value;
		}
	}
}
