/*
 * Builds an edit picker panel: the constructor stores two mode flags, creates the controls in
 * InitializeComponent, then SetButtons gives each shown button its command key and index. Several
 * buttons are laid out on the same spot, and the flags decide which one of each pair is shown and
 * which is hidden. Every click is passed to the base class's ProcessButtonClick.
 */
using System;
using System.Windows.Forms;
using PMWDwrap;
using GalsaNor;

namespace galnevex
{
	public partial class Picker_Edit : Picker_BasicParent
	{
		// Constructors
		public Picker_Edit()
		{
			InitializeComponent();
		}

		public Picker_Edit(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef, Boolean altmode, Boolean brandenburgAdditions)
			: base(Desthandler, topRef, bottomRef)
		{
			// Both flags must be set before SetButtons runs, because it reads them.
			BrandenburgAdditions = brandenburgAdditions;
			AlternativeMode = altmode;
			InitializeComponent();
			// Must come after InitializeComponent, because the buttons are created there.
			SetButtons(true);
		}

		// Building buttons
		protected void SetButtons(Boolean enabled)
		{
			// The header label is always enabled, whatever the argument says.
			SetOneButton(label1, AATools.GetTrText(AATools.GetFullName(label1)), "#PK_CLOSE", 0, true);
			SetOneButton(button1, "", "#E_DELETE", 1, enabled);
			SetOneButton(button2, "", "#E_ADJTXT", 2, enabled);
			SetOneButton(button3, "", "#E_ADJSYM", 3, enabled);

			// Buttons 4 and 13, 5 and 12, and 8 and 14 each share a location, so one of each pair
			// is hidden.
			if (AlternativeMode)
			{
				button4.Hide();
				SetOneButton(button13, "", "#E_SPLITAREA", 13, enabled);
				button5.Hide();
				SetOneButton(button12, "", "#E_REPLACE", 12, enabled);
				button8.Hide();
				SetOneButton(button14, "", "#E_CLIPBOARD", 14, enabled);
			}
			else
			{
				button13.Hide();
				SetOneButton(button4, "", "#E_ADDGIS", 4, enabled);
				button12.Hide();
				SetOneButton(button5, "", "#E_CORRIDOR", 5, enabled);
                button14.Hide();
				SetOneButton(button8, "", "", 0, true);
				button15.Hide();
			} // eoif

			SetOneButton(button6, "", "#E_FINDPATH", 6, enabled);

			// Buttons 7 and 15 also share a location.
			if (BrandenburgAdditions)
			{
				button7.Hide();
				SetOneButton(button15, "", "#E_FINDPATHOLD", 15, enabled);
			}
			else
			{
				button15.Hide();
				SetOneButton(button7, "", "#E_SPLITDIST", 7, enabled);
			} // eoif
		} // end SetButtons

		private void Button_Click(object sender, EventArgs e)
		{
			ProcessButtonClick(sender, e);
		}

		Boolean AlternativeMode;
		Boolean BrandenburgAdditions;
	}
}
