using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// First-use page 1: the serial number and the registration, filled from the serial file.
	/// Next with both entered writes them to the serial file and gives OK; Next with both empty
	/// gives Abort (go on without a serial; the file is left as it is); Back gives Retry. The
	/// serial only identifies the user: the licence itself comes from the key file alone.
	/// </summary>
	public class Form_FU_1 : form_parent
	{
		public string part1 = "";
		public string part2 = "";

		private SOL_O_RoundRectButtonCol BI_BACK;
		private SOL_O_RoundRectButtonCol BI_NEXT;
		private TextBox TX_Part1 = new TextBox();
		private TextBox TX_Part2 = new TextBox();

		public Form_FU_1(List<string> serial)
		{
			TX_Part1.Name = "TX_Part1";
			TX_Part2.Name = "TX_Part2";
			int y = FormParts.MakeFUPage(this, "Form_FU_1", "Form_FU_1.LL_Text", "Enter the serial number and the registration of your licence.", out BI_BACK, out BI_NEXT, DialogResult.None);
			y = FormParts.AddRow(this, AATools.GetTrText("Form_FU_1.LL_Part1", "Serial"), TX_Part1, y);
			FormParts.AddRow(this, AATools.GetTrText("Form_FU_1.LL_Part2", "Registration"), TX_Part2, y);
			if (serial != null && serial.Count > 1)
			{
				TX_Part1.Text = serial[0];
				TX_Part2.Text = serial[1];
			}
			BI_NEXT.Click += new EventHandler(BI_NEXT_Click);
		}

		/// <summary>
		/// Without Back (a key upgrade shows no earlier page) only Next ends the page.
		/// </summary>
		public void SetBackAllow(bool allow)
		{
			BI_BACK.Visible = allow;
		}

		private void BI_NEXT_Click(object sender, EventArgs e)
		{
			part1 = TX_Part1.Text.Trim();
			part2 = TX_Part2.Text.Trim();
			if (part1.Length == 0 && part2.Length == 0)
			{
				this.DialogResult = DialogResult.Abort;
				return;
			}
			if (part1.Length == 0 || part2.Length == 0)
			{
				Sounds.PlayBeep(oursounds.bloop);
				return;
			}
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(intaface.SerialFileName));
				// a serial entered again keeps the file's date, from which the demo days count
				DateTime first = File.Exists(intaface.SerialFileName) ? File.GetCreationTime(intaface.SerialFileName) : DateTime.Now;
				File.WriteAllLines(intaface.SerialFileName, new string[] { part1, part2 });
				File.SetCreationTime(intaface.SerialFileName, first);
				File.SetLastWriteTime(intaface.SerialFileName, first);
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
