using System;
using System.Globalization;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// The tilt settings of a receiver with a tilt sensor: the tilt mode (0 off, 1 fixed tilt,
	/// 2 auto tilt), the tilt tolerance (metres) and the response (smoothing) of the sensor. OK
	/// saves them with the collection settings; the caller sends the response to a running unit.
	/// </summary>
	public class Form_TrmR10_TiltSettings : AAForm
	{
		private intaface intface;
		private ComboBox CX_Mode = new ComboBox();
		private TextBox TX_Tolerance = new TextBox();
		private NumericUpDown NU_Response = new NumericUpDown();

		public Form_TrmR10_TiltSettings(intaface iface)
		{
			intface = iface;
			FormParts.MakeDialog(this, "Form_TrmR10_TiltSettings", "Form_TrmR10_TiltSettings.Text", "Tilt");
			CX_Mode.DropDownStyle = ComboBoxStyle.DropDownList;
			CX_Mode.Items.Add(AATools.GetTrText("_tiltmode0", "Off"));
			CX_Mode.Items.Add(AATools.GetTrText("_tiltmode1", "Fixed tilt"));
			CX_Mode.Items.Add(AATools.GetTrText("_tiltmode2", "Auto tilt"));
			CX_Mode.SelectedIndex = (global.gpscoll_tilt_mode >= 0 && global.gpscoll_tilt_mode <= 2) ? global.gpscoll_tilt_mode : 0;
			TX_Tolerance.Text = global.gpscoll_tiltTolerance.ToString("F3", CultureInfo.InvariantCulture);
			NU_Response.Minimum = 0;
			NU_Response.Maximum = 9;
			NU_Response.Value = Math.Max(0, Math.Min(9, global.gpscoll_tiltresponse));
			int y = FormParts.AddRow(this, AATools.GetTrText("Form_TrmR10_TiltSettings.LL_Mode", "Tilt mode"), CX_Mode, 6);
			y = FormParts.AddRow(this, AATools.GetTrText("Form_TrmR10_TiltSettings.LL_Tolerance", "Tolerance"), TX_Tolerance, y);
			y = FormParts.AddRow(this, AATools.GetTrText("Form_TrmR10_TiltSettings.LL_Response", "Response"), NU_Response, y);
			FormParts.AddOkCancel(this, y + 4, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).DialogResult = DialogResult.None;
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			double tol;
			if (!double.TryParse(TX_Tolerance.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out tol) || tol <= 0)
			{
				MessageBox.Show(TX_Tolerance.Text + " " + AATools.GetTrText("_messBx041", "is not a valid number"));
				return;
			}
			global.gpscoll_tilt_mode = CX_Mode.SelectedIndex;
			global.gpscoll_tiltTolerance = tol;
			global.gpscoll_tiltresponse = (int)NU_Response.Value;
			global.savePenmap7gpsCollect();
			this.DialogResult = DialogResult.OK;
		}
	}
}
