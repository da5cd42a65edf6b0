using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaNor;
using PEFolders;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// The members the other MainWindow files use and no file declared: the right-click menus of
	/// the buttons, the device icons of the top strip, the canvas menu, the idle click, the core's
	/// mouse, sensor, prism and point-number events, minimising, and the configuration update of
	/// the start.
	/// </summary>
	public partial class MainWindow : AAForm
	{
		#region top strip sizes
		/// <summary>
		/// Side of one cell of the satellite and fix-type icons the GPS displays draw (pixels).
		/// </summary>
		public static int fixsize = 32;

		/// <summary>
		/// Set, the GPS displays show the simple (right-hand) icon cells instead of the detailed ones.
		/// </summary>
		public static bool simplesatinfo = false;
		#endregion

		#region configuration update
		/// <summary>
		/// Installs the stock files the program ships beside it (the "stock" folder of
		/// PE_folders.Folder_Application: languages, icons, start files) into the data folder's
		/// PE_folders.Folder_Stock, then brings the start files (PE_folders.Folder_Start) into the
		/// configuration folder where the user has none yet, before global.earlyload reads them.
		/// Files the user already has are kept. Gives true when a start file was brought in, so
		/// that the configuration is loaded after the update. iface may be null (the launcher and
		/// the start of the main window have no core yet).
		/// </summary>
		public static bool DoConfigUpdate(intaface iface)
		{
			bool updated = false;
			try
			{
				string shipped = PE_folders.Folder_Application + "\\stock";
				if (Directory.Exists(shipped))
				{
					foreach (string source in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
					{
						string target = PE_folders.Folder_Stock + source.Substring(shipped.Length).Replace('/', '\\');
						if (!File.Exists(target))
						{
							Directory.CreateDirectory(Path.GetDirectoryName(target));
							File.Copy(source, target);
						}
					}
				}
				if (!Directory.Exists(PE_folders.Folder_Start))
					return false;
				if (!Directory.Exists(PE_folders.Folder_Configfiles))
					Directory.CreateDirectory(PE_folders.Folder_Configfiles);
				foreach (string source in Directory.GetFiles(PE_folders.Folder_Start))
				{
					string target = PE_folders.Folder_Configfiles + "\\" + Path.GetFileName(source);
					if (!File.Exists(target))
					{
						File.Copy(source, target);
						updated = true;
					}
				}
			}
			catch (Exception ex)
			{
				primitives.diagnostic("DoConfigUpdate: " + ex.Message);
			}
			return updated;
		}
		#endregion

		#region minimise
		/// <summary>
		/// Minimises the window. Autosave waits until the window is activated again, where
		/// MainWindow_Activated releases it, checks the licence again and maximises.
		/// </summary>
		void Minim()
		{
			if (afterminimise) return;
			afterminimise = true;
			global.AutoSaveInhibit_CounterChange("", true, mod_Inhibit.MainWindowDeactivate_StateMinimised);
			this.MinimizeBox = true;
			this.WindowState = FormWindowState.Minimized;
		}
		#endregion

		#region device icons
		/// <summary>
		/// Sets the height display mode of the top strip and the icons beside its height and
		/// quality labels: the GNSS pole or the total station's staff, or none while unset.
		/// </summary>
		void SelectDeviceIcons(HtDisplayMode mode)
		{
			HtDisp = mode;
			if (BIS == null) BIS = global.ButtonIconStore;
			switch (mode)
			{
				case HtDisplayMode.gps:
					TopStrip_AntHticon.Image = BIS.GetImageFromNameIfAvailable("#B_GPSHT");
					TopStrip_RMSicon.Image = BIS.GetImageFromNameIfAvailable("#B_GPSRMS");
					break;
				case HtDisplayMode.ts:
					TopStrip_AntHticon.Image = BIS.GetImageFromNameIfAvailable("#B_TSHT");
					TopStrip_RMSicon.Image = BIS.GetImageFromNameIfAvailable("#B_TSTHEOHT");
					break;
				default:
					TopStrip_AntHticon.Image = null;
					TopStrip_RMSicon.Image = null;
					break;
			}
			TopStrip_AntHticon.Invalidate();
			TopStrip_RMSicon.Invalidate();
		}
		#endregion

		#region canvas menu and idle click
		/// <summary>
		/// Attaches the canvas's right-click (tap-and-hold) menu, or takes it away.
		/// </summary>
		public void SetCanvasContextMenu(bool on)
		{
			CanvasPanel.ContextMenu = on ? CP_RightClick : null;
		}

		/// <summary>
		/// A right click or tap-and-hold on the canvas goes to the running modal tool, if any.
		/// </summary>
		void CanvasPanel_ContextMenuIntercept(object sender, EventArgs e)
		{
			if (pm_interface != null && pm_interface.MBmodal != null)
				pm_interface.MBmodal.RightClick(sender, e);
		}

		/// <summary>
		/// The core reports the stylus held still on the canvas: the idle click is timed from here.
		/// </summary>
		void pm_interface_MouseDownIdleEvent(object sender, MultiPurposeEventArgs e)
		{
			idleclickcount = 0;
			idleclicktimer.Interval = 100;
			idleclicktimer.Enabled = true;
		}

		void pm_interface_MouseUpEvent(object sender, MultiPurposeEventArgs e)
		{
			idleclicktimer.Enabled = false;
		}

		/// <summary>
		/// Held for ten ticks (a second), the stylus counts as a right click on the canvas; the
		/// count is then parked at 99, which CanvasPanel_MouseUp leaves alone, until the next hold.
		/// </summary>
		void idleclicktimer_Tick(object sender, EventArgs e)
		{
			idleclickcount++;
			if (idleclickcount >= 10)
			{
				idleclicktimer.Enabled = false;
				idleclickcount = 99;
				if (CanvasPanel.ContextMenu == CP_RightClick && CP_RightClick != null)
					CP_RightClick.Send_SOL_CMIEvent(CanvasPanel);
			}
		}

		/// <summary>
		/// The coordinates under the stylus come as text (a_string) and are shown in the message
		/// strip like a top message: a_bool shows, an_int is the time shown in milliseconds.
		/// </summary>
		void pm_interface_MouseCoordEvent(object sender, MultiPurposeEventArgs e)
		{
			pm_interface_TopMessageEvent(sender, e);
		}
		#endregion

		#region core events
		void pm_interface_NewSensorEvent(object sender, EventArgs e)
		{
			RefreshStrip();
		}

		void pm_interface_PrismOffsetChanged_Event(object sender, EventArgs e)
		{
			update_AntHt_display();
		}

		/// <summary>
		/// Coordinates the core hands to other programs (a_string) go to the clipboard.
		/// </summary>
		void pm_interface_SendCoords(object sender, MultiPurposeEventArgs e)
		{
			if (string.IsNullOrEmpty(e.a_string)) return;
			if (this.InvokeRequired)
			{
				this.Invoke(new intaface.SendCoordsEventHandler(pm_interface_SendCoords), new object[] { sender, e });
				return;
			}
			try { Clipboard.SetDataObject(e.a_string, true); }
			catch { }
		}

		/// <summary>
		/// The point number or code changed in the core: the point-number strip is filled again,
		/// as at the start.
		/// </summary>
		void pm_interface_PointNumberUpdate_Event(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new intaface.PointNumberEventHandler(pm_interface_PointNumberUpdate_Event), new object[] { sender, e });
				return;
			}
			if (global.thestore == null || global.thestore.pointsystem == null) return;
			if (!global.thestore.pointsystem.supportsCodePlus3Notes) return;
			if (codecommentmode >= 1 && codecommentmode <= 3)
				UpdatePNDisplay(global.thestore.pointsystem.getdisplaystrip(-1), global.thestore.pointsystem.GetNote(codecommentmode, -1), codecommentmode, codecommentmode);
			else
				UpdatePNDisplay(global.thestore.pointsystem.getdisplaystrip(-1), global.thestore.pointsystem.GetCode(-1), codecommentmode, 4);
		}
		#endregion

		#region right-click menus
		// Each menu is made on first use and kept; the handler learns the button from the menu's
		// SourceControl.
		SOL_contextMenuIntercept Menu(ref SOL_contextMenuIntercept field, SOL_contextMenuIntercept.SOL_CMIEventHandler handler)
		{
			if (field == null) field = new SOL_contextMenuIntercept(handler);
			return field;
		}

		public ContextMenu SMI_LOGO_RightClick { get { return Menu(ref smi_logorightclick, Logo_RightClick); } }
		public ContextMenu SMI_TablesButt_RightClick { get { return Menu(ref smi_tablesbutrightclick, TablesButton_RightClick); } }
		public ContextMenu SMI_FeatureZoom { get { return Menu(ref smi_featurezoom, FeatureZoom_RightClick); } }
		public ContextMenu SMI_ESCODE_RightClick { get { return Menu(ref smi_escoderightclick, ESCODE0_RightClick); } }
		public ContextMenu SMI_ESCODEGIS_RightClick { get { return Menu(ref smi_escodeGISrightclick, ESCODEGIS_RightClick); } }
		public ContextMenu SMI_CodeEnd_RightClick { get { return Menu(ref smi_codeendrightclick, ButtonCodeEnd_RightClick); } }
		public ContextMenu SMI_PNSTRIP_Number_RightClick { get { return Menu(ref smi_pnnumberrightclick, PNStrip_Number_RightClick); } }
		public ContextMenu SMI_PNSTRIP_Comment_RightClick { get { return Menu(ref smi_pncommentrightclick, PNStrip_Comment_RightClick); } }
		public ContextMenu SMI_GPS_RightClick { get { return Menu(ref smi_gpsrightclick, GPS_RightClick); } }
		public ContextMenu SMI_TOTSTN_RightClick { get { return Menu(ref smi_totstnrightclick, TOTSTN_RightClick); } }
		public ContextMenu SMI_TOTSTN2_RightClick { get { return Menu(ref smi_totstn2rightclick, TOTSTN2_RightClick); } }
		public ContextMenu SMI_PointNumberButton_RightClick { get { return Menu(ref smi_pointnumberbutrightclick, PointNumberButton_RightClick); } }
		public ContextMenu SMI_PointCodeButton_RightClick { get { return Menu(ref smi_pointcodebutrightclick, PointCodeButton_RightClick); } }
		public ContextMenu SMI_TRA_Foresight_RightClick { get { return Menu(ref smi_transformationForesightRightclick, TRA_Foresight_RightClick); } }
		public ContextMenu SMI_SelectNodebyGIS_RightClick { get { return Menu(ref smi_selectnodeGISRightClick, SnapRefByGIS_RightClick); } }
		public ContextMenu SMIMULT_SYMADJ_RightClick { get { return Menu(ref smim_symboladjrightclick, SYMADJUST_RightClick); } }
		public ContextMenu SMIMULT_SNAP_RightClick { get { return Menu(ref smim_snaprightclick, SNAP_RightClick); } }
		public ContextMenu SMIMULT_EXTEND_RightClick { get { return Menu(ref smim_extendrightclick, EXTEND_RightClick); } }
		public ContextMenu SMIMULT_POLAR_RightClick { get { return Menu(ref smim_polarrightclick, POLAR_RightClick); } }
		public ContextMenu SMIMULT_BILAT_RightClick { get { return Menu(ref smim_bilaterationrightclick, BILAT_RightClick); } }
		public ContextMenu SMIMULT_COLLECT_RightClick { get { return Menu(ref smim_collectrightclick, COLLECT_RightClick); } }
		public ContextMenu SMIMULT_SHARE_RightClick { get { return Menu(ref smim_sharerightclick, SHARE_RightClick); } }
		public ContextMenu SMIMULT_MAPSCALC_RightClick { get { return Menu(ref smim_mapscalcrightclick, MAPSCALC_RightClick); } }
		public ContextMenu SMIMULT_STAKEPOINT_RightClick { get { return Menu(ref smim_stakepointrightclick, STAKEPOINT_ContextMenu); } }
		public ContextMenu SMIMULT_EDIT_RightClick { get { return Menu(ref smi_editRightClick, EDIT_RightClick); } }
		#endregion
	}
}
