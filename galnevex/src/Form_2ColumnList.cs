/*
 * Row i of the ListView mirrors items[i]. Choosing a row fills the edit box and enables it and Set
 * only when that object is null or a string. Set writes the text into items[i].obj and the row's
 * value cell, so the caller's objects change at once. Close only returns OK, and nothing undoes a
 * Set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Shows a list of name and value pairs in two columns (the attribute scheme the core asks to
	/// edit). A value that is text can be changed: pick its row, edit it below and press Set; the
	/// change goes straight into the list's object.
	/// </summary>
	public class Form_2ColumnList : AAForm
	{
		private List<nameobj> items;
		private ListView LV_Items = new ListView();
		private TextBox TX_Value = new TextBox();
		private Button BN_Set;

		public Form_2ColumnList(List<nameobj> list)
		{
			// A null list is treated as an empty one.
			items = list != null ? list : new List<nameobj>();
			FormParts.MakeDialog(this, "Form_2ColumnList", "Form_2ColumnList.Text", "List");
			LV_Items.View = View.Details;
			LV_Items.FullRowSelect = true;
			LV_Items.MultiSelect = false;
			LV_Items.HideSelection = false;
			LV_Items.Columns.Add(AATools.GetTrText("Form_2ColumnList.CH_Name", "Name"), 110);
			LV_Items.Columns.Add(AATools.GetTrText("Form_2ColumnList.CH_Value", "Value"), 110);
			foreach (nameobj n in items)
				LV_Items.Items.Add(new ListViewItem(new string[] { n.name, n.obj == null ? "" : n.obj.ToString() }));
			LV_Items.Bounds = new System.Drawing.Rectangle(4, 6, FormParts.Width - 8, 160);
			LV_Items.SelectedIndexChanged += new EventHandler(LV_Items_SelectedIndexChanged);
			Controls.Add(LV_Items);
			TX_Value.Bounds = new System.Drawing.Rectangle(4, 172, FormParts.Width - 80, 24);
			TX_Value.Enabled = false;
			Controls.Add(TX_Value);
			BN_Set = FormParts.AddButton(this, "BN_Set", AATools.GetTrText("Form_2ColumnList.BN_Set", "Set"), DialogResult.None, new System.Drawing.Rectangle(FormParts.Width - 72, 170, 68, 28));
			BN_Set.Enabled = false;
			BN_Set.Click += new EventHandler(BN_Set_Click);
			// The same button serves as Accept and Cancel, so both Enter and Esc close the form
			// with OK.
			CancelButton = AcceptButton = FormParts.AddButton(this, "BN_Close", AATools.GetTrText("_gl_Close", "Close"), DialogResult.OK, new System.Drawing.Rectangle(4, 204, FormParts.Width - 8, 30));
			ClientSize = new System.Drawing.Size(FormParts.Width, 238);
		}

		private int Selected
		{
			// -1 when nothing is selected; MultiSelect is off, so at most one row is selected.
			get { return LV_Items.SelectedIndices.Count > 0 ? LV_Items.SelectedIndices[0] : -1; }
		}

		private void LV_Items_SelectedIndexChanged(object sender, EventArgs e)
		{
			int i = Selected;
			// Objects of other types show their text but cannot be edited; null counts as text, so
			// an empty value can be filled in.
			bool text = i >= 0 && (items[i].obj == null || items[i].obj is string);
			TX_Value.Text = i >= 0 && items[i].obj != null ? items[i].obj.ToString() : "";
			TX_Value.Enabled = text;
			BN_Set.Enabled = text;
		}

		private void BN_Set_Click(object sender, EventArgs e)
		{
			int i = Selected;
			if (i < 0) return;
			// Rows were added in list order and are never sorted, so the row index is also the
			// list index. The value becomes a string even where it was null before.
			items[i].obj = TX_Value.Text;
			LV_Items.Items[i].SubItems[1].Text = TX_Value.Text;
		}
	}
}
