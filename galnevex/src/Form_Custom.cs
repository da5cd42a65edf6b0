using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Lays out the collect bar: one choice per button, from the functions the bar offers by
	/// default and those it holds now. On OK, UsedSet holds the chosen functions in bar order.
	/// </summary>
	public class Form_Custom : AAForm
	{
		public M_buttonbarfunc[] UsedSet = new M_buttonbarfunc[0];

		private intaface intface;
		private List<M_buttonbarfunc> choices = new List<M_buttonbarfunc>();
		private List<ComboBox> slots = new List<ComboBox>();

		/// <summary>
		/// The functions the collect bar holds by default (MainWindow.MainCollectSet) and its
		/// total-station button (ChangeTotStnButton turns it to the instrument's function).
		/// </summary>
		private static readonly M_buttonbarfunc[] offered = {
			M_buttonbarfunc.default_button, M_buttonbarfunc.blank, M_buttonbarfunc.prepolar,
			M_buttonbarfunc.prerotate, M_buttonbarfunc.otherstart, M_buttonbarfunc.prebilateration,
			M_buttonbarfunc.prebilateration2D, M_buttonbarfunc.post_build_table, M_buttonbarfunc.hishare,
			M_buttonbarfunc.transform, M_buttonbarfunc.prestakepoint, M_buttonbarfunc.premapscale,
			M_buttonbarfunc.totstn_connect };

		public Form_Custom(intaface iface)
		{
			intface = iface;
			FormParts.MakeDialog(this, "Form_Custom", "Form_Custom.Text", "Collect bar");
			foreach (M_buttonbarfunc f in offered)
				if (!choices.Contains(f)) choices.Add(f);
		}

		public void SetData(M_buttonbarfunc[] set)
		{
			foreach (M_buttonbarfunc f in set)
				if (!choices.Contains(f)) choices.Add(f);
			SuspendLayout();
			int y = 6;
			for (int i = 0; i < set.Length; i++)
			{
				ComboBox cx = new ComboBox();
				cx.Name = "CX_but" + i.ToString();
				cx.DropDownStyle = ComboBoxStyle.DropDownList;
				foreach (M_buttonbarfunc f in choices)
					cx.Items.Add(AATools.GetTrText("_mbf_" + f.ToString(), f.ToString()));
				cx.SelectedIndex = choices.IndexOf(set[i]);
				slots.Add(cx);
				y = FormParts.AddRow(this, AATools.GetTrText("Form_Custom.LL_Button", "Button") + " " + (i + 1).ToString(), cx, y);
			}
			FormParts.AddOkCancel(this, y + 4, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
			ResumeLayout(false);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			UsedSet = new M_buttonbarfunc[slots.Count];
			for (int i = 0; i < slots.Count; i++)
				UsedSet[i] = choices[slots[i].SelectedIndex];
		}
	}
}
