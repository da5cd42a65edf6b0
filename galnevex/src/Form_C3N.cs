/*
 * Fills the code box and the three note boxes from the store's point system when there is one, and
 * offers a list for which of them the strip shows. OK copies the boxes into Code, notes (three
 * entries in order) and dmode for the caller. After Cancel those fields keep their starting
 * values: an empty code, an empty list and 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// The code and the three notes (comment, note, monument note) of the next point, and which
	/// of them the point-number strip shows (dmode 0 code, 1 to 3 the notes). The caller stores
	/// Code and notes on OK.
	/// </summary>
	public class Form_C3N : AAForm
	{
		public string Code = "";
		public List<string> notes = new List<string>();
		public int dmode = 0;

		private intaface intface;
		private TextBox TX_Code = new TextBox();
		private TextBox[] TX_Notes = { new TextBox(), new TextBox(), new TextBox() };
		private ComboBox CX_Show = new ComboBox();

		public Form_C3N(intaface iface, int mode)
		{
			intface = iface;
			FormParts.MakeDialog(this, "Form_C3N", "Form_C3N.Text", "Code and notes");
			string[] captions = {
				AATools.GetTrText("Form_C3N.LL_Code", "Code"),
				AATools.GetTrText("Form_C3N.LL_Comment", "Comment"),
				AATools.GetTrText("Form_C3N.LL_Note", "Note"),
				AATools.GetTrText("Form_C3N.LL_Monument", "Monument note") };
			// Without a store or a point system the boxes start empty.
			ESCode_PointSystem ps = global.thestore != null ? global.thestore.pointsystem : null;
			if (ps != null)
			{
				TX_Code.Text = ps.GetCode(-1);
				// Notes are fetched as numbers 1 to 3, which match captions 1 to 3.
				for (int i = 0; i < 3; i++) TX_Notes[i].Text = ps.GetNote(i + 1, -1);
			}
			int y = FormParts.AddRow(this, captions[0], TX_Code, 6);
			for (int i = 0; i < 3; i++) y = FormParts.AddRow(this, captions[i + 1], TX_Notes[i], y);
			CX_Show.DropDownStyle = ComboBoxStyle.DropDownList;
			// The list uses the same captions as the boxes, so its index equals dmode: 0 for the
			// code, 1 to 3 for the notes.
			CX_Show.Items.AddRange(captions);
			// A mode outside 0..3 falls back to 0, the code.
			CX_Show.SelectedIndex = (mode >= 0 && mode <= 3) ? mode : 0;
			y = FormParts.AddRow(this, AATools.GetTrText("Form_C3N.LL_Show", "Show"), CX_Show, y);
			FormParts.AddOkCancel(this, y + 4, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			Code = TX_Code.Text;
			// Each OK builds a new list and replaces the earlier one.
			notes = new List<string>();
			for (int i = 0; i < 3; i++) notes.Add(TX_Notes[i].Text);
			dmode = CX_Show.SelectedIndex;
		}
	}
}
