/*
 * A dialog of five boolean settings shown as checkboxes built in one loop. keys, captions and
 * values are parallel arrays read by the same index, and but_ok_Click assigns the globals by those
 * same indexes, so all four orders must match. On OK the handler first compares the boxes with the
 * globals to set wantredraw, then copies the boxes into the globals and writes each one under its
 * key while config.inhibitsave is held true. Cancel has no handler and changes nothing.
 */
using System;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// Application properties: autosave, leaving without saving, hibernating on exit, the table
	/// manager and map scrolling while collecting with GNSS. OK saves them; wantredraw tells the
	/// caller that one of them changed, so the map is drawn again.
	/// </summary>
	public class FormProp_Application : AAForm
	{
		/// <summary>
		/// Set only by OK: true when any of the five values differs from its global.
		/// </summary>
		public bool wantredraw = false;

		private intaface intface;
		private CheckBox[] boxes;
		/// <summary>
		/// These are the config keys, matched to captions and values by index; "TM_visible" is
		/// written from global.useTableManager.
		/// </summary>
		private static readonly string[] keys = { "allowautosave", "allowExitWithoutSave", "HibernateOnExit", "TM_visible", "gps_mapscroll_collectmode" };

		public FormProp_Application(intaface iface)
		{
			intface = iface;
			FormParts.MakeDialog(this, "FormProp_Application", "FormProp_Application.Text", "Application");
			string[] captions = {
				AATools.GetTrText("FormProp_Application.CB_Autosave", "Save automatically"),
				AATools.GetTrText("FormProp_Application.CB_ExitNoSave", "Allow exit without saving"),
				AATools.GetTrText("FormProp_Application.CB_Hibernate", "Hibernate on exit"),
				AATools.GetTrText("FormProp_Application.CB_TableManager", "Table manager"),
				AATools.GetTrText("FormProp_Application.CB_MapScroll", "Scroll the map while collecting") };
			bool[] values = { global.allowautosave, global.allowExitWithoutSave, global.HibernateOnExit, global.useTableManager, global.gps_mapscroll_collectmode };
			boxes = new CheckBox[keys.Length];
			// Rows go 26 pixels apart from y 6, so the five rows leave y at 136 and the buttons
			// start at 140.
			int y = 6;
			for (int i = 0; i < keys.Length; i++)
			{
				boxes[i] = new CheckBox();
				boxes[i].Name = "CB_" + keys[i];
				boxes[i].Text = captions[i];
				boxes[i].Checked = values[i];
				boxes[i].Bounds = new System.Drawing.Rectangle(4, y, FormParts.Width - 8, 24);
				Controls.Add(boxes[i]);
				y += 26;
			}
			// The next line casts AcceptButton to Button, so AddOkCancel must have set it to a
			// button.
			FormParts.AddOkCancel(this, y + 4, "_gl_Cancel", "Cancel", DialogResult.Cancel);
			((Button)AcceptButton).Click += new EventHandler(but_ok_Click);
		}

		private void but_ok_Click(object sender, EventArgs e)
		{
			bool[] v = new bool[boxes.Length];
			for (int i = 0; i < boxes.Length; i++) v[i] = boxes[i].Checked;
			// Compared before the globals are overwritten; comparing afterwards would always give
			// false.
			wantredraw = v[0] != global.allowautosave || v[1] != global.allowExitWithoutSave || v[2] != global.HibernateOnExit
				|| v[3] != global.useTableManager || v[4] != global.gps_mapscroll_collectmode;
			global.allowautosave = v[0];
			global.allowExitWithoutSave = v[1];
			global.HibernateOnExit = v[2];
			global.useTableManager = v[3];
			global.gps_mapscroll_collectmode = v[4];
			// inhibitsave is held true for the five updates and then set back to its earlier
			// value, so a caller that had already set it keeps its setting.
			bool old = config.inhibitsave;
			config.inhibitsave = true;
			for (int i = 0; i < keys.Length; i++) config.UpdateEntry(keys[i], v[i]);
			config.inhibitsave = old;
		}
	}
}
