/*
 * Builds the caption text drawn under each soft button of the main window's button bar, one string
 * per button-bar function value. The single method first checks two display conditions, the QVGA
 * layout and a logographic language; if either holds, every input gets an empty caption. Otherwise
 * it looks the caption up through AATools.GetTrText by a fixed key per function, sometimes adding
 * a literal suffix such as a number or a percentage. One caption depends on live state: the M3
 * buttons read the total-station unit's hidden-point state at each call. The method keeps no state
 * of its own.
 */
using penmapcore.net;
using GalsaNor;

namespace galnevex
{
	public partial class MainWindow : GalsaNor.AAForm
	{
		#region buttonbar

		/// <summary>
		/// Maps a button-bar function to the caption drawn under its soft button, translated
		/// through AATools.GetTrText. Several functions share one caption, and every value not
		/// listed falls through to its "_mbf_" table text or its name.
		/// </summary>
		private string GetTextFromMButtonType(M_buttonbarfunc mbf)
		{
			// This check comes before the switch, so on the QVGA layout no key is looked up at all
			// and every value gets "", including GPS and the default case.
			if (penmapcore.net.global.useQVGA) { return ""; }
			// Logographic languages get the same treatment as QVGA: an empty caption for every
			// value, again before any lookup. The QVGA check runs first, but both return the same
			// result.
			if (AATools.Logographic) { return ""; }
			// Every case ends in a return, so no group falls into the next. Because the cases are
			// plain enum constants, a value can appear in only one case label.
			switch (mbf)
			{
				// BBF_NO returns "" without a lookup, just like the None/blank/hidden/mainblank
				// group further down.
				case M_buttonbarfunc.BBF_NO: return "";

				// BBF_START uses the "_H_GPS" key, which BBF_M_XYZ_GPS and BBF_M_PLACE_GPS also
				// use below.
				case M_buttonbarfunc.BBF_START: return AATools.GetTrText("_H_GPS");
				// EXIT and EXITX are two values that share the "_H_TS" caption.
				case M_buttonbarfunc.BBF_EXIT: case M_buttonbarfunc.BBF_EXITX: return AATools.GetTrText("_H_TS");

				// Each of the three save buttons (plain, SURVM, REMOTE) has its own key. The
				// record, distance and wait buttons below are different: one key covers all three
				// modes.
				case M_buttonbarfunc.BBF_SAVE: return AATools.GetTrText("_H_TSDsave");
				case M_buttonbarfunc.BBF_SURVM: return AATools.GetTrText("_H_TSPsave");
				case M_buttonbarfunc.BBF_REMOTE: return AATools.GetTrText("_H_TSRsave");

				// The plain, SURVM_ and REMOTE_ variants of AEDM share "_H_TSrec". The DIST and
				// DOT trios on the next two lines follow the same pattern.
				case M_buttonbarfunc.BBF_AEDM: case M_buttonbarfunc.BBF_SURVM_AEDM: case M_buttonbarfunc.BBF_REMOTE_AEDM: return AATools.GetTrText("_H_TSrec");
				case M_buttonbarfunc.BBF_DIST: case M_buttonbarfunc.BBF_SURVM_DIST: case M_buttonbarfunc.BBF_REMOTE_DIST: return AATools.GetTrText("_H_TSdist");
				case M_buttonbarfunc.BBF_DOT: case M_buttonbarfunc.BBF_SURVM_DOT: case M_buttonbarfunc.BBF_REMOTE_DOT: return AATools.GetTrText("_H_TSwait");

				// BBF_M3 and BBF_M3X share one caption whose number depends on the state below.
				case M_buttonbarfunc.BBF_M3: case M_buttonbarfunc.BBF_M3X:
					// The state is read from pm_interface.TSunit on every call, so the caption
					// matches the state at the moment it is asked for. A caller has to ask again
					// after the state changes to see a new number.
					switch (pm_interface.TSunit.HiddenPointState)
					{
						// Example: CROSS gives the "_tsm_m3" text plus " 2", and OFFPARA gives "
						// 3". Any other state falls to the default and gives " 1".
						case HiddenPointState.CROSS: return AATools.GetTrText("_tsm_m3") + " 2";
						case HiddenPointState.OFFPARA: return AATools.GetTrText("_tsm_m3") + " 3";
						default: return AATools.GetTrText("_tsm_m3") + " 1";
					}

				// All three snap variants use "_G_snap", which the XYZ and PLACE snap buttons
				// below also use.
				case M_buttonbarfunc.BBF_SNAP: case M_buttonbarfunc.BBF_MSO_SNAP: case M_buttonbarfunc.BBF_REC_SNAP: return AATools.GetTrText("_G_snap");
				// The "GNSS " prefix is a literal added before the translated text, so it reads
				// the same in every language. The interval caption on the next line uses the same
				// prefix.
				case M_buttonbarfunc.BBF_R_LIST: return "GNSS " + AATools.GetTrText("_colmodelist1");
				case M_buttonbarfunc.BBF_R_INTER: return "GNSS " + AATools.GetTrText("_gl_Interval");

#region mapview
#region mapview_button
				// Keys starting with "$_" are passed to GetTrText exactly as written, like the
				// others.
				case M_buttonbarfunc.BBF_M_APPEAREANCE: return AATools.GetTrText("$_aa_NormalPoint");
				// BBF_M_BREAK uses the same "_G_delete" key as BBF_GFX_DELETE.
				case M_buttonbarfunc.BBF_M_BREAK: return AATools.GetTrText("_G_delete");

				case M_buttonbarfunc.BBF_M_HAULINE: return AATools.GetTrText("_H_MextH");
				case M_buttonbarfunc.BBF_M_SCANLINE: return AATools.GetTrText("_H_MextS");
				case M_buttonbarfunc.BBF_M_FOOT: return AATools.GetTrText("_H_Mwalk");

				case M_buttonbarfunc.BBF_M_FREEHAND: return AATools.GetTrText("_H_Mfree");
				case M_buttonbarfunc.BBF_M_POLYGON: return AATools.GetTrText("_H_Mpolar");

				// The XYZ trio (snap, GPS, history) and the PLACE trio below map to the same three
				// keys: "_G_snap", "_H_GPS" and "_G_last".
				case M_buttonbarfunc.BBF_M_XYZ_SNAP: return AATools.GetTrText("_G_snap");
				case M_buttonbarfunc.BBF_M_XYZ_GPS: return AATools.GetTrText("_H_GPS");
				case M_buttonbarfunc.BBF_M_XYZ_HISTORY: return AATools.GetTrText("_G_last");
				case M_buttonbarfunc.BBF_M_BILATE: return AATools.GetTrText("_H_Mbilat");

				case M_buttonbarfunc.BBF_M_PLACE_SNAP: return AATools.GetTrText("_G_snap");
				case M_buttonbarfunc.BBF_M_PLACE_GPS: return AATools.GetTrText("_H_GPS");
				case M_buttonbarfunc.BBF_M_PLACE_HISTORY: return AATools.GetTrText("_G_last");

				// The four map-view line and typeset buttons each have a key of their own.
				case M_buttonbarfunc.BBF_M_TYPESET: return AATools.GetTrText("_H_Mdata");
				case M_buttonbarfunc.BBF_M_LINE_SURVEY: return AATools.GetTrText("_H_Mchain");
				case M_buttonbarfunc.BBF_M_LINE_CONTROL: return AATools.GetTrText("_H_Mconstr");
				case M_buttonbarfunc.BBF_M_LINE_FREEHAND: return AATools.GetTrText("_H_Mfreeh");

				// The BBF_S_ settings and menu buttons each map to one "_H_S..." key, except the
				// ones listed below that share one.
				case M_buttonbarfunc.BBF_S_SPACE: return AATools.GetTrText("_H_Sworkspace");
				case M_buttonbarfunc.BBF_S_AXIS: return AATools.GetTrText("_H_Ssetup");
				case M_buttonbarfunc.BBF_S_REG: return AATools.GetTrText("_H_Scollect");
				case M_buttonbarfunc.BBF_S_POI: return AATools.GetTrText("_H_Sstakeout");
				case M_buttonbarfunc.BBF_S_EDIT: return AATools.GetTrText("_H_Sedit");
				case M_buttonbarfunc.BBF_S_NAVI: return AATools.GetTrText("_H_Sid");
				case M_buttonbarfunc.BBF_S_SETTING: return AATools.GetTrText("_H_Ssettings");
				case M_buttonbarfunc.BBF_S_OUTPUT: return AATools.GetTrText("_H_Sexport");
				case M_buttonbarfunc.BBF_S_MAP: return AATools.GetTrText("_H_Smaps");

				// BBF_SNAP_AREAONLY uses "_messx110", the same key as BBF_GFX_P_3RD in the
				// precision-check group.
				case M_buttonbarfunc.BBF_SNAP_AREAONLY: return AATools.GetTrText("_messx110");
				case M_buttonbarfunc.BBF_SNAP_MATCHLINE: return AATools.GetTrText("$_aa_Direction");

				// BBF_SNAP_NONE uses "_H_Sshare", the same key that BBF_S_STAT and BBF_S_CLASS
				// return below.
				case M_buttonbarfunc.BBF_SNAP_NONE: return AATools.GetTrText("_H_Sshare");
				// TOL_0 and TOL_10 each have their own key. From TOL_20 on, the caption is the
				// "_messx203" text plus a literal percentage.
				case M_buttonbarfunc.BBF_SNAP_TOL_0: return AATools.GetTrText("_messx201");
				case M_buttonbarfunc.BBF_SNAP_TOL_10: return AATools.GetTrText("_messx202");
				// The percentage is 20 below the number in the value's name. Example: TOL_20 gives
				// " 0%", TOL_70 gives " 50%", and TOL_120 gives " 100%", rising in steps of 10.
				case M_buttonbarfunc.BBF_SNAP_TOL_20: return AATools.GetTrText("_messx203") + " 0%";
				case M_buttonbarfunc.BBF_SNAP_TOL_30: return AATools.GetTrText("_messx203") + " 10%";
				case M_buttonbarfunc.BBF_SNAP_TOL_40: return AATools.GetTrText("_messx203") + " 20%";
				case M_buttonbarfunc.BBF_SNAP_TOL_50: return AATools.GetTrText("_messx203") + " 30%";
				case M_buttonbarfunc.BBF_SNAP_TOL_60: return AATools.GetTrText("_messx203") + " 40%";
				case M_buttonbarfunc.BBF_SNAP_TOL_70: return AATools.GetTrText("_messx203") + " 50%";
				case M_buttonbarfunc.BBF_SNAP_TOL_80: return AATools.GetTrText("_messx203") + " 60%";
				case M_buttonbarfunc.BBF_SNAP_TOL_90: return AATools.GetTrText("_messx203") + " 70%";
				case M_buttonbarfunc.BBF_SNAP_TOL_100: return AATools.GetTrText("_messx203") + " 80%";
				case M_buttonbarfunc.BBF_SNAP_TOL_110: return AATools.GetTrText("_messx203") + " 90%";
				case M_buttonbarfunc.BBF_SNAP_TOL_120: return AATools.GetTrText("_messx203") + " 100%";

				// BBF_S_STAT and BBF_S_CLASS both return "_H_Sshare", like BBF_SNAP_NONE.
				case M_buttonbarfunc.BBF_S_STAT: return AATools.GetTrText("_H_Sshare");
				case M_buttonbarfunc.BBF_S_CLASS: return AATools.GetTrText("_H_Sshare");

				case M_buttonbarfunc.BBF_S_COMP: return AATools.GetTrText("_H_Scalc");

				// The toggle, more and back buttons end the map-view group. Each has a single key.
				case M_buttonbarfunc.BBF_M_TOGGLE: return AATools.GetTrText("$_aa_Toggle");
				case M_buttonbarfunc.BBF_S_MENU: return AATools.GetTrText("_H_Cmore");
				case M_buttonbarfunc.BBF_S_BACK: return AATools.GetTrText("_H_Cback");
#endregion mapview_button

#region graphics_menu
				// BBF_GFX_OFFSET uses "_G_offset", which many line, circle and phase-change values
				// below also return.
				case M_buttonbarfunc.BBF_GFX_OFFSET: return AATools.GetTrText("_G_offset");
				case M_buttonbarfunc.BBF_GFX_REF: return AATools.GetTrText("_G_ref");
				// The plain reference button "_G_ref" is separate from the numbered ones. The
				// SETREF, LINE, EDIT, VERT, PALO and CIRC first-reference buttons all show
				// "_G_ref1".
				case M_buttonbarfunc.BBF_GFX_SETREF: case M_buttonbarfunc.BBF_GFX_LINE_REF: case M_buttonbarfunc.BBF_GFX_EDIT_REF: case M_buttonbarfunc.BBF_GFX_VERT_REF: case M_buttonbarfunc.BBF_GFX_PALO_REF: case M_buttonbarfunc.BBF_GFX_CIRC_REF: return AATools.GetTrText("_G_ref1");
				// The six second-reference variants all map to "_G_ref2". Only SETREF has a third
				// reference, on the next line.
				case M_buttonbarfunc.BBF_GFX_SETREF2: case M_buttonbarfunc.BBF_GFX_LINE_REF2: case M_buttonbarfunc.BBF_GFX_EDIT_REF2: case M_buttonbarfunc.BBF_GFX_VERT_REF2: case M_buttonbarfunc.BBF_GFX_PALO_REF2: case M_buttonbarfunc.BBF_GFX_CIRC_REF2: return AATools.GetTrText("_G_ref2");
				case M_buttonbarfunc.BBF_GFX_SETREF3: return AATools.GetTrText("_G_ref3");

				case M_buttonbarfunc.BBF_GFX_POINT2LINE: return AATools.GetTrText("_G_point2line");

				case M_buttonbarfunc.BBF_GFX_DELETE: return AATools.GetTrText("_G_delete");

				// Every OK variant in this list, including the phase-change labeling-lock accept,
				// shows "_G_accept". The plain OK captions further down use "_G_ok" instead.
				case M_buttonbarfunc.BBF_GFX_DISTOK: case M_buttonbarfunc.BBF_GFX_LINE_OK: case M_buttonbarfunc.BBF_GFX_EDIT_OK: case M_buttonbarfunc.BBF_GFX_HD_OK: case M_buttonbarfunc.BBF_GFX_MOVE_OK: case M_buttonbarfunc.BBF_GFX_VERT_OK: case M_buttonbarfunc.BBF_GFX_VERT_OK2: case M_buttonbarfunc.BBF_GFX_PALO_OK: case M_buttonbarfunc.BBF_GFX_CIRC_OK: case M_buttonbarfunc.BBF_PHASECHANGE_LABELINGLOCK_ACCEPT: return AATools.GetTrText("_G_accept");

				// Shift, scale and rotate share their keys with the matching EDIT_ variants below.
				// EDIT_MM and EDIT_SCALE use the height and width keys instead.
				case M_buttonbarfunc.BBF_GFX_SHIFT: return AATools.GetTrText("_H_TAmove");
				case M_buttonbarfunc.BBF_GFX_SCALE: return AATools.GetTrText("_H_TAresize");
				case M_buttonbarfunc.BBF_GFX_ROTATE: return AATools.GetTrText("_H_TArotate");
				case M_buttonbarfunc.BBF_GFX_EDIT: return AATools.GetTrText("_gl_Edit");
				case M_buttonbarfunc.BBF_GFX_EDIT_SHIFT: return AATools.GetTrText("_H_TAmove");
				case M_buttonbarfunc.BBF_GFX_EDIT_MM: return AATools.GetTrText("_gl_Height");
				case M_buttonbarfunc.BBF_GFX_EDIT_SCALE: return AATools.GetTrText("_gl_Width");
				case M_buttonbarfunc.BBF_GFX_EDIT_SCALE2: return AATools.GetTrText("_H_TAresize");
				case M_buttonbarfunc.BBF_GFX_EDIT_ROTATE: return AATools.GetTrText("_H_TArotate");
				case M_buttonbarfunc.BBF_GFX_HD: return AATools.GetTrText("_H_Phorz");
				case M_buttonbarfunc.BBF_GFX_VERT: return AATools.GetTrText("_H_Pvert");
				case M_buttonbarfunc.BBF_GFX_DIST: return AATools.GetTrText("_H_Pdist");

				// The two bidistance buttons are told apart by their own keys.
				case M_buttonbarfunc.BBF_GFX_BIDIST1: return AATools.GetTrText("_H_Bd1");
				case M_buttonbarfunc.BBF_GFX_BIDIST2: return AATools.GetTrText("_H_Bd2");

				// The set-method pair and the matching phase-change buttons share captions:
				// continuous uses "_G_chain" and offset uses "_G_offset".
				case M_buttonbarfunc.BBF_GFX_SETMETHOD: case M_buttonbarfunc.BBF_PHASECHANGE_CONTINUOUS: return AATools.GetTrText("_G_chain");
				case M_buttonbarfunc.BBF_GFX_SETMETHOD2: case M_buttonbarfunc.BBF_PHASECHANGE_OFFSET: return AATools.GetTrText("_G_offset");

				// ENLCHANGE and LINE_INFO share "_G_enl".
				case M_buttonbarfunc.BBF_GFX_ENLCHANGE: case M_buttonbarfunc.BBF_GFX_LINE_INFO: return AATools.GetTrText("_G_enl");

				// This conversion pair, and the LINE_GET_LEN and LINE_GET_DEG pair below, use the
				// same two keys, "_G_dms" and "_G_decimal", in the same order.
				case M_buttonbarfunc.BBF_GFX_DEG2DMS: return AATools.GetTrText("_G_dms");
				case M_buttonbarfunc.BBF_GFX_DMS2DEG: return AATools.GetTrText("_G_decimal");

				// The two axis-type buttons map to "_G_wgs84" and "_G_local".
				case M_buttonbarfunc.BBF_GFX_AXISTYPE2: return AATools.GetTrText("_G_wgs84");
				case M_buttonbarfunc.BBF_GFX_AXISTYPE3: return AATools.GetTrText("_G_local");

				case M_buttonbarfunc.BBF_GFX_LINE_GET_LEN: return AATools.GetTrText("_G_dms");
				case M_buttonbarfunc.BBF_GFX_LINE_GET_DEG: return AATools.GetTrText("_G_decimal");

				case M_buttonbarfunc.BBF_GFX_LINE_PARALLEL: return AATools.GetTrText("_G_para");

				// These five line, circle and edit values join BBF_GFX_OFFSET and the phase-change
				// offset button on "_G_offset".
				case M_buttonbarfunc.BBF_GFX_LINE_OFFSET: case M_buttonbarfunc.BBF_GFX_LINE_DIVIDE_CAPTURE: case M_buttonbarfunc.BBF_GFX_CIRC_DIVIDE: case M_buttonbarfunc.BBF_GFX_EDIT_VERT: case M_buttonbarfunc.BBF_GFX_EDIT_DIVIDE: return AATools.GetTrText("_G_offset");

				// The through caption "_G_thro" covers line, edit, the second divide capture, and
				// the phase-change points-for-modify button.
				case M_buttonbarfunc.BBF_GFX_LINE_THROUGH: case M_buttonbarfunc.BBF_GFX_EDIT_THROUGH: case M_buttonbarfunc.BBF_GFX_LINE_DIVIDE_CAPTURE2: case M_buttonbarfunc.BBF_PHASECHANGE_POINTS_FORMODIFY: return AATools.GetTrText("_G_thro");

				case M_buttonbarfunc.BBF_GFX_LINE_MIDDLE: case M_buttonbarfunc.BBF_GFX_EDIT_MIDDLE: return AATools.GetTrText("_G_middle");

				case M_buttonbarfunc.BBF_GFX_LINE_PERP: return AATools.GetTrText("_G_perp");

				// The angle caption covers LINE_ANGLE, the second circle divide, and the
				// phase-change angle button.
				case M_buttonbarfunc.BBF_GFX_LINE_ANGLE: case M_buttonbarfunc.BBF_GFX_CIRC_DIVIDE2: case M_buttonbarfunc.BBF_PHASECHANGE_ANGLE: return AATools.GetTrText("_G_angle");

				case M_buttonbarfunc.BBF_GFX_LINE_BEARING1: case M_buttonbarfunc.BBF_GFX_LINE_BEARING2: return AATools.GetTrText("_G_bearing");
				// The rectangle captions map to "_H_Ccirc" and "_H_Ccirc1" to "_H_Ccirc3",
				// following the number in the name.
				case M_buttonbarfunc.BBF_GFX_PALO_RECT: return AATools.GetTrText("_H_Ccirc");
				case M_buttonbarfunc.BBF_GFX_PALO_RECT1: return AATools.GetTrText("_H_Ccirc1");
				case M_buttonbarfunc.BBF_GFX_PALO_RECT2: return AATools.GetTrText("_H_Ccirc2");
				case M_buttonbarfunc.BBF_GFX_PALO_RECT3: return AATools.GetTrText("_H_Ccirc3");
				case M_buttonbarfunc.BBF_GFX_CIRC: return AATools.GetTrText("_H_Crad");

				// These three calls pass a second argument with an English text, the same
				// two-argument form the default case uses with the value's name.
				case M_buttonbarfunc.BBF_GFX_LNAME1: return AATools.GetTrText("_AS_Larea", "Label area");
				case M_buttonbarfunc.BBF_GFX_LNAME2: return AATools.GetTrText("_AS_Lline", "Label line");
				case M_buttonbarfunc.BBF_GFX_LINECAPTURE: return AATools.GetTrText("_AS_split", "Split");

				// The reference-line capture buttons reuse the "_G_ref1" and "_G_ref2" keys.
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE1: return AATools.GetTrText("_G_ref1");
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE2: return AATools.GetTrText("_G_ref2");
				// The next five captions are literal English strings returned without GetTrText,
				// so they read the same in every language. SELECT2 and SELECT3 are still looked
				// up.
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE_ANGLE: return "Ref. Angle";
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE_RATIO: return "Split ratio";
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE_OK: return "Calculate";
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE_BACK: return "Go Back";
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE_SELECT1: return "Results";
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE_SELECT2: return AATools.GetTrText("_G_ok");
				// SELECT3 and CANCEL in this capture group share "_G_cancel" with the cancel group
				// below.
				case M_buttonbarfunc.BBF_GFX_RLINECAPTURE_SELECT3: case M_buttonbarfunc.BBF_GFX_RLINECAPTURE_CANCEL: return AATools.GetTrText("_G_cancel");

				// EDIT_OKINEDIT shows the "$_aa_Clear" text and not an OK caption.
				case M_buttonbarfunc.BBF_GFX_EDIT_OKINEDIT: return AATools.GetTrText("$_aa_Clear");
				// These five values show the plain "_G_ok" caption.
				case M_buttonbarfunc.BBF_GFX_DISTOK_DECIMAL: case M_buttonbarfunc.BBF_GFX_LINE_OK_DECIMAL: case M_buttonbarfunc.BBF_GFX_CIRC_OKINEDIT2: case M_buttonbarfunc.BBF_PHASECHANGE_OKINVERT: case M_buttonbarfunc.BBF_PHASECHANGE_LABELINGLOCK_OK: return AATools.GetTrText("_G_ok");

				// Each cancel variant in this list returns "_G_cancel".
				case M_buttonbarfunc.BBF_GFX_DISTCANCEL: case M_buttonbarfunc.BBF_GFX_EDIT_CANCEL: case M_buttonbarfunc.BBF_GFX_ENLCHANGE_CANCEL: case M_buttonbarfunc.BBF_GFX_VERT_CANCEL: case M_buttonbarfunc.BBF_GFX_CIRC_CANCEL: case M_buttonbarfunc.BBF_PHASECHANGE_CANCEL: case M_buttonbarfunc.BBF_GFX_LINE_CANCEL: case M_buttonbarfunc.BBF_GFX_HD_CANCEL: return AATools.GetTrText("_G_cancel");

				// Each close variant returns "_G_exit", as does LINE_OFFSET_ENL.
				case M_buttonbarfunc.BBF_GFX_DISTCLOSE: case M_buttonbarfunc.BBF_GFX_EDIT_CLOSE: case M_buttonbarfunc.BBF_GFX_LINE_OFFSET_ENL: case M_buttonbarfunc.BBF_GFX_CIRC_CLOSE: case M_buttonbarfunc.BBF_PHASECHANGE_CLOSE: case M_buttonbarfunc.BBF_GFX_LINE_CLOSE: case M_buttonbarfunc.BBF_GFX_HD_CLOSE: return AATools.GetTrText("_G_exit");

				// These four in-edit OK values share the "_NTRIPSmess02" key.
				case M_buttonbarfunc.BBF_GFX_ENLCHANGE_OKINEDIT: case M_buttonbarfunc.BBF_GFX_CIRC_OKINEDIT: case M_buttonbarfunc.BBF_GFX_VERT_INEDIT_OK: case M_buttonbarfunc.BBF_GFX_EDIT_MOVE_OK: return AATools.GetTrText("_NTRIPSmess02");

				#region [windows]
				// The three node file values share "_H_Dnode". All the plain, NOUSE, EDIT, LINE,
				// VERT and CIRC file values below share "_H_Dgfx".
				case M_buttonbarfunc.BBF_GFX_NODE_ENLPLUSPLUSFILE: case M_buttonbarfunc.BBF_GFX_NODE_ENLPLUSPLUSFILE_NOUSE: case M_buttonbarfunc.BBF_GFX_NODE_ENLPLUSPLUSFILE2: return AATools.GetTrText("_H_Dnode");
				case M_buttonbarfunc.BBF_GFX_ENLPLUSPLUSFILE: return AATools.GetTrText("_H_Dgfx");
				case M_buttonbarfunc.BBF_GFX_ENLPLUSPLUSFILE_NOUSE: return AATools.GetTrText("_H_Dgfx");
				case M_buttonbarfunc.BBF_GFX_ENLPLUSPLUSFILE_EDIT: case M_buttonbarfunc.BBF_GFX_ENLPLUSPLUSFILE_LINE: case M_buttonbarfunc.BBF_GFX_ENLPLUSPLUSFILE_VERT: case M_buttonbarfunc.BBF_GFX_ENLPLUSPLUSFILE_CIRC: return AATools.GetTrText("_H_Dgfx");
				// The GIS file value has its own key, "_H_Dgis".
				case M_buttonbarfunc.BBF_GFX_GISFILE_NOUSE: return AATools.GetTrText("_H_Dgis");

				// These three values show "_G_settings", and the next three show "_G_results".
				case M_buttonbarfunc.BBF_GFX_SCALE_DECIMAL: case M_buttonbarfunc.BBF_PHASECHANGE_RESULT: case M_buttonbarfunc.BBF_GFX_ENLCHANGE_SETTINGS: return AATools.GetTrText("_G_settings");
				case M_buttonbarfunc.BBF_GFX_SETMETHOD_DECIMAL: case M_buttonbarfunc.BBF_GFX_ENLCHANGE_ENLED: case M_buttonbarfunc.BBF_GFX_LINE_OFFSET_INPUTED: return AATools.GetTrText("_G_results");

				// BBF_GFX_IUE uses "$_aa_CalibPnt".
				case M_buttonbarfunc.BBF_GFX_IUE: return AATools.GetTrText("$_aa_CalibPnt");

				#endregion [windows]

				#region [guidance]
				// The guidance back and start buttons are looked up, but BBF_GDRL_END returns a
				// fixed literal that is the same in every language.
				case M_buttonbarfunc.BBF_GDRL_BACK: return AATools.GetTrText("_H_TSback");
				case M_buttonbarfunc.BBF_GDRL_START: return AATools.GetTrText("$_start");
				case M_buttonbarfunc.BBF_GDRL_END: return "Ziel";
				#endregion [guidance]

				// Each GFX mode button shares its "_SO_" key with the matching PHASECHANGE mode
				// button. VNODE exists only as a phase-change value.
				case M_buttonbarfunc.BBF_GFX_NODE: case M_buttonbarfunc.BBF_PHASECHANGE_NODEMODE: return AATools.GetTrText("_SO_NODE");
				case M_buttonbarfunc.BBF_GFX_LINE: case M_buttonbarfunc.BBF_PHASECHANGE_LINEMODE: return AATools.GetTrText("_SO_LINE");
				case M_buttonbarfunc.BBF_PHASECHANGE_VNODEMODE: return AATools.GetTrText("_SO_VNODE");
				case M_buttonbarfunc.BBF_GFX_DTM: case M_buttonbarfunc.BBF_PHASECHANGE_DTMMODE: return AATools.GetTrText("_SO_DTM");

				#region [stakeout...]
				// The two stakeout buttons use their own "_H_Sstake..." keys.
				case M_buttonbarfunc.BBF_GFX_S_FEATURE: return AATools.GetTrText("_H_Sstakefeature");
				case M_buttonbarfunc.BBF_GFX_S_NODE: return AATools.GetTrText("_H_Sstakewaypoint");

				// Two lookups are joined with a space, so the word order is always the "_gl_Next"
				// text followed by the "_SO_NODE" text, whatever the language.
				case M_buttonbarfunc.BBF_GFX_S_FORWARD: return AATools.GetTrText("_gl_Next") + " " + AATools.GetTrText("_SO_NODE");
				case M_buttonbarfunc.BBF_GFX_S_TURN: return AATools.GetTrText("_tbds_Mess12");
				#endregion [stakeout...]

				#region [precision check]
				// The first, second and third precision-check buttons use "_messx108" to
				// "_messx110". The third key is the same one used by BBF_SNAP_AREAONLY.
				case M_buttonbarfunc.BBF_GFX_P_1ST: return AATools.GetTrText("_messx108");
				case M_buttonbarfunc.BBF_GFX_P_2ND: return AATools.GetTrText("_messx109");
				case M_buttonbarfunc.BBF_GFX_P_3RD: return AATools.GetTrText("_messx110");

				// The data-name, subset and control-point-name buttons share "_messx111".
				case M_buttonbarfunc.BBF_GFX_P_DATANAME: case M_buttonbarfunc.BBF_GFX_P_SUBSET: case M_buttonbarfunc.BBF_GFX_P_CPNAME: return AATools.GetTrText("_messx111");
				#endregion [precision check]

				#region [distance report]
				// SELECT1 to SELECT4 give Select, Edit, Report and exit. The object-dimension
				// D_SELECT buttons below map to the same four keys.
				case M_buttonbarfunc.BBF_GFX_R_SELECT1: return AATools.GetTrText("_gl_Select");
				case M_buttonbarfunc.BBF_GFX_R_SELECT2: return AATools.GetTrText("_gl_Edit");
				case M_buttonbarfunc.BBF_GFX_R_SELECT3: return AATools.GetTrText("_gl_Report");
				case M_buttonbarfunc.BBF_GFX_R_SELECT4: return AATools.GetTrText("_G_exit");
				#endregion [distance report]
				#region [object dimension]
				// BBF_GFX_WINDOW shares "_H_Dgfx" with the file values above.
				case M_buttonbarfunc.BBF_GFX_WINDOW: return AATools.GetTrText("_H_Dgfx");
				case M_buttonbarfunc.BBF_GFX_D_SELECT1: return AATools.GetTrText("_gl_Select");
				case M_buttonbarfunc.BBF_GFX_D_SELECT2: return AATools.GetTrText("_gl_Edit");
				case M_buttonbarfunc.BBF_GFX_D_SELECT3: return AATools.GetTrText("_gl_Report");
				case M_buttonbarfunc.BBF_GFX_D_SELECT4: return AATools.GetTrText("_G_exit");
				#endregion [object dimension]
				#region [object dimension - point]
				// BBF_GFX_DP_2 is the only point-dimension value that has a case here.
				case M_buttonbarfunc.BBF_GFX_DP_2: return AATools.GetTrText("$_measure_dimension");
				#endregion [object dimension - point]
				#region [object dimension - line]
				// Nodes 1 to 3 use one lookup plus a literal number. DL_4 is a literal and gets no
				// lookup.
				case M_buttonbarfunc.BBF_GFX_DL_1: return AATools.GetTrText("$_aa_Node") + " 1";
				case M_buttonbarfunc.BBF_GFX_DL_2: return AATools.GetTrText("$_aa_Node") + " 2";
				case M_buttonbarfunc.BBF_GFX_DL_3: return AATools.GetTrText("$_aa_Node") + " 3";
				case M_buttonbarfunc.BBF_GFX_DL_4: return "Dim.?";
				case M_buttonbarfunc.BBF_GFX_DL_5: return AATools.GetTrText("_gl_Report");
				case M_buttonbarfunc.BBF_GFX_DL_6: return AATools.GetTrText("_G_exit");
				#endregion [object dimension - line]
				#region [object dimension - polygon]
				// DW_3 and DW_4 both show "_gl_Distance". DW_5 and DW_6 add " 1" and " 2" to the
				// "$_angle" text.
				case M_buttonbarfunc.BBF_GFX_DW_1: return AATools.GetTrText("_G_ref");
				case M_buttonbarfunc.BBF_GFX_DW_3: return AATools.GetTrText("_gl_Distance");
				case M_buttonbarfunc.BBF_GFX_DW_4: return AATools.GetTrText("_gl_Distance");
				case M_buttonbarfunc.BBF_GFX_DW_5: return AATools.GetTrText("$_angle") + " 1";
				case M_buttonbarfunc.BBF_GFX_DW_6: return AATools.GetTrText("$_angle") + " 2";
				case M_buttonbarfunc.BBF_GFX_DW_8: return AATools.GetTrText("_G_exit");
				#endregion [object dimension - polygon]

				#region [vertical control]
				// The vertical-control on/off button shows the "_gl_Distance" text.
				case M_buttonbarfunc.BBF_GFX_V_ONOFF: return AATools.GetTrText("_gl_Distance");
				#endregion [vertical control]

				#region [traverse]
				// The first seven traverse values have _H twins below that use the same keys for
				// start, continue, end, accept and exit.
				case M_buttonbarfunc.BBF_GFX_P_TRAVERSE_START: return AATools.GetTrText("_m_plo_start");
				case M_buttonbarfunc.BBF_GFX_P_TRAVERSE_CONTINUE: return AATools.GetTrText("_m_plo_continue");
				case M_buttonbarfunc.BBF_GFX_P_TRAVERSE_END: return AATools.GetTrText("_m_plo_end");
				case M_buttonbarfunc.BBF_GFX_P_ERROR_HORIZONTAL: return AATools.GetTrText("_m_plo_hzoff");
				case M_buttonbarfunc.BBF_GFX_P_ERROR_VERTICAL: return AATools.GetTrText("_m_plo_vtoff");
				case M_buttonbarfunc.BBF_GFX_P_ACCEPT: return AATools.GetTrText("_gl_Accept");
				case M_buttonbarfunc.BBF_GFX_P_EXIT: return AATools.GetTrText("_gl_Exit");
				case M_buttonbarfunc.BBF_GFX_P_TRAVERSE_START_H: return AATools.GetTrText("_m_plo_start");
				case M_buttonbarfunc.BBF_GFX_P_TRAVERSE_CONTINUE_H: return AATools.GetTrText("_m_plo_continue");
				case M_buttonbarfunc.BBF_GFX_P_TRAVERSE_END_H: return AATools.GetTrText("_m_plo_end");
				case M_buttonbarfunc.BBF_GFX_P_ACCEPT_H: return AATools.GetTrText("_gl_Accept");
				case M_buttonbarfunc.BBF_GFX_P_EXIT_H: return AATools.GetTrText("_gl_Exit");
				// Link, the two rotation jumps and line-mode change exist only as _H values.
				// CLOCKWISE_H maps to "_m_plo_jumpminus" and CCLOCKWISE_H maps to
				// "_m_plo_jumpplus".
				case M_buttonbarfunc.BBF_GFX_P_LINK_H: return AATools.GetTrText("_m_plo_link");
				case M_buttonbarfunc.BBF_GFX_P_CLOCKWISE_H: return AATools.GetTrText("_m_plo_jumpminus");
				case M_buttonbarfunc.BBF_GFX_P_CCLOCKWISE_H: return AATools.GetTrText("_m_plo_jumpplus");
				case M_buttonbarfunc.BBF_GFX_P_LINEMODE_CHANGE_H: return AATools.GetTrText("_gl_Back");
				#endregion [traverse]

				#region staking
				// The four staking buttons each use one key. S_EXIT shares "_G_exit" with the
				// other exit buttons.
				case M_buttonbarfunc.BBF_GFX_S_ADD: return AATools.GetTrText("$_aa_Add");
				case M_buttonbarfunc.BBF_GFX_S_MAP: return AATools.GetTrText("_trav02");
				case M_buttonbarfunc.BBF_GFX_S_PLACE: return AATools.GetTrText("_gl_Close");
				case M_buttonbarfunc.BBF_GFX_S_EXIT: return AATools.GetTrText("_G_exit");
				#endregion staking
#endregion graphics_menu

				// A slot that holds no function has no caption; any other value without a case is
				// titled by its "_mbf_" table text (its name where the table has none), as the
				// custom bar (Form_Custom) lists it, since no icon art shows it.
				case M_buttonbarfunc.None: case M_buttonbarfunc.blank: case M_buttonbarfunc.hidden: case M_buttonbarfunc.mainblank: return "";
				// The GPS button has several names (default_button, SOGPS): it is titled by this one.
				case M_buttonbarfunc.GPS: return AATools.GetTrText("_mbf_GPS", "GPS");
				// For a value with no case, the key is "_mbf_" plus the value's name. Example: a
				// value named X becomes the key "_mbf_X" with "X" as the second argument. If a
				// value has no named member, ToString gives its number, so the key ends in digits.
				default: return AATools.GetTrText("_mbf_" + mbf.ToString(), mbf.ToString());
			}
		}
		#endregion mapview
		#endregion
	}
}
