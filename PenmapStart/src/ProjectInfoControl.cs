/*
 * Shows one project as a tile in a starter list. The tile has a title with the project name, a
 * message line with the last-write date, time and size, a status button whose icon reflects the
 * sync state, and a progress bar. Setting Info, Synched, Progress, Storage or Checked redraws the
 * matching child controls, and a call made off the UI thread is forwarded through Invoke. A left
 * press arms a 700 ms timer: if nothing marks the press as serviced before the tick, the tick
 * raises the context-menu event. A click runs HandleProject, which shows a choice dialog and
 * forwards the chosen action to the main form as a signal carrying this tile.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using GalsaNor;
using penmapcore.net;

namespace PenmapStart
{
  public class ProjectInfoControl : UserControl, IContactProjectInfoControl
  {
    /// <summary>
    /// Icon store taken from the global instance; only the constructors read it, to fetch the
    /// status images below.
    /// </summary>
    buttonIconStore BIS = null;
    /// <summary>
    /// The five images are picked once at construction for one icon size and then handed to the
    /// status button by updateSync.
    /// </summary>
    Image localImage = null;
    Image cloudImage = null;
    Image syncImage = null;
    Image localUpImage = null;
    Image localDownImage = null;
    public ProjectInfoControl()
    {
      InitializeComponent();

      BIS = @global.ButtonIconStore;

                     // The width is 10 pixels less than the designer width, so with the designer's
                     // 240 it is 230. The height is a seventh of the primary screen's working
                     // area, so a 1050-pixel-high area gives 150.
                     int w = Width - 10;
               int h = Screen.PrimaryScreen.WorkingArea.Height / 7;

      Size = new Size(w, h);

      // Title and message split the new height in half with a 4-pixel gap. At a height of 150, h
      // is 75, so title spans 0..73 and message starts at 77 with 73 pixels.
      h = Height / 2;

      title.Height = (h - 2);
      title.Top = 0;

      message.Height = (h - 2);
      message.Top = (h + 2);

      // The icon size follows the status button's height as it stands after the resize above: up
      // to 38 uses the 38 set, up to 48 the 48 set, anything taller the 60 set.
      if (status.Height <= 38)
      {
        localImage = BIS.GetImageFromNameIfAvailable("#L_Local38");
        cloudImage = BIS.GetImageFromNameIfAvailable("#L_Cloud38");
        syncImage  = BIS.GetImageFromNameIfAvailable("#L_Synched38");
        localDownImage = BIS.GetImageFromNameIfAvailable("#L_Down38");
        localUpImage = BIS.GetImageFromNameIfAvailable("#L_Up38");
      }
      else
        if (status.Height <= 48)
        {
          localImage = BIS.GetImageFromNameIfAvailable("#L_Local48");
          cloudImage = BIS.GetImageFromNameIfAvailable("#L_Cloud48");
          syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched48");
          localDownImage = BIS.GetImageFromNameIfAvailable("#L_Down48");
          localUpImage = BIS.GetImageFromNameIfAvailable("#L_Up48");
        }
        else
        {
          localImage = BIS.GetImageFromNameIfAvailable("#L_Local60");
          cloudImage = BIS.GetImageFromNameIfAvailable("#L_Cloud60");
          syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched60");
          localDownImage = BIS.GetImageFromNameIfAvailable("#L_Down60");
          localUpImage = BIS.GetImageFromNameIfAvailable("#L_Up60");
        }

      // The timer stays off until a left press arms it. At 700 ms, a press held that long counts
      // as a tap-and-hold.
      clicktimer.Enabled = false;
      clicktimer.Interval = 700;
    }

    /// <summary>
    /// Repeats the steps of the parameterless constructor, so a change to layout, icon sizes or
    /// timer setup has to be made in both.
    /// </summary>
    public ProjectInfoControl(int tilemargin)
    {
      InitializeComponent();

      // This constructor also clears BrimetoCloudMode. The tilemargin argument does not affect
      // the layout.
      BrimetoCloudMode = false;

      BIS = @global.ButtonIconStore;

      int w = Width - 10;
                     int h = Screen.PrimaryScreen.WorkingArea.Height / 7;

      Size = new Size(w, h);

      h = Height / 2;

      title.Height = (h - 2);
      title.Top = 0;

      message.Height = (h - 2);
      message.Top = (h + 2);

      if (status.Height <= 38)
      {
        localImage = BIS.GetImageFromNameIfAvailable("#L_Local38");
        cloudImage = BIS.GetImageFromNameIfAvailable("#L_Cloud38");
        syncImage  = BIS.GetImageFromNameIfAvailable("#L_Synched38");
        localDownImage = BIS.GetImageFromNameIfAvailable("#L_Down38");
        localUpImage = BIS.GetImageFromNameIfAvailable("#L_Up38");
      }
        else
          if (status.Height <= 48)
          {
            localImage = BIS.GetImageFromNameIfAvailable("#L_Local48");
            cloudImage = BIS.GetImageFromNameIfAvailable("#L_Cloud48");
            syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched48");
            localDownImage = BIS.GetImageFromNameIfAvailable("#L_Down48");
            localUpImage = BIS.GetImageFromNameIfAvailable("#L_Up48");
          }
          else
          {
            localImage = BIS.GetImageFromNameIfAvailable("#L_Local60");
            cloudImage = BIS.GetImageFromNameIfAvailable("#L_Cloud60");
            syncImage = BIS.GetImageFromNameIfAvailable("#L_Synched60");
            localDownImage = BIS.GetImageFromNameIfAvailable("#L_Down60");
            localUpImage = BIS.GetImageFromNameIfAvailable("#L_Up60");
          }

      clicktimer.Enabled = false;
      clicktimer.Interval = 700;
    }


    /// <summary>
    /// Set from outside through UpdateLocalFileThreadRunning. ProcessRunning reports true while
    /// either this or processRunning is set, which blocks opening the project.
    /// </summary>
    bool _updateLocalFileThreadRunning = false;
    ProjectInfo projectInfo;
    /// <summary>
    /// -1 means no progress is shown; updateProgress hides the bar for any negative value.
    /// </summary>
    int progressValue = -1;

    StorageMode storage;
    SyncState synched;

    bool  processRunning = false;
    bool _checked = false;

    /// <summary>
    /// Assigning Info immediately rebuilds title and message from it, so the value must not be
    /// null.
    /// </summary>
    public ProjectInfo Info
    {
      get { return projectInfo; }
      set
      {
        projectInfo = value;
        updateProjectInfo();
      }
    }

    public bool UpdateLocalFileThreadRunning
    {
      get { return _updateLocalFileThreadRunning; }
      set { _updateLocalFileThreadRunning = value; }
    }

    /// <summary>
    /// The stored mode does not pick the colors. Each assignment sets the outer frame to red when
    /// the tile is checked and white otherwise, and sets the inner controls to white.
    /// </summary>
    public StorageMode Storage
    {
      get { return storage; }
      set
      {
        storage = value;
        Color clr = Color.White;

        if (Checked)
            updateFrameColor(Color.Red);
         else
           updateFrameColor(clr);

        updateColor(clr);
      }
    }

    /// <summary>
    /// Assigning a state immediately swaps the status icon through updateSync.
    /// </summary>
    public SyncState Synched
    {
      get { return synched; }
      set
      {
        synched = value;
        updateSync(synched);
      }
    }

    /// <summary>
    /// Values above 100 are clamped, so 150 shows as 100. Negative values hide the bar instead of
    /// being clamped.
    /// </summary>
    public int Progress
    {
      set
      {
        progressValue = value;

        if (progressValue > 100) 
            progressValue = 100;

        updateProgress();
      }
    }

    public bool ProcessRunning
    {
      get 
      {
        if (processRunning || UpdateLocalFileThreadRunning)
            return true;
        else
            return false;
      }
      set { processRunning = value; }
    }

    /// <summary>
    /// Reassigning Storage to itself reruns the Storage setter, which repaints the frame red or
    /// white for the new checked state.
    /// </summary>
    public bool Checked
    {
      get { return _checked; }
      set
      {
        _checked = value;
        StorageMode relaodMode = Storage;
        Storage = relaodMode;
      }
    }

    public bool BrimetoCloudMode { get; set; }

    /// <summary>
    /// Picks a dialog by mode and by which copies exist. Edit mode goes to handleEditMode. Without
    /// cloud use, a four-choice dialog offers open, delete, properties or cancel. With both copies,
    /// six choices add download and upload. With no cloud copy, five choices add upload. With no
    /// local copy, three choices offer download, delete or cancel. A chosen action other than open
    /// is sent to the main form as a signal.
    /// </summary>
    public void HandleProject(Object sender, EventArgs e)
    {
      string pname;

      if (StarterConfig.EditMode)
      {
        handleEditMode(AATools.GetTrText("_starter_projects")); 
        return;
      }

      pname = Info.ProjectName;

      if (!StarterConfig.ShareConfig.UseCloud)
      {
        int projectMode = StarterConfig.Intaface.messx_4Choice(StarterConfig.MainForm, 
          AATools.GetTrText("_gl_Open"), AATools.GetTrText("_Delete"), AATools.GetTrText("$_aa_Properties"), AATools.GetTrText("_Cancel"), pname);

        switch(projectMode)
        {
          case 0:
            DoOpenProject();
            break;
          case 1:
            StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.DeleteProject, this);
            break;
          case 2:
            StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.Properties, this);
            break;
          default:
            break;
        }
        
        return;
      }

        if ((Info.InfoCloud != null) && (Info.InfoLocal != null))
        {
          bool upSkip = false;
          bool downSkip = false;

          string downmsg = AATools.GetTrText("_starter_cloud_download");
          string upmsg = AATools.GetTrText("_starter_cloud_upload");
          // In cloud V2 and web modes, the download and upload labels switch to the device
          // wording; the choices and signals stay the same.
          if ((StarterConfig.ShareConfig.Mode == PMWDwrap.CloudMode.ccmCloudV2) ||
            StarterConfig.ShareConfig.Mode == PMWDwrap.CloudMode.ccmWeb)
          {
            downmsg = AATools.GetTrText("_starter_device_download");
            upmsg = AATools.GetTrText("_starter_device_upload");
          }

          // Positive when the cloud copy is newer. With a threshold of 5 minutes, a cloud copy 10
          // minutes newer gives 10 > 5: the download label gets the "(*)" marker and downSkip is
          // set. A local copy 10 minutes newer gives -10 < -5 and marks upload instead. Within the
          // threshold neither is marked.
          TimeSpan ts = Info.InfoCloud.LastWriteTime - Info.InfoLocal.LastWriteTime;

          if (ts.TotalMinutes > MainForm.AgeThresholdMinutes)
          {
            downmsg += "   (*)";
            downSkip = true;
          }
          else
            if (ts.TotalMinutes < (-1 * MainForm.AgeThresholdMinutes))
            {
              upmsg += "   (*)";
              upSkip = true;
            }

          int projectMode = StarterConfig.Intaface.messx_6Choice(StarterConfig.MainForm, AATools.GetTrText("_gl_Open"),
            downmsg, upmsg, AATools.GetTrText("_Delete"), AATools.GetTrText("$_aa_Properties"), AATools.GetTrText("_Cancel"), pname);

          switch (projectMode)  
          {
            case 0:
              DoOpenProject();
              break;
            case 1:
              // The download choice asks for confirmation when upSkip is set. A result of 1 from
              // the two-choice dialog leaves the switch without sending the signal.
              if (upSkip)
                if (penmapcore.net.@global.intface.messx_2Choice(this, AATools.GetTrText("_gl_Accept"), AATools.GetTrText("_gl_Cancel"),
                  AATools.GetTrText("_gl_Warning"), AATools.GetTrText("_messBx112"), string.Empty) == 1)
                  break;

              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.DownloadProject, this);
              break;
            case 2:
              // The upload choice asks for confirmation when downSkip is set, with the same test
              // on the dialog result.
              if (downSkip) 
                  if(penmapcore.net.@global.intface.messx_2Choice(this, AATools.GetTrText("_gl_Accept"), AATools.GetTrText("_gl_Cancel"),
                    AATools.GetTrText("_gl_Warning"), AATools.GetTrText("_messBx112"), string.Empty) == 1)
                    break;
              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.UploadProject, this);
              break;
            case 3:
              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.DeleteProject, this);
              break;
            case 4:
              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.Properties, this);
              break;
            default:
              break;
          }
          return;
        }
        else
        if (Info.InfoCloud == null) 
        {
          string upmsg = AATools.GetTrText("_starter_cloud_upload");
          if ((StarterConfig.ShareConfig.Mode == PMWDwrap.CloudMode.ccmCloudV2) ||
            StarterConfig.ShareConfig.Mode == PMWDwrap.CloudMode.ccmWeb)
          {
            upmsg = AATools.GetTrText("_starter_device_upload");
          }


          int projectMode = StarterConfig.Intaface.messx_5Choice(StarterConfig.MainForm, AATools.GetTrText("_gl_Open"), upmsg, AATools.GetTrText("_Delete"), 
            AATools.GetTrText("$_aa_Properties"), AATools.GetTrText("_Cancel"), pname);

          switch(projectMode)
          {
            case 0:
              DoOpenProject();
              break;
            case 1:
              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.UploadProject, this);
              break;
            case 2:
              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.DeleteProject, this);
              break;
            case 3:
              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.Properties, this);
              break;
            default:
              break;
          }

          return;
        }
        else
        if (Info.InfoLocal == null)
        {
          string downmsg = AATools.GetTrText("_starter_cloud_download");
          if ((StarterConfig.ShareConfig.Mode == PMWDwrap.CloudMode.ccmCloudV2) ||
            StarterConfig.ShareConfig.Mode == PMWDwrap.CloudMode.ccmWeb)
          {
            downmsg = AATools.GetTrText("_starter_device_download");
          }

          int projectMode = StarterConfig.Intaface.messx_3Choice(StarterConfig.MainForm, downmsg,
            AATools.GetTrText("_Delete"), AATools.GetTrText("_Cancel"), pname);

          switch(projectMode)
          {
            case 0:
              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.DownloadProject, this);
              break;
            case 1:
              StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.DeleteProject, this);
              break;
            default:
              break;
          }
          return;
        }
    }

    /// <summary>
    /// Acts only on checked tiles; an unchecked tile ignores the click. Unlike normal mode, these
    /// signals carry a null payload instead of this tile.
    /// </summary>
    void handleEditMode(string header)
    {
      if (!Checked)
          return;

      int starterMode = StarterConfig.Intaface.messx_4Choice(StarterConfig.MainForm,
        "Synchronize", AATools.GetTrText("_Delete"), AATools.GetTrText("$_aa_Properties"), AATools.GetTrText("_Cancel"), header);

      switch(starterMode)
      {
        case 0:
          StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.Synchronize, null);
          break;
        case 1:
          StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.DeleteProject, null);
          break;
        case 2:
          StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.Properties, null);
          break;
        default:
          break;
      }

    }

    delegate void updateProgress_Callback();
    /// <summary>
    /// Each of the update methods below uses the same pattern. Off the UI thread it re-invokes
    /// itself through Invoke and discards any exception. On the UI thread it applies the change
    /// directly.
    /// </summary>
    void updateProgress()
    {
      if (this.InvokeRequired)
      {
        updateProgress_Callback pc = new updateProgress_Callback(updateProgress); 
        try
        {
          this.Invoke(pc);
        }
        catch (Exception) { }  //We may not care.  It may be being disposed of; Off normal logging
      }
      else
      {
        // A negative value hides the bar and leaves its last value untouched.
        if (progressValue < 0)
        {
          progress.Visible = false;

          return;
        }

        if (progress.Visible != true)
        {
          progress.Visible = true;
        }

        // By the time this runs, the Progress setter has already clamped the value to at most 100.
        progress.Value = progressValue;
      }
    }

    delegate void updateFrameColor_Callback(Color color);
    void updateFrameColor(Color color)
    {
      if (this.InvokeRequired)
      {
        updateFrameColor_Callback uc = new updateFrameColor_Callback(updateFrameColor); 
        try
        {
          this.Invoke(uc, new object[] { color });
        }
        catch (Exception) {}
      }
      else
      {
        this.BackColor = color;
      }
    }

    delegate void updateColor_Callback(Color color);
    void updateColor(Color color)
    {
      if (this.InvokeRequired)
      {
        updateColor_Callback uc = new updateColor_Callback(updateColor); 
        try
        {
          this.Invoke(uc, new object[] { color });
        }
        catch (Exception) {}
      }
      else
      {
        // Only the inner controls change here; the control's own BackColor, set by
        // updateFrameColor, shows around the panel as the frame.
        title.BackColor = color;
        message.BackColor = color;
        picture.BackColor = color;
        status.BackColor = color;
      }
    }

    /// <summary>
    /// Stored by the Storage property; the code shown never branches on it.
    /// </summary>
    public enum StorageMode
    {
      UnSet,
      Local,
      Cloud,
      Controller,
      Locked,
      InSphere
    }

    /// <summary>
    /// updateSync maps Synched and InSphereFinished to the synced icon, LocalNewer to the up icon,
    /// CloudNewer to the down icon, and CloudOnly to the cloud icon. Unknown, LocalOnly and
    /// InSphereFieldDataAvailable fall to the local icon.
    /// </summary>
    public enum SyncState
    {
      Unknown,
      Synched,
      LocalNewer,
      CloudNewer,
      CloudOnly,
      LocalOnly,
      InSphereFieldDataAvailable,
      InSphereFinished
    }


    delegate void updateSync_Callback(SyncState sync);
    void updateSync(SyncState sync)
    {
      if (this.InvokeRequired)
      {
        updateSync_Callback uc = new updateSync_Callback(updateSync);
        try
        {
          this.Invoke(uc, new object[] { sync });
        }
        catch (Exception) {}
      }
      else
      {
        penmapcore.net.primitives.LaunchpadDiagnostic("SyncState = " + sync.ToString());

        // Made visible before the switch so that every state shows an icon, not only the default
        // case.
        status.Visible = true;
        switch (sync)
        {
          default:
            status.image = localImage;
            status.Visible = true;
            break;
          case SyncState.InSphereFinished:
            status.image = syncImage;
            break;
          case SyncState.Synched:
            status.image = syncImage;
            break;
          case ProjectInfoControl.SyncState.LocalNewer:
            status.image = localUpImage;
            break;
          case ProjectInfoControl.SyncState.CloudNewer:
            status.image = localDownImage;
            break;
          case ProjectInfoControl.SyncState.CloudOnly:
            status.image = cloudImage;
            break;

        }

        // Forces an immediate repaint so the new icon shows without waiting for the next paint
        // cycle.
        status.Refresh();
      }
    }

    delegate void updateProjectInfo_Callback();
    /// <summary>
    /// Fills title and message from projectInfo and writes back projectInfo.LastWriteTime from the
    /// copy it displays. When both copies exist, the newer one is used, and equal times go to the
    /// local copy. The message reads date, time and size, for example a 2,621,440-byte file shows
    /// "2.5 MB" and a 512,000-byte file "500.0 KB".
    /// </summary>
    void updateProjectInfo()
    {

      if (this.InvokeRequired)
      {
        updateProjectInfo_Callback uc = new updateProjectInfo_Callback(updateProjectInfo);
        try
        {
          this.Invoke(uc);
        }
        catch (Exception)
        {
        }      //We may not care.  It may be being disposed of; Off normal logging
      }
      else
      {
        string size = "";
        string xbullet = "";
        title.Text = projectInfo.ProjectName;

        if (projectInfo.IsLocal && projectInfo.IsCloud)
        {
          if (projectInfo.InfoLocal.LastWriteTime >= projectInfo.InfoCloud.LastWriteTime)
          {
            projectInfo.LastWriteTime = projectInfo.InfoLocal.LastWriteTime;

            // 1048576 bytes is 1024 times 1024, the point where the size switches from KB to MB.
            // The invariant format always uses a dot as the decimal separator, with one decimal
            // place.
            if (projectInfo.InfoLocal.Length >= 1048576)
            {
              double len = projectInfo.InfoLocal.Length / 1024.0 / 1024.0;
              size = len.ToString("F1", NumberFormatInfo.InvariantInfo) + " MB";
            }
            else
            {
              double len = projectInfo.InfoLocal.Length / 1024.0;
              size = len.ToString("F1", NumberFormatInfo.InvariantInfo) + " KB";
            }

            message.Text = xbullet + projectInfo.InfoLocal.LastWriteTime.ToShortDateString() + " " +
              projectInfo.InfoLocal.LastWriteTime.ToShortTimeString() + "  ";


            message.Text += "  " + size;


            if (projectInfo.Thumbnail != null)
            {
              picture.Image = null;
            }
            else
            {
              picture.Image = null;
            }
          }
          else
          {
            // The cloud copy is strictly newer here, so its time and size are shown.
            projectInfo.LastWriteTime = projectInfo.InfoCloud.LastWriteTime;

            if (projectInfo.InfoCloud.Length >= 1048576)
            {
              double len = projectInfo.InfoCloud.Length / 1024.0 / 1024.0;
              size = len.ToString("F1", NumberFormatInfo.InvariantInfo) + " MB";
            }
            else
            {
              double len = projectInfo.InfoCloud.Length / 1024.0;
              size = len.ToString("F1", NumberFormatInfo.InvariantInfo) + " KB";
            }

            message.Text = xbullet + projectInfo.InfoCloud.LastWriteTime.ToShortDateString() + " " +
              projectInfo.InfoCloud.LastWriteTime.ToShortTimeString() + "  ";

            message.Text += "  " + size;
          }
        }
        else
          if (projectInfo.IsLocal)
          {
            projectInfo.LastWriteTime = projectInfo.InfoLocal.LastWriteTime;

            if (projectInfo.InfoLocal.Length >= 1048576)
            {
              double len = projectInfo.InfoLocal.Length / 1024.0 / 1024.0;
              size = len.ToString("F1", NumberFormatInfo.InvariantInfo) + " MB";
            }
            else
            {
              double len = projectInfo.InfoLocal.Length / 1024.0;
              size = len.ToString("F1", NumberFormatInfo.InvariantInfo) + " KB";
            }

            message.Text = xbullet + projectInfo.InfoLocal.LastWriteTime.ToShortDateString() + " " +
              projectInfo.InfoLocal.LastWriteTime.ToShortTimeString() + "  ";


            message.Text += "  " + size;

            if (projectInfo.Thumbnail != null)
            {
              picture.Image = null;
            }
            else
            {
              picture.Image = null;
            }
          }
          else
              if (projectInfo.IsCloud)
              {
                projectInfo.LastWriteTime = projectInfo.InfoCloud.LastWriteTime;

                if (projectInfo.InfoCloud.Length >= 1048576)
                {
                  double len = projectInfo.InfoCloud.Length / 1024.0 / 1024.0;
                  size = len.ToString("F1", NumberFormatInfo.InvariantInfo) + " MB";
                }
                else
                {
                  double len = projectInfo.InfoCloud.Length / 1024.0;
                  size = len.ToString("F1", NumberFormatInfo.InvariantInfo) + " KB";
                }

                message.Text = xbullet + projectInfo.InfoCloud.LastWriteTime.ToShortDateString() + " " +
                  projectInfo.InfoCloud.LastWriteTime.ToShortTimeString() + "  ";

                message.Text += "  " + size;

                picture.Image = null;
              }

        // If the project is neither local nor cloud, the message is not rebuilt, and only these
        // two spaces are appended to whatever text it already had.
        message.Text += "  ";
      }
    }

    /// <summary>
    /// Detects tap-and-hold. It is armed on a left press and stopped on release. If it ticks first,
    /// the context-menu event is raised.
    /// </summary>
    protected System.Windows.Forms.Timer clicktimer = new System.Windows.Forms.Timer();
    protected bool lastwasrightbutton;
    /// <summary>
    /// Set true by any release, click or tick, and false by a left press. The tick raises the
    /// context menu only while this is still false.
    /// </summary>
    protected bool servicedPCtaphold;

    /// <summary>
    /// Gate between press, click and open: a press and a click set it true, while a release and a
    /// tick set it false. DoOpenProject opens only while it is true.
    /// </summary>
    protected bool clicksuppress;
    public bool ClickSuppress
    {
      get
      {
        return clicksuppress;
      }
      set
      {
        clicksuppress = value;
      }
    }

    MouseButtons whichMouseButton;

    private void ProjectInfoControl_MouseDown(object sender, MouseEventArgs e)
    {
      Trace.WriteLine("ProjectInfoControl_MouseDown");
      // Every button is recorded, but only the left button arms the timer, and only when the
      // control is enabled.
      lastwasrightbutton = (e.Button == MouseButtons.Right);
      whichMouseButton = e.Button;

      if (e.Button == MouseButtons.Left)
      {
        servicedPCtaphold = false;
        if (Enabled)
        {
          clicktimer.Enabled = true;
          clicksuppress = true;
        }
      }
    }

    private void ProjectInfoControl_MouseUp(object sender, MouseEventArgs e)
    {
      Trace.WriteLine("ProjectInfoControl_MouseUp");
      servicedPCtaphold = true;
      // Stopping the timer here means a release before 700 ms never reaches the tick, so no
      // context menu appears.
      clicktimer.Enabled = false;  // suppress if cancelled

      if (e.Button == MouseButtons.Left)
      {
        servicedPCtaphold = true;

        // After an armed press the flag is still true, so Click is not raised from here. After a
        // tick it has been reset to false, so a release that follows a hold does raise Click.
        if (!clicksuppress)
          base.OnClick(e);

        clicksuppress = false;
      }

      Refresh();
    }

    private void ProjectInfoControl_Click(object sender, EventArgs e)
    {
      Trace.WriteLine("ProjectInfoControl_Click");
      servicedPCtaphold = true;

      if (StarterConfig.EditMode)
      {
        // The flag has to be true before HandleProject, because DoOpenProject returns without
        // opening while it is false.
        clicksuppress = true;

        HandleProject(this, new EventArgs());
        return;
      }

      clicksuppress = true;
      HandleProject(this, new EventArgs());
    }

    /// <summary>
    /// In edit mode, a click on the panel or on its title or message toggles selection instead
    /// of opening the menu (Mono's labels keep their clicks, so they are wired here too).
    /// </summary>
    private void ProjectInfoControlPanel_Click(object sender, EventArgs e)
    {
      Trace.WriteLine("ProjectInfoControlPanel_Click");
      servicedPCtaphold = true;

      if (StarterConfig.EditMode)
      {
        Checked = !Checked;
      }
    }

    /// <summary>
    /// Opens only a project with a local copy. If a process or the local-file thread is running, it
    /// beeps and stops. Without a local copy, it shows a message that the project must be
    /// downloaded first.
    /// </summary>
    void DoOpenProject()
    {
      if (!clicksuppress)
          return;

      if (Info.IsLocal)
      {
        if (ProcessRunning)
        {
          Sounds.PlayBeep(oursounds.bored);
          return;
        }

        StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.StartProject, this);
      }
      else
      {
        StarterConfig.Intaface.messx_Simple(StarterConfig.MainForm, AATools.GetTrText("_starter_first_download"), AATools.GetTrText("_starter_local_na"));
      }
    }

    private void clicktimer_Tick(object sender, EventArgs e)
    {
      Trace.WriteLine("clicktimer_Tick");

      try
      {
        try
        {
          // Disabled first so that each arming produces at most one tick.
          clicktimer.Enabled = false;

          if (!servicedPCtaphold)
          {
              servicedPCtaphold = true;

              if (this.ContextMenu != null) 
              { 
                // The context menu must be of the intercept type. Any other type throws on the
                // cast, and the exception is shown in a message box only when reporting is on.
                SOL_contextMenuIntercept scmi = (SOL_contextMenuIntercept)this.ContextMenu;
                scmi.Send_SOL_CMIEvent(this);  
              }
          }
        }
        catch (Exception x)
        {
          if (SOL_global.Reporting)
              System.Windows.Forms.MessageBox.Show(AATools.GetTrText("_gl_Exception") + x.Message);
        }
      }
      catch
      {
      }

      // Reset on every tick, whether or not the menu was raised, so the next left release may
      // raise Click.
      clicksuppress = false;
    }

    /// <summary>
    /// Releases the designer's components container, when one exists, before the base control's own
    /// disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.title = new System.Windows.Forms.Label();
      this.picture = new System.Windows.Forms.PictureBox();
      this.status = new GalsaNor.SOL_O_RectButton();
      this.progress = new System.Windows.Forms.ProgressBar();
      this.message = new System.Windows.Forms.Label();
      this.panel = new System.Windows.Forms.Panel();
      this.panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // title
      // 
      this.title.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
      this.title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.title.Location = new System.Drawing.Point(10, 5);
      this.title.Name = "title";
      this.title.Size = new System.Drawing.Size(200, 30);
      this.title.Text = "<title>";
      this.title.Click += new System.EventHandler(this.ProjectInfoControlPanel_Click);
      // 
      // picture
      // 
      this.picture.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.picture.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
      this.picture.Location = new System.Drawing.Point(0, 0);
      this.picture.Name = "picture";
      this.picture.Size = new System.Drawing.Size(70, 70);
      this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.picture.Visible = false;
      // 
      // status
      // 
      this.status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.status.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.status.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.status.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.status.Location = new System.Drawing.Point(168, 5);
      this.status.Name = "status";
      this.status.Size = new System.Drawing.Size(62, 62);
      this.status.TabIndex = 0;
      this.status.Click += new System.EventHandler(this.ProjectInfoControl_Click);
      // 
      // progress
      // 
      this.progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.progress.Location = new System.Drawing.Point(10, 55);
      this.progress.Name = "progress";
      this.progress.Size = new System.Drawing.Size(220, 16);
      this.progress.Visible = false;
      // 
      // message
      // 
      this.message.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.message.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.message.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.message.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.message.Location = new System.Drawing.Point(10, 34);
      this.message.Name = "message";
      this.message.Size = new System.Drawing.Size(200, 32);
      this.message.Text = "<message>";
      this.message.Click += new System.EventHandler(this.ProjectInfoControlPanel_Click);
      // 
      // panel
      // 
      this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panel.Controls.Add(this.progress);
      this.panel.Controls.Add(this.status);
      this.panel.Controls.Add(this.message);
      this.panel.Controls.Add(this.title);
      this.panel.Controls.Add(this.picture);
      this.panel.Location = new System.Drawing.Point(5, 5);
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(230, 70);
      this.panel.Click += new System.EventHandler(this.ProjectInfoControlPanel_Click);
      // 
      // ProjectInfoControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
      this.Controls.Add(this.panel);
      this.Name = "ProjectInfoControl";
      this.Size = new System.Drawing.Size(240, 80);
      this.panel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label title;
    private System.Windows.Forms.Label message;
    private System.Windows.Forms.PictureBox picture;
    private System.Windows.Forms.ProgressBar progress;
    private GalsaNor.SOL_O_RectButton status;
    private System.Windows.Forms.Panel panel;
  }
}
