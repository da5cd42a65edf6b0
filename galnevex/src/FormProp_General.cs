/*
 * Fills the distance and angle lists with the enum names and selects the current global's name in
 * each. OK parses the chosen names back into enums and sets unitschanged when either unit differs.
 * It also sets librarychanged from the checkbox, updates the globals and writes both units to
 * config. Nothing here acts on the library choice; the caller reads the flag.
 */
using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// General properties: the distance and angle units, and the choice of a new coordinate
	/// system library. OK saves the units; the caller reads unitschanged and librarychanged.
	/// </summary>
	public class FormProp_General : AAForm
	{
		public bool unitschanged = false;
		public bool librarychanged = false;

		private intaface intface;
		private ComboBox CX_Distance = new ComboBox();
		private ComboBox CX_Angle = new ComboBox();
		private CheckBox CB_Library = new CheckBox();

		public FormProp_General(intaface iface)
		{
			intface = iface;
			FormParts.MakeDialog(this, "FormProp_General", "FormProp_General.Text", "General");
			// DropDownList stops free typing, so Enum.Parse in OK only ever sees one of the listed
			// names.
			CX_Distance.DropDownStyle = ComboBoxStyle.DropDownList;
			CX_Angle.DropDownStyle = ComboBoxStyle.DropDownList;
			CX_Distance.Items.AddRange(Enum.GetNames(typeof(distunittype)));
			CX_Angle.Items.AddRange(Enum.GetNames(typeof(angleunittype)));
			// Selecting by string works because the items are exactly the names that ToString
			// gives for the enum.
			CX_Distance.SelectedItem = global.distanceunit.ToString();
			CX_Angle.SelectedItem = global.angleunit.ToString();
			// The rows are chained: each AddRow returns the y for the next row.
			int y = FormParts.AddRow(this, AATools.GetTrText("FormProp_General.LL_Distance", "Distance unit"), CX_Distance, 6);
			y = FormParts.AddRow(this, AATools.GetTrText("FormProp_General.LL_Angle", "Angle unit"), CX_Angle, y);
			CB_Library.Text = AATools.GetTrText("FormProp_General.CB_Library", "Select a coordinate system library");
			CB_Library.Bounds = new System.Drawing.Rectangle(4, y, FormParts.Width - 8, 24);
			Controls.Add(CB_Library);
			// The checkbox is 24 pixels high, so the buttons start 30 pixels below its top.
			FormParts.AddOkCancel(this, y + 30, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			distunittype d = (distunittype)Enum.Parse(typeof(distunittype), (string)CX_Distance.SelectedItem);
			angleunittype a = (angleunittype)Enum.Parse(typeof(angleunittype), (string)CX_Angle.SelectedItem);
			// Compared before the globals are overwritten; afterwards they would always match.
			unitschanged = d != global.distanceunit || a != global.angleunit;
			// True whenever the box is ticked, whether or not the units changed.
			librarychanged = CB_Library.Checked;
			global.distanceunit = d;
			global.angleunit = a;
			config.UpdateEntry("distanceunit", d);
			config.UpdateEntry("angleunit", a);
		}
	}
}
