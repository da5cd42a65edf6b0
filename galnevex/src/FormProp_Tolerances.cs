/*
 * Five tolerance boxes are built in a loop from the parallel arrays keys, captions and values, and
 * the texts are shown with three decimals. The OK button's DialogResult is cleared, so clicking it
 * does not close the form. The handler checks all five boxes first and sets DialogResult to OK
 * itself only after every one parses. The first bad box shows a message and takes the focus, and
 * nothing is saved.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Stake-out and verification tolerances (metres). OK saves them when every value is a
	/// number not below zero; otherwise the form stays open.
	/// </summary>
	public class FormProp_Tolerances : AAForm
	{
		private intaface intface;
		private TextBox[] boxes;
		/// <summary>
		/// Matched to captions and values by index; "stakeout_WaypointTolerance" is written from
		/// global.stakeoutWaypointTolerance.
		/// </summary>
		private static readonly string[] keys = { "stakeout_Hlimit", "stakeout_Vlimit", "stakeout_WaypointTolerance", "verify_Hlimit", "verify_Vlimit" };

		public FormProp_Tolerances(intaface iface)
		{
			intface = iface;
			FormParts.MakeDialog(this, "FormProp_Tolerances", "FormProp_Tolerances.Text", "Tolerances");
			string[] captions = {
				AATools.GetTrText("FormProp_Tolerances.LL_SOH", "Stake-out H"),
				AATools.GetTrText("FormProp_Tolerances.LL_SOV", "Stake-out V"),
				AATools.GetTrText("FormProp_Tolerances.LL_WP", "Waypoint"),
				AATools.GetTrText("FormProp_Tolerances.LL_VH", "Verify H"),
				AATools.GetTrText("FormProp_Tolerances.LL_VV", "Verify V") };
			double[] values = { global.stakeout_Hlimit, global.stakeout_Vlimit, global.stakeoutWaypointTolerance, global.verify_Hlimit, global.verify_Vlimit };
			boxes = new TextBox[keys.Length];
			int y = 6;
			for (int i = 0; i < keys.Length; i++)
			{
				boxes[i] = new TextBox();
				boxes[i].Name = "TX_" + keys[i];
				// F3 with invariant culture shows 0.05 as "0.050" with a dot in any locale.
				boxes[i].Text = values[i].ToString("F3", CultureInfo.InvariantCulture);
				y = FormParts.AddRow(this, captions[i], boxes[i], y);
			}
			// The next line clears the OK button's DialogResult, so the form stays open until the
			// handler sets OK.
			FormParts.AddOkCancel(this, y + 4, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).DialogResult = DialogResult.None;
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			double[] v = new double[boxes.Length];
			for (int i = 0; i < boxes.Length; i++)
			{
				// Commas become dots, so "0,025" reads as 0.025. NumberStyles.Float also allows
				// spaces and exponents, so "1e-2" gives 0.01, while "-1" fails the below-zero
				// check.
				if (!double.TryParse(boxes[i].Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]) || v[i] < 0)
				{
					MessageBox.Show(boxes[i].Text + " " + AATools.GetTrText("_messBx041", "is not a valid number"));
					boxes[i].Focus();
					// Returns before any global is touched, so valid boxes are not saved while
					// another box is bad.
					return;
				}
			}
			global.stakeout_Hlimit = v[0];
			global.stakeout_Vlimit = v[1];
			global.stakeoutWaypointTolerance = v[2];
			global.verify_Hlimit = v[3];
			global.verify_Vlimit = v[4];
			bool old = config.inhibitsave;
			config.inhibitsave = true;
			for (int i = 0; i < keys.Length; i++) config.UpdateEntry(keys[i], v[i]);
			config.inhibitsave = old;
			// Setting DialogResult on a modal form closes it with OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
