/*
 * Handles right-clicks on main-window buttons and the modal button grids. Each handler maps a
 * button's function code to an action on pm_interface, the global settings or a picker. Handlers
 * share the global flags (ReplaceSectionPending, SplitPending, SurveyCollectionMode,
 * FeatureCollect), the pm_interface objects (TSunit, StakeObject, gpsunit), the eight main buttons
 * MB_1 to MB_8 and MainScrollPos. Most right-click handlers call Transient_Kill first. Pickers are
 * shown after the autosave inhibit is raised, and the GNSS picker's event handler lowers it again
 * once the selection has run.
 */
using System;
using System.Collections.Generic;
using GalsaNor;
using System.Drawing;
using penmapcore.net;
using CSV_Import;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Gdi = System.Drawing;
using WinForms = System.Windows.Forms;

namespace galnevex
{
	public partial class MainWindow : GalsaNor.AAForm
	{
		//---------------------------------------------------------------
		// COLLECT Right Click
		//---------------------------------------------------------------
		private void COLLECT_RightClick(object sender, EventArgs e)
		{
			// Transient_Kill runs before the pending-edit check, so transient items are cleared
			// even when the handler then returns without doing anything else.
			Transient_Kill(TransientKillSource.general);
			// While a section replace or split is pending, the collect button's right-click has no
			// further effect.
			if (global.ReplaceSectionPending || global.SplitPending) return;       // we are disabled
			// In autoedit, FeatureCollect is cleared only when a point system exists and its
			// format is not PNTZERO; otherwise it keeps its value. In every other mode it is set
			// true.
			if (global.SurveyCollectionMode == MainButtonMode.autoedit)
			{
				// If in autoedit, don't allow AddPoint to be started
				if ((pm_interface.st.pointsystem != null)
					&& (pm_interface.st.pointsystem.currentformat != ptnoFormat.PNTZERO))
				{
					global.FeatureCollect = false;        // switch AddPoint mode off
				}
			}
			else
			{
				global.FeatureCollect = true;     // not autoedit, go to AddPoint mode by default
			}
			// Each MainHome entry for the collect function gets its image and text rebuilt from
			// the button type, then is copied onto whichever visible main button currently carries
			// it.
			foreach (MainButtonContent q in MainHome)
			{
				if (q.Function == M_buttonbarfunc.MA0_COLLECT)
				{
					q.BitMap = null;
					q.BitMap = (Bitmap)GetImageFromMButtonType(M_buttonbarfunc.MA0_COLLECT);
					q.Text = GetTextFromMButtonType(M_buttonbarfunc.MA0_COLLECT);

					// All eight main buttons are tested in turn, so if several carry the collect
					// function the highest-numbered match wins and only that one is updated.
					ROOT_ClearButton rc = null;
					if (MB_1.ButtonFunction == (int)M_buttonbarfunc.MA0_COLLECT)
						rc = MB_1;
					if (MB_2.ButtonFunction == (int)M_buttonbarfunc.MA0_COLLECT)
						rc = MB_2;
					if (MB_3.ButtonFunction == (int)M_buttonbarfunc.MA0_COLLECT)
						rc = MB_3;
					if (MB_4.ButtonFunction == (int)M_buttonbarfunc.MA0_COLLECT)
						rc = MB_4;
					if (MB_5.ButtonFunction == (int)M_buttonbarfunc.MA0_COLLECT)
						rc = MB_5;
					if (MB_6.ButtonFunction == (int)M_buttonbarfunc.MA0_COLLECT)
						rc = MB_6;
					if (MB_7.ButtonFunction == (int)M_buttonbarfunc.MA0_COLLECT)
						rc = MB_7;
					if (MB_8.ButtonFunction == (int)M_buttonbarfunc.MA0_COLLECT)
						rc = MB_8;

					// rc stays null when no visible button carries the collect function, and then
					// only the MainHome entry changes.
					if (rc != null)
					{
						rc.ButtonFunction = (int)q.Function;
						rc.image = q.BitMap;
						// Total station setup, reference and 3D station codes get the
						// SMI_TOTSTN_RightClick menu; intersection and all other codes keep
						// whatever menu the button already has.
						switch (q.Function)
						{
							case M_buttonbarfunc.MA1_TOPO_HZ_SET:
							case M_buttonbarfunc.MA1_TOPO_SET_AR:
							case M_buttonbarfunc.MA1_TOPO_SET_UP:
							case M_buttonbarfunc.BS2_REF_FAR_DISTANCE:
							case M_buttonbarfunc.BS2_REF_SET_AR:
							case M_buttonbarfunc.BS2_REF_SET_UP:
							case M_buttonbarfunc.BS2_REF_FAR_DISTANCE_INSTR:
							case M_buttonbarfunc.BS2_REF_SET_AR_INSTR:
							case M_buttonbarfunc.BS2_REF_SET_UP_INSTR:
							case M_buttonbarfunc.MA1_TOPO_3D_TS:
							case M_buttonbarfunc.MA1_TOPO_3D_TS_L1:
								rc.ContextMenu = SMI_TOTSTN_RightClick;
								break;

							case M_buttonbarfunc.MA1_TOPO_INTERSECT:
								break;

							default:
								break;
						}
						rc.Text = q.Text;
						// Repaints the button at once so the new image and text show without
						// waiting for a layout pass.
						rc.Refresh();
					}
				}
			}
		}
		//---------------------------------------------------------------




