/*
 * Shows a modal code picker: a favourites button and five group slots on the left, seven code
 * slots with up and down arrows on the right, and Disable, Remove and Close along the bottom.
 * SetData loads an escodedefbank and starts on Bank[0]; clicking a group slot stores its name in
 * currentgroup and SetItemButtons refills the code slots from esb.GetList. Arrow clicks only move
 * grouppos or itempos, and calc_grouplist_params or calc_itemlist_params snaps that offset to a
 * valid page before the slots are refilled. Picks, disable, remove and close all go out through
 * Send_CodePicker_Event to the handler subscribed in the constructor. Present adds the panel to
 * the main panel, and SetData must be called for any slot to show a group or code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


using GalsaNor;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using static penmapcore.net.@global;
using penmapcore.net;


namespace galnevex
{
	/// <summary>
	/// Summary description for Picker_Feature.
	/// </summary>
	public class Picker_Feature : SOL_ModalSelector
	{
		#region Custom Events

		
		#region Code Picker
		
		// This custom event is fired when the user picks, removes or disables a code, or closes the picker.
		
		private CodePicker_EventHandler af;

		/// <summary>
		/// Handlers receive the picker itself as sender, with the chosen code and flags in the
		/// event args.
		/// </summary>
		public delegate void CodePicker_EventHandler(object sender, CodePicker_EventArgs e);

		public virtual event CodePicker_EventHandler CodePicker_Event
		{
			// Synchronized locks on the picker instance while subscribing or unsubscribing.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
			{
				// af is a multicast delegate, so subscribing the same handler twice makes every
				// event reach it twice.
				af += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				af -= value;
			}
		}

		/// <summary>
		/// mode and originalindex travel with every event, so the handler knows whether this was an
		/// add or an alter and which item it applies to. An empty name with all flags false means
		/// close.
		/// </summary>
		public virtual void Send_CodePicker_Event(string codename, bool remove, bool removeall, bool disable, bool preventClose)
		{
			// mode and originalindex come from the full constructor; the parameterless constructor
			// leaves mode at its enum default and originalindex at -1.
			CodePicker_EventArgs e1 = new CodePicker_EventArgs(codename, remove, removeall, disable, preventClose, mode, originalindex);
			if (af != null)
				af(this, e1);
		}
		
		#endregion
		
		
		#endregion

		#region class level declarations

#region search text

		/// <summary>
		/// Name of the group whose codes fill the seven code slots; it is set from Bank[0] or from
		/// a clicked group button's Text and looked up by name with esb.GetList.
		/// </summary>
		private string currentgroup = "";

		/// <summary>
		/// The bank set by SetData; SetGroupButtons, SetItemButtons and the favourites click all
		/// return early while it is null.
		/// </summary>
		protected escodedefbank esb;
		private int maxcodes;
		/// <summary>
		/// Offset into esb.Bank: page slot k shows Bank[grouppos + k], with slot 1 shifted when it
		/// holds the up arrow.
		/// </summary>
		protected int grouppos = 0;
		/// <summary>
		/// True when more than five groups follow favourites; the up and down flags then say
		/// whether slot 1 or slot 5 holds an arrow instead of a group.
		/// </summary>
		private bool groupscroll  = false;
		private bool groupupscroll = false;
		private bool groupdownscroll = false;
		private int groupvisiblecount = 0;		// number of rows visible on list

		/// <summary>
		/// Index in the current group's list of the code shown in but_sel1; slot n shows
		/// List[itempos + n - 1].
		/// </summary>
		protected int itempos = 0;
		private bool itemscroll = false;
		private bool itemupscroll = false;
		private bool itemdownscroll = false;
		private int itemvisiblecount = 0;		// number of rows visible on list
		
		
		
		/// <summary>
		/// Chooses the title and whether Disable and Remove are usable, and is sent back with every
		/// event.
		/// </summary>
		private CodePickerMode mode;
		private int originalindex = -1;

		/// <summary>
		/// Bank index of the highlighted group, or -1 when favourites is highlighted.
		/// </summary>
		private int lasthighlightID = -1;

		#endregion
		
		#endregion
		/// <summary>
		/// Owns label_title, which InitializeComponent creates with this container, and is disposed
		/// in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private AALabel label_title;
		private SOL_O_PlainButton but_favourites;
		private SOL_O_PlainButton but_page1;
		private SOL_O_PlainButton but_page2;
		private SOL_O_PlainButton but_page3;
		private SOL_O_PlainButton but_page4;
		private SOL_O_RoundRectButtonCol but_disable;
		private SOL_O_PlainButton but_page5;
		private SOL_O_PlainButton but_sel1;
		private SOL_O_PlainButton but_sel2;
		private SOL_O_PlainButton but_sel3;
		private SOL_O_PlainButton but_sel4;
		private SOL_O_PlainButton but_sel5;
		private SOL_O_PlainButton but_sel6;
		private SOL_O_PlainButton but_sel7;
		private SOL_O_RoundRectButtonCol but_remove;
		private SOL_O_RoundRectButtonCol but_close;
		private SOL_O_PlainButton but_sel_up;
		private SOL_O_PlainButton but_sel_down;



		/// <summary>
		/// No handler is subscribed here, so events go nowhere until someone adds one through
		/// CodePicker_Event.
		/// </summary>
		public Picker_Feature()
		{
			// This call is required by the Win Form Designer.
			InitializeComponent();

			// Add any constructor code after InitializeComponent call
			SetTapAndHold();

			// Replaces the designer's fixed favourites label with the text held in escodeGlobals.
			but_favourites.Text = escodeGlobals.favourites;
		}

		public Picker_Feature(CodePickerMode Mode, CodePicker_EventHandler Desthandler, int itemindex, int tracer, int maxCodes, int topRef, int bottomRef)
		{
			// topref and bottomref are stored before InitializeComponent so that Present can
			// position the panel within that band.
			topref = topRef;
			bottomref = bottomRef;
			// This call is required by the Win Form Designer.
			InitializeComponent();
			// Stored from the caller; the paging code below uses its own fixed counts of 5 group
			// slots and 7 code slots.
			maxcodes = maxCodes;

			// Add any constructor code after InitializeComponent call
			SetTapAndHold();

			mode = Mode;

			originalindex = itemindex;


			// A mode with no case here keeps the designer's title text and leaves Disable and
			// Remove visible and enabled.
			switch(mode)
			{
				// In add mode, Disable and Remove are both hidden and disabled, so only a pick or
				// Close can be sent.
				case CodePickerMode.addCode :
					label_title.Text = AATools.GetTrText("_AddFeature");
					but_disable.Hide();
					but_disable.Enabled = false;
					but_remove.Hide();
					but_remove.Enabled = false;
					break;
					
				case CodePickerMode.alterCode :
					label_title.Text = AATools.GetTrText("_AlterFeature");
					but_disable.Show();
					but_disable.Enabled = true;
					but_remove.Show();
					but_remove.Enabled = true;
					break;
			}
	




			// Adding a null Desthandler leaves af unchanged, so the picker would then raise events
			// with no listener.
			CodePicker_Event += Desthandler;

			
			but_sel_up.image = ButtonIconStore.GetImageFromNameIfAvailable("#FP_UP");
			but_sel_down.image = ButtonIconStore.GetImageFromNameIfAvailable("#FP_DOWN");


  
			// Resuming, invalidating and refreshing forces a paint with the new title and button
			// states; layout is suspended again when the constructor returns.
			ResumeLayout();
			Invalidate();
			Refresh();
			SuspendLayout();
			
			
		}

		public override void Present(SOL_MainPanel MainPanel, Control Creator)
		{
			if(topref>=0 && bottomref>topref)
			{
				// Centres the panel inside the band from topref to bottomref when that band is
				// valid, e.g. topref 20, bottomref 300, Height 216 gives Top = 20 + (280 - 216) /
				// 2 = 52. A band shorter than the panel can give a negative Top, which is clamped
				// to 0.
				Top = topref + ((bottomref-topref)-Height)/2;
				if(Top < 0)
					Top = 0;
			}
			else
				Top = (MainPanel.Height - Height) / 2;
					
			// Always centred across the main panel, e.g. a width of 240 with the 222-pixel panel
			// gives Left = (240 - 222) / 2 = 9.
			Left = (MainPanel.Width - Width) / 2;

	
			
			// The panel must belong to MainPanel before Show and BringToFront, which act within
			// that parent's controls.
			MainPanel.Controls.Add(this);

			// Slot 0 is the favourites button, so the panel always opens with favourites
			// highlighted, matching the group SetData selects.
			setgrouphighlight(0);
      
			Show();
			BringToFront();
			// Takes mouse capture so clicks are routed to the picker while it is open.
			Capture = true;
		}


		#region Tap_And_Hold_Handler
		
		private void SetTapAndHold()
		{
		}

		
		#endregion // Tap_And_Hold_Handler
		

		/// <summary>
		/// Loads a bank and shows its favourites group; grouppos and itempos are not reset here but
		/// are clamped by the calc methods before use.
		/// </summary>
		public void SetData(escodedefbank esbank)
		{

			try
			{
				// A null bank is ignored and the previous bank, if any, stays in use.
				if(esbank != null)
				{
					esb = esbank;
					// The initial group is Bank[0], favourites. An empty bank throws inside the
					// try, and the catch ignores it, so the buttons keep their previous state.
					currentgroup = esb.Bank[0].Name;

					// Fills the group column first, then the seven codes of the favourites group.
					SetGroupButtons();
					SetItemButtons();
				}
			}
			catch{}
		}


		/// <summary>
		/// funct 0 marks a group name, 1 the up arrow and 2 the down arrow, which but_page_Click
		/// switches on; ID is the Bank index, or -1 for arrows and blanks, and
		/// setgrouphighlightafterscroll matches it against lasthighlightID.
		/// </summary>
		protected void SetGButton(SOL_O_PlainButton but, string text, System.Drawing.Image img, HorizontalAlignment align, int funct, int ID)
		{
			but.Text = text;
			but.image = img;
			but.ContentAlign = align;
			but.ButtonFunction = funct;
			but.ButtonID = ID;

			// A slot with function -1, or with neither text nor image, is hidden and disabled, so
			// it cannot be clicked.
			if(funct == -1 || (text == "" && img == null))
			{
				but.Enabled = false;
				but.Visible = false;
			}
			else
			{
				but.Enabled = true;
				but.Visible = true;
			}

			

		}

		/// <summary>
		/// With the up arrow in slot 1, slots 2 to 4 show grouppos + 1 to + 3; e.g. 10 groups at
		/// grouppos 4 give arrow, Bank 5, 6, 7, arrow.
		/// </summary>
		protected void SetGroupButtons()
		{
			if(esb == null)
				return;

			calc_grouplist_params();

			if(groupscroll)
			{
				if(groupupscroll)
				{
					SetGButton(but_page1, "", ButtonIconStore.GetImageFromNameIfAvailable("#C_UPP"), HorizontalAlignment.Center, 1, -1);
					SetGButton(but_page2, esb.Bank[grouppos + 1].Name, null, HorizontalAlignment.Center, 0, grouppos + 1);
					SetGButton(but_page3, esb.Bank[grouppos + 2].Name, null, HorizontalAlignment.Center, 0, grouppos + 2);
					SetGButton(but_page4, esb.Bank[grouppos + 3].Name, null, HorizontalAlignment.Center, 0, grouppos + 3);

					if(groupdownscroll)
						SetGButton(but_page5, "", ButtonIconStore.GetImageFromNameIfAvailable("#C_DOWNN"), HorizontalAlignment.Center, 2, -1);
					else
						SetGButton(but_page5, esb.Bank[grouppos + 4].Name, null, HorizontalAlignment.Center, 0, grouppos + 4);

				}
				else
				{
					SetGButton(but_page1, esb.Bank[grouppos + 1].Name, null, HorizontalAlignment.Center, 0, grouppos + 1);
					SetGButton(but_page2, esb.Bank[grouppos + 2].Name, null, HorizontalAlignment.Center, 0, grouppos + 2);
					SetGButton(but_page3, esb.Bank[grouppos + 3].Name, null, HorizontalAlignment.Center, 0, grouppos + 3);
					SetGButton(but_page4, esb.Bank[grouppos + 4].Name, null, HorizontalAlignment.Center, 0, grouppos + 4);

					if(groupdownscroll)
						SetGButton(but_page5, "", ButtonIconStore.GetImageFromNameIfAvailable("#C_DOWNN"), HorizontalAlignment.Center, 2, -1);
					else
						SetGButton(but_page4, esb.Bank[grouppos + 5].Name, null, HorizontalAlignment.Center, 0, grouppos + 5);
				}
			}
			else
			{
				// Without scrolling grouppos is 0, so slot k shows Bank[k] only while the bank
				// holds that many entries; e.g. Count 4 fills slots 1 to 3 and blanks slots 4 and
				// 5.
				if(esb.Bank.Count > 1)
					SetGButton(but_page1, esb.Bank[grouppos + 1].Name, null, HorizontalAlignment.Center, 0, grouppos + 1);
				else
					SetGButton(but_page1, "", null, HorizontalAlignment.Center, -1, -1);

				if(esb.Bank.Count > 2)
					SetGButton(but_page2, esb.Bank[grouppos + 2].Name, null, HorizontalAlignment.Center, 0, grouppos + 2);
				else
					SetGButton(but_page2, "", null, HorizontalAlignment.Center, -1, -1);

				if(esb.Bank.Count > 3)
					SetGButton(but_page3, esb.Bank[grouppos + 3].Name, null, HorizontalAlignment.Center, 0, grouppos + 3);
				else
					SetGButton(but_page3, "", null, HorizontalAlignment.Center, -1, -1);

				if(esb.Bank.Count > 4)
					SetGButton(but_page4, esb.Bank[grouppos + 4].Name, null, HorizontalAlignment.Center, 0, grouppos + 4);
				else
					SetGButton(but_page4, "", null, HorizontalAlignment.Center, -1, -1);

				if(esb.Bank.Count > 5)
					SetGButton(but_page5, esb.Bank[grouppos + 5].Name, null, HorizontalAlignment.Center, 0, grouppos + 5);
				else
					SetGButton(but_page5, "", null, HorizontalAlignment.Center, -1, -1);

			}
	
		}


		/// <summary>
		/// Decides whether the group column scrolls, which arrows show, and moves grouppos to a
		/// position the five slots can display.
		/// </summary>
		private void calc_grouplist_params()
		{
			if(esb == null)
				return;
			
			// jumpBack is the count of group names shown beside a single arrow.
			int maxVisible = 5;
			int maxNoScrollButtons = 9;
			int jumpBack = 4;

			// Bank[0] is the favourites group, reached through its own button, so only the
			// remaining groups take the five page slots and button k shows Bank[grouppos + k].
			int totItem = esb.Bank.Count - 1;		// first item is favourites

			groupscroll = (totItem > maxVisible);

			if(!groupscroll)	// fits into the screen, no scroll required
			{
				groupvisiblecount = totItem;
				groupupscroll = false;
				groupdownscroll = false;	
				grouppos = 0;
				return;
			}

			groupvisiblecount = maxVisible;


			// With 6 to 8 groups there are only two positions. For example, with 8 groups the top
			// position is grouppos 0, showing groups 1-4 plus a down arrow; the bottom position is
			// grouppos 8 - 4 = 4, showing an up arrow plus groups 5-8.
			if(totItem < maxNoScrollButtons)
			{
				if(grouppos < jumpBack)		// top row
				{
					grouppos = 0;
					groupupscroll = false;
					groupdownscroll = true;
				}
				else						// bottom row
				{
					grouppos = totItem - jumpBack;
					groupupscroll = true;
					groupdownscroll = false;
				}

				return;

			}

			// With 9 or more groups there are top, middle and bottom positions; only exactly 0
			// counts as the top.
			if(grouppos == 0)				// top row, only bottom arrow
			{
				groupupscroll = false;
				groupdownscroll = true;
			}
			else
			{
				// Any position past the last full window is pulled back to totItem - 4, so the up
				// arrow in slot 1 plus four names end exactly on the last group.
				if(grouppos > (totItem - maxVisible))	// bottom row, only up arrow
				{
					grouppos = totItem - jumpBack;
					groupupscroll = true;
					groupdownscroll = false;
				}
				else						// middle rows, two arrows
				{
					groupupscroll = true;
					groupdownscroll = true;
				}
			}

		}


		/// <summary>
		/// Fills one code slot from the list at itemindex and chooses its icon from the code's
		/// DefaultGraphic.
		/// </summary>
		private void SetItemButton(SOL_O_PlainButton pb, escodedeflist itlist, int itemindex)
		{
			try
			{
				// A slot past the end of the list, or with no list, is hidden and given function
				// -1, so its click sends nothing.
				if(itlist == null || (itlist != null && itemindex >= itlist.List.Count) )	// blank
				{
					pb.Visible = false;
					pb.Enabled = false;
					pb.Text = "";
					pb.image = null;
					pb.ButtonFunction = -1;

					return;
				}
			
				// The code's Name becomes the button text, which but_sel_Click later sends as the
				// picked code.
				escodedef edef = itlist.List[itemindex];
			
				pb.Visible = true;
				pb.Text = edef.Name;

				string imgName = "";

				// A graphic type with no case here leaves imgName empty and the button shows text
				// only.
				switch(edef.DefaultGraphic)
				{
					case escodetype.Arc :
					case escodetype.Arc_Complex :
								imgName = "#CS_ARC";				// geometric arc
								break;

					case escodetype.Circle :
								imgName = "#CS_CIRCLE1";
								break;
#region other circle shapes
					case escodetype.Circle_Circular1:
								imgName = "#CS_CIRCLE2";
								break;
					case escodetype.Circle_Circular2:
								imgName = "#CS_CIRCLE3";
								break;
#endregion
					case escodetype.Curve :
								imgName = "#CS_CURVE";
								break;

					case escodetype.point :
								imgName = "#CS_POINT";
								break;

					case escodetype.Polygon :
								imgName = "#CS_POLY";
								break;

					case escodetype.Symbol1 :
								imgName = "#CS_SYMBOL1";
								break;

					case escodetype.Symbol2 :
								imgName = "#CS_SYMBOL2";
								break;

					case escodetype.Symbol3 :
								imgName = "#CS_TEXT";
								break;

					case escodetype.Permanent_Station :
								imgName = "#CS_PERMSTN";
								break;
#region other rect shapes
					case escodetype.Rectangle_Rectangular1:
								imgName = "#CS_RECT2";
								break;
					case escodetype.Rectangle_Rectangular2:
								imgName = "#CS_RECT3";
								break;
#endregion
				}

				if(imgName == "")
					pb.image = null;
				else
					pb.image = ButtonIconStore.GetImageFromNameIfAvailable(imgName);
			
				// Function 0 marks a filled code slot; blank slots carry -1.
				pb.ButtonFunction = 0;
				pb.ContentAlign = HorizontalAlignment.Right;
				pb.Enabled = true;
			
				return;
			}
			catch
			{
				// Any exception while filling, such as an index the list rejects, blanks the slot
				// exactly as a slot past the end of the list.
				pb.Visible = false;
				pb.Enabled = false;
				pb.Text = "";
				pb.image = null;
				pb.ButtonFunction = -1;
				
				return;
			}
		}

		/// <summary>
		/// An arrow is shown and enabled only when enabled is true, so a hidden arrow cannot be
		/// clicked.
		/// </summary>
		protected void SetItemControlButton(SOL_O_PlainButton pb, bool upscroll, bool enabled)
		{
			try
			{
				pb.Visible = enabled;
				pb.Enabled = enabled;
			}
			catch
			{
				pb.Visible = false;
			}
		}

		/// <summary>
		/// With the designer layout, sel1 at x 94 and the up arrow at x 194, width 28, this gives
		/// 194 - 94 - 1 = 99 when scrolling and 222 - 94 = 128 otherwise.
		/// </summary>
		private void SizeItemButtons()
		{
			int newwidth = 0;

			if(itemscroll)
			{
				// When the arrow column is shown, code buttons stop one pixel short of it.
				// Otherwise they widen into the column, up to its right edge.
				newwidth = but_sel_up.Left - but_sel1.Left -1;
			}
			else
			{
				newwidth = but_sel_up.Right - but_sel1.Left;
			}

			
			but_sel1.Width = newwidth;
			but_sel2.Width =  newwidth;
			but_sel3.Width =  newwidth;
			but_sel4.Width =  newwidth;
			but_sel5.Width =  newwidth;
			but_sel6.Width =  newwidth;
			but_sel7.Width =  newwidth;
		}
		
		/// <summary>
		/// Refills the seven code slots and the two arrows for currentgroup starting at itempos.
		/// </summary>
		protected void SetItemButtons()
		{
			if(esb == null)
				return;

			// A group name the bank cannot resolve gives a null list, which makes all seven slots
			// blank.
			escodedeflist itlist = esb.GetList(currentgroup);

			
			// Hides and repaints all seven code buttons before refilling them, so codes from the
			// previous group are not left on screen while layout is suspended.
			SuspendLayout();
			but_sel1.Visible = false;
			but_sel2.Visible = false;
			but_sel3.Visible = false;
			but_sel4.Visible = false;
			but_sel5.Visible = false;
			but_sel6.Visible = false;
			but_sel7.Visible = false;
			ResumeLayout();
			Invalidate();
			Refresh();
			SuspendLayout();
			
			// Must run before sizing, the arrows and the slot fill, since all three read the
			// scroll flags or itempos it sets.
			calc_itemlist_params();

			SizeItemButtons();

			SetItemControlButton(but_sel_up, true, (itemscroll && itemupscroll));
			SetItemControlButton(but_sel_down, false, (itemscroll && itemdownscroll));

			
			SetItemButton(but_sel1, itlist, itempos);
			SetItemButton(but_sel2, itlist, itempos + 1);	
			SetItemButton(but_sel3, itlist, itempos + 2);
			SetItemButton(but_sel4, itlist, itempos + 3);
			SetItemButton(but_sel5, itlist, itempos + 4);
			SetItemButton(but_sel6, itlist, itempos + 5);
			SetItemButton(but_sel7, itlist, itempos + 6);


			// Pairs with the SuspendLayout above so the refilled buttons are laid out together.
			ResumeLayout();
		}

		/// <summary>
		/// Decides whether the code list scrolls, which arrows show, and snaps itempos to a page
		/// start.
		/// </summary>
		private void calc_itemlist_params()
		{
			int maxVisible = 7;
			int maxNoScrollButtons = 14;

			escodedeflist itlist = null;

			if(esb != null)
				itlist = esb.GetList(currentgroup);

			if(itlist != null)
			{
				int totItem = itlist.List.Count;

				// More than seven codes cannot fit in the seven slots.
				itemscroll = (totItem > maxVisible);

				if(!itemscroll)	// fits into the screen, no scroll required
				{
					itemvisiblecount = totItem;
					itemupscroll = false;
					itemdownscroll = false;	
					itempos = 0;
					return;
				}

				itemvisiblecount = maxVisible;


				// With 8 to 14 codes there are only two pages. The second page is pinned to the
				// last seven, e.g. 10 codes: down gives itempos 7, which becomes 10 - 7 = 3,
				// showing codes 3-9.
				if(totItem <= maxNoScrollButtons)
				{
					if(itempos < 0)
						itempos = 0;

					if(itempos < maxVisible)		// top row
					{
						itemupscroll = false;
						itemdownscroll = true;
					}
					else						// bottom row
					{
						itempos = totItem - maxVisible;
						itemupscroll = true;
						itemdownscroll = false;
					}
				}
				else					// 15 or more, so will be round robin scroll
				{
					if(itempos < 0)
						itempos = 0;

					// Rounds itempos down to a multiple of 7, so pages always start at 0, 7, 14,
					// ... For example, itempos 16 becomes 14.
					int division = itempos / maxVisible;
					
					itempos = division * maxVisible;

					// For 20 codes the pages start at 0, 7 and 14; 14 > 20 - 7 = 13 makes 14 the
					// bottom page, showing codes 14 to 19 with slot 7 blank.
					if(itempos == 0)		// top row
					{
						itemupscroll = false;
						itemdownscroll = true;
					}
					else						// middle or bottom row
					{
						// Up and down arrows are shown only when they lead somewhere; at the last
						// page the final page may be partly blank.
						if(itempos > (totItem - maxVisible))	// bottom row, only up arrow
						{
							itemupscroll = true;
							itemdownscroll = false;
						}
						else						// middle rows, two arrows
						{
							itemupscroll = true;
							itemdownscroll = true;
						}
					}
					
					

					}
				}
			}



		/// <summary>
		/// Maps 0 to 6 onto the seven code slots, falls back to slot 1 for any other value, and
		/// returns the text shown, which is empty for a blank slot.
		/// </summary>
		private string SelText(int which)
		{
			SOL_O_PlainButton pb;

			switch (which)
			{
				case 0:
					pb = but_sel1;
					break;
				
				case 1:
					pb = but_sel2;
					break;

				case 2:
					pb = but_sel3;
					break;

				case 3:
					pb = but_sel4;
					break;

				case 4:
					pb = but_sel5;
					break;

				case 5:
					pb = but_sel6;
					break;

				case 6:
					pb = but_sel7;
					break;

				default:
					pb = but_sel1;
					break;
			}

			return pb.Text;
		}


		/// <summary>
		/// Sends a pick with the caller's preventClosure flag passed through as preventClose in the
		/// event args.
		/// </summary>
		protected void AddOneCode(string codedesc, bool preventClosure)
		{
			Send_CodePicker_Event(codedesc, false, false, false, preventClosure);	
		}

		protected void PageBut_RightClick(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Only reachable in alter mode, since add mode hides and disables this button.
		/// </summary>
		private void but_disable_Click(object sender, System.EventArgs e)
		{
			try
			{
				Control c = (Control)sender;
				c.Focus();
				// Takes mouse capture back for the picker after the clicked button gets focus, as
				// each click handler here does.
				Capture = true;
			}
			catch{}
			
			// Disable flag with an empty name; the item it applies to is known only from
			// originalindex in the event args.
			Send_CodePicker_Event("", false, false, true, false);

		}

		private void but_remove_Click(object sender, System.EventArgs e)
		{
			// Remove flag with an empty name; like disable, it relies on originalindex to identify
			// the item.
			Send_CodePicker_Event("", true, false, false, false);
		}
		
		private void but_close_Click(object sender, System.EventArgs e)
		{
			// Empty name with all flags false, the combination that means close.
			Send_CodePicker_Event("", false, false, false, false);
		}

		/// <summary>
		/// Selected groups get light grey with black text, others the dark grey 61, 61, 61 with
		/// white text used throughout the designer; favourites also switches between its two star
		/// icons.
		/// </summary>
		private void highlightgroupbutton(ref SOL_O_PlainButton cc, bool highlight)
		{
			if(highlight)
			{
				// Compares the current colour first, so buttons already in the wanted state are
				// not repainted.
				if(cc.BackColor != Color.FromArgb(194, 194, 194))
				{
					cc.BackColor = Color.FromArgb(194, 194, 194);
					cc.ForeColor = Color.Black;
					if(cc == but_favourites)
						cc.image = ButtonIconStore.GetImageFromNameIfAvailable("#CS_STARNEG");
					cc.RefreshQuick();
				}
			}
			else
			{
				if(cc.BackColor != Color.FromArgb(61, 61, 61))
				{
					cc.BackColor = Color.FromArgb(61, 61, 61);
					cc.ForeColor = Color.White;
					if(cc == but_favourites)
						cc.image = ButtonIconStore.GetImageFromNameIfAvailable("#CS_STAR");
					cc.RefreshQuick();
				}

			}
		}

		/// <summary>
		/// lasthighlightID keeps the Bank index (ButtonID) of the selected group, or -1 for
		/// favourites. This lets the highlight follow the group rather than the slot when the list
		/// scrolls.
		/// </summary>
		private void setgrouphighlight(int which)
		{
			// Clears all six group buttons first, so exactly one ends up highlighted.
			highlightgroupbutton(ref but_favourites, false);
			highlightgroupbutton(ref but_page1, false);
			highlightgroupbutton(ref but_page2, false);
			highlightgroupbutton(ref but_page3, false);
			highlightgroupbutton(ref but_page4, false);
			highlightgroupbutton(ref but_page5, false);

			// 0, or any value outside 1 to 5 such as those from the page6 to page9 handlers,
			// highlights favourites and stores -1.
			switch(which)
			{
				case 1 :
					highlightgroupbutton(ref but_page1, true);
					lasthighlightID = but_page1.ButtonID;
					break;
				case 2 :
					highlightgroupbutton(ref but_page2, true);
					lasthighlightID = but_page2.ButtonID;
					break;
				case 3 :
					highlightgroupbutton(ref but_page3, true);
					lasthighlightID = but_page3.ButtonID;
					break;
				case 4 :
					highlightgroupbutton(ref but_page4, true);
					lasthighlightID = but_page4.ButtonID;
					break;
				case 5 :
					highlightgroupbutton(ref but_page5, true);
					lasthighlightID = but_page5.ButtonID;
					break;
				default :
					highlightgroupbutton(ref but_favourites, true);
					lasthighlightID = -1;
					break;

			}
		}

		/// <summary>
		/// Favourites is not cleared here, so it stays highlighted while scrolling. Arrow buttons
		/// have ButtonID -1 and can never match a stored group index.
		/// </summary>
		private void setgrouphighlightafterscroll()
		{
			highlightgroupbutton(ref but_page1, false);
			highlightgroupbutton(ref but_page2, false);
			highlightgroupbutton(ref but_page3, false);
			highlightgroupbutton(ref but_page4, false);
			highlightgroupbutton(ref but_page5, false);

			// When favourites is selected, no page slot matches and all five stay plain.
			if(lasthighlightID < 0)
				return;

			if(but_page1.ButtonID == lasthighlightID)
			{
				highlightgroupbutton(ref but_page1, true);
				return;
			}
			else
				highlightgroupbutton(ref but_page1, false);
			
			
			if(but_page2.ButtonID == lasthighlightID)
			{
				highlightgroupbutton(ref but_page2, true);
				return;
			}
			else
				highlightgroupbutton(ref but_page2, false);
			
			if(but_page3.ButtonID == lasthighlightID)
			{
				highlightgroupbutton(ref but_page3, true);
				return;
			}
			else
				highlightgroupbutton(ref but_page3, false);
			
			if(but_page4.ButtonID == lasthighlightID)
			{
				highlightgroupbutton(ref but_page4, true);
				return;
			}
			else
				highlightgroupbutton(ref but_page4, false);
			
			if(but_page5.ButtonID == lasthighlightID)
			{
				highlightgroupbutton(ref but_page5, true);
				return;
			}
			else
				highlightgroupbutton(ref but_page5, false);

		}
		

		/// <summary>
		/// which is the slot number passed on to setgrouphighlight when a group, rather than an
		/// arrow, is clicked.
		/// </summary>
		private void but_page_Click(object sender, EventArgs e, int which)
		{
			// Resets the code list to its first page on every page-button click, including arrow
			// clicks.
			itempos = 0;
			int scrollcount = 4;	// 4 top row
			int scrollcount2 = 3;	// 3 mid row
			
			try
			{
				Control c = (Control)sender;
				c.Focus();
				Capture = true;
			}
			catch{}
			
			try
			{
				// A sender that is not a SOL_O_PlainButton fails this cast, and the catch ignores
				// the click.
				SOL_O_PlainButton cc = (SOL_O_PlainButton)sender;
				// ButtonFunction 1 is the up arrow and 2 is the down arrow, both set by
				// SetGButton; any other value selects the group named on the button.
				switch(cc.ButtonFunction)
				{
					case 1 :
						// Steps by 4 when only one arrow slot is used and by 3 when both arrows
						// take slots. calc_grouplist_params then snaps grouppos to a valid
						// position. For example, 10 groups going down from the top goes 0 -> 4
						// (arrow, 5, 6, 7, arrow).
						if(grouppos > scrollcount)
							grouppos -= scrollcount2;
						else
							grouppos -= scrollcount;
						// Stops an up-click leaving a negative offset, e.g. 10 groups at grouppos
						// 3: 3 - 4 = -1 becomes 0.
						if(grouppos < 0)
							grouppos = 0;

						SetGroupButtons();
						setgrouphighlightafterscroll();
						break;
					case 2 :
						// For 10 groups at grouppos 4 a down-click gives 4 + 3 = 7, which
						// calc_grouplist_params pulls back to 10 - 4 = 6: arrow, Bank 7, 8, 9 and
						// Bank 10 in slot 5.
						if(groupupscroll)
							grouppos += scrollcount2;
						else
							grouppos += scrollcount;
						SetGroupButtons();
						setgrouphighlightafterscroll();
						break;
					default :
						// The button Text is the group name, so the list shown is whatever
						// esb.GetList returns for that name.
						currentgroup = cc.Text;
						SetItemButtons();
						// Highlights after the refill so the stored lasthighlightID comes from the
						// clicked slot's ButtonID.
						setgrouphighlight(which);
						break;
				}
				
			}
			catch{}
		}

		private void but_favourites_Click(object sender, System.EventArgs e)
		{
			try
			{
				Control c = (Control)sender;
				c.Focus();
				Capture = true;
			}
			catch{}

			// With no bank loaded, the click only takes focus and capture.
			if(esb == null)
				return;

			// grouppos is kept, so the group column stays at its current scroll position while
			// favourites fills the code slots.
			currentgroup = esb.Bank[0].Name;
			SetGroupButtons();
			SetItemButtons();

			setgrouphighlight(0);
		}

		private void but_page1_Click(object sender, System.EventArgs e)
		{
			but_page_Click(sender, e, 1);
		}

		private void but_page2_Click(object sender, System.EventArgs e)
		{
			but_page_Click(sender, e, 2);
		}

		private void but_page3_Click(object sender, System.EventArgs e)
		{
			but_page_Click(sender, e, 3);
		}

		private void but_page4_Click(object sender, System.EventArgs e)
		{
			but_page_Click(sender, e, 4);
		}

		private void but_page5_Click(object sender, System.EventArgs e)
		{
			but_page_Click(sender, e, 5);
		}

		private void but_page6_Click(object sender, EventArgs e)
		{
			but_page_Click(sender, e, 6);
		}

		private void but_page7_Click(object sender, EventArgs e)
		{
			but_page_Click(sender, e, 7);
		}

		private void but_page8_Click(object sender, EventArgs e)
		{
			but_page_Click(sender, e, 8);
		}

		private void but_page9_Click(object sender, EventArgs e)
		{
			but_page_Click(sender, e, 9);
		}

		/// <summary>
		/// Shared by all seven code slots; the code sent is whatever Text the clicked slot shows.
		/// </summary>
		private void but_sel_Click(object sender, System.EventArgs e)
		{
			try
			{
				Control c = (Control)sender;
				c.Focus();
				Capture = true;
			}
			catch{}
			
			try
			{
				SOL_O_PlainButton cc = (SOL_O_PlainButton)sender;
				
				// Blank slots carry empty text and never send an event.
				if(cc.Text != "")
					Send_CodePicker_Event(cc.Text, false,false,false, false);

			}
			catch{}
		}


		/// <summary>
		/// One page up; calc_itemlist_params clamps any result below 0.
		/// </summary>
		private void but_sel_up_Click(object sender, System.EventArgs e)
		{
			int numberofItems = 7;
			// May go negative or past the end; calc_itemlist_params clamps it, e.g. 3 - 7 = -4
			// becomes 0.
			itempos -= numberofItems;
			SetItemButtons();
		}

		private void but_sel_down_Click(object sender, System.EventArgs e)
		{
			int numberofItems = 7;
			// One page down; e.g. 10 codes go from 0 to 7, which calc_itemlist_params pins to 3.
			itempos += numberofItems;
			SetItemButtons();
		}
		
		private void but_removeall_Click(object sender, EventArgs e)
		{
			// Sets both remove and removeall, with an empty name.
			Send_CodePicker_Event("", true, true, false, false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only when disposing is true does the container dispose the components it owns.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class disposes the panel's own resources in both cases.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label_title = new GalsaNor.AALabel(this.components);
			this.but_favourites = new GalsaNor.SOL_O_PlainButton();
			this.but_page1 = new GalsaNor.SOL_O_PlainButton();
			this.but_page2 = new GalsaNor.SOL_O_PlainButton();
			this.but_page3 = new GalsaNor.SOL_O_PlainButton();
			this.but_page4 = new GalsaNor.SOL_O_PlainButton();
			this.but_disable = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_page5 = new GalsaNor.SOL_O_PlainButton();
			this.but_sel1 = new GalsaNor.SOL_O_PlainButton();
			this.but_sel2 = new GalsaNor.SOL_O_PlainButton();
			this.but_sel3 = new GalsaNor.SOL_O_PlainButton();
			this.but_sel4 = new GalsaNor.SOL_O_PlainButton();
			this.but_sel5 = new GalsaNor.SOL_O_PlainButton();
			this.but_sel6 = new GalsaNor.SOL_O_PlainButton();
			this.but_sel7 = new GalsaNor.SOL_O_PlainButton();
			this.but_remove = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_close = new GalsaNor.SOL_O_RoundRectButtonCol();
			this.but_sel_up = new GalsaNor.SOL_O_PlainButton();
			this.but_sel_down = new GalsaNor.SOL_O_PlainButton();
			this.SuspendLayout();
			// 
			// label_title
			// 
			this.label_title.ForeColor = System.Drawing.Color.LightSalmon;
			this.label_title.Location = new System.Drawing.Point(3, 2);
			this.label_title.Name = "label_title";
			this.label_title.Size = new System.Drawing.Size(78, 22);
			// 
			// but_favourites
			// 
			this.but_favourites.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_favourites.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.but_favourites.Edge_Color = System.Drawing.Color.White;
			this.but_favourites.Edges_Horiz = true;
			this.but_favourites.Edges_Vert = true;
			this.but_favourites.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_favourites.ForeColor = System.Drawing.Color.White;
			this.but_favourites.imageMaskColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_favourites.Location = new System.Drawing.Point(0, 24);
			this.but_favourites.Name = "but_favourites";
			this.but_favourites.Size = new System.Drawing.Size(91, 24);
			this.but_favourites.TabIndex = 1;
			this.but_favourites.Text = "Favourites";
			this.but_favourites.Click += new System.EventHandler(this.but_favourites_Click);
			// 
			// but_page1
			// 
			this.but_page1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_page1.Edge_Color = System.Drawing.Color.White;
			this.but_page1.Edges_Horiz = true;
			this.but_page1.Edges_Vert = true;
			this.but_page1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_page1.ForeColor = System.Drawing.Color.White;
			this.but_page1.Location = new System.Drawing.Point(0, 48);
			this.but_page1.Name = "but_page1";
			this.but_page1.Size = new System.Drawing.Size(91, 24);
			this.but_page1.TabIndex = 2;
			this.but_page1.Click += new System.EventHandler(this.but_page1_Click);
			// 
			// but_page2
			// 
			this.but_page2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_page2.Edge_Color = System.Drawing.Color.White;
			this.but_page2.Edges_Horiz = true;
			this.but_page2.Edges_Vert = true;
			this.but_page2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_page2.ForeColor = System.Drawing.Color.White;
			this.but_page2.Location = new System.Drawing.Point(0, 72);
			this.but_page2.Name = "but_page2";
			this.but_page2.Size = new System.Drawing.Size(91, 24);
			this.but_page2.TabIndex = 3;
			this.but_page2.Click += new System.EventHandler(this.but_page2_Click);
			// 
			// but_page3
			// 
			this.but_page3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_page3.Edge_Color = System.Drawing.Color.White;
			this.but_page3.Edges_Horiz = true;
			this.but_page3.Edges_Vert = true;
			this.but_page3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_page3.ForeColor = System.Drawing.Color.White;
			this.but_page3.Location = new System.Drawing.Point(0, 96);
			this.but_page3.Name = "but_page3";
			this.but_page3.Size = new System.Drawing.Size(91, 24);
			this.but_page3.TabIndex = 4;
			this.but_page3.Click += new System.EventHandler(this.but_page3_Click);
			// 
			// but_page4
			// 
			this.but_page4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_page4.Edge_Color = System.Drawing.Color.White;
			this.but_page4.Edges_Horiz = true;
			this.but_page4.Edges_Vert = true;
			this.but_page4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_page4.ForeColor = System.Drawing.Color.White;
			this.but_page4.Location = new System.Drawing.Point(0, 120);
			this.but_page4.Name = "but_page4";
			this.but_page4.Size = new System.Drawing.Size(91, 24);
			this.but_page4.TabIndex = 5;
			this.but_page4.Click += new System.EventHandler(this.but_page4_Click);
			// 
			// but_disable
			// 
			this.but_disable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.but_disable.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_disable.BorderColour = System.Drawing.Color.White;
			this.but_disable.ForeColor = System.Drawing.Color.White;
			this.but_disable.Location = new System.Drawing.Point(4, 177);
			this.but_disable.Name = "but_disable";
			this.but_disable.Size = new System.Drawing.Size(68, 31);
			this.but_disable.TabIndex = 6;
			this.but_disable.Text = "Disable";
			this.but_disable.Click += new System.EventHandler(this.but_disable_Click);
			// 
			// but_page5
			// 
			this.but_page5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_page5.Edge_Color = System.Drawing.Color.White;
			this.but_page5.Edges_Horiz = true;
			this.but_page5.Edges_Vert = true;
			this.but_page5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_page5.ForeColor = System.Drawing.Color.White;
			this.but_page5.Location = new System.Drawing.Point(0, 144);
			this.but_page5.Name = "but_page5";
			this.but_page5.Size = new System.Drawing.Size(91, 24);
			this.but_page5.TabIndex = 7;
			this.but_page5.Click += new System.EventHandler(this.but_page5_Click);
			// 
			// but_sel1
			// 
			this.but_sel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel1.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.but_sel1.Edge_Color = System.Drawing.Color.White;
			this.but_sel1.Edges_Horiz = true;
			this.but_sel1.Edges_Vert = true;
			this.but_sel1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel1.ForeColor = System.Drawing.Color.White;
			this.but_sel1.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel1.Location = new System.Drawing.Point(94, 0);
			this.but_sel1.Name = "but_sel1";
			this.but_sel1.Size = new System.Drawing.Size(100, 24);
			this.but_sel1.TabIndex = 8;
			this.but_sel1.Click += new System.EventHandler(this.but_sel_Click);
			// 
			// but_sel2
			// 
			this.but_sel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel2.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.but_sel2.Edge_Color = System.Drawing.Color.White;
			this.but_sel2.Edges_Horiz = true;
			this.but_sel2.Edges_Vert = true;
			this.but_sel2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel2.ForeColor = System.Drawing.Color.White;
			this.but_sel2.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel2.Location = new System.Drawing.Point(94, 24);
			this.but_sel2.Name = "but_sel2";
			this.but_sel2.Size = new System.Drawing.Size(100, 24);
			this.but_sel2.TabIndex = 9;
			this.but_sel2.Click += new System.EventHandler(this.but_sel_Click);
			// 
			// but_sel3
			// 
			this.but_sel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel3.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.but_sel3.Edge_Color = System.Drawing.Color.White;
			this.but_sel3.Edges_Horiz = true;
			this.but_sel3.Edges_Vert = true;
			this.but_sel3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel3.ForeColor = System.Drawing.Color.White;
			this.but_sel3.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel3.Location = new System.Drawing.Point(94, 48);
			this.but_sel3.Name = "but_sel3";
			this.but_sel3.Size = new System.Drawing.Size(100, 24);
			this.but_sel3.TabIndex = 10;
			this.but_sel3.Click += new System.EventHandler(this.but_sel_Click);
			// 
			// but_sel4
			// 
			this.but_sel4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel4.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.but_sel4.Edge_Color = System.Drawing.Color.White;
			this.but_sel4.Edges_Horiz = true;
			this.but_sel4.Edges_Vert = true;
			this.but_sel4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel4.ForeColor = System.Drawing.Color.White;
			this.but_sel4.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel4.Location = new System.Drawing.Point(94, 72);
			this.but_sel4.Name = "but_sel4";
			this.but_sel4.Size = new System.Drawing.Size(100, 24);
			this.but_sel4.TabIndex = 11;
			this.but_sel4.Click += new System.EventHandler(this.but_sel_Click);
			// 
			// but_sel5
			// 
			this.but_sel5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel5.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.but_sel5.Edge_Color = System.Drawing.Color.White;
			this.but_sel5.Edges_Horiz = true;
			this.but_sel5.Edges_Vert = true;
			this.but_sel5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel5.ForeColor = System.Drawing.Color.White;
			this.but_sel5.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel5.Location = new System.Drawing.Point(94, 96);
			this.but_sel5.Name = "but_sel5";
			this.but_sel5.Size = new System.Drawing.Size(100, 24);
			this.but_sel5.TabIndex = 12;
			this.but_sel5.Click += new System.EventHandler(this.but_sel_Click);
			// 
			// but_sel6
			// 
			this.but_sel6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel6.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.but_sel6.Edge_Color = System.Drawing.Color.White;
			this.but_sel6.Edges_Horiz = true;
			this.but_sel6.Edges_Vert = true;
			this.but_sel6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel6.ForeColor = System.Drawing.Color.White;
			this.but_sel6.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel6.Location = new System.Drawing.Point(94, 120);
			this.but_sel6.Name = "but_sel6";
			this.but_sel6.Size = new System.Drawing.Size(100, 24);
			this.but_sel6.TabIndex = 13;
			this.but_sel6.Click += new System.EventHandler(this.but_sel_Click);
			// 
			// but_sel7
			// 
			this.but_sel7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel7.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.but_sel7.Edge_Color = System.Drawing.Color.White;
			this.but_sel7.Edges_Horiz = true;
			this.but_sel7.Edges_Vert = true;
			this.but_sel7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel7.ForeColor = System.Drawing.Color.White;
			this.but_sel7.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel7.Location = new System.Drawing.Point(94, 144);
			this.but_sel7.Name = "but_sel7";
			this.but_sel7.Size = new System.Drawing.Size(100, 24);
			this.but_sel7.TabIndex = 14;
			this.but_sel7.Click += new System.EventHandler(this.but_sel_Click);
			// 
			// but_remove
			// 
			this.but_remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.but_remove.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_remove.BorderColour = System.Drawing.Color.White;
			this.but_remove.ForeColor = System.Drawing.Color.White;
			this.but_remove.Location = new System.Drawing.Point(77, 177);
			this.but_remove.Name = "but_remove";
			this.but_remove.Size = new System.Drawing.Size(68, 31);
			this.but_remove.TabIndex = 18;
			this.but_remove.Text = "Remove";
			this.but_remove.Click += new System.EventHandler(this.but_remove_Click);
			// 
			// but_close
			// 
			this.but_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.but_close.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_close.BorderColour = System.Drawing.Color.White;
			this.but_close.ForeColor = System.Drawing.Color.White;
			this.but_close.Location = new System.Drawing.Point(150, 177);
			this.but_close.Name = "but_close";
			this.but_close.Size = new System.Drawing.Size(68, 31);
			this.but_close.TabIndex = 19;
			this.but_close.Text = "Close";
			this.but_close.Click += new System.EventHandler(this.but_close_Click);
			// 
			// but_sel_up
			// 
			this.but_sel_up.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel_up.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_sel_up.Edge_Color = System.Drawing.Color.White;
			this.but_sel_up.Edges_Horiz = true;
			this.but_sel_up.Edges_Vert = true;
			this.but_sel_up.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel_up.ForeColor = System.Drawing.Color.White;
			this.but_sel_up.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel_up.Location = new System.Drawing.Point(194, 0);
			this.but_sel_up.Name = "but_sel_up";
			this.but_sel_up.Size = new System.Drawing.Size(28, 84);
			this.but_sel_up.TabIndex = 21;
			this.but_sel_up.Click += new System.EventHandler(this.but_sel_up_Click);
			// 
			// but_sel_down
			// 
			this.but_sel_down.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.but_sel_down.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.but_sel_down.Edge_Color = System.Drawing.Color.White;
			this.but_sel_down.Edges_Horiz = true;
			this.but_sel_down.Edges_Vert = true;
			this.but_sel_down.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.but_sel_down.ForeColor = System.Drawing.Color.White;
			this.but_sel_down.imageMaskColor = System.Drawing.Color.Black;
			this.but_sel_down.Location = new System.Drawing.Point(194, 84);
			this.but_sel_down.Name = "but_sel_down";
			this.but_sel_down.Size = new System.Drawing.Size(28, 84);
			this.but_sel_down.TabIndex = 22;
			this.but_sel_down.Click += new System.EventHandler(this.but_sel_down_Click);
			// 
			// Picker_Feature
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(61)), ((System.Byte)(61)), ((System.Byte)(61)));
			this.Controls.Add(this.but_sel_down);
			this.Controls.Add(this.but_sel_up);
			this.Controls.Add(this.but_close);
			this.Controls.Add(this.but_remove);
			this.Controls.Add(this.but_sel7);
			this.Controls.Add(this.but_sel6);
			this.Controls.Add(this.but_sel5);
			this.Controls.Add(this.but_sel4);
			this.Controls.Add(this.but_sel3);
			this.Controls.Add(this.but_sel2);
			this.Controls.Add(this.but_sel1);
			this.Controls.Add(this.but_page5);
			this.Controls.Add(this.but_disable);
			this.Controls.Add(this.but_page4);
			this.Controls.Add(this.but_page3);
			this.Controls.Add(this.but_page2);
			this.Controls.Add(this.but_page1);
			this.Controls.Add(this.but_favourites);
			this.Controls.Add(this.label_title);
			this.Name = "Picker_Feature";
			this.Size = new System.Drawing.Size(222, 216);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
