/*
 * Builds the main window and drives the whole startup sequence, with the order of steps mattering
 * throughout. The command-line arguments choose whether a splash is shown and which start path is
 * taken. The working folders are then ensured, and the global early load and the collection load
 * run before the controls exist. Next the interface object is bound to the canvas and top strip,
 * and this form subscribes to its events. Icons, layout, license text and timers are set up, and a
 * password check gates the rest. Finally, backups are offered or the chosen start is dispatched,
 * and the map is redrawn.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using GalsaNor;
using MapView;
using PenStates;
using PEFolders;

namespace galnevex
{
  public partial class MainWindow : AAForm
  {
    public MainWindow(string[] args)
    {
      // The splash is suppressed only when at least two arguments are given and the first is /O or
      // /C in any case, since ToUpper folds "/o" to "/O". Example: {"/c","x"} gives null, while
      // {"x.job"}, {"/P","a"} or no arguments create the splash.
      if (args.Length >= 2)
      {
        if (args[0].ToUpper() == "/O" || args[0].ToUpper() == "/C")
        {
          // suppress splash.
          fsplash = null;
        }
        else
        {
          fsplash = new penmapcore.net.FormSplash();
        }
      }
      else
      {
        fsplash = new penmapcore.net.FormSplash();
      }

      // ensure folders are present
      if(!(System.IO.Directory.Exists(PE_folders.Folder_MyPenmap)))
      {
        // A failed creation is swallowed, so startup continues without the folder; the existence
        // check that follows decides whether the subfolders are attempted.
        try
        {
          System.IO.Directory.CreateDirectory(PE_folders.Folder_MyPenmap);
        }
        catch
        {

        }
      }


          
      // Subfolders are attempted only when the root folder exists, whether it was already there or
      // was just created. Each one is created independently, so one failure does not stop the
      // others.
      if (System.IO.Directory.Exists(PE_folders.Folder_MyPenmap))
      {
        // ok, penmap exists.
        if (!(System.IO.Directory.Exists(PE_folders.Folder_BackgroundMaps )))
        {
          try
          {
            System.IO.Directory.CreateDirectory(PE_folders.Folder_BackgroundMaps);
          }
          catch
          {

          }
        }

        if (!(System.IO.Directory.Exists(PE_folders.Folder_Export)))
        {
          try
          {
            System.IO.Directory.CreateDirectory(PE_folders.Folder_Export);
          }
          catch
          {

          }
        }

        if (!(System.IO.Directory.Exists(PE_folders.Folder_Import)))
        {
          try
          {
            System.IO.Directory.CreateDirectory(PE_folders.Folder_Import);
          }
          catch
          {

          }
        }

        if (!(System.IO.Directory.Exists(PE_folders.Folder_MyMosaics)))
        {
          try
          {
            System.IO.Directory.CreateDirectory(PE_folders.Folder_MyMosaics);
          }
          catch
          {

          }
        }
      }

      

      penmapcore.net.@global.LoadAfterConfigUpdate = DoConfigUpdate(pm_interface);


      // Always true here; it is only passed to earlyload below.
      bool Ondevice = true;

      // t0 anchors the elapsed seconds written by each numbered diagnostic line. Every diagnostic
      // is followed by a spinner update, so the launcher's display keeps moving during startup.
      DateTime t0 = DateTime.Now;

      penmapcore.net.primitives.diagnostic("MainWindow startup 1 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      // Publishes the splash, or null, to the global state so other startup code can reach it; it
      // is cleared there again when the splash closes.
      penmapcore.net.@global.fsplash = fsplash;

      penmapcore.net.primitives.diagnostic("MainWindow startup 2 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      penmapcore.net.primitives.diagnostic("MainWindow startup 3 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      penmapcore.net.ourstyles.stylemode = 2;
      penmapcore.net.primitives.diagnostic("MainWindow startup 4 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      // earlyload and loadcollect run before InitializeComponent, so they run before any of this
      // form's controls exist; MainCollectSet is filled through the ref parameter.
      penmapcore.net.@global.earlyload(Ondevice);
      penmapcore.net.primitives.diagnostic("MainWindow startup 5 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();
      loadcollect(ref MainCollectSet);
      penmapcore.net.primitives.diagnostic("MainWindow startup 6 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      // Every control assignment below depends on the controls created here.
      InitializeComponent();

      SetFeatButAvailability();

      this.ButtonPointNumber.ContextMenu=SMI_PointNumberButton_RightClick;
      this.ButtonPointCode.ContextMenu = SMI_PointCodeButton_RightClick;

      penmapcore.net.primitives.diagnostic("MainWindow startup 7 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();
      // Rover GPS display
      this.GPSBUTTON.Dad = this;
      this.GPSTOPSTRIP.Dad = this;
      this.GPSSKYPLOT.Dad = this;
      this.GPSPOSPLOT.Dad = this;
      this.GPSRTKPLOT.Dad = this;
      this.GNSSMETHOD.Dad = this;
      GPSTOPSTRIP.Mode = penmapcore.net.GPS_Display_config.normalStrip;
      clicklabel_quality.Text = "0.000";


      penmapcore.net.primitives.diagnostic("MainWindow startup 8 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();
      this.ESCODE0.ContextMenu = SMI_ESCODE_RightClick;
      this.ButtonCodeGIS.ContextMenu = SMI_ESCODEGIS_RightClick;

      penmapcore.net.primitives.diagnostic("MainWindow startup 9 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();
      this.ButtonCodeEnd.ContextMenu = SMI_CodeEnd_RightClick;

      penmapcore.net.primitives.diagnostic("MainWindow startup 10 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();
      // All four zoom buttons share one context menu instance.
      this.DC_Zin.ContextMenu = SMI_FeatureZoom;
      this.DC_Zout.ContextMenu = SMI_FeatureZoom;
      this.DC_Zin2.ContextMenu = SMI_FeatureZoom;
      this.DC_Zout2.ContextMenu = SMI_FeatureZoom;

      this.PNStrip_Number.ContextMenu = SMI_PNSTRIP_Number_RightClick;
      this.PNStrip_Logo.ContextMenu = SMI_LOGO_RightClick;
      this.TopStrip_Logo.ContextMenu = SMI_LOGO_RightClick;
      this.TB_1.ContextMenu = SMI_TablesButt_RightClick;

      penmapcore.net.primitives.diagnostic("MainWindow startup 11 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      penmapcore.net.primitives.diagnostic("MainWindow startup 12 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      this.BackColor = penmapcore.net.ourstyles.BarRGB;

      penmapcore.net.primitives.diagnostic("MainWindow startup 13 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();
      // The interface object is built only after InitializeComponent because it takes CanvasPanel,
      // TopStrip and the current auto-scale dimensions. Every later pm_interface call in this
      // constructor relies on it.
      pm_interface =
        new penmapcore.net.intaface(this, this.CanvasPanel, this.TopStrip, this.CurrentAutoScaleDimensions);

      penmapcore.net.primitives.diagnostic("MainWindow startup 14 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      codecommentmode = 0;

      if (!(penmapcore.net.@global.thestore.pointsystem == null))
      {
        codecommentmode = 0;
      }
      Update_PNStrip_Comment_Icon();
      // These handlers are attached before firstload and the startup dispatch run, so events the
      // interface raises during those steps reach this form.
      pm_interface.ESChange_Event += new penmapcore.net.intaface.ESChange_EventHandler(intaface_ESChange_Event);
      pm_interface.MainWinProgressSet += new penmapcore.net.intaface.MainWinProgressSetHandler(pm_interface_MainWinProgressSet);
      pm_interface.LatchButton_Event += new penmapcore.net.intaface.LatchButton_EventHandler(pm_interface_LatchButton_Event);
      pm_interface.ButtonText_Event +=new penmapcore.net.intaface.ButtonText_EventHandler(pm_interface_ButtonText_Event);

      pm_interface.EnableButton_Event +=new penmapcore.net.intaface.EnableButton_EventHandler(pm_interface_EnableButton_Event);
      pm_interface.TopSelectionEnable_Event+=new penmapcore.net.intaface.TopSelectionEnable_EventHandler(pm_interface_TopSelectionEnable_Event);

      pm_interface.TotStnStateEvent+= new penmapcore.net.intaface.TotalStationStateHandler(pm_interface_TotStnStateEvent);
      pm_interface.RoverAntHtChangedEvent += new penmapcore.net.intaface.AntHtChangedEventHandler(pm_interface_AntHtChangedEvent);

      pm_interface.MainModalStateEvent += new penmapcore.net.intaface.MainModalStateHandler(pm_interface_MainModalStateEvent);
      pm_interface.MainModalEnableEvent += new penmapcore.net.intaface.MainModalEnableHandler(pm_interface_MainModalEnableEvent);
      pm_interface.MainModalEnsureEvent += new penmapcore.net.intaface.MainModalEnsureHandler(pm_interface_MainModalEnsureEvent);

      pm_interface.NTRIPstreamWanted_Event += new penmapcore.net.intaface.NTRIPstreamWanted_EventHandler(pm_interface_NTRIPstreamWanted_Event);
      pm_interface.RADIOchannelstreamWanted_Event += new penmapcore.net.intaface.RADIOchannelstreamWanted_EventHandler(pm_interface_RADIOchannelstreamWanted_Event);
      pm_interface.GSMParameterWanted_Event += new penmapcore.net.intaface.GSMParameterWanted_EventHandler(pm_interface_GSMParameterWanted_Event);
      pm_interface.SBASParameterWanted_Event += new penmapcore.net.intaface.SBASParameterWanted_EventHandler(pm_interface_SBASParameterWanted_Event);
      pm_interface.RTXParameterWanted_Event += new penmapcore.net.intaface.RTXParameterWanted_EventHandler(pm_interface_RTXParameterWanted_Event);
      pm_interface.StakeoutAccept_Event += new penmapcore.net.intaface.StakeoutAcceptEventHandler(pm_interface_StakeoutAccept_Event);
      pm_interface.GeneralSignal_Event += new penmapcore.net.intaface.GeneralSignalEventHandler(pm_interface_GeneralSignal_Event);
      pm_interface.GeneralSignalPlus_Event += new penmapcore.net.intaface.GeneralSignalPlusEventHandler(pm_interface_GeneralSignalPlus_Event);
      pm_interface.NewSensorEvent += new penmapcore.net.intaface.NewSensorEventHandler(pm_interface_NewSensorEvent);
      pm_interface.MouseDownIdleEvent += new penmapcore.net.intaface.MouseDownIdleEventHandler(pm_interface_MouseDownIdleEvent);
      pm_interface.MouseCoordEvent += new penmapcore.net.intaface.MouseCoordEventHandler(pm_interface_MouseCoordEvent);
      pm_interface.MouseUpEvent += new penmapcore.net.intaface.MouseUpEventHandler(pm_interface_MouseUpEvent);
      pm_interface.PrismOffsetChangedEvent += new penmapcore.net.intaface.SignalPrismOffsetChanged(pm_interface_PrismOffsetChanged_Event);

      

      pm_interface.SendCoords += new penmapcore.net.intaface.SendCoordsEventHandler(pm_interface_SendCoords);
     
      // The scale multipliers come from the form's auto-scale dimensions;
      // pm_interface.multipliers.Height is read later to size the sculpt effect.
      GalsaNor.SOL_global.SetMultipliers(CurrentAutoScaleDimensions);

      // The diagnostics output is opened and written to only when the interface allows it.
      if (pm_interface.AllowDiag())
      {
        pm_interface.Opendiag();
        pm_interface.WriteDiag("Starting");
      }

      penmapcore.net.primitives.diagnostic("MainWindow startup 15 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      // Assigning each property to itself runs its setter with the current value, now that both
      // the form and the interface exist.
      pm_interface.HibernateMode = pm_interface.HibernateMode;
      pm_interface.MaxiMode = pm_interface.MaxiMode;

      // BIS holds the shared icon store; every GetImageFromNameIfAvailable call below looks up an
      // image by name in it.
      BIS = penmapcore.net.@global.ButtonIconStore;

      populateGPSiconStore();
      populateGNSSCalibrationIconStore();

      penmapcore.net.primitives.diagnostic("MainWindow startup 16 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      pm_interface.SendGeneralSignal(this, penmapcore.net.GeneralSignal.clearcoordcallbacks);
      // The sculpt effect is switched off, with length 0, while button images are assigned, and
      // switched on again once they are set.
      CanvasPanel.SetChildrenDilution(3);  // for plotting etc

      CanvasPanel.SetChildrenSculptLen(0);
      CanvasPanel.SetChildrenSculpt(false);
      CanvasPanel.SetChildrenSculptBold(false);

      this.BI_T_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
      this.BI_T_CANCEL.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
      this.BN_T_SELECT.ContentAlign = HorizontalAlignment.Left;
      this.BN_T_SELECT.image = BIS.GetImageFromNameIfAvailable("#QUESTION");

      TopStrip_battery.Image = BIS.GetImageFromNameIfAvailable("#B_BAT50");
      TopStrip_VRS.Image = BIS.GetImageFromNameIfAvailable("#B_NOVRS");
      TopStrip_Logo.Image = BIS.GetImageFromNameIfAvailable("#B_LOGO");
      TopStrip_2D3D.Image = BIS.GetImageFromNameIfAvailable("#B_3D");
      SelectDeviceIcons(HtDisplayMode.unset);

      this.PNStrip_Comment.image = BIS.GetImageFromNameIfAvailable("#B_PENCIL");
      this.PNStrip_Comment.ContextMenu = SMI_PNSTRIP_Comment_RightClick;
      this.PNStrip_Logo.Image = BIS.GetImageFromNameIfAvailable("#B_LOGO");

      //MB_OK,MB_CANCEL,MB_PROGRESS
      this.MB_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
      this.MB_CANCEL.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
      this.MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_50");

      this.UR_UNDO.image = BIS.GetImageFromNameIfAvailable("#UR_UNDO");
      this.UR_REDO.image = BIS.GetImageFromNameIfAvailable("#UR_REDO");

      // The sculpt length scales with the display, and the cast truncates: a multipliers.Height of
      // 1.5 gives (int)6.0 = 6, and 1.3 gives (int)5.2 = 5.
      CanvasPanel.SetChildrenSculptLen((int)(4.0f * pm_interface.multipliers.Height));
      CanvasPanel.SetChildrenSculpt(true);
      CanvasPanel.SetChildrenSculptBold(false);
      this.SetMainButtons(penmapcore.net.MainButtonMode.normal);

      this.BO_Stakeout.ButtonFunction = (int)penmapcore.net.OT_ButtonFunction.button;
      this.BN_Stakeout.ButtonFunction = (int)penmapcore.net.OT_ButtonFunction.button;
      this.BN_Stakeout.ContentAlign = HorizontalAlignment.Left;
      this.BN_Stakeout.image = GetImageFromMButtonType(penmapcore.net.M_buttonbarfunc.enter);
      

      // Layout runs before AdjustMainForAspect and before the top buttons are set; ResizeButtons
      // runs again after the startup dispatch.
      ResizeButtons();

      AdjustMainForAspect();
      SetTopButtons(penmapcore.net.TopButtonMode.normal);
      SetMB_Process(false, false, false);
      update_AntHt_display();
      UpdateBatteryDisplay();

      ShowTopstripGPS(false, true);
      // The splash closes after layout and before the password check. Focus plus DoEvents
      // processes pending window messages so the main form comes forward.
      if (!(fsplash == null))
      {
        fsplash.CloseSplashScreen();
        penmapcore.net.@global.fsplash = null;


        this.Focus();
        System.Windows.Forms.Application.DoEvents();
      }

      validate();
      penmapcore.net.intaface.housekeeping();

      // For the educational model, the dealer and days-left texts are set from remdemodays. A
      // result of 0 gives the expired text, 1 gives "1 " plus the singular text, and 7 gives "7 "
      // plus the plural text. A negative value leaves an empty string.
      if (penmapcore.net.intaface.currentmodel == penmapcore.net.intaface.model.educational)
      {
        penmapcore.net.intaface.DealerVersionString = AATools.GetTrText("_gl_dealerversion", "Educational license");
        int days = penmapcore.net.intaface.remdemodays(365);

        if (days == 0)
        {
          penmapcore.net.intaface.DaysRemainString = AATools.GetTrText("_gl_Expired");
        }
        else if(days == 1)
        {
          penmapcore.net.intaface.DaysRemainString = "1 " + AATools.GetTrText("_gl_dayrem");
        }
        else if(days > 1)
        {
          penmapcore.net.intaface.DaysRemainString = days.ToString() + " " + AATools.GetTrText("_gl_daysrem");
        }
        else
        {
          penmapcore.net.intaface.DaysRemainString = "";
        }
      }
      
      // Records MB_1's height as laid out at this point.
      penmapcore.net.intaface.TbHeight = MB_1.Height;

      // This thread timer calls PokeDeviceToKeepAwake at once (due time 0) and then every 50,000
      // ms, on a thread-pool thread rather than the UI thread.
      preventSleepTimer = new System.Threading.Timer(PokeDeviceToKeepAwake, null, 0, 50000);
      penmapcore.net.primitives.diagnostic("MainWindow startup 17 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

        FirstUseSequence();

      // This Windows Forms timer ticks on the UI thread every 5 seconds; it is enabled only after
      // its handler is attached.
      statustimer = new System.Windows.Forms.Timer();
      statustimer.Enabled = false;
      statustimer.Interval = 5000;
      statustimer.Tick += new EventHandler(statustimer_Tick);
      statustimer.Enabled = true;


      // messagetimer and idleclicktimer are created disabled; idleclicktimer gets its handler only
      // after the password check passes.
      messagetimer = new System.Windows.Forms.Timer();
      messagetimer.Enabled = false;

      idleclicktimer = new System.Windows.Forms.Timer();

      penmapcore.net.primitives.diagnostic("MainWindow startup 18 " + (DateTime.Now - t0).TotalSeconds);
      DalroRo.PM_SpinnerBox.UpdateBox();

      {
        bool passok = false;
        // VerifyPassword is tried up to five times, stopping at the first success. If all five
        // fail, the form hides, closes and returns, so nothing after this point runs, including
        // the start dispatch and the final redraw.
        for(int i=0;i<5;i++)
        {
          if( penmapcore.net.primitives.VerifyPassword(pm_interface))
          {
            passok = true;
            break;
          }
        }

        if (!(passok))
        {
          this.Hide();
          this.Close();
          return;
        }

        this.WindowState = FormWindowState.Maximized;

        // startmode is reset to 0 and remembered in trystartmode, so any argument pattern not
        // matched below leaves it at 0.
        penmapcore.net.@global.startmode = 0;

        int trystartmode = penmapcore.net.@global.startmode;
        // A single argument is treated as a command-line file, with startmode 2. Exactly two
        // arguments with /P, or two or more with /O, open args[1]; two or more with /C start a new
        // job. Example: {"/O","a.job","x"} opens a.job, while {"/P","a.job","x"} falls through to
        // the last branch.
        if (args.Length == 1)
        {
          penmapcore.net.@global.startmode = 2;
          penmapcore.net.@global.startname = args[0];
          startMode = StartUp.StartMode.CommandLine;
        }
        else if (args.Length == 2 && args[0].ToUpper() == "/P")
        {
          startMode = StartUp.StartMode.LaunchpadOpen;
          startOpenFile = args[1];
        }
        else if (args.Length >= 2 && args[0].ToUpper() == "/O")
        {
          startMode = StartUp.StartMode.LaunchpadOpen;
          startOpenFile = args[1];
        }
        else if (args.Length >= 2 && args[0].ToUpper() == "/C")
        {
          startMode = StartUp.StartMode.LaunchpadNew;
          startOpenFile = "";
        }
        else
        {
          penmapcore.net.@global.startmode = trystartmode;
        }


        idleclicktimer.Enabled = false;
        idleclicktimer.Tick += new EventHandler(idleclicktimer_Tick);

        // Code definitions are cleared and then reloaded from codes_PMSOF.txt in the config folder
        // before firstload runs.
        pm_interface.st.ClearESDEFS();
        pm_interface.st.LoadNamedSOF_ESDEFS("codes_PMSOF.txt", PE_folders.Folder_Configfiles);

        penmapcore.net.primitives.diagnostic("MainWindow startup 19 " + (DateTime.Now - t0).TotalSeconds);
        DalroRo.PM_SpinnerBox.UpdateBox();

        // The handlers below are attached after firstload, so none of these events raised during
        // firstload reaches this form.
        pm_interface.firstload();
        penmapcore.net.primitives.diagnostic("MainWindow startup 20 " + (DateTime.Now - t0).TotalSeconds);
        DalroRo.PM_SpinnerBox.UpdateBox();
        pm_interface.RefreshStripEvent += new penmapcore.net.intaface.RefreshStripEventHandler(pm_interface_RefreshStripEvent);
        pm_interface.GPSrunningEvent += new penmapcore.net.intaface.GPSrunningEventHandler(pm_interface_GPSrunningEvent);
        pm_interface.TSResectionEvent += new penmapcore.net.intaface.TSResectionEventHandler(pm_interface_TSResectionEvent);
        pm_interface.TopMessageEvent += new penmapcore.net.intaface.TopMessageStripEvent(pm_interface_TopMessageEvent);
        pm_interface.GISpresentEvent += new penmapcore.net.intaface.GISpresentEventHandler(pm_interface_GISpresentEvent);
        pm_interface.RedrawForceEvent += new penmapcore.net.intaface.RedrawForceEventHandler(pm_interface_RedrawForceEvent);
        pm_interface.GPSButtonOffEvent += new penmapcore.net.intaface.GPSButtonOffEventHandler(pm_interface_GPSButtonOffEvent);
        pm_interface.GPSStartEvent += new penmapcore.net.intaface.GPSStartEventHandler(pm_interface_GPSStartEvent);
        pm_interface.PointNumberUpdate_Event += new penmapcore.net.intaface.PointNumberEventHandler(pm_interface_PointNumberUpdate_Event);
        pm_interface.TSrunningEvent+= new penmapcore.net.intaface.TSrunningEventHandler(pm_interface_TSrunningEvent);
        penmapcore.net.primitives.diagnostic("MainWindow startup 21 " + (DateTime.Now - t0).TotalSeconds);
        DalroRo.PM_SpinnerBox.UpdateBox();
        

        // Mode 1 starts the new-job picker straight away. Mode 5 opens the named file once loading
        // is done. With no start option the interactive start-up picker is shown.
        // Backups an autosave left (the last session did not end cleanly) are offered first, to a
        // start from the launcher too; not loading one goes on with the start asked for.
        backups = penmapcore.net.primitives.ReadTextListFromFile(penmapcore.net.primitives.backuplistname);
        // A command-line start skips the backup offer even when backups exist. With a single
        // backup listed, BackupTitle(1) returns "", so the second choice is offered with an empty
        // title.
        if (backups.Count > 0 && startMode != StartUp.StartMode.CommandLine)
        {
          // The launcher's "opening" spinner would cover the choice.
          DalroRo.PM_SpinnerBox.Stop();
          RestorePick(this, BackupTitle(0), BackupTitle(1));
        }
        else if (startMode == StartUp.StartMode.LaunchpadNew)
        {
          int mode = 1;// 1= just do it

          StartUpPicker_Event(this, new penmapcore.net.MultiPurposeEventArgs(true, mode));
        }
        else if (startMode == StartUp.StartMode.LaunchpadOpen)
        {
          int mode = 5;// 5 do it after load

          StartUpPicker_Event(this, new penmapcore.net.MultiPurposeEventArgs(true, mode, startOpenFile));
        }
        else if (startMode == StartUp.StartMode.CommandLine)
        {
          // The command-line file is passed as startOpenFile with the same after-load mode that /O
          // and /P use.
          int mode = 5;
          startOpenFile = args[0];
          StartUpPicker_Event(this, new penmapcore.net.MultiPurposeEventArgs(true, mode, startOpenFile));
        }
        else
        {
          // No start option was matched, so the interactive start-up picker is shown.
          StartUpPick(this);

        }
        penmapcore.net.primitives.diagnostic("MainWindow startup 22 " + (DateTime.Now - t0).TotalSeconds);
        DalroRo.PM_SpinnerBox.UpdateBox();
      }

      // Runs only when a point system is loaded and it supports notes. A codecommentmode of 1 to 3
      // shows the note with that number; any other value shows the code, with 4 passed as the last
      // argument.
      if (!(penmapcore.net.@global.thestore.pointsystem == null) && penmapcore.net.@global.thestore.pointsystem.supportsCodePlus3Notes)
      {
        if (codecommentmode == 1)
        {
          UpdatePNDisplay(penmapcore.net.@global.thestore.pointsystem.getdisplaystrip(-1), penmapcore.net.@global.thestore.pointsystem.GetNote(1, -1), codecommentmode, 1);
        }
        else if (codecommentmode == 2)
        {
          UpdatePNDisplay(penmapcore.net.@global.thestore.pointsystem.getdisplaystrip(-1), penmapcore.net.@global.thestore.pointsystem.GetNote(2, -1), codecommentmode, 2);
        }
        else if (codecommentmode == 3)
        {
          UpdatePNDisplay(penmapcore.net.@global.thestore.pointsystem.getdisplaystrip(-1), penmapcore.net.@global.thestore.pointsystem.GetNote(3, -1), codecommentmode, 3);
        }
        else
        {
          UpdatePNDisplay(penmapcore.net.@global.thestore.pointsystem.getdisplaystrip(-1), penmapcore.net.@global.thestore.pointsystem.GetCode(-1), codecommentmode, 4);
        }
      }
      // Buttons are resized again after the startup dispatch, before the upper strip, polar mode
      // and bilateration mode are set.
      ResizeButtons();
      SetUpperStripDisplay();

      SetPolarMode();
      SetBilaterationMode();

      // Right-clicks on CanvasPanel are routed through CanvasPanel_ContextMenuIntercept.
      CP_RightClick = new SOL_contextMenuIntercept(CanvasPanel_ContextMenuIntercept, CanvasPanel);
      SetCanvasContextMenu(true);

      pm_interface.MainbuttonHeight = MainbuttonHeight;
      pm_interface.TopbuttonHeight = TopbuttonHeight;

      // BottomBarRect spans the full form width at MB_1's top and height, measured after the final
      // resize.
      penmapcore.net.intaface.BottomBarRect = new System.Drawing.Rectangle(this.Left, MB_1.Top, this.Width, MB_1.Height);

      pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.applystyle, 3);

      // The cursor is reset to the default once all startup work above has finished.
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;


      penmapcore.net.primitives.diagnostic("MainWindow startup Done " + (DateTime.Now - t0).TotalSeconds);
    }

    void SetFeatButAvailability()
    {
    }

    /// <summary>
    /// The name a backup is offered under: its survey's, else the backup's; "" past the list.
    /// </summary>
    string BackupTitle(int i)
    {
      // An index past the end of the list gives "", so a missing second backup yields an empty
      // title.
      if (i >= backups.Count) return "";
      System.Collections.Generic.List<string> parts = penmapcore.net.primitives.SplitLineTextAtBar(backups[i]);
      // The second part is used when it is present and non-empty, otherwise the first; the folder
      // and extension are then removed. Example: parts ["bk1.dat","site.job"] give "site", while
      // ["bk1.dat"] or ["bk1.dat",""] give "bk1".
      return penmapcore.net.SafePath.GetFileNameWithoutExtension(parts.Count > 1 && parts[1] != "" ? parts[1] : parts[0]);
    }

  }
}
