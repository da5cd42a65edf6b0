/*
 * Keeps the main window's GNSS status indicators and button bar in step with receiver state, and
 * handles a group of menu, swipe and timer events. Every Change* method may be called from any
 * thread: it re-invokes itself on the UI thread through a matching delegate, then works on form
 * state only there. The button updaters rebuild an entry's bitmap and text in MainModal, MainStake
 * or MainCollect and push the result to one of the numbered buttons. Several cache the last
 * reported value (satcount, calcount, calcountTarget) and skip the redraw when it is unchanged.
 * ChangeTopStripDisplay and ChangeTopStripFixtype both write clicklabel_quality, so whichever runs
 * last sets the text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DALNEDOR_GUItools;
using GalsaNor;
using PEFolders;
using Microsoft.WindowsCE.Forms;
using penmapcore.net;

namespace galnevex
{
  public partial class MainWindow : AAForm
  {
    /// <summary>
    /// Delegate with the same signature as ChangeBaseCorrButton, so Invoke can replay the call on
    /// the UI thread with the boxed stream type.
    /// </summary>
    private delegate void ChangeBaseCorrButtonCallback(streamtype corrStream);
    public void ChangeBaseCorrButton(streamtype corrStream)
    {
      // A caller on a worker thread is marshalled to the UI thread and returns at once; Invoke
      // blocks that caller until the UI thread has run the update.
      if (this.InvokeRequired)
      {
        ChangeBaseCorrButtonCallback d = new ChangeBaseCorrButtonCallback(ChangeBaseCorrButton);
        this.Invoke(d, new object[] { corrStream });
        return;
      }
      // The button bar is only touched in collectbase mode; in any other mode the method does
      // nothing.
      int n = -1;
      switch (global.mainButtonMode)
      {
        case MainButtonMode.collectbase:
          // n counts only the entries that are not correction buttons, so for the first correction
          // entry it equals that entry's position. Example: entries [A, B, CMR, C] reach the CMR
          // entry with n = 2, and MB_3 is updated.
          n = 0;
          foreach (MainButtonContent mbc in MainModal)
          {
            // Any of the four correction functions is treated as the same slot, so the slot can be
            // switched from one stream type to another repeatedly.
            bool repeat = false;
            switch (mbc.Function)
            {
              case M_buttonbarfunc.edxgpscorrect:
              case M_buttonbarfunc.CMR:
              case M_buttonbarfunc.RTCM3TAB:
              case M_buttonbarfunc.RTCM3:
                repeat = true;
                break;
              default:
                ++n;
                break;
            }
            if (repeat)
            {
              // The cached bitmap is released before the new image is fetched for the function
              // that was just chosen.
              mbc.BitMap = null;
              switch (corrStream)
              {
                case streamtype.CMR:
                  mbc.Function = M_buttonbarfunc.CMR;
                  break;
                case streamtype.RTCM3:
                  mbc.Function = M_buttonbarfunc.RTCM3;
                  break;
                case streamtype.RTCM30TAB:
                  mbc.Function = M_buttonbarfunc.RTCM3TAB;
                  break;
                default:
                  mbc.Function = M_buttonbarfunc.edxgpscorrect;
                  break;
              }
              mbc.BitMap = (Bitmap)GetImageFromMButtonType(mbc.Function);
              // Positions 0 to 7 map to MB_1 to MB_8; a larger n updates the entry but no button.
              switch (n)
              {
                case 0:
                  MB_1.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                  break;
                case 1:
                  MB_2.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                  break;
                case 2:
                  MB_3.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                  break;
                case 3:
                  MB_4.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                  break;
                case 4:
                  MB_5.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                  break;
                case 5:
                  MB_6.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                  break;
                case 6:
                  MB_7.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                  break;
                case 7:
                  MB_8.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                  break;
              }
            }
          }
          break;
      }
      return;
    }
    
    /// <summary>
    /// Delegate used to replay ChangeSatButton on the UI thread with the satellite count.
    /// </summary>
    private delegate void ChangeSatButtonCallback(int count);

    public void ChangeSatButton(int count)
    {
      if (this.InvokeRequired)
      {
        ChangeSatButtonCallback d = new ChangeSatButtonCallback(ChangeSatButton);
        this.Invoke(d, new object[] { count });
        return;
      }

      // countage is post-incremented on every call. Once its value before the increment exceeds 5
      // (the seventh call after it was reset to 0), satcount is set to 99 so that the next
      // differing count forces a redraw even if the receiver keeps reporting the same value.
      if (countage++ > 5)
      {
        satcount= 99;  // considered stale - eg no VRS so force reset
        countage = 0;
      }

      // A count of -1 always forces a redraw; otherwise nothing happens unless the count differs
      // from the cached one.
      if ((count==-1) || (count!=satcount))
      {
        satcount = count;
        switch (global.mainButtonMode)
        {
          case MainButtonMode.fieldwork:
            // In fieldwork mode every gpsstatus entry in MainStake is pushed to MB_N2, and its
            // text colour is forced back to black.
            foreach (MainButtonContent mbc in MainStake) 
            {
              if (mbc.Function == M_buttonbarfunc.gpsstatus)
              {
                mbc.BitMap = null;
                mbc.BitMap = (Bitmap)GetImageFromMButtonType(M_buttonbarfunc.gpsstatus);
                mbc.Text = GetTextFromMButtonType(M_buttonbarfunc.gpsstatus);
                MB_N2.image =(Image)mbc.BitMap;
                MB_N2.Text = mbc.Text;
                MB_N2.ForeColor = Color.Black;
                MB_N2.Refresh();
              }
            }
            break;
          case MainButtonMode.path:
          case MainButtonMode.traverse:
          case MainButtonMode.collectclassic:
          case MainButtonMode.collectrover1:
          case MainButtonMode.collectrover2:
            // satcount has just been set to count, so this test passes only when -1 was reported
            // or an integrated survey is active; any other count in these modes is cached but not
            // drawn.
            if ((satcount==-1)||(pm_interface.IntegratedSurveyActive))
            {
              foreach (MainButtonContent mbc in MainCollect)
              {
                if (mbc.Function == M_buttonbarfunc.gpsstatus)
                {
                  mbc.BitMap = null;
                  mbc.BitMap = (Bitmap)GetImageFromMButtonType(M_buttonbarfunc.gpsstatus);
                  mbc.Text = GetTextFromMButtonType(M_buttonbarfunc.gpsstatus);
                  // GPSbuttonIndex picks which of MB_1 to MB_8 shows the status; an index outside
                  // 0 to 7 updates the entry only.
                  switch (GPSbuttonIndex)
                  {
                    case 0:
                      MB_1.image = (Image)mbc.BitMap;
                      MB_1.Text = mbc.Text;
                      MB_1.Refresh();
                      break;
                    case 1:
                      MB_2.image = (Image)mbc.BitMap;
                      MB_2.Text = mbc.Text;
                      MB_2.Refresh();
                      break;
                    case 2:
                      MB_3.image = (Image)mbc.BitMap;
                      MB_3.Text = mbc.Text;
                      MB_3.Refresh();
                      break;
                    case 3:
                      MB_4.image = (Image)mbc.BitMap;
                      MB_4.Text = mbc.Text;
                      MB_4.Refresh();
                      break;
                    case 4:
                      MB_5.image = (Image)mbc.BitMap;
                      MB_5.Text = mbc.Text;
                      MB_5.Refresh();
                      break;
                    case 5:
                      MB_6.image = (Image)mbc.BitMap;
                      MB_6.Text = mbc.Text;
                      MB_6.Refresh();
                      break;
                    case 6:
                      MB_7.image = (Image)mbc.BitMap;
                      MB_7.Text = mbc.Text;
                      MB_7.Refresh();
                      break;
                    case 7:
                      MB_8.image = (Image)mbc.BitMap;
                      MB_8.Text = mbc.Text;
                      MB_8.Refresh();
                      break;
                  }
                  // Leaves the foreach after the first gpsstatus entry, so later duplicates are
                  // not redrawn.
                  break;
                }
              }
            }
            break;
          case MainButtonMode.collectbase:
          case MainButtonMode.basedynamic:
          case MainButtonMode.baseprocessing:
            // Base modes redraw on every changed count, with no integrated-survey condition.
            foreach (MainButtonContent mbc in MainCollect)
            {
              if (mbc.Function == M_buttonbarfunc.gpsstatus)
              {
                mbc.BitMap = null;
                mbc.BitMap = (Bitmap)GetImageFromMButtonType(mbc.Function);
                mbc.Text = GetTextFromMButtonType(mbc.Function);
                switch (GPSbuttonIndex)
                {
                  case 0:
                    MB_1.image = (Image)mbc.BitMap;
                    MB_1.Text = mbc.Text;
                    MB_1.Refresh();
                    break;
                  case 1:
                    MB_2.image = (Image)mbc.BitMap;
                    MB_2.Text = mbc.Text;
                    MB_2.Refresh();
                    break;
                  case 2:
                    MB_3.image = (Image)mbc.BitMap;
                    MB_3.Text = mbc.Text;
                    MB_3.Refresh();
                    break;
                  case 3:
                    MB_4.image = (Image)mbc.BitMap;
                    MB_4.Text = mbc.Text;
                    MB_4.Refresh();
                    break;
                  case 4:
                    MB_5.image = (Image)mbc.BitMap;
                    MB_5.Text = mbc.Text;
                    MB_5.Refresh();
                    break;
                  case 5:
                    MB_6.image = (Image)mbc.BitMap;
                    MB_6.Text = mbc.Text;
                    MB_6.Refresh();
                    break;
                  case 6:
                    MB_7.image = (Image)mbc.BitMap;
                    MB_7.Text = mbc.Text;
                    MB_7.Refresh();
                    break;
                  case 7:
                    MB_8.image = (Image)mbc.BitMap;
                    MB_8.Text = mbc.Text;
                    MB_8.Refresh();
                    break;
                }
                break;
              }
            }
            break;
        }
      }
      return;
    }
    
    /// <summary>
    /// Delegate used to replay ChangeCalibrationButton on the UI thread.
    /// </summary>
    private delegate void ChangeCalibrationButtonCallback(int count);
    public void ChangeCalibrationButton(int count)
    {
      if (this.InvokeRequired)
      {
        ChangeCalibrationButtonCallback d = new ChangeCalibrationButtonCallback(ChangeCalibrationButton);
        this.Invoke(d, new object[] { count });
        return;
      }
      // Skips all work when the calibration count matches the cached calcount.
      if (count != calcount)
      {
        calcount = count;
        // n is the zero-based position in MainModal; it is incremented after each non-matching
        // entry, so a cal or calpc entry at index 3 updates MB_4.
        int n = 0;
        foreach (MainButtonContent mbc in MainModal)
        {
          if ((mbc.Function == M_buttonbarfunc.cal) || (mbc.Function == M_buttonbarfunc.calpc))
          {
            mbc.BitMap = null;
            mbc.BitMap = (Bitmap)GetImageFromMButtonType(mbc.Function);
            mbc.Text = GetTextFromMButtonType(mbc.Function);
            switch (n)
            {
              case 0:
                MB_1.image = (Image)mbc.BitMap;
                MB_1.Text = mbc.Text;
                MB_1.Refresh();
                break;
              case 1:
                MB_2.image = (Image)mbc.BitMap;
                MB_2.Text = mbc.Text;
                MB_2.Refresh();
                break;
              case 2:
                MB_3.image = (Image)mbc.BitMap;
                MB_3.Text = mbc.Text;
                MB_3.Refresh();
                break;
              case 3:
                MB_4.image = (Image)mbc.BitMap;
                MB_4.Text = mbc.Text;
                MB_4.Refresh();
                break;
              case 4:
                MB_5.image = (Image)mbc.BitMap;
                MB_5.Text = mbc.Text;
                MB_5.Refresh();
                break;
              case 5:
                MB_6.image = (Image)mbc.BitMap;
                MB_6.Text = mbc.Text;
                MB_6.Refresh();
                break;
              case 6:
                MB_7.image = (Image)mbc.BitMap;
                MB_7.Text = mbc.Text;
                MB_7.Refresh();
                break;
              case 7:
                MB_8.image = (Image)mbc.BitMap;
                MB_8.Text = mbc.Text;
                MB_8.Refresh();
                break;
            }
            // Only the first cal or calpc entry is redrawn; the loop stops there.
            break;
          }
          ++n;
        }
      }
      return;
    }
    
    /// <summary>
    /// Delegate used to replay ChangeCalibrationTargetButton on the UI thread.
    /// </summary>
    private delegate void ChangeCalibrationTargetButtonCallback(int count);
    public void ChangeCalibrationTargetButton(int count)
    {
      if (this.InvokeRequired)
      {
        ChangeCalibrationTargetButtonCallback d = new ChangeCalibrationTargetButtonCallback(ChangeCalibrationTargetButton);
        this.Invoke(d, new object[] { count });
        return;
      }
      // calcountTarget is cached separately from calcount, so target and ordinary calibration
      // updates never suppress each other.
      if (count != calcountTarget)
      {
        calcountTarget = count;
        int n = 0;
        foreach (MainButtonContent mbc in MainModal)
        {
          if (mbc.Function == M_buttonbarfunc.caltarg)
          {
            mbc.BitMap = null;
            mbc.BitMap = (Bitmap)GetImageFromMButtonType(mbc.Function);
            mbc.Text = GetTextFromMButtonType(mbc.Function);
            switch (n)
            {
              case 0:
                MB_1.image = (Image)mbc.BitMap;
                MB_1.Text = mbc.Text;
                MB_1.Refresh();
                break;
              case 1:
                MB_2.image = (Image)mbc.BitMap;
                MB_2.Text = mbc.Text;
                MB_2.Refresh();
                break;
              case 2:
                MB_3.image = (Image)mbc.BitMap;
                MB_3.Text = mbc.Text;
                MB_3.Refresh();
                break;
              case 3:
                MB_4.image = (Image)mbc.BitMap;
                MB_4.Text = mbc.Text;
                MB_4.Refresh();
                break;
              case 4:
                MB_5.image = (Image)mbc.BitMap;
                MB_5.Text = mbc.Text;
                MB_5.Refresh();
                break;
              case 5:
                MB_6.image = (Image)mbc.BitMap;
                MB_6.Text = mbc.Text;
                MB_6.Refresh();
                break;
              case 6:
                MB_7.image = (Image)mbc.BitMap;
                MB_7.Text = mbc.Text;
                MB_7.Refresh();
                break;
              case 7:
                MB_8.image = (Image)mbc.BitMap;
                MB_8.Text = mbc.Text;
                MB_8.Refresh();
                break;
            }
            break;
          }
          ++n;
        }
      }
      return;
    }


    /// <summary>
    /// Delegate used to replay ChangeTopStripDisplay on the UI thread with the value and its
    /// display kind.
    /// </summary>
    private delegate void ChangeTopStripDisplayCallback(double quantity, GPS_Display_config disptype);
    public void ChangeTopStripDisplay(double quantity, GPS_Display_config disptype)
    {
      if (this.InvokeRequired)
      {
        ChangeTopStripDisplayCallback d = new ChangeTopStripDisplayCallback(ChangeTopStripDisplay);
        this.Invoke(d, new object[] { quantity, disptype });
        return;
      }
      string s;
      // The reported quantity is shown only in GPS height display mode or during an integrated
      // survey; otherwise the label shows store.theoht formatted as a distance.
      if ((HtDisp==HtDisplayMode.gps)||(pm_interface.IntegratedSurveyActive))
      {
        switch (disptype)
        {
        case GPS_Display_config.VRtiltDistance:
          // Tilt distances at or below 0.00001 or at or above 100 are shown as dashes. Example:
          // 0.25 is passed to DisplayDistance in the current unit, while 150 shows "--.---".
          if ((quantity <= 0.00001) || (quantity >= 100.0))
            s = "--.---";
          else
            primitives.DisplayDistance((double)quantity, out s, global.distanceunit);       // no '/'
          clicklabel_quality.Text = s;
          break;
        case GPS_Display_config.HorzStDev:
          // Invariant formatting keeps the decimal point whatever the device culture; 0.47 with F1
          // shows "(H) 0.5".
          clicklabel_quality.Text = @"(H) " + quantity.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo);
          break;
        case GPS_Display_config.VertStDev:
          clicklabel_quality.Text = @"(P) " + quantity.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo);
          break;
        case GPS_Display_config.AGE:
        case GPS_Display_config.PDOP:
          // AGE and PDOP share two-decimal formatting, for example 1.234 shows "1.23".
          clicklabel_quality.Text = quantity.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo);
          break;
        case GPS_Display_config.EllipseAxes:
          // Values above 9999999998 are shown as "S:XXXXX" instead of the number.
          if (quantity > 9999999998.0)
            clicklabel_quality.Text = "S:XXXXX";
          else
            clicklabel_quality.Text = @"S:" + quantity.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo);     // eg S:0.51 (semi-major Axis)
        break;
      }
      }
      else
      {
        primitives.DisplayDistance(store.theoht, out s, global.distanceunit);       // no '/'
        clicklabel_quality.Text = s;
      }
      
      // A disptype with no case leaves the text unchanged, but the label is still refreshed.
      this.clicklabel_quality.Refresh();
    }


    /// <summary>
    /// Delegate used to replay ChangeTopStripFixtype on the UI thread.
    /// </summary>
    private delegate void ChangeTopStripFixtypeCallback(gpsquality fixqual, int fixtype);
    public void ChangeTopStripFixtype(gpsquality fixqual, int fixtype)
    {
      if (this.InvokeRequired)
      {
        ChangeTopStripFixtypeCallback d = new ChangeTopStripFixtypeCallback(ChangeTopStripFixtype);
        this.Invoke(d, new object[] { fixqual, fixtype });
        return;
      }
      // The text for an unknown fix is the default; qualities with no case, and fixedL5only, keep
      // it.
      string s = AATools.GetTrText("_gl_Unknown");
      switch (fixqual)
      {
        case gpsquality.gpsqualit_single:
          s = AATools.GetTrText("_gpsqual_9");
          break;
        case gpsquality.gpsqualit_float:
          s = AATools.GetTrText("_gpsqual_13");
          break;
        case gpsquality.gpsqualit_fixedhlh:
          s = AATools.GetTrText("_gpsqual_12");
          break;
        case gpsquality.gpsqualit_fixedha:
          s = AATools.GetTrText("_gpsqual_11");
          break;
        case gpsquality.gpsqualit_fixedAR:
          s = @"RTX";
          break;
        // fixedL1only uses the same text key as fixedha.
        case gpsquality.gpsqualit_fixedL1only:
          s = AATools.GetTrText("_gpsqual_11");
          break;
        case gpsquality.gpsqualit_fixedL5only:
          break;
      }
      // The dimension is always appended. Example: a float fix with fixtype 3 gives the float text
      // followed by " 3D".
      s += @" " + fixtype.ToString() + @"D";

      clicklabel_quality.Text = s; 
      clicklabel_quality.Refresh();
    }


    /// <summary>
    /// Delegate used to replay ChangeVRSindicator on the UI thread.
    /// </summary>
    private delegate void ChangeVRSindicatorCallback(bool connected, float age, gpscorrmode mode);
    public void ChangeVRSindicator(bool connected, float age, gpscorrmode mode)
    {
      // Any exception, including one thrown by Invoke or by the image lookup, is swallowed, so a
      // failed indicator update never reaches the caller.
      try
      {
        if (this.InvokeRequired)
        {
          ChangeVRSindicatorCallback d = new ChangeVRSindicatorCallback(ChangeVRSindicator);
          this.Invoke(d, new object[] { connected, age, mode });
          return;
        }
        if (connected)
        {
          // An SBAS correction gets its own image whatever the age; other modes are graded by
          // correction age.
          if (mode == gpscorrmode.SBAS)
          {
            TopStrip_VRS.Image = BIS.GetImageFromNameIfAvailable(@"#B_SBAS");
          }
          else if (age <= 5.0f)
          {
            TopStrip_VRS.Image = BIS.GetImageFromNameIfAvailable(@"#B_VRS");
          }
          else if (age <= 10.0f)
          {
            TopStrip_VRS.Image = BIS.GetImageFromNameIfAvailable(@"#B_VRS05");
          }
          else if (age <= 20.0f)
          {
            TopStrip_VRS.Image = BIS.GetImageFromNameIfAvailable(@"#B_VRS10");
          }
          else
          {
            TopStrip_VRS.Image = BIS.GetImageFromNameIfAvailable(@"#B_VRS20");
          }
        }
        else
        {
          // When not connected the same image is chosen whichever mode is given.
          if (mode == gpscorrmode.SBAS)
          {
            TopStrip_VRS.Image = BIS.GetImageFromNameIfAvailable(@"#B_NOVRS");
          }
          else
          {
            TopStrip_VRS.Image = BIS.GetImageFromNameIfAvailable(@"#B_NOVRS");
          }
        }
        // Both pickers are optional; each is told the connection state only if it currently
        // exists.
        if (gnsspicker != null)
        {
          gnsspicker.SetConnectText(connected);
        }
        if (vrspicker != null)
        {
          vrspicker.SetConnectText(connected);
        }
      }
      catch
      {
      }
    }
    
    /// <summary>
    /// Each timed-capture item closes any transient UI first, then arms the capture timer with its
    /// delay in seconds.
    /// </summary>
    private void menuItem_5s_Click(object sender, EventArgs e)
    {
      Transient_Kill(TransientKillSource.general);
      CaptureTimed(5);
    }

    private void menuItem_15s_Click(object sender, EventArgs e)
    {
      Transient_Kill(TransientKillSource.general);
      CaptureTimed(15);
    }

    private void menuItem_30s_Click(object sender, EventArgs e)
    {
      Transient_Kill(TransientKillSource.general);
      CaptureTimed(30);
    }

    private void menuItem_60s_Click(object sender, EventArgs e)
    {
      Transient_Kill(TransientKillSource.general);
      CaptureTimed(60);
    }

    private void menuItem_3m_Click(object sender, EventArgs e)
    {
      Transient_Kill(TransientKillSource.general);
      // Three minutes are passed as 180 seconds.
      CaptureTimed(180);
    }
    /// <summary>
    /// Arms a single Windows Forms timer that replays a top strip double-click after the given
    /// delay. Calling it again while a capture is pending restarts the timer with the new interval
    /// and resets the repeat count.
    /// </summary>
    private void CaptureTimed(int seconds)
    {
      int captimems = seconds * 1000;
      // In thumbnail mode five captures are taken, one per interval; otherwise only one.
      if (global.thumbnailmode > 0)
        repeatcapture = 5;
      else
        repeatcapture = 1;
      // The timer is created once and kept, so the Tick handler is attached only a single time
      // however often a capture is requested.
      if (capturetimer == null)
      {
        capturetimer = new System.Windows.Forms.Timer();
        capturetimer.Enabled = false;
        capturetimer.Tick += new System.EventHandler(this.capturetimer_Tick);
      }
      capturetimer.Interval = captimems;
      capturetimer.Enabled = true;
    }

    /// <summary>
    /// Runs on the UI thread. With thumbnail mode and a 5 s delay, captures fire at about 5, 10,
    /// 15, 20 and 25 s, each interval counted from the moment the timer is re-enabled.
    /// </summary>
    private void capturetimer_Tick(object sender, EventArgs e)
    {
      try
      {
        // The timer is disabled before the capture so that a slow capture cannot be re-entered by
        // another tick.
        capturetimer.Enabled = false;
        pm_interface.Noise();
        TopStrip_DoubleClick(sender,e);
        // The timer is re-enabled only while captures remain; if anything above throws, the
        // exception is swallowed and the timer stays off.
        --repeatcapture;
        if (repeatcapture>0)
          capturetimer.Enabled = true;
      }
      catch 
      {}
    }


    /// <summary>
    /// Searches the program folder, the documents folder and a named subfolder of each for the
    /// executable, and starts the first match with no arguments.
    /// </summary>
    private void RunExternalApplication()
    {
      string fileselected = "";
      List<string> paths = new List<string>();
      string pth = Folders.getProgPath();
      paths.Add(pth);
      paths.Add(pth + @"\GoogleMaps"); 

      string docs = PE_folders.Folder_MyDocuments;
      paths.Add(docs);
      paths.Add(docs + @"\GoogleMaps"); 

      fileselected = primitives.LocateFile("GoogleMaps.exe", paths);

      // A null or empty search result shows the same message and starts nothing.
      if (fileselected != null)
      {
        if (fileselected != "")
        {
          System.Diagnostics.Process process = null;
          try
          {
            process = System.Diagnostics.Process.Start(@fileselected, "");
          }
          catch (Exception e)
          {
            if (process == null)
              MessageBox.Show(e.Message);
            else
              MessageBox.Show(process.StartInfo.FileName + " " + e.Message);
          }
        }
        else
        {
          MessageBox.Show(AATools.GetTrText("_messBx061"));
          return;
        }
      }
      else
      {
        MessageBox.Show(AATools.GetTrText("_messBx061"));
        return;
      }
    }

    /// <summary>
    /// Lets the user pick a folder, starting at targetfolder; if the dialog is closed with anything
    /// but OK, the folder passed in is returned unchanged.
    /// </summary>
    string GetTargetShapeFolder(string targetfolder)
    {
      Form_FolderSelector ffs = new Form_FolderSelector(targetfolder, true);
      ffs.Text = AATools.GetTrText("_messx188");
      if (global.Show_Dialog(ffs) == DialogResult.OK)
      {
        targetfolder = ffs.currentdir;
      }
      return targetfolder;
    }

    /// <summary>
    /// Writes a one-line memory summary to the diagnostic output. The values start at 100 and 0, so
    /// those numbers are reported for any value GetMemory leaves unset.
    /// </summary>
    void reportdiag()
    {
      int memorypc = 100;
      int availablePhysicalMemory = 0;
      int totalVirtualMemory = 0;
      int availableVirtualMemory = 0;
      pm_interface.GetMemory(ref memorypc, ref availablePhysicalMemory, ref totalVirtualMemory, ref availableVirtualMemory);
      primitives.diagnostic("Mem. avail.:" + availablePhysicalMemory.ToString() + "Mb  Used:" + memorypc.ToString()
        + "%  Virt. tot.:" + totalVirtualMemory.ToString() + "Mb  Virt. avail.:" + availableVirtualMemory.ToString() + "Mb");
    }


    private void menuItem10_Click(object sender, EventArgs e)
    {
    }
    private void menuItem11_Click(object sender, EventArgs e)
    {
      MessageBox.Show("Test removed");
    }


    /// <summary>
    /// Undo on the modal panel takes precedence. If the panel supports undo/redo, done is set even
    /// when no undo is available, so the global undo is not tried.
    /// </summary>
    private void TopStrip_RightToLeftSwipe()
    {
      // act as ESCODE
      bool done = false;
      if (pm_interface.MBmodal != null)
        if (pm_interface.MBmodal.HasUndoRedo)
        {
          done = true;
          if (pm_interface.MBmodal.UndoAvailable)
            pm_interface.MBmodal.ExecUndo();
        }

      // The global undo runs only when both UndoAvailable and UndoRedoAvailable are true.
      if((!done)&&UndoAvailable&&UndoRedoAvailable)
      {
        pm_interface.ESCODE_UndoRequested();
      }
    }

    /// <summary>
    /// Mirror of the right-to-left swipe: the modal panel's redo comes first, and the global redo
    /// needs both RedoAvailable and UndoRedoAvailable.
    /// </summary>
    private void TopStrip_LeftToRightSwipe()
    {
      bool done = false;
      if (pm_interface.MBmodal != null)
        if (pm_interface.MBmodal.HasUndoRedo)
        {
          done = true;
          if (pm_interface.MBmodal.RedoAvailable)
            pm_interface.MBmodal.ExecRedo();
        }

      if ((!done) && RedoAvailable && UndoRedoAvailable)
      {
        pm_interface.ESCODE_RedoRequested();
      }
    }


    /// <summary>
    /// Records where the press started; MouseUp compares against it to detect a horizontal swipe.
    /// </summary>
    private void TopStrip_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      Topstrip_MouseDownX = e.X;
    }

    private void TopStrip_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // -1 means no press is pending, so a release without a recorded press is ignored.
      if (Topstrip_MouseDownX >= 0)
      {
        // A move of more than 40 pixels left triggers undo. Example: a press at 200 and a release
        // at 150 gives 190 < 200, a swipe; a release at 170 gives neither 210 < 200 nor 130 > 200,
        // so nothing happens.
        if (e.X + 40 < Topstrip_MouseDownX)
        {
          Topstrip_MouseDownX = -1;
          TopStrip_RightToLeftSwipe();
          return;
        }
        if (e.X - 40 > Topstrip_MouseDownX)
        {
          Topstrip_MouseDownX = -1;
          TopStrip_LeftToRightSwipe();
          return;
        }
        // The pending press is cleared whether or not a swipe was recognised.
        Topstrip_MouseDownX = -1;
      }
    }

    /// <summary>
    /// Closes any transient UI, then requests test pattern 1; menuItem_OK2 below does exactly the
    /// same.
    /// </summary>
    private void menuItem12_Click(object sender, EventArgs e)
    {
      Transient_Kill(TransientKillSource.general);
      pm_interface.st.GenerateTestPattern(1);
    }
    private void menuItem_OK2_Click(object sender, EventArgs e)
    {
      Transient_Kill(TransientKillSource.general);
      pm_interface.st.GenerateTestPattern(1);
    }

    /// <summary>
    /// Each click inverts UndoRedoButtons after closing any transient UI.
    /// </summary>
    private void menuItem_undotoggle_Click(object sender, EventArgs e)
    {
      Transient_Kill(TransientKillSource.general);
      UndoRedoButtons = !UndoRedoButtons;
    }
    
    
    /// <summary>
    /// Publishes the current ESCODE0 size through global.intface.escodesize so that other code can
    /// size its buttons to match.
    /// </summary>
    void ResizeButtons()
    {
      global.intface.escodesize = new System.Drawing.Size(this.ESCODE0.Width, this.ESCODE0.Height);
    }
  }
}