		//---------------------------------------------------------------
		// EDIT Right Click
		//---------------------------------------------------------------
		private void EDIT_RightClick(object sender, EventArgs e)
		{
			// A null sender returns early, because the picker below is presented relative to the
			// sender control.
			if (sender == null)
				return;
			// Any exception, including a sender that is not a Control, is swallowed and no picker
			// appears.
			try
			{
				// Raises the autosave inhibit before the picker opens; this method never lowers
				// it.
				global.AutoSaveInhibit_CounterChange("", true, 30);          // pickers inhibit autosave
				// The picker is placed using the bottom of ESCODE0 and the top of MB_1, the same
				// anchors the other pickers in this class use.
				Picker_Edit ep = new Picker_Edit(new Picker_BasicParent.PickerBasic_EventHandler(this.EditPicker_Event),
					ESCODE0.Bottom, MB_1.Top, global.BrandenburgAdditions, true);
				ep.Present(CanvasPanel, (Control)sender);
			}
			catch { }
		}
		//---------------------------------------------------------------



		//---------------------------------------------------------------
		// Selection file for SHARE client
		//---------------------------------------------------------------
		private void SHARE_RightClick(object sender, EventArgs e)
		{
			Transient_Kill(TransientKillSource.general);

			// The defined services are handed to the setup form so the user chooses among them;
			// the form edits its own ShareConfig.
			List<SHAREservice> ss = SHAREconfig.GetDefinedServices();

			Form_SHAREsetup f = new Form_SHAREsetup(pm_interface.ShareConfig, ss);
			// Only OK commits. The edited settings are copied into the live config, saved, then
			// reloaded, so memory matches what was written. Any other result leaves the config
			// untouched.
			if (global.Show_Dialog(f) == DialogResult.OK)
			{
				pm_interface.ShareConfig.CopyFrom(f.ShareConfig);
				pm_interface.ShareConfig.Save();
				pm_interface.ShareConfig.Load();
			}
		}
		//---------------------------------------------------------------



		//---------------------------------------------------------------
		// PN STRIP RIGHTCLICK HANDLERS
		//---------------------------------------------------------------
		private void PointNumberButton_RightClick(object sender, EventArgs e)
		{
			// The point number button reuses the point number strip handler, passing sender and
			// event through unchanged.
			PNStrip_Number_RightClick(sender, e);
		}

