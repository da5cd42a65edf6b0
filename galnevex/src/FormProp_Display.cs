/*
 * Two display settings, a checkbox and a number box limited to 0–9. Both are filled from globals
 * in the constructor. On OK they are written back to the globals and to config, with inhibitsave
 * held true around the two updates and then restored.
 */
using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Display properties: the standard pop-up keyboard and the thumbnail mode of photos. OK
	/// saves them. (global.texthint is not a display choice: the licence key sets it.)
	/// </summary>
	public class FormProp_Display : AAForm
	{
		private intaface intface;
		private CheckBox CB_PopStandard = new CheckBox();
		private NumericUpDown NU_Thumbnail = new NumericUpDown();

		public FormProp_Display(intaface iface)
		{
			intface = iface;
			FormParts.MakeDialog(this, "FormProp_Display", "FormProp_Display.Text", "Display");
			CB_PopStandard.Text = AATools.GetTrText("FormProp_Display.CB_PopStandard", "Standard keyboard");
			CB_PopStandard.Checked = global.PDA_popUseStandard;
			// The checkbox has a fixed place at y 32, and AddRow puts the number row at y 60;
			// AddRow returns the y for what follows.
			CB_PopStandard.Bounds = new System.Drawing.Rectangle(4, 32, FormParts.Width - 8, 24);
			Controls.Add(CB_PopStandard);
			NU_Thumbnail.Minimum = 0;
			NU_Thumbnail.Maximum = 9;
			// NumericUpDown throws if Value falls outside Minimum..Maximum, so the global is
			// clamped first. A thumbnailmode of 12 shows as 9 and of -1 shows as 0, and OK then
			// saves the clamped value.
			NU_Thumbnail.Value = Math.Max(0, Math.Min(9, global.thumbnailmode));
			int y = FormParts.AddRow(this, AATools.GetTrText("FormProp_Display.LL_Thumbnail", "Thumbnails"), NU_Thumbnail, 60);
			FormParts.AddOkCancel(this, y + 4, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			global.PDA_popUseStandard = CB_PopStandard.Checked;
			// Value is a decimal, so it is cast to the integer setting.
			global.thumbnailmode = (int)NU_Thumbnail.Value;
			bool old = config.inhibitsave;
			config.inhibitsave = true;
			config.UpdateEntry("PDA_popUseStandard", global.PDA_popUseStandard);
			config.UpdateEntry("thumbnailmode", global.thumbnailmode);
			config.inhibitsave = old;
		}
	}
}