		/// <summary>
		/// Chooses a Tahoma size from the display max length when only whole point numbers are
		/// used. Length 16 or 17 gives 8 pt, 22 gives 6 pt, and any other length, for example 10,
		/// gives 12 pt. Each call creates a new Font.
		/// </summary>
		void SetPointNumberButtonFontSize()
		{
			// The point system is dereferenced only in this branch; with nodeonlywholenumber false
			// the size is always 12 pt.
			if (global.nodeonlywholenumber)
			{
				switch (pm_interface.st.pointsystem.getdisplaymaxlength())
				{
					case 16: ButtonPointNumber.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Regular); break;
					case 17: ButtonPointNumber.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Regular); break;
					case 22: ButtonPointNumber.Font = new System.Drawing.Font("Tahoma", 6, FontStyle.Regular); break;

					default:
						ButtonPointNumber.Font = new System.Drawing.Font("Tahoma", 12, FontStyle.Regular);
						break;
				}
			}
			else
			{
				ButtonPointNumber.Font = new System.Drawing.Font("Tahoma", 12, FontStyle.Regular);
			}
			ButtonPointNumber.Refresh();
		}

		/// <summary>
		/// The point code button reuses the comment strip handler.
		/// </summary>
		private void PointCodeButton_RightClick(object sender, EventArgs e)
		{
			PNStrip_Comment_RightClick(sender, e);
		}
		//---------------------------------------------------------------


		//---------------------------------------------------------------
		// Snap: REFERENCE SELECTION PICKER FROM DETAIL
		//---------------------------------------------------------------
		private void SnapRefByGIS_RightClick(object sender, EventArgs e)
		{
			// The cast requires a ROOT_Button sender. When it fails, the catch shows the sender's
			// text. Only the two GIS-selection codes trigger a selection; any other code does
			// nothing.
			try
			{
				ROOT_Button rb = (ROOT_Button)sender;
				switch ((M_buttonbarfunc)rb.ButtonFunction)
				{
					case M_buttonbarfunc.MH1_ADJ_ARP_H_FROMGIS:
						pm_interface.SelectFromGIS(M_buttonbarfunc.MH1_ADJ_ARP_H_FROMGIS);
						break;

					case M_buttonbarfunc.MH2_RESECTION_TO_FEATURENOW_ASK:
						pm_interface.SelectFromGIS(M_buttonbarfunc.MH2_RESECTION_TO_FEATURENOW_ASK);
						break;

					default:
						break;
				}
			}
			catch
			{
				MessageBox.Show(sender.ToString());
			}
		}
		//---------------------------------------------------------------


		// MODAL BUTTON GRID HANDLERS FOR STATION & AR  - to be referenced by main, edit and fullSurvey samples
		//---------------------------------------------------------------
		public void ReactTOTSTN(object sender, M_buttonbarfunc funct)
		{
			// Read before the switch; it decides whether starting the total station also needs a
			// stored resection.
			bool wasingoodpresession = pm_interface.InTSresection; //true if resection alrady available
			if (pm_interface != null)
			{
				// Without a TSunit every function code is refused with the same message, including
				// the locked ones below.
				if (pm_interface.TSunit == null)
				{
					WinForms.MessageBox.Show(international.GetString("ra_noinst"));
					return;
				}

				switch (funct)
				{
					#region Locked
					// Locked codes are accepted but cause no action here.
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L1: // fall through
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L2: // fall through
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L3: // fall through
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L1C1: // fall through
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L1C2: // fall through
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L2C1: // fall through
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L2C2: // fall through			
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L3C1: // fall through
					case M_buttonbarfunc.TSTN_RECALL_SURVEYGROUP_L3C2: // fall through
					case M_buttonbarfunc.BS2_REF_NEXT_DISTANCE: // fall through
					case M_buttonbarfunc.BS2_REF_NEXT_DISTANCE_INSTR: // fall through
					case M_buttonbarfunc.MA1_TOPO_INTERSECT: // fall through
					case M_buttonbarfunc.MA1_TOPO_3D_TS_L2: // fall through
					case M_buttonbarfunc.MA1_TOPO_3D_TS_L1_AR: // fall through
					case M_buttonbarfunc.MA1_TOPO_3D_TS_L2_AR:
						break;
					#endregion

					// Starting the station needs texthint, a station valid for the product, and
					// either an active resection or at least one stored resection. After StartTS
					// the total station, resection and stakeout buttons are redrawn from the
					// resulting Running state.
					case M_buttonbarfunc.MA1_TOPO_TOTSTN:
						if (global.texthint)
						{
							if (pm_interface.TSvalidForProduct)
							{
								if (wasingoodpresession)
								{
									pm_interface.TSunit.StartTS();
									ChangeTotStnButton(pm_interface.TSunit.Running);
									ChangeResectionTotStnButton(pm_interface.TSunit.Running);
									ChangeStakeoutTotStnButton(pm_interface.TSunit.Running);
								}
								else
								{
									// A negative index means no resection is stored, so the error
									// is shown and the station is not started.
									if (pm_interface.st.GetLastResectionIndex() < 0)
									{
										pm_interface.messx_Simple(international.GetString("aa_Insnsc"), international.GetString("aa_InsErr"));
										return;
									}
									pm_interface.TSunit.StartTS();
									ChangeTotStnButton(pm_interface.TSunit.Running);
									ChangeResectionTotStnButton(pm_interface.TSunit.Running);
									ChangeStakeoutTotStnButton(pm_interface.TSunit.Running);
								}
							}
							else
							{
								WinForms.MessageBox.Show(AATools.GetTrText("_messBx105"));
							}
						}
						else
						{
							WinForms.MessageBox.Show(international.GetString("aa_KeyNVal"));
						}
						break;

					#region for all operations which work with all total station types
					// The setup, reference, resection and 3D station groups all forward the code
					// unchanged to FireNewTS; the regions only group the codes.
					case M_buttonbarfunc.MA1_TOPO_HZ_SET:
					case M_buttonbarfunc.BS2_REF_FAR_DISTANCE:
					case M_buttonbarfunc.BS2_REF_FAR_DISTANCE_INSTR:
						pm_interface.FireNewTS(funct);                                            // fire new refnode event
						break;
					#endregion

					#region for the tacheo operation  which works only with some total station types
					case M_buttonbarfunc.MA1_TOPO_SET_UP:
					case M_buttonbarfunc.BS2_REF_SET_UP:
					case M_buttonbarfunc.BS2_REF_SET_UP_INSTR:
						pm_interface.FireNewTS(funct);
						break;
					#endregion

					#region for the istrument resection
					case M_buttonbarfunc.MA1_TOPO_SET_AR:
					case M_buttonbarfunc.BS2_REF_SET_AR:
					case M_buttonbarfunc.BS2_REF_SET_AR_INSTR:
						pm_interface.FireNewTS(funct);                                            // fire new refnode event
						break;
					#endregion

					#region for the 3D station
					case M_buttonbarfunc.MA1_TOPO_3D_TS:
					case M_buttonbarfunc.MA1_TOPO_3D_TS_L1:
						pm_interface.FireNewTS(funct);                                            // fire new refnode event
						break;
				#endregion


					default:
						break;
				}
			}
		}


		/// <summary>
		/// Both total station right-click handlers open the same function picker, whatever button
		/// was clicked.
		/// </summary>
		private void TOTSTN_RightClick(object sender, EventArgs e)
		{
			Transient_Kill(TransientKillSource.general);
			DoNewTotStnfunctionPicker(this);		// SAME FUNCTION FOR ALL RIGHT-HANDED CLICKS - REGARDLESS TO THE SCRIPT / MACRO
		}


		private void TOTSTN2_RightClick(object sender, EventArgs e)
		{
			Transient_Kill(TransientKillSource.general);
			DoNewTotStnfunctionPicker(this); 	// SAME FUNCTION FOR ALL RIGHT-HANDED CLICKS - REGARDLESS TO THE SCRIPT / MACRO
		}

		// Trapezoid forsight shortcut
		//---------------------------------------------------------------
		private void TRA_Foresight_RightClick(object sender, EventArgs e)
		{
			Transient_Kill(TransientKillSource.general);
			// The returned index selects the branch: 0 enters a coordinate, 1 is the list option,
			// and any other value, including Cancel, does nothing.
			int ansr = pm_interface.messx_3Choice(this, "Enter coordinate", "Select from list", "Cancel", "Select point");
			switch (ansr)
			{
				case 0:
					{
						// tempnum is passed by reference starting at -1; its value after entry is
						// not used here.
						int tempnum = -1;
						coord tempcoord = primitives.EnterENL(pm_interface, true, false, ref tempnum);
						// Only a valid coordinate is sent as the foresight signal; an invalid one
						// is dropped without a message.
						if (tempcoord.IsValid())
						{
							pm_interface.SendGeneralSignalPlus(this, GeneralSignalPlus.TRA_Foresight, tempcoord);
						}
					}
					break;

				case 1:
					// The list option only shows a message and sends no signal.
					pm_interface.messx_Simple("Not implemented yet!", "");
					break;

				default:
					break;
			}
		}
		//---------------------------------------------------------------


		//===============================================================
		// EXPORT TEMPLATE EDIT
		//===============================================================
		private void EXPORT_CreateEditTemplate()
		{
			// The choice index maps 0 to new, 1 to edit and 2 to delete; any other result matches
			// no case and nothing happens.
			Transient_Kill(TransientKillSource.general);
			// a new export template, or one of them edited or deleted
			switch (pm_interface.messx_3Choice(this, AATools.GetTrText("_ExpTplNew", "New template"), AATools.GetTrText("_ExpTplEdit", "Edit a template"), AATools.GetTrText("_ExpTplDelete", "Delete a template"), AATools.GetTrText("_ExpTemplates", "Export templates")))
			{
				case 0: CreateNewExportTemplate(); break;
				case 1: EditExistingExportTemplate(); break;
				case 2: DeleteExistingExportTemplate(); break;
			}
		}
		//---------------------------------------------------------------


		//===============================================================
		// MODAL BUTTON GRID HANDLERS FOR METHOD & MISC  - to be referenced by main, edit and fullSurvey samples
		//===============================================================
		//---------------------------------------------------------------
		public void ReactMETHOD(object sender, M_buttonbarfunc funct, bool latched)
		{
			// first kill the tool box - if any
			if (funct != M_buttonbarfunc.MA1_METHOD_FREEHAND)
				pm_interface.killtoolbytype(toolboxtypes.FreehandMetToolBox);

			// Every code except freehand has already closed the freehand tool box above; freehand
			// keeps it for its own latched handling. ec is used only by the freehand branch.
			escode ec;
			switch (funct)
			{
				// Latched means the button is already on, so pressing it again turns the method
				// off by killing the non-modal method and the point tool boxes. Unlatched starts
				// the snap node responder.
				case M_buttonbarfunc.MA0_METHOD_LATCHED: //'latched' means switched ON
					{
						if (latched)            // is the topo button latched (toggled on already)
						{
							// turn off button latching
							pm_interface.killNonModalMethod();
							pm_interface.killtoolbycategory(toolboxcategory.PointToolBox);
						}
						else
						{
							// responder
							pm_interface.respond_menu_snapnode();
						}
					}
					break;

				// Same latched pattern as above, but unlatched starts the free node responder.
				case M_buttonbarfunc.MA1_METHOD_FREE_RETICLE:
					{

						if (latched)            // is the topo button latched (toggled on already)
						{
							// turn off button latching
							pm_interface.killNonModalMethod();
							pm_interface.killtoolbycategory(toolboxcategory.PointToolBox);
						}
						else
						{
							pm_interface.respond_menu_freenode();
						}
					}
					break;

				// Latched freehand kills the method and the freehand tool box. Unlatched starts
				// freehand only when coding is active and the current code is a line or area
				// feature.
				case M_buttonbarfunc.MA1_METHOD_FREEHAND:
					{
						if (latched)
						{
							// turn off button latching
							pm_interface.killNonModalMethod();
							pm_interface.killtoolbytype(toolboxtypes.FreehandMetToolBox);
						}
						else
						{
							// With coding inactive, control skips to the not-available message at
							// the end of this branch.
							if (pm_interface.codingactive)
							{
								ec = pm_interface.ESCODE_GetCurrentCode();
								// A null current code returns without any message.
								if (ec != null)
								{
									switch (ec.FeatureType)
									{
										case escodefeature.line:
										case escodefeature.area:
											// A started feature must already be drawing with the
											// freehand graphic. An unstarted one is switched to
											// freehand and an ES change event is sent; if the
											// switch is refused, it returns silently.
											if (ec.Started)
											{
												escodetype tCgr = ec.CurrentGraphic;
												if (tCgr != escodetype.shapefreehand)
												{
													SimpleMessBox(sender, AATools.GetTrText("_messx7"), AATools.GetTrText("_Notavail"));
													return;
												}
											}
											else
											{
												if (ec.processRequest_ChangeGraphic(escodetype.shapefreehand))
												{
													pm_interface.Send_ESChange_Event();
												}
												else
													return;		//could not change
											}

											// Point tool boxes close before freehand starts, and
											// the return skips the not-available message below.
											pm_interface.killtoolbycategory(toolboxcategory.PointToolBox);
											pm_interface.respond_menu_freehandNEW();
											return;

										default:
											SimpleMessBox(sender, AATools.GetTrText("_messx6"), AATools.GetTrText("_Notavail"));
											return;
									}
								}
								else
									return;
							}
							SimpleMessBox(sender, AATools.GetTrText("_messx7"), AATools.GetTrText("_Notavail"));
						}

					}
					break;

				case M_buttonbarfunc.MA1_NODE:
					{
						pm_interface.respond_menu_enterdatanode();
					}
					break;

				// Collect measurements and the 1D left, right and centre buttons all use the
				// bearing node responder; only the 1D buttons can be latched off.
				case M_buttonbarfunc.MA2_COLLECT_MEASUREMENTS:
					{
						pm_interface.respond_menu_bearnode();
					}
					break;

				case M_buttonbarfunc.MA2_COLLECT_1DMEAS_LEFT:
				case M_buttonbarfunc.MA2_COLLECT_1DMEAS_RIGHT:
				case M_buttonbarfunc.MA2_COLLECT_1DMEAS_CENTRE:
					{
						if (latched)
						{
							// turn off button latching
							pm_interface.killNonModalMethod();
							pm_interface.killtoolbycategory(toolboxcategory.PointToolBox);
						}
						else
						{
							pm_interface.respond_menu_bearnode();
						}
					}
					break;

				// Free bearing and the three do-now codes share the bilateral node responder.
				case M_buttonbarfunc.MA1_METHOD_FREE_BEARING:
				case M_buttonbarfunc.BL2_NR_AZIMUTH_DO_NOW:
				case M_buttonbarfunc.BL2_NR_2DIRECTIONS_DO_NOW:
				case M_buttonbarfunc.BL2_NR_RESECTION_DO_NOW:
					{
						pm_interface.respond_menu_bilatnode();
					}
					break;

				case M_buttonbarfunc.MA1_METHOD_CHAIN:
					{
						pm_interface.respond_menu_chainnode();
					}
					break;

				case M_buttonbarfunc.MA1_METHOD_CONSTRUCTION:
					{
						pm_interface.respond_menu_constructionnode();
					}
					break;

				// Continuous feature and its latched variant differ only in the flag passed to
				// respond_menu_extend.
				case M_buttonbarfunc.MA0_METHOD_CONTINUOUS_FEATURE:
					{
						pm_interface.respond_menu_extend(false);
					}
					break;

				case M_buttonbarfunc.MA0_METHOD_CONTINUOUS_METHOD_LATCHED:
					{
						pm_interface.respond_menu_extend(true);
					}
					break;

				case M_buttonbarfunc.MA1_METHOD_WALK:
					{
						pm_interface.respond_menu_walk();
					}
					break;

				case M_buttonbarfunc.MA1_METHODGPSPHONE:
					{
						pm_interface.respond_menu_normal();
					}
					break;

				case M_buttonbarfunc.MA0_METHOD_CONTINUOUS_EPOCH_LATCHED:
					{
						pm_interface.respond_menu_deleteitem(true);
					}
					break;

				// The two 1 s interval buttons only show a text message; the preset and count
				// interval codes do nothing.
				case M_buttonbarfunc.MA0_METHOD_EPOCH_INTERVAL1S:
					{
						WinForms.MessageBox.Show("GNSS " + AATools.GetTrText("_colmodelist1"));
						break;
					}

				case M_buttonbarfunc.MA0_METHOD_EPOCH_INTERVAL1S_LATCHED:
					{
						WinForms.MessageBox.Show("GNSS " + AATools.GetTrText("_gl_Interval"));
						break;
					}

				case M_buttonbarfunc.MA0_METHOD_EPOCH_INTERVALPRESET:
				case M_buttonbarfunc.MA0_METHOD_EPOCH_INTERVAL_COUNT:
				case M_buttonbarfunc.MA0_METHOD_EPOCH_INTERVALPRESET_LATCHED:
				case M_buttonbarfunc.MA0_METHOD_EPOCH_INTERVAL_COUNT_LATCHED:
					break;

				// Unknown codes return; since nothing follows the switch, this acts the same as
				// break.
				default:
					{
						return;
					}
			}
		}




		//===============================================================
		// MODAL BUTTON GRID HANDLERS FOR METHOD & MISC  - to be referenced by main, edit and fullSurvey samples
		//===============================================================
		//---------------------------------------------------------------
		public void ReactMISC(object sender, M_buttonbarfunc funct)
		{
			switch (funct)
			{
				// Tries three calculator paths in order and launches the first that exists. If
				// none exist, CalcExec becomes empty, a message is shown and no launch is
				// attempted.
				case M_buttonbarfunc.MC0_CALCULATOR:

					{
#region Calculator has high possibility to be installed
						// check if calc executeable exist
						string CalcExec = "\\Windows\\MobileCalculator.exe";
						if (!File.Exists(CalcExec))
						{
							// if calc is not found, check the name of win mobile 6x.
							CalcExec = "\\Windows\\mscalc.exe";
							if (!File.Exists(CalcExec))
							{
								// if calc is not found in win mobile 6x check the filename of win mobile 2003.
								CalcExec = "\\Windows\\calc.exe";
								if (!File.Exists(CalcExec))
								{
									CalcExec = "";
									WinForms.MessageBox.Show(AATools.GetTrText("_messx121"));      // calculator not found
								}
							}
						}

						if (CalcExec != "")
						{
							Process pr = null;
							try
							{
								// If Start throws, the assignment never happens and pr stays null,
								// so the message shows the exception text alone.
								pr = Process.Start(CalcExec, "");
							}
							catch (Exception ex)
							{
								if (pr == null)
								{
									WinForms.MessageBox.Show(AATools.GetTrText("_gl_Exception") + " " + ex.Message);
								}
								else
								{
									WinForms.MessageBox.Show(pr.StartInfo.FileName + " " + AATools.GetTrText("_gl_Exception") + " " + ex.Message);
								}
							}
						}
#endregion
					}
					break;

				// The threshold test is taken for manual mode before the buttons are rebuilt. In
				// pointcollect mode it is taken again for pointcollect, and the point number font
				// is resized. Otherwise isAbove equals wasAbove.
				case M_buttonbarfunc.MA0_COLLECT:
					{
						bool wasAbove = pm_interface.AboveThresholdTest(MainButtonMode.manual);
						bool isAbove = wasAbove;
						if (global.SurveyCollectionMode == MainButtonMode.pointcollect)
						{
							isAbove = pm_interface.AboveThresholdTest(MainButtonMode.pointcollect);
							SetPointNumberButtonFontSize();
						}

						// Layout is suspended while the main and top buttons are rebuilt and
						// resized, so they are laid out in one pass at ResumeLayout.
						this.SuspendLayout();
						SetMainButtons(global.SurveyCollectionMode);
						FeaturePanMode = false;
						SetTopButtons(TopButtonMode.collect);
						ResizeButtons();
						this.ResumeLayout();

						// Restores the last section view when section views are allowed and one is
						// recorded; -1 means none.
						if (global.AllowSectionViews && pm_interface.LastSectionViewIndex != -1)
							pm_interface.SectionViewIndex = pm_interface.LastSectionViewIndex;

						pm_interface.SendGeneralSignal(this, GeneralSignal.CollectModeChanged);
						// A changed threshold result forces a full map redraw. For example, false
						// for manual and true for pointcollect redraws, while equal results do
						// not.
						if (wasAbove != isAbove)
						{
							pm_interface.RedrawMap(RedrawMapMode.full, 36);
							return;
						}
					}
					break;

				case M_buttonbarfunc.MC1_EXPORT_MENU:
					{
						ExportfunctionPick(sender);
					}
					break;

				case M_buttonbarfunc.MC2_EXTERNAL_APPS:
					{
						RunExternalApplication();
					}
					break;

				case M_buttonbarfunc.MC3_SNAP_IDFUNCT:
					pm_interface.respond_menu_share();
					break;

				// Placeholder codes only show the unavailable message.
				case M_buttonbarfunc.MC_FUTURE1:
				case M_buttonbarfunc.MC_FUTURE2:
				case M_buttonbarfunc.MC_FUTURE3:
				case M_buttonbarfunc.MC_FUTURE4:
				case M_buttonbarfunc.MC_FUTURE5:

				case M_buttonbarfunc.MC_FUTURE6:
				case M_buttonbarfunc.MC_FUTURE7:
				case M_buttonbarfunc.MC_FUTURE8:
				case M_buttonbarfunc.MC_FUTURE9:
				case M_buttonbarfunc.MC_FUTURE10:

				case M_buttonbarfunc.MC_FUTURE11:
				case M_buttonbarfunc.MC_FUTURE12:
				case M_buttonbarfunc.MC_FUTURE13:
				case M_buttonbarfunc.MC_FUTURE14:
				case M_buttonbarfunc.MC_FUTURE15:
					{
						WinForms.MessageBox.Show(AATools.GetTrText("_Unavail"));
					}
					break;

				// The edit picker is refused while a section replace or split is pending, the same
				// condition the collect right-click checks.
				case M_buttonbarfunc.MISC0_EDIT:
					if (global.ReplaceSectionPending || global.SplitPending)
					{
						WinForms.MessageBox.Show(AATools.GetTrText("_err022"));
					}
					else
					{
						EditfunctionPick(sender);
					}
					break;

				case M_buttonbarfunc.MC3_IDFUNCT:
					{
						IDfunctionPick(sender);
					}
					break;

				case M_buttonbarfunc.MC4_SETTINGS:
					{
						SettingsPick(sender);
					}
					break;

				case M_buttonbarfunc.MC0_INSTRUMENT_SETUP:
					{
						DoInstSetupPicker(sender);		// Instrument refraction and other situation setup
					}
					break;

				case M_buttonbarfunc.MC4_STAKEOUT:
					{
						StartStakeout(-1, false);
					}
					break;

				case M_buttonbarfunc.MISC_WORKSPACE:
					{
						WorkspacePick(sender);
					}
					break;
				default:
					break;
			}
		}
		//---------------------------------------------------------------


		//===============================================================
		// MODAL BUTTON GRID HANDLERS FOR STAKEOUT CONTROL  - to be referenced by main, edit and fullSurvey samples
		//===============================================================
		//---------------------------------------------------------------
		public void ReactSTAKEOUTCONTROL(object sender, M_buttonbarfunc funct)
		{
			// Every stakeout control needs a running stakeout object; with none, each code is
			// ignored.
			if (pm_interface.StakeObject == null)
				return;			// stakeout isnt running, bail out

			switch (funct)
			{
				// Starts surveying at stakeout nodes. When feature stakeout is allowed, the verify
				// button is hidden and, if no stakeout feature is valid yet, one is looked up and
				// started. Whatever the setting, verify mode is cleared and the next node is
				// fetched.
				case M_buttonbarfunc.STK2_HILFSSTOP_LATCHED:
				case M_buttonbarfunc.STK2_HILFSSTOP:

					// go into surveying state - only in GPS stakeout mode
					bool bDoFeature = false;
					int r = -1, p = -1;
					bool p2 = false;
					if (global.AllowFeatureStakeout)
					{
						pm_interface.StakeObject.PresentVerifyButton = false;

						if (!pm_interface.SOFeature_Valid())
						{
							#region start/stop feature collection at nodes
							// Look for a "_H_Sstakeout _" feature stakeout code
							if (pm_interface.st.SOFcodebank != null)
							{
								// The loop stops at the first matching code list, because
								// bDoFeature ends the condition; the translated name is tested
								// before the English fallback within each entry.
								for (int R = 0; R < pm_interface.st.SOFcodebank.Bank.Count && !bDoFeature; R++)
								{
									escodedeflist tESEL = pm_interface.st.SOFcodebank.Bank[R];
									// Both names are lowered first, so CompareTo returning 0 means
									// case-insensitive equality.
									if (tESEL.Name.ToLower().CompareTo(AATools.GetTrText(" _H_Sstakeout _").ToLower()) == 0)
									{
										bDoFeature = true;
										r = R;
									}

									// fall back to english version
									if (!bDoFeature && (tESEL.Name.ToLower().CompareTo("stakeout") == 0))
									{
										bDoFeature = true;
										r = R;
									}
								}
							}

							// Found it, quick now - which option to use - if there are lots, make the user pick
							if (bDoFeature)
							{
								escodedeflist tSOESL = pm_interface.st.SOFcodebank.Bank[r];
								p = -1;
								// With AllowSOFMany, an empty list gives -1, a single entry is
								// taken without asking, and 2 to 5 entries are offered in a choice
								// box. Lists longer than five offer only the first five. p2 is
								// true only when the result p is 0 or more.
								if (global.AllowSOFMany)
								{
									switch (tSOESL.List.Count)
									{
										case 0: p = -1; break;
										case 1: p = 0; break;
										case 2: p = pm_interface.messx_2Choice(this, tSOESL.List[0].VisibleName, tSOESL.List[1].VisibleName, AATools.GetTrText("_messx224")); break;
										case 3: p = pm_interface.messx_3Choice(this, tSOESL.List[0].VisibleName, tSOESL.List[1].VisibleName, tSOESL.List[2].VisibleName, AATools.GetTrText("_messx224")); break;
										case 4: p = pm_interface.messx_4Choice(this, tSOESL.List[0].VisibleName, tSOESL.List[1].VisibleName, tSOESL.List[2].VisibleName, tSOESL.List[3].VisibleName, AATools.GetTrText("_messx224")); break;
										default: p = pm_interface.messx_5Choice(this, tSOESL.List[0].VisibleName, tSOESL.List[1].VisibleName, tSOESL.List[2].VisibleName, tSOESL.List[3].VisibleName, tSOESL.List[4].VisibleName, AATools.GetTrText("_messx224")); break;
									}
								}
								else // If only allowing one type, fall back no picker
								{
									// Do not pick, guess instead
									int nItems = tSOESL.List.Count;
									if (nItems == 0)
									{
										p = -1;
									}
									else
									{
										// If there is only 1 item in the feature's list, use it. Otherwise,
										// use the first option on the list (that usually contains the object's 
										// default point code).
										p = 0;
									}
								}
								// Make sure we got a proper selection
								p2 = p >= 0;
							}

							// Fire up STAKEOUT - verfiy code selected
							if (p2)
							{
								// Any feature MAY be fine!
								if (global.AllowSOFAny)
								{
									// With AllowSOFAny the feature starts whatever its type,
									// passing false as the third argument.
									pm_interface.SOFeature_Start(r, p, false);			// Any mode OK
								}
								else
								{
									// Otherwise only line or area features start, passing true.
									// Any other type shows a message, and SOFeature_Start is
									// called with -1, -1 and false.
									switch (pm_interface.SOFeature_EnquireType(r, p))		// line or area (polyline/polygon?) ONLY
									{
										case escodefeature.line:
										case escodefeature.area:
											pm_interface.SOFeature_Start(r, p, true);           // yep
											break;

										default:
											WinForms.MessageBox.Show(AATools.GetTrText("_messx51"));
											r = -1;
											p = -1;
											pm_interface.SOFeature_Start(r, p, false);
											break;
									}
								}
							}
							#endregion
						}

						// StakeAndCollect is set whenever feature stakeout is allowed, even if no
						// feature was found or started.
						pm_interface.StakeObject.StakeAndCollect = true;
					}

					pm_interface.StakeObject.VerifyMode = false;
					pm_interface.StakeObject.GetNode1();
					break;

				// Stopping the survey turns collecting off, brings the verify button back and
				// finishes the stakeout feature.
				case M_buttonbarfunc.STK3_HILFSSTOP_LATCHED:
					// stop the surveying mode (only in GPS stakeout mode)

					pm_interface.StakeObject.StakeAndCollect = false;
					pm_interface.StakeObject.PresentVerifyButton = true;
					pm_interface.SOFeature_Finish();
					break;

				// Total station stakeout only: the station is started if needed, and tracking
				// starts only if it is running afterwards. The state event reports the final
				// Running value. GNSS stakeout ignores these codes.
				case M_buttonbarfunc.STK_CTL1_START_ALLSURVEYS://for SoftOp control 
				case M_buttonbarfunc.STK_CTL1_GOTO_SURVEYGROUP_L1://for SoftOp control 
				case M_buttonbarfunc.STK_CTL1_GOTO_SURVEYGROUP_L2://for SoftOp control 
					if (pm_interface.StakeObject.IsGNSS == false)
					{
						if (!pm_interface.TSunit.Running)
						{
							pm_interface.TSunit.StartTS();
						}
						if (pm_interface.TSunit.Running)
						{
							primitives.tsdiagnostic("in ReactSTAKEOUTCONTROL:" + funct.ToString());
							pm_interface.TSunit.StartTracking();
						}
						pm_interface.SendTotalStationStateEvent(pm_interface.TSunit.Running);
					}
					break;

				// If the station is not running it is only started, without tracking. If it is
				// running, stations that support tracking angles always restart tracking, and
				// others stop tracking.
				case M_buttonbarfunc.STK_CTL1_STOP_ALLSURVEYS://for SoftOp control 
				case M_buttonbarfunc.STK_CTL1_GOTO_SURVEYGROUP_L1C1: //for SoftOp control 
				case M_buttonbarfunc.STK_CTL1_GOTO_SURVEYGROUP_L1C2: //for SoftOp control 
					if (pm_interface.StakeObject.IsGNSS == false)
					{
						if (!pm_interface.TSunit.Running)
						{
							pm_interface.TSunit.StartTS();
						}
						else
						{
							if (pm_interface.TSunit.SupportsTrackingAnglesAlways)
							{
								if (pm_interface.TSunit.Running)
								{
									primitives.tsdiagnostic("in ReactSTAKEOUTCONTROL:" + funct.ToString());
									pm_interface.TSunit.StartTracking();
								}
							}
							else
							{
								pm_interface.TSunit.StopTracking(false);
							}
						}
						pm_interface.SendTotalStationStateEvent(pm_interface.TSunit.Running);
					}
					break;

				// Next point and verify both clear StakeAndCollect and fetch a node; they differ
				// only in VerifyMode.
				case M_buttonbarfunc.STK2_NEXT_STAKEOUT_POINT:
					//getnext
					pm_interface.StakeObject.VerifyMode = false;
					pm_interface.StakeObject.StakeAndCollect = false;
					pm_interface.StakeObject.GetNode1();
					break;

				case M_buttonbarfunc.STK2_VERIFY_CUR_POINT:
					//check previous
					pm_interface.StakeObject.VerifyMode = true;
					pm_interface.StakeObject.StakeAndCollect = false;
					pm_interface.StakeObject.GetNode1();
					break;

				// Parallel road and surface navigation clear both verify and collect flags before
				// entering their own modes.
				case M_buttonbarfunc.STK_CTL1_DO_PARALLELROAD://for SoftOp control 
					//parallelroad
					pm_interface.StakeObject.VerifyMode = false;
					pm_interface.StakeObject.StakeAndCollect = false;
					pm_interface.StakeObject.StartLineDefine();
					break;

				case M_buttonbarfunc.STK2_MB_GREEK:
					// goto surface navigation mode
					pm_interface.StakeObject.VerifyMode = false;
					pm_interface.StakeObject.StakeAndCollect = false;
					pm_interface.StakeObject.StartSurfNavMode();
					break;

				default:
					break;
			}
		}
		//---------------------------------------------------------------






		//===============================================================
		// MODAL BUTTON GRID HANDLERS FOR MAIN PAGE CONTROLS  - to be referenced by main, edit and fullSurvey samples
		//===============================================================
		//---------------------------------------------------------------
		public void ReactMCONTROL(object sender, M_buttonbarfunc funct)
		{
			switch (funct)
			{
				// Scrolls back one page of MB_Visible buttons, clamped at 0.
				case M_buttonbarfunc.MMB_SCROLL_BACKWARD:
					{
						MainScrollPos -= MB_Visible;
						if (MainScrollPos < 0) MainScrollPos = 0;
					}
					break;

				// Scrolls forward one page, clamped to Count + 1 - MB_Visible. For example, with
				// 20 entries and 8 visible, from 8 the step gives 16, which is clamped to 13.
				case M_buttonbarfunc.MMB_SCROLL_FORWARD:
					{
						MainScrollPos += MB_Visible;
						if (MainScrollPos > currentMain.Count + 1 - MB_Visible) MainScrollPos = currentMain.Count + 1 - MB_Visible;
					}
					break;

				default:
					break;
			}
			// Button images are re-set for every code, including codes the switch ignores.
			SetMainButtonImages();
		}


		// PICKERS
		//---------------------------------------------------------------
		private void DoGNSSVRSPicker(object sender)
		{
			RefreshStrip();
			// Raises the autosave inhibit; GNSSVRSPicker_Event lowers it after the selection is
			// handled.
			global.AutoSaveInhibit_CounterChange("", true, 4);			// inhibit autosave (during GNSS/VRS commands)

			// The connect text reflects whether corrections are connected now, and is set only
			// when a GPS unit exists.
			Picker_VRS GP = new Picker_VRS(new Picker_VRS.GNSSPicker_EventHandler(this.GNSSVRSPicker_Event),
				ESCODE0.Bottom, MB_1.Top);

			// Connect/disconnect is oppsite to current state
			if (pm_interface.gpsunit != null)
				GP.SetConnectText(pm_interface.gpsunit.ConnectedCorr);

			GP.Present(CanvasPanel, (Control)sender);
			// The picker is kept in vrspicker until its event handler clears the reference.
			vrspicker = GP;
		}

		private void GNSSVRSPicker_Event(System.Object sender, GNSSPicker_EventArgs e)
		{
			Picker_VRS froot;
			try
			{
				// The reference is cleared first, so it is dropped even if the cast or Hide below
				// throws.
				vrspicker = null;

				// get our picker
				froot = (Picker_VRS)sender;
				// Hide and Finish close the picker; any exception is ignored and the selection is
				// still handled.
				froot.Hide();
				froot.Finish();
			}
			catch { /* die? it must be here */ }

			// Stop first halts epoch and continuous GPS collection, then TurnOffGPS in the switch
			// shuts the connections down.
			GNSSfunc killswitch = e.gnsssel;
			if (killswitch == GNSSfunc.stop)
			{
				StopEpochCollection();
				StopGPSContinuous();
			}

			switch (e.gnsssel)
			{
				case GNSSfunc.rtkstat:      // RTK stats
					{
						PresentRTKplot();
					}
					break;

				case GNSSfunc.position:
					{
						PresentPosplot();
					}
					break;

				case GNSSfunc.connectto:		// corrections start/stop
					{
						// With no receiver this option does nothing, as when the picker text is
						// set.
						if (pm_interface.gpsunit == null)
							break;
						// Toggles corrections: a connected unit stops them, otherwise they start
						// under a wait cursor that is reset afterwards.
						if (pm_interface.gpsunit.ConnectedCorr)
						{
							// Kill the corrections
							pm_interface.gpsunit.StopCorrections();
						}
						else
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
							pm_interface.gpsunit.StartCorrections();
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						}
					}
					break;

				case GNSSfunc.skyplot:      // show the sky map
					{
						PresentSkyplot();
					}
					break;

				case GNSSfunc.stop:		// shuts down all of the connections - broken or not
					{
						TurnOffGPS();
					}
					break;

				default:
					break;
			}

			// Lowers the autosave inhibit after every branch, including when closing the picker
			// failed.
			global.AutoSaveInhibit_CounterChange("",false, 3);			// release autosave inhibit (after GNSS/VRS commands)
		}

		/// <summary>
		/// Opens the instrument setup picker at the same anchors as the other pickers. This method
		/// only raises the autosave inhibit; the picker's event handler receives the choice.
		/// </summary>
		private void DoInstSetupPicker(object sender)
		{
			RefreshStrip();

			global.AutoSaveInhibit_CounterChange("", true, 2);										// inhibit autosave (during picker commands)

			Picker_InstrumentSetup IP = new Picker_InstrumentSetup(
				new Picker_InstrumentSetup.InstSetupPicker_EventHandler(this.InstSetupPicker_Event),
				ESCODE0.Bottom, MB_1.Top);
			IP.Present(CanvasPanel, (Control)sender);
		}

	}

}
