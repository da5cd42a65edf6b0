/*
 * Shows a window that lists the project files found on the device and, when sharing is on, in the
 * remote store; from it the user opens, creates, edits, deletes and transfers them. Worker threads
 * build the list and run the batch jobs. They reach the window through Invoke wrappers and through
 * SendGeneralSignalPlus, whose dispatcher makes tiles, starts transfers and opens projects on the
 * UI thread. A transfer starts in Download or Upload and moves on through the progress handlers.
 * It ends on a helper thread that checks it, stamps or deletes files, reloads the list and sets
 * the shared waitEvent that batch loops wait on. The flags multiProcessRunning and
 * uploadDownloadRunning and the two listing thread fields decide which taps may start anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using PEFolders;

using GalsaNor;
using penmapcore.net;
using DalroRo;
using PMWDwrap;
using galnevex;

namespace PenmapStart
{
	/// <summary>
	/// The constructor subscribes the form to its own GeneralSignalPlus_Event, so every
	/// SendGeneralSignalPlus call lands in Handle_GeneralSignalPlus_Event. Outside subscribers
	/// added through the public event get the same signals in the same call.
	/// </summary>
	public class MainForm: Form
	{
		//--------------------------------------------------
		// private members
		//
		private readonly Launchpad PAD = new Launchpad();

		/// <summary>
		/// Every tile made by the CreateControlInfoPanel signal, in creation order. Batch jobs walk
		/// it for ticked tiles, and ShowProperties keeps indexes into it. GetFiles clears it
		/// together with the list box, so those indexes only hold until the next reload.
		/// </summary>
		private List<ProjectInfoControl> fullProjectList   = new List<ProjectInfoControl>();
		/// <summary>
		/// Closed and set to null by the first CleanupSplash call; the later CleanupSplash calls
		/// from the constructor and the listing threads then do nothing.
		/// </summary>
		private FormSplash fsplash                         = new FormSplash();
		/// <summary>
		/// Backing delegate of GeneralSignalPlus_Event; SendGeneralSignalPlus invokes it directly
		/// once it is on the UI thread.
		/// </summary>
		private GeneralSignalPlusEventHandler m_GeneralSignalPlus_Event;

		/// <summary>
		/// Hand-off slot between a listing thread and the dispatcher. The thread sets it to null,
		/// sends CreateControlInfoPanel, and then reads the tile the dispatcher stored here. This
		/// works because Invoke blocks until the handler returns. If the Invoke throws, the slot
		/// stays null and that file gets no tile.
		/// </summary>
		private ProjectInfoControl projectInfoControl;

		/// <summary>
		/// Non-null while a listing pass runs. QueryLocalFiles clears its own field at the end of a
		/// normal pass, and CleanupQueryCloud clears the cloud one. Downloads, uploads and deletes
		/// refuse to start while either field is set.
		/// </summary>
		private Thread localfilesThread                     = null;
		private Thread cloudfilesThread                     = null;
		/// <summary>
		/// When true, both listing loops stop and return before their layout and clean-up steps.
		/// </summary>
		private bool endFilesThread                         = false;
		/// <summary>
		/// A softer stop. The listing loops break but still lay out what they have, and the cloud
		/// pass is not started. StartProject, CreateProject and a BT_Sync tap during the cloud pass
		/// set it, and GetFiles clears it for the next pass.
		/// </summary>
		private bool cancelFilesThread                      = false;

		/// <summary>
		/// Set by the batch threads (sync, delete, properties, list requests) for their whole run.
		/// Most taps beep and do nothing while it is set, and GetFiles returns at once. This is why
		/// each batch clears it before its own final GetFiles call.
		/// </summary>
		private bool multiProcessRunning                    = false;
		/// <summary>
		/// Set by every progress event and cleared where a transfer finally ends, in the failure
		/// handling or in the helper threads that check the transfer. BT_Sync refuses to reload
		/// while it is set.
		/// </summary>
		public bool uploadDownloadRunning                   = false;

		/// <summary>
		/// Tiles whose delete failed in the last DeleteProjectsThread run. In edit mode
		/// DoShowEditMode ticks them again.
		/// </summary>
		private List<ProjectInfoControl> failedProjects = new List<ProjectInfoControl>();

		/// <summary>
		/// Auto-reset event that paces the batch loops: they Reset it, start one transfer through a
		/// signal, then WaitOne. Every path that ends or refuses a transfer calls Set; a path
		/// without a Set would leave the waiting loop blocked. Being static, it is shared by all
		/// instances of the form.
		/// </summary>
		protected static AutoResetEvent waitEvent   = new AutoResetEvent(false);
		/// <summary>
		/// Tolerance, in minutes, when SetupStorage and SynchroniseThread compare cloud and local
		/// write times. Differences up to and including this value count as in step.
		/// </summary>
		public  static int AgeThresholdMinutes      = 2;

		/// <summary>
		/// Starts as the form's own interface object and is replaced by the one returned when a
		/// project is opened or created. Message boxes, banners and progress boxes all go through
		/// whichever one is current.
		/// </summary>
		private intaface Intaface;

		/// <summary>
		/// Ticks once a second while a list loads, to cycle the BT_Sync logo. AnimationStop pauses
		/// it instead of disposing it, and GetFiles restarts it with Change.
		/// </summary>
		private System.Threading.Timer animationTimer       = null;
		/// <summary>
		/// Index 0–3 of the next logo frame; animation_Tick advances it and wraps from 3 back to 0.
		/// </summary>
		private int AnimationState                          = 0;
		/// <summary>
		/// The still logo that AnimationStop puts back; the four numbered images are the animation
		/// frames.
		/// </summary>
		private Image PenmapLogo;
		private Image PenmapLogo1;
		private Image PenmapLogo2;
		private Image PenmapLogo3;
		private Image PenmapLogo4;



		/// <summary>
		/// One-shot timer that closes a timed banner. It is disposed and set to null when it fires
		/// or when KillBanner runs, so null means no close is pending.
		/// </summary>
		private System.Threading.Timer killBannerTimer      = null;
		private string bannerErrorHeadline                  = "";
		/// <summary>
		/// Set from the cloud object after a successful connect in QueryCloudFiles.
		/// </summary>
		private string connectedDeviceName                  = "";

		/// <summary>
		/// Last percentage shown for the current upload. A progress update is shown only when the
		/// new step exceeds it by more than 1. The start value -2 lets step 0 through, since 0 -
		/// (-2) = 2.
		/// </summary>
		private int laststepUpload						    = -2;
		/// <summary>
		/// Same rule for downloads; each Download call resets it to -2 before starting.
		/// </summary>
		private int laststepDownload						= -2;

		// running transfers
		// -----------------
		private ProjectInfoControl download;
		/// <summary>
		/// The running transfers. download and upload hold a project tile, downloadInfo and
		/// uploadInfo a single sync entry, and a non-null slot blocks a second transfer of the same
		/// kind. deleteCloudFile and deleteLocalFile tell the completion handler to remove the
		/// source copy once the transfer is checked.
		/// </summary>
		private bool deleteCloudFile;
		private SyncInfo downloadInfo;
		private ProjectInfoControl upload;
		private bool deleteLocalFile;
		private SyncInfo uploadInfo;

		// designer
		// --------
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Scrolling list of project tiles. The listing threads fill it through the
		/// AddControlToProjectPanel signal and lay it out when they are done.
		/// </summary>
		private PM_SmoothListbox LB_Projects;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemDiagnostics;
		private System.Windows.Forms.MenuItem menuItemOptions;
		private System.Windows.Forms.Label LB_Account;
		private System.Windows.Forms.Panel panelMain;
		private PM_TransparentPictureBox pictureBoxExit;
		private PM_TransparentPictureBox pictureBoxSearchPanel;
		private PM_TransparentPictureBox pictureBoxNew;
		private PM_TransparentPictureBox pictureBoxOptions;
		private System.Windows.Forms.Panel panelSearch;
		private PM_TransparentPictureBox pictureBoxBack;
		private PM_TransparentPictureBox pictureBoxSearch;
		private TextBoxPop textBoxFilter;
		private PM_TransparentPictureBox BT_Sync;

		// events
		// ------
		public event BackgroundMapListRequestedDelegate BackgroundMapListRequested;
		/// <summary>
		/// Raised on the worker thread of the matching Request...Thread with the list it fetched,
		/// which may be null or empty; subscribers run on that worker thread.
		/// </summary>
		public event MapPackListRequestedDelegate MapPackListRequested;
		/// <summary>
		/// Raised when a map pack or package sync finishes. The template and background map
		/// starters also raise it when they refuse, on the thread that refused.
		/// </summary>
		public event SynchronizationDoneDelegate SynchronizationDone;
		public event TemplateListRequestedDelegate TemplateListRequested;




		//====================
		// public methods
		//

		public delegate void GeneralSignalPlusEventHandler(object sender, GeneralSignalPlusEventArgs e);

		/// <summary>
		/// Explicit accessors over the private delegate, so SendGeneralSignalPlus can test and
		/// invoke it directly.
		/// </summary>
		public event GeneralSignalPlusEventHandler GeneralSignalPlus_Event
		{
			add    { m_GeneralSignalPlus_Event += value; }
			remove { m_GeneralSignalPlus_Event -= value; }
		}

		/// <summary>
		/// The order matters: the folders and the early global setup come before
		/// InitializeComponent, the config and icons come before the controls use them, and the
		/// password check comes before any listing. Five failed password checks close the form and
		/// return before GetFiles, so no listing thread is started.
		/// </summary>
		public MainForm()
		{
			if (!Directory.Exists(PE_folders.Folder_Settings))
			{ 
				Directory.CreateDirectory(PE_folders.Folder_Settings);
			}
			if (!Directory.Exists(PE_folders.Folder_MyPenmap))
			{ 
				Directory.CreateDirectory(PE_folders.Folder_MyPenmap);
			}

			galnevex.MainWindow.DoConfigUpdate(null);

			global.AllDiagnostics = false;

			global.earlyload(true);	// this is a must!  --  it will define a few vital global variables for what follows...

			InitializeComponent();

			//-----------
			// early stuff before service settings are completed
			//

			StarterConfig.Load();

			PenmapLogo  = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_LogoFull");
			PenmapLogo1 = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_Logo1");
			PenmapLogo2 = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_Logo2");
			PenmapLogo3 = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_Logo3");
			PenmapLogo4 = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_Logo4");

			menuItemExit.Text    = AATools.GetTrText("_gl_Exit");
			menuItemOptions.Text = AATools.GetTrText("_gl_Options");

			LB_Projects.AutoScaleMode = AutoScaleMode.Dpi;

			// set button images
			pictureBoxExit.Image        = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_AppExit");
			pictureBoxSearchPanel.Image = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_Search");
			pictureBoxOptions.Image     = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_Settings");
			pictureBoxNew.Image         = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_NewProject");
			pictureBoxBack.Image        = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_Back");
			pictureBoxSearch.Image      = global.ButtonIconStore.GetImageFromNameIfAvailable("#L_TagsBeige");

			// Remove border of ListBox
			LB_Projects.BorderStyle = BorderStyle.None;


			// The form's own interface object; StarterConfig keeps references to it and to this
			// form.
			Intaface = new intaface(this);
			StarterConfig.Intaface = Intaface;
			StarterConfig.MainForm = this;

			// Label text is a fixed marker when no account name is set, name and user ID on two
			// lines when the cloud is used, else only the name. BT_Account_Click repeats this
			// logic after the account changes.
			if (StarterConfig.ShareConfig.Name == "")
			{
				LB_Account.Text = "<account>";
			}
			else if (StarterConfig.ShareConfig.UseCloud)
			{
				LB_Account.Text = string.Format("{0}\n{1}", StarterConfig.ShareConfig.Name, StarterConfig.ShareConfig.UserID);
			}
			else
			{
				LB_Account.Text = StarterConfig.ShareConfig.Name;
			}

			menuItemDiagnostics.Checked = global.AllDiagnostics;
			// Routes the form's own signals to the dispatcher. Without this line
			// SendGeneralSignalPlus finds no handler, and the listing threads would add no tiles.
			m_GeneralSignalPlus_Event += Handle_GeneralSignalPlus_Event;

			MainWindow.validate();
			intaface.housekeeping();

			// first-use-sequence
			MainWindow.FirstUseSequenceEx(this);

			global.checkbuttons = true;

			global.enforcesmall(true);	// ***** obligatory *******

			// splash form cleanup
			CleanupSplash();

			//-----  no late logon in Starter
			{
				bool bLoginSuccess = false;
				// Up to five attempts; the loop stops at the first success.
				for (int iLogin=0; iLogin<5; iLogin++)
				{
					if (primitives.VerifyPassword(Intaface))
					{
						bLoginSuccess = true;
						break;
					}
				}
				if (!bLoginSuccess)
				{
					Close ();
					return;
				}
			}
			//------------

			// The listing threads marshal onto this form with Invoke. On CE a form has its window
			// from construction on; on the desktop it is made here, else they build the tiles on
			// their own thread, where they are never painted.
			CreateHandle();
			GetFiles ();

			CleanupSplash();
		}

		/// <summary>
		/// Sealed override that only forwards to the base property; DoShowEditMode sets it to grey
		/// or red.
		/// </summary>
		public sealed override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		
		private delegate void SetAccountTextCallback();
		private void SetAccountText()
		{
		}

		//-------------------------------------------------------
		// File handling
		//
		private delegate void GetFilesCallback();
		/// <summary>
		/// Starts a reload of the project list. It is called from many threads, so it marshals
		/// itself to the UI thread and swallows any Invoke failure. It returns at once while a
		/// batch job runs. A new local listing thread starts only if none is running; otherwise the
		/// list is still cleared and the running pass goes on adding tiles.
		/// </summary>
		private void GetFiles()
		{
			if (multiProcessRunning)
			{
				primitives.LaunchpadDiagnostic("-------- GetFiles ended due to multiProcessRunning --------");
				return;
			}
			if (this.InvokeRequired)
			{
				GetFilesCallback d = new GetFilesCallback(GetFiles);
				try
				{
					this.Invoke(d);
				}
				catch {}
			}
			else
			{
				primitives.LaunchpadDiagnostic("-------- Start loading file list --------");
				cancelFilesThread = false;
				AnimationState = 0;
				if (animationTimer == null)
				{
					// Due time 0 shows the first frame at once; the later frames follow every 1000
					// ms.
					animationTimer = new System.Threading.Timer(animation_Tick, null, 0, 1000);
				}
				else
				{
					animationTimer.Change(0, 1000);
				}
				// Both the list box and fullProjectList are emptied before the listing threads
				// refill them, so the new pass starts without old tiles or stale indexes.
				LB_Projects.RemoveItems();
				fullProjectList.Clear();
				// Makes sure a cloud object exists for the share mode before the passes and
				// transfers use PAD.Cloud.
				PAD.EnsureCloudIO(StarterConfig.ShareConfig.Mode);
				if (localfilesThread == null)
				{
					localfilesThread = new Thread(QueryLocalFiles);
					localfilesThread.Start();
				}
			}
		}

		private delegate void animation_Tick_Callback(object state);
		/// <summary>
		/// Timer callback on a pool thread, marshalled to the UI thread. States 0–3 show frames
		/// 1–4. For example, state 3 shows PenmapLogo4 and wraps to 0, so the frames repeat every
		/// four seconds.
		/// </summary>
		protected void animation_Tick(object state)
		{
			if (this.InvokeRequired)
			{
				try
				{
					animation_Tick_Callback d = new animation_Tick_Callback(animation_Tick);
					this.Invoke(d, new object[] {state});
				}
				catch {}
			}
			else
			{
				// Change state
				switch (AnimationState)
				{
				case 0:
					BT_Sync.Image = PenmapLogo1;
					break;
				case 1:
					BT_Sync.Image = PenmapLogo2;
					break;
				case 2:
					BT_Sync.Image = PenmapLogo3;
					break;
				case 3:
					BT_Sync.Image = PenmapLogo4;
					break;
				}
				AnimationState++;
				if (AnimationState > 3)
				{
					AnimationState = 0;
				}
			}
		}

		private delegate void killBanner_Tick_Callback(object state);
		/// <summary>
		/// Fires once after the banner timeout. KillBanner already stops and drops the timer, so
		/// the block after it only acts if the field was set again meanwhile.
		/// </summary>
		protected void killBanner_Tick(object state)
		{		
			if (this.InvokeRequired)
			{
				try
				{
					killBanner_Tick_Callback d = new killBanner_Tick_Callback(killBanner_Tick);
					this.Invoke(d, new object[] {state});
				}
				catch {}
			}
			else
			{
				primitives.LaunchpadDiagnostic("killBanner_Tick");
				KillBanner ();
				if (killBannerTimer != null)
				{
					killBannerTimer.Change(Timeout.Infinite, Timeout.Infinite);
					killBannerTimer.Dispose();
					killBannerTimer = null;
				}
			}
		}

		/// <summary>
		/// Clicking a HeaderItem toggles Collapsed on each visible ProjectPanelItem after it,
		/// stopping at the next header; other items do nothing here. For example, with header A,
		/// panel 1, panel 2, header B, clicking A toggles panels 1 and 2 only.
		/// </summary>
		private void LB_Projects_ListItemClicked(PM_SmoothListbox sender, Control listItem, bool isSelected)
		{
			bool expand = false;
			if (listItem.GetType() == typeof (HeaderItem))
			{
				foreach (Control item in LB_Projects.Items)
				{
					if (listItem == item)
					{
						expand = true;
					}
					else if (expand && item.GetType() == typeof (ProjectPanelItem))
					{
						ProjectPanelItem panelItem = (ProjectPanelItem)item;
						if (panelItem.Visible)
						{
							// Collapse/expand item
							panelItem.Collapsed = !panelItem.Collapsed;
						}
					}
					else if (expand && item.GetType() == typeof (HeaderItem))
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Flips global diagnostics and keeps the menu tick in step with it.
		/// </summary>
		private void menuItemDiagnostics_Click(object sender, EventArgs e)
		{
			global.AllDiagnostics = !global.AllDiagnostics;
			menuItemDiagnostics.Checked = global.AllDiagnostics;
		}

		/// <summary>
		/// Exit is confirmed with choice 0. The cloud link is closed first, then Application.Exit
		/// runs and the process is killed. Kill ends the process even while the foreground worker
		/// threads started here still run. Any exception in that last step is ignored.
		/// </summary>
		private void menuItem_Click (object sender, EventArgs e)
		{
			int theProgramResponse = Intaface.messx_2Choice(this, AATools.GetTrText("_gl_Exit"), AATools.GetTrText("_Cancel"), "Penmap Launchpad");

			if (theProgramResponse != 0) return;

			if (PAD.Cloud != null && PAD.Cloud.IsConnected)
			{
				PAD.Cloud.Disconnect();
			}

			try
			{
				Application.Exit();

				Process thisProc = Process.GetCurrentProcess();
				if (thisProc != null) thisProc.Kill();
			}
			catch {}
		}

		/// <summary>
		/// The five choices are mapped by index: 0 account, 1 sync selection, 2 toggle edit mode, 3
		/// about. Choice 4 (cancel) and any other value do nothing. The edit-mode entry reads
		/// Enable or Disable to match the current mode.
		/// </summary>
		private void menuItemOptions_Click (object sender, System.EventArgs e)
		{
			string editMenuItem;
			if (StarterConfig.EditMode)
			{
				editMenuItem = AATools.GetTrText("_Disable") + " " + AATools.GetTrText("_starter_editmode");
			}
			else
			{
				editMenuItem = AATools.GetTrText("_Enable") + " " + AATools.GetTrText("_starter_editmode");
			}

			int theResponse = Intaface.messx_5Choice(this,
				AATools.GetTrText("_starter_account"),
				AATools.GetTrText("Form_SyncSettings"),
				editMenuItem,
				AATools.GetTrText("Picker_Logo.but_about"),
				AATools.GetTrText("_Cancel"),
				AATools.GetTrText("_gl_Options")
				);
			switch (theResponse)
			{
				case 0:
					BT_Account_Click (this, new System.EventArgs ());
					break;

				case 1:
					ShowSyncSelect(this, new System.EventArgs());
					break;

				case 2:
					StarterConfig.EditMode = !StarterConfig.EditMode;
					DoShowEditMode();
					break;

				case 3:
					Intaface.respond_menu_about();
					break;
			}
		}

		/// <summary>
		/// Runs on localfilesThread. It lists *.pdt in the MyPenmap folder newest first, makes one
		/// tile per file through the signal dispatcher, and lays out the list. Then it either
		/// starts the cloud pass or ends the loading animation.
		/// </summary>
		protected virtual void QueryLocalFiles()
		{
			primitives.LaunchpadDiagnostic("-------- QueryLocalFiles --------");

			// Get all .pdt files
			// ------------------

			// Local files
			DirectoryInfo dir = new DirectoryInfo (PE_folders.Folder_MyPenmap);


			// order by descending date
			FileInfo[] files = dir.GetFiles("*.pdt").OrderByDescending(p => p.LastWriteTime).ToArray();
			if (files == null)
			{
				DoShowEditMode ();
				return;
			}
			primitives.LaunchpadDiagnostic("Local: " + files.Length);

			new onefile ();
			PenmapInfo pmInfo = new PenmapInfo();

			foreach (FileInfo file in files)
			{
				// Checked before each file, so a cancel or end takes effect between files.
				if (endFilesThread) break;
				if (cancelFilesThread) break;

				primitives.LaunchpadDiagnostic("Local: " + file.Name + " Size: " + file.Length + " Date: " + file.LastWriteTime);
				ProjectInfo info    = new ProjectInfo();
				string fileName     = SafePath.GetFileNameWithoutExtension(file.FullName);

				info.ProjectName    = fileName;
				info.InfoLocal      = file;
				info.IsLocal        = true;
				info.Thumbnail      = null;
				
				// We need to load all the PMinfo at startup time
				// this will also give me the comment field for e.g. tooltip!
				string theInfoName  = SafePath.GetDirectoryName (file.FullName) + "\\" + fileName + "_INFO.xml";
				// A file's info comes from a sidecar next to it when present, e.g. Site.pdt →
				// Site_INFO.xml; otherwise it is read from the project file, which also fills the
				// thumbnail. A failed load leaves PMinfo unset, so the tile has no tags or
				// comment.
				pmInfo = new PenmapInfo ();
				// Without a separate info file the info packed in the project is read, as
				// ModifyInfoInPDT leaves it.
				bool theLoadResponse = File.Exists (theInfoName) ? pmInfo.Load (theInfoName) : new onefile ().PeekInfoAndThumbnail (file.FullName, out info.Thumbnail, out pmInfo);
				if (theLoadResponse) info.PMinfo = pmInfo;

				if (info.PMinfo != null) info.Tags = info.PMinfo.TagsAsList;

				// Local tiles start with an unknown sync state. QueryCloudFiles later sets it
				// through SetupStorage when a cloud file of the same name turns up.
				ProjectInfoControl.SyncState syncStatus = ProjectInfoControl.SyncState.Unknown;
				ProjectInfoControl.StorageMode storageMode = ProjectInfoControl.StorageMode.Local;

				// get setup for storage and sync
				projectInfoControl = null;
				// Blocks until the dispatcher has built the tile on the UI thread, stored it in
				// projectInfoControl and appended it to fullProjectList. The second signal then
				// places it in the list box.
				SendGeneralSignalPlus(this, GeneralSignalPlus.CreateControlInfoPanel, new ProjectConfigData(true, info, storageMode, syncStatus));
				if (projectInfoControl != null)
				{
					SendGeneralSignalPlus(this, GeneralSignalPlus.AddControlToProjectPanel, new AddControlData(null, projectInfoControl));
					if (endFilesThread) break;
					if (cancelFilesThread) break;
				}
			}

			if (endFilesThread) return;
			primitives.LaunchpadDiagnostic("------ Layout items start ------");
			primitives.LaunchpadDiagnostic("------ Layout items done ------");

			if (endFilesThread) return;
			primitives.LaunchpadDiagnostic("------ Layout list start ------");
			LB_Projects.LayoutItems();
			LB_ProjectsRefresh();
			primitives.LaunchpadDiagnostic("------ Layout list done ------");
			CleanupSplash();
			primitives.LaunchpadDiagnostic("------ QueryLocalFiles done ------");

			if (endFilesThread) return;
			// The cloud pass follows only when the cloud is used and no cancel came in. It runs on
			// its own thread, so this one can finish and clear localfilesThread. Otherwise the
			// animation stops here and the edit-mode look is applied.
			if (StarterConfig.ShareConfig.UseCloud && !cancelFilesThread)
			{
				if (cloudfilesThread== null)
				{
					cloudfilesThread = new Thread(QueryCloudFiles);
					cloudfilesThread.Start();			
				}
			}
			else
			{
				AnimationStop();
				DoShowEditMode ();
			}
			// Cleared only after the cloud thread, if any, has been started, so a pass in progress
			// keeps at least one of the two fields set.
			localfilesThread = null;
		}


		//==========================================================================================================
		// shared
		//
		protected virtual void QueryCloudFiles()
		{
			// Runs on cloudfilesThread after the local pass. It connects if needed, enters the
			// project folder (creating it when missing) and lists it. Then it merges each remote
			// .pdt into the tile of the same name or adds a cloud-only tile. The failure exits and
			// the normal end both close the splash, stop the animation and apply the edit-mode
			// look.
			primitives.LaunchpadDiagnostic("-------- QueryCloudFiles --------");

			// Get cloud files
			// ---------------
			if (cancelFilesThread)
			{
				DoShowEditMode ();
				return;
			}

			PMFileInfo[] files = null;

			try
			{
				PAD.EnsureCloudIO(StarterConfig.ShareConfig.Mode);

				// Removing before adding keeps each handler subscribed once, even when this pass
				// reuses a cloud object from an earlier one.
				PAD.Cloud.UploadProgress -= UploadProgress;
				PAD.Cloud.UploadProgress += UploadProgress;
				PAD.Cloud.DownloadProgress -= DownloadProgress;
				PAD.Cloud.DownloadProgress += DownloadProgress;
				if (!PAD.Cloud.IsConnected)
				{
					primitives.diagnostic("Brimeto Connect" + StarterConfig.ShareConfig.URL + "," + StarterConfig.ShareConfig.UserID);
					// Connect returns 0 on success. Any other value shows the mapped error for
					// five seconds and ends the pass; CleanupQueryCloud(true) drops the cloud
					// object, so the next use makes a new one.
					if (PAD.Cloud.Connect(StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder) != 0)
					{
						PresentBannerTimed(bannerErrorHeadline, MapCloudError(PAD.Cloud.ErrorMessage), "#AS_BAD", 5000);
						CleanupQueryCloud(true);
						CleanupSplash();
						AnimationStop();
						DoShowEditMode ();
						return;
					}
					connectedDeviceName = PAD.Cloud.DeviceName;
					SetAccountText();

					// Only a fresh connection is moved into the project folder; an already
					// connected object keeps the folder it is in. If the folder can neither be
					// found nor created, the pass ends like a failed connect, without an error
					// banner.
					if (PAD.Cloud.Exists(StarterConfig.PDT_FOLDER))
					{
						PAD.Cloud.ChangeFolder(StarterConfig.PDT_FOLDER);
					}
					else if (PAD.Cloud.CreateFolder(StarterConfig.PDT_FOLDER))
					{
						PAD.Cloud.ChangeFolder(StarterConfig.PDT_FOLDER);
					}
					else
					{
						KillBanner();
						CleanupQueryCloud(true);
						CleanupSplash();
						AnimationStop();
						DoShowEditMode ();
						return;
					}
				}
				primitives.LaunchpadDiagnostic("QueryCloudFiles start");
				files = PAD.Cloud.ListProperties();
				primitives.LaunchpadDiagnostic("QueryCloudFiles done, files: " + files.Count());
			}
			catch (Exception x)
			{
				// Any exception from connecting or listing ends the pass. The banner prefers the
				// cloud object's own error text over the exception message.
				if (PAD.Cloud != null)
				{
					primitives.LaunchpadDiagnostic(bannerErrorHeadline + "* " + PAD.Cloud.ErrorMessage);
					PresentBannerTimed(bannerErrorHeadline, MapCloudError(PAD.Cloud.ErrorMessage), "#AS_BAD", 5000);
				}
				else
				{
					primitives.LaunchpadDiagnostic(bannerErrorHeadline + "* " + x.Message);
					PresentBannerTimed(bannerErrorHeadline, MapCloudError(x.Message), "#AS_BAD", 5000);
				}

				CleanupQueryCloud(true);
				CleanupSplash();
				AnimationStop();
				DoShowEditMode ();
				return;
			}

			if (files == null)
			{
				KillBanner();
				CleanupQueryCloud(true);
				CleanupSplash();
				AnimationStop();
				DoShowEditMode ();
				return;
			}

			// order by descending date
			PMFileInfo[] fileCloud = files.OrderByDescending(p => p.LastWriteTime).ToArray();
			primitives.LaunchpadDiagnostic("Cloud: " + fileCloud.Count());

			// A cancel that came in while connecting and listing is dropped here; only cancels
			// during the merge loop stop it.
			cancelFilesThread = false;
			foreach (PMFileInfo file in fileCloud)
			{
				if (endFilesThread)
				{
					KillBanner();
					break;
				}
				if (cancelFilesThread) break;

				// Anything other than .pdt, compared case-insensitively, is skipped: Site.PDT is
				// kept and Site_INFO.xml is ignored.
				if (Path.GetExtension(file.FullName).ToLower() != ".pdt") continue;

				primitives.LaunchpadDiagnostic("Cloud: " + file.Name + " Size: " + file.Length + " Date: " + file.LastWriteTime);

				ProjectInfo info    = new ProjectInfo();
				info.ProjectName    = Path.GetFileNameWithoutExtension(file.FullName);
				info.InfoCloud      = file;
				info.IsCloud        = true;
				// A match updates the existing local tile and its sync state on the UI thread. The
				// cloud entry's Description and Status then go to Launchpad.ModifyInfoInPDT on a
				// separate thread, so the loop does not wait for that write.
				if (FileAlreadyExists(info))
				{
					string fullPDTName = info.InfoLocal == null ? "" : info.InfoLocal.FullName;
					Thread t = new Thread(() => {Launchpad.ModifyInfoInPDT(fullPDTName, ProjectsEditMode.single, info.InfoCloud.Description, info.InfoCloud.Status, null, DateTime.MinValue);});
					t.Start();
				}
				else
				{
					// get setup for storage and sync
					projectInfoControl = null;
					SendGeneralSignalPlus(this, GeneralSignalPlus.CreateControlInfoPanel, new ProjectConfigData(true, info, ProjectInfoControl.StorageMode.Cloud, ProjectInfoControl.SyncState.CloudOnly));
					if (projectInfoControl != null)
					{
						SendGeneralSignalPlus(this, GeneralSignalPlus.AddControlToProjectPanel, new AddControlData(null, projectInfoControl));
					}
				}
				if (endFilesThread)
				{
					KillBanner();
					break;
				}
				if (cancelFilesThread) break;
			}

			if (endFilesThread)
			{
				KillBanner();
				return;
			}
			if (endFilesThread)
			{
				KillBanner();
				return;
			}
			// The normal end keeps the connection for later transfers (CleanupQueryCloud(false))
			// but clears cloudfilesThread. That lets downloads, uploads and deletes start again.
			LB_Projects.LayoutItems();
			LB_ProjectsRefresh();
			KillBanner();
			SyncLabelRefresh();
			CleanupQueryCloud(false);
			CleanupSplash();
			AnimationStop();
			DoShowEditMode ();
			primitives.LaunchpadDiagnostic("------ QueryCloudFiles done ------");
		}
		

		/// <summary>
		/// Stops the listing, banner and animation, shows a fixed spinner, and opens the project
		/// with /O and its local path, adding /V:view when the project info names a view. For
		/// example, view "North" gives { "/O", path, "/V:North" }. The project needs a local file,
		/// whose thumbnail and info are read again first.
		/// </summary>
		private bool StartProject (ProjectInfoControl project)
		{
			cancelFilesThread = true;
			KillBanner ();
			AnimationStop ();
			PM_SpinnerBox.Stop ();
			PM_SpinnerBox.Start(AATools.GetTrText("_messx241"), project.Info.ProjectName, PM_SpinnerBox.SpinnerType.fixedmessage);
			List<string> args = new List<string>();
			args.Add ("/O");
			args.Add (project.Info.InfoLocal.FullName);

			onefile anOnefile   = new onefile ();
			anOnefile.PeekInfoAndThumbnail (project.Info.InfoLocal.FullName, out project.Info.Thumbnail, out project.Info.PMinfo); 

			// The passing for the View parameter is done AFTER PeekInfoAndThumbnail, as we have the PMinfo among other things (for unavailable maps)
			if (project != null && project.Info != null && project.Info.PMinfo != null)
			{
				string theView = project.Info.PMinfo.ViewAsString;
				primitives.LaunchpadDiagnostic("-- View: " + theView);
				if (theView.Length > 0)
				{
					args.Add ("/V:" + project.Info.PMinfo.ViewAsString);
				}
			}


			primitives.LaunchpadDiagnostic("------ StartProject 1 ------");
			// StartUp returns the interface of the opened project, which replaces Intaface from
			// here on. It returns null after showing an error; the launcher then stays as it was.
			intaface mainInterface = galnevex.StartUp.MainLaunchpad(args.ToArray(), this);
			if (mainInterface == null) { PM_SpinnerBox.Stop (); return false; }
			Intaface = mainInterface;

			primitives.LaunchpadDiagnostic("------ StartProject 2 ------");
			// The main window and its interface are reused by every later start: subscribe once.
			Intaface.GeneralSignal_Event -= Handle_GeneralSignal_Event;
			Intaface.GeneralSignal_Event += Handle_GeneralSignal_Event;
			primitives.LaunchpadDiagnostic("------ StartProject Done ------");

			return true;
		}

		/// <summary>
		/// Opens the main program in create mode with the arguments /C and Dummy. It then adopts
		/// the returned interface and subscribes to its reload signal once, as StartProject does; a
		/// null interface returns false and changes nothing.
		/// </summary>
		private bool CreateProject (ProjectInfoControl project)
		{
			cancelFilesThread = true;
			KillBanner ();
			AnimationStop ();
			Cursor.Current = Cursors.WaitCursor;

			primitives.LaunchpadDiagnostic("CreateProject 1");

			List<string> args = new List<string>();
			args.Add ("/C");
			args.Add ("Dummy");

			intaface mainInterface = galnevex.StartUp.MainLaunchpad(args.ToArray(), this);
			if (mainInterface == null) return false;
			Intaface = mainInterface;
			Intaface.GeneralSignal_Event -= Handle_GeneralSignal_Event;
			Intaface.GeneralSignal_Event += Handle_GeneralSignal_Event;

			primitives.LaunchpadDiagnostic("CreateProject Done");
			return true;
		}

		//==========================================================================================================
		//

		private delegate bool ShowPropertiesCallback(ProjectInfoControl project, ProjectsEditMode dMode, string comment, string tags);
		/// <summary>
		/// Shows the properties dialog and writes the result into the project files. From a worker
		/// thread it runs on the UI thread and returns its result through Invoke; a failed Invoke
		/// gives false. Mode none returns false. Single and InSphereReadOnly fill the dialog from
		/// one tile; any other mode edits every ticked tile that has a local file. It returns true
		/// once the dialog has closed, whatever the answer.
		/// </summary>
		private bool ShowProperties (ProjectInfoControl project, ProjectsEditMode dMode, string comment, string tags)
		{
			if (this.InvokeRequired)
			{
				ShowPropertiesCallback d = new ShowPropertiesCallback(ShowProperties);
				try
				{
					return (bool)this.Invoke(d, new object[] {project, dMode, comment, tags});
				}
				catch
				{
					return false;
				}
			}
			else
			{
				primitives.LaunchpadDiagnostic("ShowProperties 1 " + dMode);
				if (dMode == ProjectsEditMode.none)
				{
					return false;
				}

				bool bMultipleEdit      = false;

				long dFileSize          = 0;
				string sProjectName     = String.Empty;
				DateTime dCreationTime  = DateTime.Now;
				DateTime dModifiedTime  = DateTime.Now;

				// Single and read-only modes take name, size and dates from the tile's local file,
				// and comment and tags from its info. In multi mode the passed comment and tags
				// are shown, the size is 0 and the dates are now.
				if (dMode == ProjectsEditMode.single)
				{
					sProjectName  = project.Info.ProjectName;
					dFileSize     = project.Info.InfoLocal.Length;
					dCreationTime = project.Info.InfoLocal.CreationTime;
					dModifiedTime = project.Info.InfoLocal.LastWriteTime;
					if (project.Info.PMinfo != null)
					{
						comment   = project.Info.PMinfo.Description;
						tags      = project.Info.PMinfo.Tags;
					}
				}
				else if (dMode == ProjectsEditMode.InSphereReadOnly)
				{
					sProjectName  = project.Info.ProjectName;
					dFileSize     = project.Info.InfoLocal.Length;
					dCreationTime = project.Info.InfoLocal.CreationTime;
					dModifiedTime = project.Info.InfoLocal.LastWriteTime;
					if (project.Info.PMinfo != null)
					{
						comment   = project.Info.PMinfo.Description;
						tags      = project.Info.PMinfo.Tags;
					}
				}
				else
				{
					bMultipleEdit = true;
				}


				Form_ProjectProperties frmProperties = new Form_ProjectProperties(Intaface,
						sProjectName,
						tags,
						comment,
						dCreationTime,
						dModifiedTime,
						dFileSize,
						bMultipleEdit
					);
				if (global.Show_Dialog(frmProperties) == DialogResult.OK)
				{
					int iProjectCount    = 0;
					string message       = AATools.GetTrText("_starter_processing");
					string message1      = string.Empty;
					try
					{
						string localFileName       = string.Empty;
						List<string> fileList      = new List<string>();
						List<string> fileListPDT   = new List<string>();
						List<int> fileListIndex    = new List<int>();

						// Each entry gets the sidecar name and the .pdt name made from it, e.g.
						// C:\Data\Site.pdt → C:\Data\Site_INFO.xml → C:\Data\Site.pdt.
						// fileListIndex keeps the tile's position in fullProjectList (-1 for
						// single), so the tile can be unticked after its write.
						if (dMode == ProjectsEditMode.single)
						{
							localFileName          = SafePath.GetDirectoryName(project.Info.InfoLocal.FullName) +
														"\\" + SafePath.GetFileNameWithoutExtension(project.Info.InfoLocal.FullName) + "_INFO.xml";
							fileList.Add(localFileName);
							fileListPDT.Add(localFileName.Replace("_INFO.xml", ".pdt"));
							fileListIndex.Add(-1);
						}
						else
						{
							int index = -1;
							foreach (ProjectInfoControl projectInfoControl in fullProjectList)
							{
								index++;
								if (projectInfoControl != null && projectInfoControl.Checked && projectInfoControl.Info.InfoLocal != null)
								{
									localFileName = SafePath.GetDirectoryName(projectInfoControl.Info.InfoLocal.FullName) +
										"\\" + SafePath.GetFileNameWithoutExtension(projectInfoControl.Info.InfoLocal.FullName) + "_INFO.xml";
									fileList.Add(localFileName);
									fileListPDT.Add(localFileName.Replace("_INFO.xml", ".pdt"));
									fileListIndex.Add(index);
								}
							}
						}

						// Show progress indicator
						if (dMode != ProjectsEditMode.single)
						{
							iProjectCount     = fileList.Count;
							message1          = "0 / " + iProjectCount;
							Intaface.messx_Progress(this, "", message, message1, 0);
						}
						int projectIndex   = 0;
						int iPercentDone   = 0;
						int projectCount   = 0;
						for (projectIndex = 0; projectIndex<fileList.Count; projectIndex++)
						{
							if (dMode != ProjectsEditMode.single)
							{
								// Cancel is checked before and after each write, so the file being
								// written is finished before the loop stops.
								if (Intaface.MessXCancelled)
								{
									Trace.WriteLine("Launchpad ShowProperties Cancelled");
									break;
								}
								projectCount++;
								iPercentDone    = (int)(projectCount / (double)iProjectCount * 100);
								message1        = projectCount + " / " + iProjectCount;
								Intaface.SendMessBoxProgressCommand(Path.GetFileNameWithoutExtension(fileListPDT[projectIndex]), message, message1, iPercentDone, false);
							}
							BrimetoCloudInfo info = new BrimetoCloudInfo();
							// The dialog's comment and tags go into the project with the current
							// time. In single mode the returned info replaces the tile's PMinfo,
							// so tooltips and the filter see the new values.
							PenmapInfo penmapInfo   = Launchpad.ModifyInfoInPDT(fileListPDT[projectIndex], dMode, frmProperties.Comment, frmProperties.Tags, info, DateTime.Now);
							if (penmapInfo != null && dMode == ProjectsEditMode.single)
							{
								project.Info.PMinfo = penmapInfo;
							}
							if (dMode != ProjectsEditMode.single)
							{
								fullProjectList[fileListIndex[projectIndex]].Checked = false;
								if (Intaface.MessXCancelled)
								{
									Trace.WriteLine("Launchpad ShowProperties Cancelled");
									break;
								}
							}
						}
					}
					catch (Exception)
					{
					}
					finally
					{
						// The progress box is closed in finally, so a cancel or an exception still
						// closes it.
						if (dMode != ProjectsEditMode.single)
						{
							Intaface.SendMessBoxProgressCommand(AATools.GetTrText("_Done"), message, message1, 100, true);
						}
					}
				}
				primitives.LaunchpadDiagnostic("ShowProperties Done");
				return true;
			}
		}

		/// <summary>
		/// Deletes one project in the given mode and is refused with a warning while a listing pass
		/// runs. In single mode the user chooses what to delete, based on where the project exists.
		/// A lone copy can instead be moved to the other side first, with the delete-after flag
		/// set. Other modes come from DeleteProjectsThread and turn into local and cloud flags
		/// without a question.
		/// </summary>
		private bool DeleteProject (ProjectInfoControl project, ProjectsEditMode dMode)
		{
			if (localfilesThread != null || cloudfilesThread != null)
			{
				Intaface.messx_Simple(this, AATools.GetTrText("_starter_not_allowed"), AATools.GetTrText("_gl_Warning"));
				return false;
			}

			bool bResponse = false;
			if (dMode == ProjectsEditMode.none)
			{
				return true;
			}
			if (dMode == ProjectsEditMode.single)
			{
				if (project.Info.IsLocal && project.Info.IsCloud)
				{
					string sCloudType = AATools.GetTrText("_starter_at_cloud");
					// The wording switches to "device" for BrimetoMobile and for the value 7 of
					// CloudMode.
					if (PAD.Cloud.Cloud == CloudMode.BrimetoMobile || PAD.Cloud.Cloud == (CloudMode)7)
					{
		 				sCloudType = AATools.GetTrText("_starter_at_device");
					}
					int theResponse      = Intaface.messx_4Choice(this, AATools.GetTrText("_starter_at_local"), sCloudType,
																AATools.GetTrText("_starter_at_both"), AATools.GetTrText("_Cancel"),
																AATools.GetTrText("_Delete") + " " + AATools.GetTrText("_newproj1") + "...");
					// Choices are 0 local, 1 cloud and 2 both, with 3 as cancel. For example, 2
					// sets both delete flags.
					if
						(
							   theResponse == 0    // local
							|| theResponse == 1    // cloud
							|| theResponse == 2    // both
						)
					{
						bool bDeleteLocal  = false;
						bool bDeleteCloud  = false;
						if (theResponse == 0 || theResponse == 2)
						{
							bDeleteLocal = true;
						}
						if (theResponse == 1 || theResponse == 2)
						{
							bDeleteCloud = true;
						}
						if (DeleteProjectHelper(project, bDeleteLocal, bDeleteCloud))
						{
							bResponse = true;
						}
					}
				}
				else
				{
					if (project.Info.IsLocal)
					{
						// For a local-only project, 0 deletes it and 2 cancels. 1 uploads it with
						// deleteLocal set, so DeleteLocalFile removes the local copy once the
						// upload checks out. The upload choice returns false, so no reload happens
						// here; the transfer reloads when it ends.
						int theResponse = Intaface.messx_3Choice(this, AATools.GetTrText("_starter_at_local"), AATools.GetTrText("_starter_first_upload"),
															AATools.GetTrText("_Cancel"), AATools.GetTrText("_Delete") + " " + AATools.GetTrText("_newproj1") + "...");
						switch (theResponse)
						{
							case 0:
								if (DeleteProjectHelper(project, true, false))
								{
									bResponse = true;
								}
								break;

							case 1:
								Upload (project, true);
								bResponse = false;
								break;

							case 2:
								// Cancel
								break;
						}
					}
					else if (project.Info.IsCloud)
					{
						// Mirror of the local-only case. Choice 1 downloads with deleteCloud set,
						// and DeleteCloudFile removes the cloud copy after the download checks
						// out.
						int theResponse = Intaface.messx_3Choice(this, AATools.GetTrText("_starter_at_cloud"), AATools.GetTrText("_starter_first_download"),
															AATools.GetTrText("_Cancel"), AATools.GetTrText("_Delete") + " " + AATools.GetTrText("_newproj1") + "...");
						switch (theResponse)
						{
							case 0:
								if (DeleteProjectHelper(project, false, true))
								{
									bResponse = true;
								}
								break;

							case 1:
								Download (project, true);
								bResponse = false;
								break;

							case 2:
								// Cancel
								break;
						}
					}
				}
				// Only a finished delete reloads the list here; the multi path leaves the reload
				// to DeleteProjectsThread.
				if (bResponse == true)
				{
					GetFiles();
				}
				return bResponse;
			}
			else
			{
				// The flags follow both the mode and where the project exists. Mode cloud on a
				// local-only project sets neither flag, DeleteProjectHelper returns false and the
				// caller records a failure. Mode both on a local-only project deletes only the
				// local copy.
				bool bLocal = false;
				bool bCloud = false;
				if (project.Info.IsLocal && project.Info.IsCloud)
				{
					switch (dMode)
					{
						case ProjectsEditMode.local:
							bLocal = true;
							break;

						case ProjectsEditMode.cloud:
							bCloud = true;
							break;

						case ProjectsEditMode.both:
							bLocal = true;
							bCloud = true;
							break;
					}
				}
				else if (project.Info.IsLocal)
				{
					switch (dMode)
					{
						case ProjectsEditMode.local:
							bLocal = true;
							break;

						case ProjectsEditMode.both:
							bLocal = true;
							break;
					}
				}
				else if (project.Info.IsCloud)
				{
					switch (dMode)
					{
						case ProjectsEditMode.cloud:
							bCloud = true;
							break;

						case ProjectsEditMode.both:
							bCloud = true;
							break;
					}
				}

				if (DeleteProjectHelper(project, bLocal, bCloud))
				{
					bResponse = true;
				}
				return bResponse;
			}
		}
		
		/// <summary>
		/// Runs on its own thread after an upload with deleteLocalFile set. After a one-second
		/// pause it checks the upload against the local file. A good check deletes the local copy
		/// and reloads; a failed check keeps the local file. Both ways waitEvent is set and
		/// uploadDownloadRunning cleared, so a waiting batch loop goes on.
		/// </summary>
		protected virtual void DeleteLocalFile (string localFileName, string remoteFileUrl, string remoteFileUrlRaw, bool downloadFile)
		{
			Thread.Sleep(1000);

			if (!downloadFile && !PAD.VerifyUpload(remoteFileUrl, remoteFileUrlRaw, localFileName))
			{
				MessageBox.Show("Something goes wrong during upload!\nRestoring original file.");
				waitEvent.Set();
				uploadDownloadRunning = false;
				return;
			}

			primitives.LaunchpadDiagnostic("-- DeleteLocalFile: " + localFileName);
			DeleteProjectHelper (localFileName, string.Empty);

			GetFiles();

			primitives.LaunchpadDiagnostic("-- DeleteLocalFile waitEvent.Set(1)");
			waitEvent.Set();
			uploadDownloadRunning = false;
		}

		/// <summary>
		/// Runs on its own thread, started after a download completes with deleteCloudFile set.
		/// This is not done in BrimetoCloudMobile mode.
		/// </summary>
		protected virtual void DeleteCloudFile (string remoteFileUrl, Int64 remoteLength, string localFileName)
		{
			Thread.Sleep(1000);

			// Only a download that checks out against the remote URL and length lets the cloud
			// copy be removed; otherwise both copies stay.
			if (!PAD.VerifyDownload(localFileName, remoteFileUrl, remoteLength))
			{
				MessageBox.Show("Something goes wrong during download!\nRestoring original file.");
				waitEvent.Set();
				uploadDownloadRunning = false;
				return;
			}

			primitives.LaunchpadDiagnostic("-- DeleteCloudFile: " + remoteFileUrl);
			DeleteProjectHelper(string.Empty, remoteFileUrl);

			GetFiles();

			primitives.LaunchpadDiagnostic("-- DeleteCloudFile waitEvent.Set(1)");
			waitEvent.Set();
			uploadDownloadRunning = false;
		}

		/// <summary>
		/// Turns the flags into file names. A flag whose file info is missing gives an empty name,
		/// which the string overload skips. With both flags false it returns false and touches
		/// nothing.
		/// </summary>
		private bool DeleteProjectHelper (ProjectInfoControl project, bool local, bool cloud)
		{
			string localFile = "";
			string remoteFile = "";
			if (!local && !cloud) return false;

			if (local && project.Info.InfoLocal != null)
			{
				localFile = project.Info.InfoLocal.FullName;
			}
			if (cloud && project.Info.InfoCloud != null)
			{
				remoteFile = project.Info.InfoCloud.FullName;
			}
			return DeleteProjectHelper (localFile, remoteFile);
		}

		/// <summary>
		/// Deletes the named local and cloud files, skipping either name when empty. Names are
		/// turned from .tmp to .pdt, so a transfer's Site.tmp removes Site.pdt. Outside edit mode
		/// the user must confirm with choice 0; in edit mode the prompt is skipped. The local file
		/// goes first, and a local failure returns false before the cloud step.
		/// </summary>
		private bool DeleteProjectHelper (string local, string cloud)
		{
			string fileLocalPDT  = local.Replace (".tmp", ".pdt");
			string fileCloudPDT  = cloud.Replace (".tmp", ".pdt");
			primitives.LaunchpadDiagnostic("-- DeleteProjectHelper local=" + fileLocalPDT + " cloud=" + fileCloudPDT);
			int theResponse = 0;
			if (!StarterConfig.EditMode)
			{
				theResponse = global.intface.messx_2Choice(this, AATools.GetTrText("_Delete"), AATools.GetTrText("_gl_Cancel"), AATools.GetTrText("_gl_Warning"), AATools.GetTrText("_AllLostData"));
			}
			if (theResponse == 0)
			{
				if (fileLocalPDT != "")
				{
					try
					{
						File.Delete(fileLocalPDT);
					}
					catch (Exception x)
					{
						MessageBox.Show(x.Message, "Failed to delete local file");
						primitives.LaunchpadDiagnostic("-- DeleteProjectHelper local failed: " + x.Message);
						return false;
					}
				}
				if (fileCloudPDT != "")
				{
					try
					{
						// The cloud connection may have been dropped (PAD.Cloud set to null
						// elsewhere). It is reconnected and pointed at the project folder before
						// deleting. A dropped cloud object is made anew first.
						PAD.EnsureCloudIO(StarterConfig.ShareConfig.Mode);
						// A fresh connection is pointed at the project folder before Delete. A
						// failed connect shows the mapped error and drops the cloud object.
						if (!PAD.Cloud.IsConnected)
						{
							if (PAD.Cloud.Connect(StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder) != 0)
							{
								MessageBox.Show(MapCloudError(PAD.Cloud.ErrorMessage), "Failed to delete from Cloud - not connected");
								PAD.Cloud = null;
								return false;
							}
							PAD.Cloud.Folder = StarterConfig.PDT_FOLDER;
						}
						PAD.Cloud.Delete(fileCloudPDT);
					}
					catch (Exception x)
					{
						MessageBox.Show(MapCloudError(PAD.Cloud != null ? PAD.Cloud.ErrorMessage : x.Message), "Failed to delete from Cloud");
						primitives.LaunchpadDiagnostic("-- DeleteProjectHelper cloud failed: " + x.Message);
						return false;
					}
				}
			}
			primitives.LaunchpadDiagnostic("-- DeleteProjectHelper done");
			return true;
		}

		/// <summary>
		/// Runs on its own thread after a transfer that keeps its source. It checks the transfer,
		/// then copies the cloud file's write time onto the local file. SetupStorage then compares
		/// equal times and shows the pair as synched. A failed check shows a message and releases
		/// waitEvent and the busy flags at once.
		/// </summary>
		private void UpdateLocalFile (string localFileName, string remoteFileUrl, string remoteFileUrlRaw, bool downloadFile, string extension, IContactProjectInfoControl control)
		{
			control.UpdateLocalFileThreadRunning = true;
			Thread.Sleep(1000);

			// fileADJ is the final local name, the transfer's temp name with the real extension
			// back, e.g. Town.tmp with ".pbz" gives Town.pbz.
			string fileADJ             = localFileName.Replace(".tmp", extension);
			primitives.LaunchpadDiagnostic("-- UpdateLocalFile: " + fileADJ);

			bool cloud                 = true;
			bool error                 = false;
			PMFileInfo theCloudPdtFile = null;
			if (downloadFile)
			{
				// compare filesizes
				if (!PAD.VerifyDownload(remoteFileUrl, localFileName))
				{
					primitives.LaunchpadDiagnostic("-- UpdateLocalFile verify download failed: " + localFileName);
					MessageBox.Show("Something goes wrong during download!\nRestoring original file.");
					control.UpdateLocalFileThreadRunning = false;
					waitEvent.Set();
					uploadDownloadRunning = false;
					return;
				}
			}
			else
			{
				// compare filesizes
				if (!PAD.VerifyUpload(remoteFileUrl, remoteFileUrlRaw, localFileName))
				{
					primitives.LaunchpadDiagnostic("-- UpdateLocalFile verify upload failed: " + localFileName);
					MessageBox.Show("Something goes wrong during upload!\nRestoring original file.");
					control.UpdateLocalFileThreadRunning = false;
					waitEvent.Set();
					uploadDownloadRunning = false;
					return;
				}

				// pick up BackgroundDmap
				if (Path.GetExtension(localFileName) == ".pdt" && PAD.Cloud.Cloud == CloudMode.BrimetoMobile)
				{
					Image image;
					PenmapInfo pmInfo;
					onefile ofFile = new onefile();
					ofFile.PeekInfoAndThumbnail(localFileName, out image, out pmInfo);
					if (!string.IsNullOrEmpty(pmInfo.BackgroundDmapDir))
					{
						string dmapFullFilename = Path.Combine(PE_folders.FolderStandard_BackgroundMaps, pmInfo.BackgroundDmapDir + ".pbz");
						if (System.IO.File.Exists(dmapFullFilename))
						{
							FileInfo dmapFile = new FileInfo(dmapFullFilename);
							SyncInfo info = new SyncInfo{ProgressTitle = "",
														LocalFileName = dmapFullFilename,
														LocalLength = dmapFile.Length,
														LocalTime = dmapFile.LastWriteTime};
							List<SyncInfo> syncList = new List<SyncInfo>();
							syncList.Add(info);
							SynchroniseBackgroundMaps(syncList);
						}
						else
						{
							MessageBox.Show ("There is a backgound map linked to the project\n" +
												   "But the map files (" +  Path.GetFileNameWithoutExtension (dmapFullFilename) + ") can not be found!");
						}
					}
				}
			}

			try
			{
				string fileRemotePDT = remoteFileUrl.Replace (".tmp", extension);

				// ListProperties gets cloud = false after a download and true after an upload. The
				// remote name is the temp name with the extension swapped, e.g. Site.tmp →
				// Site.pdt.
				if (downloadFile)
				{
					cloud = false;
				}
				theCloudPdtFile = PAD.Cloud.ListProperties(SafePath.GetFileName(fileRemotePDT), cloud);
				if (theCloudPdtFile == null)
				{
					primitives.LaunchpadDiagnostic("E1 " + PAD.Cloud.ErrorMessage);
					error = true;
				}
				else
				{
					primitives.LaunchpadDiagnostic("-- 1 UpdateLocalFile setting filetime to: " + theCloudPdtFile.LastWriteTime.ToLongTimeString());
					Thread.Sleep(1000);
					SetLocalFileProperties(downloadFile, fileADJ, theCloudPdtFile.LastWriteTime);
				}
			}
			catch (Exception x)
			{
				primitives.LaunchpadDiagnostic("-- UpdateLocalFile setting filetime failed 1: " + x.Message);
				error = true;
			}

			// One retry after another second. It reads the properties again only if the first read
			// returned nothing, then sets the time; a second failure is only logged.
			if (error)
			{
				primitives.LaunchpadDiagnostic("-- UpdateLocalFile first try failed: " + fileADJ);
				Thread.Sleep(1000);
				try
				{
					// sometimes brimeto cloud (because it is so fast?) needs some time to actualize the file properties
					if (theCloudPdtFile == null)
					{
						theCloudPdtFile = PAD.Cloud.ListProperties(SafePath.GetFileName(remoteFileUrl.Replace (".tmp",extension)), cloud);
					}
					if (theCloudPdtFile == null)
					{
						primitives.LaunchpadDiagnostic("-- UpdateLocalFile second-a try failed: " + fileADJ);
					}
					else
					{
						primitives.LaunchpadDiagnostic("-- 1 UpdateLocalFile setting filetime to: " + theCloudPdtFile.LastWriteTime.ToLongTimeString());
						SetLocalFileProperties(downloadFile, fileADJ, theCloudPdtFile.LastWriteTime);
					}
				}
				catch (Exception x)
				{
					primitives.LaunchpadDiagnostic("-- UpdateLocalFile second-b try failed: " + fileADJ + " " + x.Message);
				}
			}

			// While a batch runs, GetFiles returns at once because multiProcessRunning is set, so
			// the reload is left to the batch's own final GetFiles. waitEvent is set after the
			// reload request and before the busy flags clear.
			GetFiles ();

			primitives.LaunchpadDiagnostic("-- UpdateLocalFile waitEvent.Set()");
			waitEvent.Set();
			control.UpdateLocalFileThreadRunning = false;
			uploadDownloadRunning = false;
		}


		/// <summary>
		/// Stamps the given write time on the file. For a .pbz package it also stamps the folder of
		/// the same name without extension, e.g. Town.pbz and Town.
		/// </summary>
		private void SetLocalFileProperties(bool downloadFile, string fileNamePDT, DateTime lastWriteTime)
		{
			Win32Setfiletime.setLastWrite(fileNamePDT, lastWriteTime);
			if (fileNamePDT.EndsWith(".pbz"))
			{
				string fileNameDir = fileNamePDT.Replace(".pbz", "");
				Win32Setfiletime.setLastWrite(fileNameDir, lastWriteTime);
			}
		}
		

		//==========================================================================================================
		//

		private delegate bool FileAlreadyExistsCallback(ProjectInfo project);
		/// <summary>
		/// Runs on the UI thread and returns its result through Invoke, or false if the Invoke
		/// fails. It looks for a tile whose ProjectName equals the cloud entry's Name. A match gets
		/// the cloud info attached, is marked as in the cloud and has its sync state set again. No
		/// match returns false, and the caller adds a cloud-only tile.
		/// </summary>
		private bool FileAlreadyExists(ProjectInfo project)
		{
			if (this.InvokeRequired)
			{
				// If not "Context Thread", push execution to "Context Thread" & execute this method on "Primary Thread"
				FileAlreadyExistsCallback d = new FileAlreadyExistsCallback(FileAlreadyExists);
				try
				{
					return (bool) this.Invoke(d, new object[] {project});
				}
				catch
				{
					return false;
				}
			}
			else
			{
				ProjectInfoControl projectInfoPanel;
				PMFileInfo info = project.InfoCloud;

				foreach (Control item in LB_Projects.Items)
				{
					if (item != null && item.GetType() == typeof (ProjectInfoControl))
					{
						projectInfoPanel = (ProjectInfoControl)item;
						if (projectInfoPanel.Info.ProjectName == info.Name)
						{
							projectInfoPanel.Info.InfoCloud   = info;
							projectInfoPanel.Info.IsCloud     = true;

							// Syncing
							SetupStorage(info, projectInfoPanel);
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Sets a tile's storage and sync state from which copies exist; a cloud-only tile is
		/// CloudOnly while the cloud is used, else Unknown. With both copies, cloud minus local
		/// decides: cloud 10:05 and local 10:00 gives +5 min &gt; 2 → CloudNewer, and -5 min gives
		/// LocalNewer. Exactly +2 min passes neither strict test and gives Synched.
		/// </summary>
		private void SetupStorage(PMFileInfo cloud, ProjectInfoControl local)
		{
			if (local.Info.InfoLocal == null && local.Info.InfoCloud != null)
			{
				primitives.LaunchpadDiagnostic("Cloud only");
				if (StarterConfig.ShareConfig.UseCloud)
				{
					local.Synched = ProjectInfoControl.SyncState.CloudOnly;
				}
				else
				{
					local.Synched = ProjectInfoControl.SyncState.Unknown;
				}
			}
			else if (local.Info.InfoCloud == null && local.Info.InfoLocal != null)
			{
				primitives.LaunchpadDiagnostic("Local only");
				local.Storage = ProjectInfoControl.StorageMode.Local;
				local.Synched = ProjectInfoControl.SyncState.Unknown;
			}
			else if (local.Info.InfoCloud != null && local.Info.InfoLocal != null)
			{
				primitives.LaunchpadDiagnostic("Local and Cloud");
				local.Storage = ProjectInfoControl.StorageMode.Local;

				TimeSpan timeSpan = cloud.LastWriteTime - local.Info.InfoLocal.LastWriteTime;
				if (timeSpan.TotalMinutes > AgeThresholdMinutes)
				{
					local.Synched = ProjectInfoControl.SyncState.CloudNewer;
				}
				else if (timeSpan.TotalMinutes < -1 * AgeThresholdMinutes)
				{
					local.Synched = ProjectInfoControl.SyncState.LocalNewer;
				}
				else
				{
					local.Synched = ProjectInfoControl.SyncState.Synched;
				}
				// This is to trigger drawing in Control
				local.Info = local.Info; 
			}
		}

		/// <summary>
		/// Returns the first tile in the list box whose ProjectName matches exactly, case included,
		/// or null.
		/// </summary>
		private ProjectInfoControl FindProjectByName (string name)
		{
			ProjectInfoControl control = null;
			control = FindProjectByName (LB_Projects, name);
			if (control != null)
			{
				return control;
			}
			else
			{
				return null;
			}
		}

		private ProjectInfoControl FindProjectByName (PM_SmoothListbox theItem, string name)
		{
			ProjectInfoControl control = null;
			foreach (Control item in theItem.Items)
			{
				if (item != null && item.GetType() == typeof(ProjectInfoControl))
				{
					control = (ProjectInfoControl)item;
					if (control.Info.ProjectName == name)
					{
						return control;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The filter is lowered here, and names and tags are lowered in FilterPanelByName, so the
		/// match ignores case. Hidden tiles stay in the list, which is then laid out again.
		/// </summary>
		private void FilterByName (string filter)
		{
			// Ignore casing
			string lfilter = filter.ToLower();
			FilterPanelByName (LB_Projects, lfilter);
			LB_Projects.LayoutItems();
		}

		/// <summary>
		/// A tile stays visible when the filter is empty, its name contains the filter, or the
		/// filter contains one of its tags. Tags are split at commas, semicolons and spaces. For
		/// example, "Road; Bridge" gives road and bridge: filter "bridge" or "old bridge" shows the
		/// tile, while "bri" needs a name match.
		/// </summary>
		private void FilterPanelByName (PM_SmoothListbox theItem, string filter)
		{
			ProjectInfoControl control = null;
			string tags = "";
			string[] atags = null;
			foreach (Control item in theItem.Items)
			{
				// Reset per item, so one tile's tags do not carry over to a tile without info.
				atags = null;
				if (item != null && item.GetType() == typeof(ProjectInfoControl))
				{
					control = (ProjectInfoControl)item;
					if (control.Info.PMinfo != null)
					{
						tags = control.Info.PMinfo.Tags;
						if (tags.Trim().Length > 0)
						{
							atags = tags.ToLower().Split(new char[] {',',';',' '}, StringSplitOptions.RemoveEmptyEntries);
						}
					}
					if (atags != null)
					{
						control.Visible = (filter == "") || control.Info.ProjectName.ToLower().Contains(filter) || atags.Any(filter.Contains);
					}
					else
					{
						control.Visible = (filter == "") || control.Info.ProjectName.ToLower().Contains(filter);
					}
				}
			}
		}

		/// <summary>
		/// Shows a progress banner on the UI thread. The first call opens the slave message box and
		/// fills it; later calls only update it while BannerActive is set.
		/// </summary>
		public void PresentBanner (string title, string subtitle, string icon, int percent)
		{
			if (this.InvokeRequired)
			{
				try
				{
					PresentBannerCallback d = new PresentBannerCallback(PresentBanner);
					this.Invoke(d, new object[] {title, subtitle, icon, percent});
				}
				catch {}
			}
			else
			{
				if (BannerActive)
				{
					Intaface.SendMessBoxSlaveCommand(subtitle, title, "", "", icon, percent, false);
				}
				else
				{
					Intaface.messx_Slave (subtitle, title, "", "", icon, percent);
					Intaface.SendMessBoxSlaveCommand(subtitle, title, "", "", icon, percent, false);
					BannerActive = true;
				}
			}
		}

		/// <summary>
		/// True from the call that opens a banner until KillBanner closes it. It decides whether a
		/// present call opens a new box or updates the open one.
		/// </summary>
		private bool BannerActive = false;
		private delegate void PresentBannerCallback (string title, string subtitle, string icon, int percent);
		/// <summary>
		/// Like PresentBanner, but it fills the other text slots and shows no percentage (-1). The
		/// close timer is armed only when this call opens the banner; updating an open banner
		/// leaves any pending close as it is. A timeout of 5000 closes it about five seconds later
		/// through killBanner_Tick.
		/// </summary>
		public void PresentBannerTimed (string title, string subtitle, string icon, int timeout)
		{
			if (this.InvokeRequired)
			{
				try
				{
					PresentBannerTimedCallback d = new PresentBannerTimedCallback(PresentBannerTimed);
					this.Invoke(d, new object[] {title, subtitle, icon, timeout});
				}
				catch {}
			}
			else
			{
				if (BannerActive)
				{
					Intaface.SendMessBoxSlaveCommand("", "", title, subtitle, icon, -1, false);
				}
				else
				{
					Intaface.messx_Slave("", "", title, subtitle, icon, -1);
					Intaface.SendMessBoxSlaveCommand("", "", title, subtitle, icon, -1, false);
					BannerActive = true;
					if (killBannerTimer != null)
					{
						killBannerTimer.Change(Timeout.Infinite, Timeout.Infinite);
						killBannerTimer.Dispose();
						killBannerTimer = null;
					}
					killBannerTimer = new System.Threading.Timer(killBanner_Tick, null, timeout, Timeout.Infinite);
				}
			}
		}

		private delegate void PresentBannerTimedCallback (string title, string subtitle, string icon, int timeout);
		/// <summary>
		/// Cancels any pending close timer and, if a banner is open, sends the close command once.
		/// With no banner open it only clears the timer.
		/// </summary>
		public void KillBanner ()
		{
			if (this.InvokeRequired)
			{
				try
				{
					KillBannerCallback d = new KillBannerCallback(KillBanner);
					this.Invoke(d);
				}
				catch {}
			}
			else
			{
				if (killBannerTimer != null)
				{
					killBannerTimer.Change(Timeout.Infinite, Timeout.Infinite);
					killBannerTimer.Dispose();
					killBannerTimer = null;
				}
				if (BannerActive)
				{
					BannerActive = false;
					Intaface.SendMessBoxSlaveCommand("", "", "", "", "", -1, true);
				}
			}
		}

		private delegate void KillBannerCallback ();

		/// <summary>
		/// resetIO true unhooks the progress handlers and drops PAD.Cloud, so the next
		/// EnsureCloudIO makes a new object and the next use connects again. Either way
		/// cloudfilesThread is cleared, which lets transfers and deletes start.
		/// </summary>
		private void CleanupQueryCloud (bool resetIO)
		{
			if (PAD.Cloud != null)
			{
				if (resetIO)
				{
					PAD.Cloud.UploadProgress -= UploadProgress;
					PAD.Cloud.DownloadProgress -= DownloadProgress;
				}
			}
			if (resetIO) PAD.Cloud = null;
			cloudfilesThread = null;
		}

		private delegate void LB_ProjectsRefresh_Callback ();
		/// <summary>
		/// Repaints the list box on the UI thread for the listing threads.
		/// </summary>
		private void LB_ProjectsRefresh ()
		{
			if (this.InvokeRequired)
			{
				LB_ProjectsRefresh_Callback d = new LB_ProjectsRefresh_Callback(LB_ProjectsRefresh);
				try
				{
					this.Invoke(d);
				}
				catch {}
			}
			else
			{
				LB_Projects.Refresh();
			}
		}

		private delegate void SyncLabelRefresh_Callback ();
		private void SyncLabelRefresh ()
		{
			if (this.InvokeRequired)
			{
				SyncLabelRefresh_Callback d = new SyncLabelRefresh_Callback(SyncLabelRefresh);
				try
				{
					this.Invoke(d);
				}
				catch {}
			}
		}

		private delegate void CleanupSplash_Callback ();
		/// <summary>
		/// Closes the splash form on the UI thread. Setting the field to null makes every later
		/// call do nothing.
		/// </summary>
		private void CleanupSplash ()
		{
			if (this.InvokeRequired)
			{
				CleanupSplash_Callback d = new CleanupSplash_Callback(CleanupSplash);
				try
				{
					this.Invoke(d);
				}
				catch {}
			}
			else
			{
				if (fsplash != null)
				{
					fsplash.CloseSplashScreen();
					fsplash = null;
				}
			}
		}

		private delegate void AnimationStop_Callback();
		/// <summary>
		/// Pauses the logo timer with an infinite due time and period, keeping it for GetFiles to
		/// restart, and puts the still logo back.
		/// </summary>
		private void AnimationStop ()
		{
			if (this.InvokeRequired)
			{
				AnimationStop_Callback d = new AnimationStop_Callback(AnimationStop);
				try
				{
					this.Invoke(d);
				}
				catch {}
			}
			else
			{
				if (animationTimer != null)
				{
					animationTimer.Change(Timeout.Infinite, Timeout.Infinite);
					BT_Sync.Image = PenmapLogo;
				}
			}
		}

		/// <summary>
		/// Text containing "401" is replaced by the translated _cloudError_401 message, then text
		/// containing "404" by _cloudError_404; "401" is tested first. Any other text comes back
		/// unchanged.
		/// </summary>
		private string MapCloudError (string original)
		{
			if (original.Contains ("401"))
			{
				return AATools.GetTrText("_cloudError_401");
			}
			else if (original.Contains ("404"))
			{
				return AATools.GetTrText("_cloudError_404");
			}
			else
			{
				return original;
			}
		}

		/// <summary>
		/// Edits the account. On OK the current cloud object is unhooked, disconnected and dropped,
		/// so the next connection uses the new settings. The config is saved and loaded again, the
		/// label is rebuilt as in the constructor, and the list reloads.
		/// </summary>
		private void BT_Account_Click(object sender, System.EventArgs e)
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}

			// Get service providers
			List<SHAREservice> services = SHAREconfig.GetDefinedServices();

			Form_SHAREsetup frm = new Form_SHAREsetup (StarterConfig.ShareConfig, services);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				if (PAD.Cloud != null)
				{
					PAD.Cloud.UploadProgress -= UploadProgress;
					PAD.Cloud.DownloadProgress -= DownloadProgress;
					PAD.Cloud.Disconnect();
					PAD.Cloud = null;
				}
				StarterConfig.ShareConfig.CopyFrom(frm.ShareConfig);
				StarterConfig.Save();
				StarterConfig.Load();
				if (StarterConfig.ShareConfig.Name == "")
				{
					LB_Account.Text = "<account>";
				}
				else if (StarterConfig.ShareConfig.UseCloud)
				{
					LB_Account.Text = string.Format("{0}\n{1}", StarterConfig.ShareConfig.Name, StarterConfig.ShareConfig.UserID);
				}
				else
				{
					LB_Account.Text = StarterConfig.ShareConfig.Name;
				}
				GetFiles ();
			}
		}

		/// <summary>
		/// Reload button. It beeps and refuses during batch jobs, transfers and the local pass.
		/// During the cloud pass it asks that pass to stop, and the pass lays out what it has. Only
		/// when nothing runs does it call GetFiles.
		/// </summary>
		private void BT_Sync_Click(object sender, System.EventArgs e)
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}

			if (uploadDownloadRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}

			if (localfilesThread != null)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			else if (cloudfilesThread != null)
			{
				cancelFilesThread = true;
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			GetFiles();
		}

		/// <summary>
		/// Opens the tag picker; only a non-empty pick is passed to the filter box and to the
		/// dialog's tag update.
		/// </summary>
		private void pictureBoxSearch_Click(object sender, System.EventArgs e)
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			Form_TagCloud frm = new Form_TagCloud (new Rectangle());
			if (frm.ShowDialog() == DialogResult.OK)
			{
				if (frm.TagSelected != "")
				{
					frm.UpdateTextBox(textBoxFilter);
					frm.UpdateTags(frm.TagSelected);
				}
			}
		}
		//------   Synchronising
		//
		private void Synchronise()
		{
			// Refused unless the cloud is used and no batch runs. The work goes to a new thread,
			// so the UI thread stays free for the transfer signals and progress events.
			if (!StarterConfig.ShareConfig.UseCloud)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}

			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			Trace.WriteLine("Launchpad Synchronise");
			Thread thread = new Thread(() => { SynchroniseThread();});
			thread.Start();
		}

		/// <summary>
		/// Syncs each ticked tile, one transfer at a time. With both copies, a cloud copy more than
		/// two minutes newer is downloaded and a local copy more than two minutes newer is
		/// uploaded; inside that window nothing happens. A tile with one copy is sent to the other
		/// side. After each start the thread waits on waitEvent until that transfer's end or
		/// failure path sets it.
		/// </summary>
		protected virtual void SynchroniseThread()
		{
			multiProcessRunning = true;
			bool wait = false;
			foreach (ProjectInfoControl control in fullProjectList)
			{
				if (control != null && control.Info != null && control.Checked)
				{
					primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread TODO " + control.Info.ProjectName);
					if (Intaface.MessXCancelled)
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread Cancelled");
						break;
					}

					wait = false;
					if (control.Info.InfoCloud != null && control.Info.InfoLocal != null)
					{
						TimeSpan timeSpan = control.Info.InfoCloud.LastWriteTime - control.Info.InfoLocal.LastWriteTime;
						if (timeSpan.TotalMinutes > AgeThresholdMinutes)
						{
							primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread DownloadProject " + control.Info.ProjectName);
							// Reset before the signal, so a Set left over from an earlier transfer
							// cannot release the wait too early.
							waitEvent.Reset();
							wait  = true;
							SendGeneralSignalPlus(this, GeneralSignalPlus.DownloadProject, control);
						}
						else if (timeSpan.TotalMinutes < -1 * AgeThresholdMinutes)
						{
							primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread UploadProject " + control.Info.ProjectName);
							waitEvent.Reset();
							wait = true;
							SendGeneralSignalPlus(this, GeneralSignalPlus.UploadProject, control);
						}
					}
					else if (control.Info.InfoCloud == null)
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread UploadProject " + control.Info.ProjectName);
						waitEvent.Reset();
						wait = true;
						SendGeneralSignalPlus(this, GeneralSignalPlus.UploadProject, control);
					}
					else if (control.Info.InfoLocal == null)
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread DownloadProject " + control.Info.ProjectName);
						waitEvent.Reset();
						wait = true;
						SendGeneralSignalPlus(this, GeneralSignalPlus.DownloadProject, control);
					}
					else
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread ??? " + control.Info.ProjectName);
						waitEvent.Set();
						wait = false;
					}
					if (Intaface.MessXCancelled)
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread Cancelled");
						break;
					}

					// Only started transfers are waited for and then unticked; tiles already in
					// step stay ticked.
					if (wait)
					{
						waitEvent.WaitOne();
						control.Checked = false;
					}
					primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread next project");
				}
			}
			primitives.LaunchpadDiagnostic("Launchpad SynchroniseThread Done");
			// Cleared before GetFiles, which returns at once while it is set.
			multiProcessRunning = false;
			GetFiles();
		}

		//------   SynchroniseMapPacks
		//
		private void RequestMapPacksToSync()
		{
			Trace.WriteLine("Launchpad SynchroniseMapPacks");
			Thread thread = new Thread(() => { RequestMapPacksToSyncThread();});
			thread.Start();
		}

		public delegate bool SynchronizationDoneDelegate (object sender);
		public delegate bool MapPackListRequestedDelegate(object sender, List<SyncInfo> listToSync);
		/// <summary>
		/// Fetches the map pack sync list on a worker thread and passes it to MapPackListRequested
		/// subscribers on that thread. An empty or null list shows an error banner with the
		/// Launchpad's error text but is still passed on.
		/// </summary>
		protected virtual void RequestMapPacksToSyncThread()
		{
			multiProcessRunning = true;

			List<SyncInfo> syncList = PAD.SyncListMapPacks();
			if (syncList == null || syncList.Count == 0)
			{
				PresentBannerTimed(bannerErrorHeadline, MapCloudError(PAD.ErrorMessage), "#AS_BAD", 5000);
			}
			if (MapPackListRequested != null)
			{
				MapPackListRequested(this, syncList);
			}
			multiProcessRunning = false;
		}

		/// <summary>
		/// Refused with a beep unless the cloud is used and no batch runs; unlike the template and
		/// background map starters it raises no SynchronizationDone when refusing.
		/// </summary>
		private void SynchroniseMapPacks (List<SyncInfo> syncList)
		{
			if (!StarterConfig.ShareConfig.UseCloud)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}

			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			Trace.WriteLine("Launchpad SynchroniseMapPacks");
			Thread thread = new Thread(() => { SynchroniseMapPacksThread(syncList);});
			thread.Start();
		}

		protected virtual void SynchroniseMapPacksThread(List<SyncInfo> syncList)
		{
			// Map packs are synced only in BrimetoMobile mode. Otherwise this returns before
			// raising SynchronizationDone.
			if (PAD.Cloud.Cloud != CloudMode.BrimetoMobile)
			{
				MessageBox.Show("Sync of MapPacks currently not supported outside mobile devices!");
				return;
			}

			multiProcessRunning = true;

			int todoCount = 0;
			string message = AATools.GetTrText("_starter_processing");
			string message1 = "0 / " + todoCount;
			Intaface.messx_Progress(this, AATools.GetTrText("form_backgroundDmaps"), message, "", 0);

			bool wait = false;
			int donecount = 0;
			int iPercentDone = 0;

			todoCount = 0;
			foreach (SyncInfo info in syncList)
			{
				if (info.Todo != SyncTodo.none)
				{
					todoCount++;
				}
			}
			if (todoCount == 0)
			{
				Intaface.SendMessBoxProgressCommand(AATools.GetTrText("_Done"), message, "", 100, true);
				PresentBannerTimed(AATools.GetTrText("Form_SyncSettings.CB_MapPacks"), AATools.GetTrText("_starter_nothingToSync"), "#AS_GOOD", 5000);
			}
			else
			{            
				foreach (SyncInfo info in syncList)
				{
					primitives.LaunchpadDiagnostic("Sync: MapPacks Local: " + info.LocalFileName + " Size: " + info.LocalLength + " Date: " + info.LocalTime);
					primitives.LaunchpadDiagnostic("Sync: MapPacks Cloud: " + info.CloudFileName + " Size: " + info.CloudLength + " Date: " + info.CloudTime);
					primitives.LaunchpadDiagnostic("Sync: MapPacks TODO : " + info.Todo);

					wait = false;
					switch (info.Todo)
					{
						case SyncTodo.upload:
							donecount++;
							info.ProgressMessage = AATools.GetTrText("_starter_upload") + ": " + SafePath.GetFileName(info.LocalFileName);
							break;
						case SyncTodo.download:
							donecount++;
							info.ProgressMessage = AATools.GetTrText("_starter_download") + ": " + SafePath.GetFileName(info.CloudFileName);
							break;
						default:
							info.ProgressMessage = string.Empty;
							break;
					}
					if (info.ProgressMessage != string.Empty)
					{
						iPercentDone = (int)((donecount/(double)todoCount)*100);
						message1 = donecount + " / " + todoCount;
						Intaface.SendMessBoxProgressCommand(info.ProgressMessage, message, message1, iPercentDone, false);
					}
					switch (info.Todo)
					{
						case SyncTodo.upload:
							primitives.LaunchpadDiagnostic("Launchpad SynchroniseMapPackThread Upload " + info.LocalFileName);
							waitEvent.Reset();
							wait  = true;
							SendGeneralSignalPlus(this, GeneralSignalPlus.UploadFile, info);
							break;
						case SyncTodo.download:
							primitives.LaunchpadDiagnostic("Launchpad SynchroniseMapPackThread Download " + info.CloudFileName);
							waitEvent.Reset();
							wait = true;
							SendGeneralSignalPlus(this, GeneralSignalPlus.DownloadFile, info);
							break;
					}

					if (wait)
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseMapPackThread before WaitOne()");
						waitEvent.WaitOne();
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseMapPackThread after WaitOne()");
					}
					primitives.LaunchpadDiagnostic("Launchpad SynchroniseMapPackThread next map");
				}
				Intaface.SendMessBoxProgressCommand(AATools.GetTrText("_Done"), message, message1, 100, true);
			}
			multiProcessRunning = false;
			if (SynchronizationDone != null)
			{
				SynchronizationDone(this);
			}
		}

		//------   SynchroniseTemplates
		//
		private void RequestTemplatesToSync()
		{
			Trace.WriteLine("Launchpad RequestTemplatesToSync");
			Thread thread = new Thread(() => { RequestTemplatesToSyncThread();});
			thread.Start();
		}

		public delegate bool TemplateListRequestedDelegate(object sender, List<SyncInfo> listToSync);
		/// <summary>
		/// Same as the map pack request, with the template list and the TemplateListRequested
		/// subscribers.
		/// </summary>
		protected virtual void RequestTemplatesToSyncThread()
		{
			multiProcessRunning = true;

			List<SyncInfo> syncList = PAD.SyncListTemplates();
			if (syncList == null || syncList.Count == 0)
			{
				PresentBannerTimed(bannerErrorHeadline, MapCloudError(PAD.ErrorMessage), "#AS_BAD", 5000);
			}

			if (TemplateListRequested != null)
			{
				TemplateListRequested(this, syncList);
			}
			multiProcessRunning = false;
		}

		/// <summary>
		/// Same guards as SynchroniseMapPacks, but it also raises SynchronizationDone when
		/// refusing. The work goes to SynchronisePackageThread with the template folder rules.
		/// </summary>
		private void SynchroniseTemplates(List<SyncInfo> syncList)
		{
			if (!StarterConfig.ShareConfig.UseCloud)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				if (SynchronizationDone != null) SynchronizationDone(this);
				return;
			}

			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				if (SynchronizationDone != null) SynchronizationDone(this);
				return;
			}
			Trace.WriteLine("Launchpad SynchroniseTemplates");
			string message = AATools.GetTrText("Form_SyncSettings.CB_Templates");
			Thread thread = new Thread(() => { SynchronisePackageThread(syncList, message, SyncPackageType.Templates);});
			thread.Start();
		}

		//------   SynchroniseBackgroundMaps
		//
		private void RequestBackgroundMapsToSync()
		{
			Trace.WriteLine("Launchpad RequestBackgroundMapsToSync");
			Thread thread = new Thread(() => { RequestBackgroundMapsToSyncThread();});
			thread.Start();
		}

		public delegate bool BackgroundMapListRequestedDelegate(object sender, List<SyncInfo> listToSync);
		/// <summary>
		/// Same as the map pack request, with the background map list and the
		/// BackgroundMapListRequested subscribers.
		/// </summary>
		protected virtual void RequestBackgroundMapsToSyncThread()
		{
			multiProcessRunning = true;

			List<SyncInfo> syncList = PAD.SyncListBackgroundMaps();
			if (syncList == null || syncList.Count == 0)
			{
				PresentBannerTimed(bannerErrorHeadline, MapCloudError(PAD.ErrorMessage), "#AS_BAD", 5000);
			}

			if (BackgroundMapListRequested != null)
			{
				BackgroundMapListRequested(this, syncList);
			}
			multiProcessRunning = false;
		}

		/// <summary>
		/// Also called from UpdateLocalFile's thread with a one-entry list for a project's linked
		/// map.
		/// </summary>
		private void SynchroniseBackgroundMaps(List<SyncInfo> syncList)
		{
			if (!StarterConfig.ShareConfig.UseCloud)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				if (SynchronizationDone != null) SynchronizationDone(this);
				return;
			}

			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				if (SynchronizationDone != null) SynchronizationDone(this);
				return;
			}
			Trace.WriteLine("Launchpad SynchroniseBackgroundMaps");
			string message = AATools.GetTrText("form_backgroundDmaps");
			Thread thread = new Thread(() => { SynchronisePackageThread(syncList, message, SyncPackageType.BackgroundMaps);});
			thread.Start();
		}

		/// <summary>
		/// Package sync for templates and background maps. It uses the same counting, progress and
		/// one-transfer-then-wait steps as the map pack loop, and checks for cancel before and
		/// after each entry. Each entry's ProgressTitle is set, so its transfer progress shows the
		/// processing text. After each download the package file is unpacked.
		/// </summary>
		protected virtual void SynchronisePackageThread(List<SyncInfo> syncList, string message, SyncPackageType packageType)
		{
			// Outside BrimetoMobile mode nothing is synced, but SynchronizationDone is still
			// raised so a listener can continue.
			if (PAD.Cloud.Cloud != CloudMode.BrimetoMobile)
			{
				MessageBox.Show("Sync of \"" + message + "\" currently only supported with mobile devices!");
				if (SynchronizationDone != null)
				{
					SynchronizationDone(this);
				}
				return;
			}

			multiProcessRunning = true;

			int todoCount = 0;
			string message0 = AATools.GetTrText("_starter_processing");
			string message1 = "0 / " + todoCount;
			Intaface.messx_Progress(this, message, message0, "", 0);

			bool wait = false;
			int donecount = 0;
			int iPercentDone = 0;

			todoCount = 0;
			foreach (SyncInfo info in syncList)
			{
				if (info.Todo != SyncTodo.none)
				{
					todoCount++;
				}
			}

			if (todoCount == 0)
			{
				Intaface.SendMessBoxProgressCommand(AATools.GetTrText("_Done"), message0, "", 100, true);
				PresentBannerTimed(message, AATools.GetTrText("_starter_nothingToSync"), "#AS_GOOD", 5000);
			}
			else
			{
				foreach (SyncInfo info in syncList)
				{	
					if (Intaface.MessXCancelled)
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchronisePackageThread Cancelled");
						break;
					}
					primitives.LaunchpadDiagnostic("Sync: Package Local: " + info.LocalFileName + " Size: " + info.LocalLength + " Date: " + info.LocalTime);
					primitives.LaunchpadDiagnostic("Sync: Package Cloud: " + info.CloudFileName + " Size: " + info.CloudLength + " Date: " + info.CloudTime);
					primitives.LaunchpadDiagnostic("Sync: Package TODO : " + info.Todo);

					wait = false;
					info.ProgressTitle = message0;
					switch (info.Todo)
					{
						case SyncTodo.upload:
							donecount++;
							info.ProgressMessage = AATools.GetTrText("_starter_upload") + ": " + SafePath.GetFileName(info.LocalFileName);
							break;
						case SyncTodo.download:
							donecount++;
							info.ProgressMessage = AATools.GetTrText("_starter_download") + ": " + SafePath.GetFileName(info.CloudFileName);
							break;
						default:
							info.ProgressMessage = string.Empty;
							break;
					}
					if (info.ProgressMessage != string.Empty)
					{
						iPercentDone = (int)((donecount / (double)todoCount) * 100);
						message1 = donecount + " / " + todoCount;
						Intaface.SendMessBoxProgressCommand(info.ProgressMessage, message0, message1, iPercentDone, false);
					}
					switch (info.Todo)
					{
						case SyncTodo.upload:
							primitives.LaunchpadDiagnostic("Launchpad SynchroniseTemplatesThread Upload " + info.LocalFileName);
							waitEvent.Reset();
							wait = true;
							SendGeneralSignalPlus(this, GeneralSignalPlus.UploadFile, info);
							break;
						case SyncTodo.download:
							primitives.LaunchpadDiagnostic("Launchpad SynchroniseTemplatesThread Download " + info.CloudFileName);
							waitEvent.Reset();
							wait = true;
							SendGeneralSignalPlus(this, GeneralSignalPlus.DownloadFile, info);
							break;
					}

					if (wait)
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseTemplatesThread before WaitOne()");
						waitEvent.WaitOne();
						primitives.LaunchpadDiagnostic("Launchpad SynchroniseTemplatesThread after WaitOne()");
						// After a download the package is unpacked if it exists and is not empty.
						// Templates go from configfiles\X.pbz into configfiles; background maps go
						// from BackgroundMaps\Town.pbz into BackgroundMaps\Town.
						if (info.Todo == SyncTodo.download)
						{
							// unzip package
							string fileNameInPBZ  = string.Empty;
							string fileNameOutDir = string.Empty;
							switch (packageType)
							{
								case SyncPackageType.Templates:
									fileNameInPBZ  = PE_folders.Folder_Configfiles + "\\" + Path.GetFileName(info.CloudFileName);
									fileNameOutDir = PE_folders.Folder_Configfiles;
									break;
								case SyncPackageType.BackgroundMaps:
									fileNameInPBZ  = PE_folders.Folder_BackgroundMaps + "\\" + Path.GetFileName(info.CloudFileName);
									fileNameOutDir = PE_folders.Folder_BackgroundMaps + "\\" + Path.GetFileNameWithoutExtension(info.CloudFileName);
									break;
							}
							if (fileNameInPBZ != string.Empty && File.Exists(fileNameInPBZ))
							{
								FileInfo pbzFile = new FileInfo(fileNameInPBZ);
								if (pbzFile.Length > 0)
								{
									penmapcore.net.GZipContainer.DecompressToDirectory(fileNameInPBZ, fileNameOutDir, false, null);
								}
							}
						}
					}
					primitives.LaunchpadDiagnostic("Launchpad SynchroniseTemplatesThread next template");
					if (Intaface.MessXCancelled)
					{
						primitives.LaunchpadDiagnostic("Launchpad SynchronisePackageThread Cancelled");
						break;
					}
				}
				Intaface.SendMessBoxProgressCommand(AATools.GetTrText("_Done"), message0, message1, 100, true);
			}
			multiProcessRunning = false;
			if (SynchronizationDone != null)
			{
				SynchronizationDone(this);
			}
		}

		//	--------------
		private void DeleteProjects()
		{
			// Asks once where to delete: 0 local, 1 cloud, 2 both; cancel or any other answer
			// stops. Every ticked tile is then deleted on a worker thread.
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}

			Trace.WriteLine("Launchpad DeleteProjects");

			ProjectsEditMode dMode = ProjectsEditMode.none;
			int theResponse = Intaface.messx_4Choice(this, AATools.GetTrText("_starter_at_local"), AATools.GetTrText("_starter_at_cloud"),
												AATools.GetTrText("_starter_at_both"), AATools.GetTrText("_Cancel"), AATools.GetTrText("_Delete") + "...");

			switch (theResponse)
			{
				case 0: // local
					dMode = ProjectsEditMode.local;
					break;
				case 1: // cloud
					dMode = ProjectsEditMode.cloud;
					break;
				case 2: // both
					dMode = ProjectsEditMode.both;
					break;
				case 3: // cancel
					return;
				default:
					return;
			}
			Thread thread = new Thread(() => { DeleteProjectsThread(dMode);});
			thread.Start();
		}

		/// <summary>
		/// Counts the ticked tiles for the progress box, then calls DeleteProject on each with the
		/// chosen mode. Outside edit mode every file still asks for confirmation. Success unticks
		/// the tile; failure keeps it ticked and records it in failedProjects. With 4 ticked, the
		/// third shows "3 / 4" at 75 %.
		/// </summary>
		protected virtual void DeleteProjectsThread(ProjectsEditMode dMode)
		{
			multiProcessRunning = true;
			bool bSuccess       = true;
			int donecount       = 0;
			string message      = AATools.GetTrText("_Delete");
			failedProjects.Clear();
			foreach (ProjectInfoControl projectInfoControl in fullProjectList)
			{
				if (projectInfoControl != null && projectInfoControl.Checked)
				{
					donecount++;
				}
			}
			string message1     = "0 / " + donecount;
			Intaface.messx_Progress(this, "", message, message1, 0);
			int itemCount       = 0;
			int iPercentDone    = 0;
			foreach (ProjectInfoControl projectInfoControl in fullProjectList)
			{
				if (Intaface.MessXCancelled)
				{
					Trace.WriteLine("Launchpad BT_Delete_Click Cancelled");
					break;
				}
				if (projectInfoControl != null)
				{
					if (projectInfoControl.Checked)
					{
						itemCount++;
						iPercentDone = (int)((itemCount/(double)donecount)*100);
						message1 = itemCount + " / " + donecount;
						Intaface.SendMessBoxProgressCommand(projectInfoControl.Info.ProjectName, message, message1, iPercentDone, false);
						if (DeleteProject(projectInfoControl, dMode))
						{
							projectInfoControl.Checked = false;
						}
						else
						{
							bSuccess = false;
							failedProjects.Add (projectInfoControl);
						}
						// Because of a cloud server with its own thread (there exists a conflict, as a timer also can trigger GetFile())
						Thread.Sleep(500);
					}
					if (Intaface.MessXCancelled)
					{
						Trace.WriteLine("Launchpad BT_Delete_Click Cancelled");
						break;
					}
				}
			}
			// The box closes, the flag clears and only then comes GetFiles, which would return at
			// once while the flag is set.
			Intaface.SendMessBoxProgressCommand(AATools.GetTrText("_Done"), message, message1, iPercentDone, true);
			multiProcessRunning = false;
			GetFiles();
		}

		/// <summary>
		/// Multi-edit entry: refused during batches, otherwise PropertiesThread runs on a worker.
		/// </summary>
		private void ShowProperties ()
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			Trace.WriteLine("Launchpad ShowProperties");
			Thread thread = new Thread(() => { PropertiesThread();});
			thread.Start();
		}

		/// <summary>
		/// Fills the multi-edit dialog with the tags all ticked tiles share, e.g. {road, bridge}
		/// and {bridge, river} give "bridge". Any ticked tile without tags empties the collection,
		/// so the dialog starts with no tags. ShowProperties runs the dialog on the UI thread
		/// through Invoke; this thread blocks until it closes, keeping multiProcessRunning set
		/// meanwhile.
		/// </summary>
		protected virtual void PropertiesThread ()
		{
			multiProcessRunning = true;

			List<string> lTags = new List<string>();
			List<List<string>> lLists = new List<List<string>>();

			foreach (ProjectInfoControl item in fullProjectList)
			{
				if (item != null && item.Checked)
				{
					if (item.Info.Tags.Count == 0)
					{
						lLists.Clear();
						break;
					}
					lLists.Add(item.Info.Tags);
				}
			}
			// get intersection only if count is GT 0 - this is needed for multiple selected without tags, to reset the tag list
			if (lLists.Count > 0)
			{
				lTags = lLists.Aggregate(
					(previousList, nextList) => previousList.Intersect(nextList).ToList()
				);
			}
			string theTags = string.Empty;
			foreach (string tag in lTags)
			{
				// Tags are joined with spaces and trimmed, e.g. bridge and river give "bridge
				// river".
				theTags += tag + " ";
			}
			theTags = theTags.Trim();

			// Mode local is neither single nor read-only, so the dialog edits every ticked tile.
			ShowProperties(null, ProjectsEditMode.local, string.Empty, theTags);
			multiProcessRunning = false;
		}

		/// <summary>
		/// Keeps BT_Sync centred: a 240-pixel form and a 44-pixel button give Left = (240 - 44) / 2
		/// = 98, the designer position. The list is laid out and repainted for the new size.
		/// </summary>
		private void MainForm_Resize (object sender, System.EventArgs e)
		{
			Control control = (Control) sender;
			BT_Sync.Left = (control.Size.Width - BT_Sync.Width) / 2;
			LB_Projects.LayoutItems();
			LB_Projects.Refresh();
		}

		/// <summary>
		/// Filters on every change with the trimmed text; an empty box shows every tile again.
		/// </summary>
		private void textBoxFilter_TextChanged(object sender, EventArgs e)
		{
			string filter = textBoxFilter.Text.Trim();
			primitives.LaunchpadDiagnostic("Filter: " + filter);
			FilterByName(filter);
			BringToFront();
		}

		private delegate void DoShowEditMode_Callback ();
		/// <summary>
		/// Applies the edit-mode look on the UI thread. Normal mode restores the grey background
		/// and unticks every tile. Edit mode turns the form red and ticks the tiles whose last
		/// delete failed. Called at the end of each listing pass.
		/// </summary>
		private void DoShowEditMode ()
		{
			if (this.InvokeRequired)
			{
				DoShowEditMode_Callback d = new DoShowEditMode_Callback(DoShowEditMode);
				try
				{
					this.Invoke(d);
				}
				catch (Exception)
				{
				}
			}
			else
			{
				if (!StarterConfig.EditMode)
				{
					BackColor = Color.FromArgb(146,146,146);
					foreach (ProjectInfoControl control in fullProjectList)
					{
						if (control != null)
						{
							control.Checked = false;
						}
					}
				}
				else
				{
					BackColor = Color.Red;
					foreach (ProjectInfoControl control in failedProjects)
					{
						if (control != null)
						{
							control.Checked = true;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns from the search bar to the main button bar.
		/// </summary>
		private void pictureBoxBack_Click(object sender, EventArgs e)
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			panelSearch.Visible = false;
			panelMain.Visible = true;
		}
		
		private void pictureBoxExit_Click(object sender, EventArgs e)
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			menuItem_Click(sender, e);
		}

		/// <summary>
		/// Swaps the main bar for the search bar, which the designer keeps hidden at start.
		/// </summary>
		private void pictureBoxSearchPanel_Click(object sender, EventArgs e)
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			panelSearch.Visible = true;
			panelMain.Visible = false;
		}
		
		/// <summary>
		/// Project creation goes through the signal dispatcher like the other actions, with no tile
		/// attached.
		/// </summary>
		private void pictureBoxNew_Click(object sender, EventArgs e)
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			SendGeneralSignalPlus(this, GeneralSignalPlus.CreateProject, null);
		}

		private void pictureBoxOptions_Click(object sender, EventArgs e)
		{
			if (multiProcessRunning)
			{
				Sounds.PlayBeep(oursounds.key_nonex);
				return;
			}
			menuItemOptions_Click(sender, e);
		}

		//----  Up/down sync
		//
		private delegate void ShowSyncSelectCallback(object sender, EventArgs e);
		/// <summary>
		/// Chooses which package types to sync. On OK, templates, background maps and maps follow
		/// the dialog, project and settings sync are turned off, and the config is saved.
		/// </summary>
		private void ShowSyncSelect(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				ShowSyncSelectCallback d = new ShowSyncSelectCallback(ShowSyncSelect);
				try
				{
					this.Invoke(d, new object[] {sender, e});
				}
				catch (Exception)
				{
				}
			}
			else
			{
				Form_SyncSelect frmSelectSync = new Form_SyncSelect(StarterConfig.SyncProjects, StarterConfig.SyncTemplates, StarterConfig.SyncBackgroundMaps, StarterConfig.SyncMaps);
				if (frmSelectSync.ShowDialog() == DialogResult.OK)
				{
					StarterConfig.SyncProjects       = false;
					StarterConfig.SyncTemplates      = frmSelectSync.SyncTemplates;
					StarterConfig.SyncSettings       = false;
					StarterConfig.SyncBackgroundMaps = frmSelectSync.SyncBackgroundMaps;
					StarterConfig.SyncMaps           = frmSelectSync.SyncMaps;
					StarterConfig.Save();
				}
			}
		}

		//==========================================================================================================
		// intface Delegate in FormStarting
		//

		private void Handle_GeneralSignal_Event(object sender, GeneralSignalEventArgs e)
		{
			// Subscribed on the opened project's interface. Its signals may come from another
			// thread, so they are moved to the UI thread first.
			if (this.InvokeRequired)
			{
				Handle_GeneralSignal_Event_Callback d = new Handle_GeneralSignal_Event_Callback(Handle_GeneralSignal_Event);
				try
				{
					this.Invoke(d, new object[] {sender, e});
				}
				catch (Exception)
				{
				}
			}
			else if (e.Signal == GeneralSignal.LaunchpadReload || e.Signal == GeneralSignal.I28_LAUNCHPAD_RELOAD)
			{
				// The main program is back from a project: the list shows its changes.
				GetFiles ();
			}
		}

		private delegate void Handle_GeneralSignal_Event_Callback (object sender, GeneralSignalEventArgs e);

		//==========================================================================================================
		// General signal dispatcher
		//

		private delegate void Handle_GeneralSignalPlus_Event_Callback (object sender, GeneralSignalPlusEventArgs e);
		/// <summary>
		/// The one place where signals from any thread take effect, always on the UI thread.
		/// SendGeneralSignalPlus uses the blocking Invoke, so a worker sees each effect, such as
		/// the new tile in projectInfoControl, as soon as its send returns. The transfer cases only
		/// start a transfer; the rest goes on in the progress handlers.
		/// </summary>
		private void Handle_GeneralSignalPlus_Event(object sender, GeneralSignalPlusEventArgs e)
		{
			if (this.InvokeRequired)
			{
				Handle_GeneralSignalPlus_Event_Callback d = new Handle_GeneralSignalPlus_Event_Callback(Handle_GeneralSignalPlus_Event);
				try
				{
					this.Invoke(d, new object[] {sender, e});
				}
				catch (Exception)
				{
				}
			}
			else
			{
				switch (e.Signal)
				{
					case GeneralSignalPlus.CreateControlInfoPanel:
						// Builds the tile from the config data, stores it in the hand-off field
						// and appends it to fullProjectList; the list box gets it only with the
						// next signal.
						ProjectConfigData configData = (ProjectConfigData) e.data;
						projectInfoControl = new ProjectInfoControl();
						projectInfoControl.BrimetoCloudMode = false;
						projectInfoControl.Visible      = configData.Visible;
						projectInfoControl.Info         = configData.Info;
						projectInfoControl.Storage      = configData.Storage;
						projectInfoControl.Synched      = configData.Synched;
						fullProjectList.Add(projectInfoControl);
						break;

					case GeneralSignalPlus.AddControlToProjectPanel:
						AddControlData data = (AddControlData) e.data;
						if (data.Child != null)
						{
							int index = -1;
							ProjectInfoControl listControl;
							ProjectInfoControl child = data.Child as ProjectInfoControl;
							// Inserts the new control at j, so just before the first listed
							// project whose write time is the same as or older than the new one.
							// When nothing matches, index stays -1 and the control is appended at
							// the end.
							for (int j = 0; j < LB_Projects.Items.Count; j++)
							{
								listControl = LB_Projects.Items[j] as ProjectInfoControl;
								if (listControl != null && child.Info.LastWriteTime >= listControl.Info.LastWriteTime)
								{
									index = j;
									if (index < 0)
									{
										index = 0;
									}
									// When the new tile goes to the very top (index 0), the list
									// is laid out at once.
									LB_Projects.AddItem(data.Child, index);
									if (index != 0)
									{
										break;
									}
									else
									{
										LB_Projects.LayoutItems();
									}
									break;
								}
							}
							if (index < 0)
							{
								LB_Projects.AddItem(data.Child);
							}
						}
						break;

					// Through this signal a project transfer always keeps its source copy, since
					// the delete flag is false.
					case GeneralSignalPlus.DownloadProject:
						if (e.data != null)
						{
							ProjectInfoControl controlD = (ProjectInfoControl)e.data;
							Download(controlD, false);
						}
						break;

					case GeneralSignalPlus.UploadProject:
						if (e.data != null)
						{
							ProjectInfoControl controlU = (ProjectInfoControl)e.data;
							Upload(controlU, false);
						}
						break;

					case GeneralSignalPlus.DownloadFile:
						if (e.data != null)
						{
							SyncInfo downloadSync = (SyncInfo)e.data;
							Download(downloadSync);
						}
						break;

					case GeneralSignalPlus.UploadFile:
						if (e.data != null)
						{
							SyncInfo uploadSync = (SyncInfo)e.data;
							Upload(uploadSync);
						}
						break;

					case GeneralSignalPlus.Synchronize:
						Synchronise();
						break;

					// No data means a multi delete of the ticked tiles after a mode prompt; a tile
					// means a single delete of that tile.
					case GeneralSignalPlus.DeleteProject:
						if (e.data == null)
						{
							DeleteProjects();
						}
						else
						{
							ProjectInfoControl controlDel = (ProjectInfoControl)e.data;
							DeleteProject(controlDel, ProjectsEditMode.single);
						}
						break;

					case GeneralSignalPlus.StartProject:
						ProjectInfoControl controlS = (ProjectInfoControl)e.data;
						StartProject(controlS);
						break;

					case GeneralSignalPlus.CreateProject:
						ProjectInfoControl controlC = (ProjectInfoControl)e.data;
						CreateProject(controlC);
						break;

					case GeneralSignalPlus.Properties:
						if (e.data == null)
						{
							ShowProperties();
						}
						else
						{
							ProjectInfoControl controlP = (ProjectInfoControl)e.data;
							ShowProperties(controlP, ProjectsEditMode.single, String.Empty, String.Empty);
						}
						break;

					//--  SyncMapPacks and SyncTemplates
					case GeneralSignalPlus.RequestMapPacksToSync:
						Trace.WriteLine("Launchpad RequestMapPacksToSync");
						RequestMapPacksToSync();
						break;
					case GeneralSignalPlus.SynchroniseMapPacks:
						Trace.WriteLine("Launchpad SynchroniseMapPacks");
						// The incoming list is copied into a new one, so the worker thread gets
						// its own list.
						List<SyncInfo> savedInfoCollection = new List<SyncInfo>();
						savedInfoCollection.AddRange ((List<SyncInfo>) e.data);
						SynchroniseMapPacks(savedInfoCollection);
						break;
					case GeneralSignalPlus.RequestTemplatesToSync:
						Trace.WriteLine("Launchpad RequestTemplatesToSync");
						RequestTemplatesToSync();
						break;
					case GeneralSignalPlus.SynchroniseTemplates:
						Trace.WriteLine("Launchpad SynchroniseTemplates");
						List<SyncInfo> savedInfoCollection1 = new List<SyncInfo>();
						savedInfoCollection1.AddRange ((List<SyncInfo>) e.data);
						SynchroniseTemplates(savedInfoCollection1);
						break;

					//--  SyncBackgroundMaps
					case GeneralSignalPlus.RequestBackgroundMapsToSync:
						Trace.WriteLine("Launchpad RequestBackgroundMapsToSync");
						RequestBackgroundMapsToSync();
						break;
					case GeneralSignalPlus.SynchroniseBackgroundMaps:
						Trace.WriteLine("Launchpad SynchroniseBackgroundMaps");
						List<SyncInfo> savedInfoCollection2 = new List<SyncInfo>();
						savedInfoCollection2.AddRange ((List<SyncInfo>) e.data);
						SynchroniseBackgroundMaps(savedInfoCollection2);
						break;
				}
			}
		}

		/// <summary>
		/// Raises the signal on the UI thread. From a worker it blocks in Invoke until every
		/// handler returns, which lets callers read results right after. An Invoke failure is
		/// swallowed and the signal is lost. Without subscribers nothing happens.
		/// </summary>
		public void SendGeneralSignalPlus(object sender, GeneralSignalPlus signal, object data)
		{
			if (this.InvokeRequired)
			{
				try
				{
					SendGeneralSignalPlusCallback d = new SendGeneralSignalPlusCallback(SendGeneralSignalPlus);
					this.Invoke(d, new object[] {sender, signal, data});
				}
				catch (Exception)
				{
				}
			}
			else
			{
				if (m_GeneralSignalPlus_Event != null)
				{
					m_GeneralSignalPlus_Event(sender, new GeneralSignalPlusEventArgs(signal, data));
				}
			}
		}

		private delegate void SendGeneralSignalPlusCallback(object sender, GeneralSignalPlus signal, object data);
		//==========================================
		#region Download & Upload
		//

		private bool Download (ProjectInfoControl project, bool deleteCloud)
		{
			// Starts downloading a project tile to MyPenmap\Name.tmp, e.g. a cloud Site.pdt lands
			// as Site.tmp; DownloadProgress finishes the job. Returns true once the transfer has
			// started. Every refusal or failure sets waitEvent, so a waiting batch loop goes on.
			bool success = false;
			if (localfilesThread != null || cloudfilesThread != null)
			{
				Intaface.messx_Simple(this, AATools.GetTrText("_starter_not_allowed"), AATools.GetTrText("_gl_Warning"));
				waitEvent.Set();
				return false;
			}
			// Only one project download at a time. A second request shows a banner, and a new
			// 5-second one-shot timer closes it unless a close is already pending.
			if (download != null)
			{
				PresentBanner(AATools.GetTrText("_starter_other_download"), AATools.GetTrText("_starter_other_running"), "#AS_BAD", -1);
				if (killBannerTimer == null)
				{
					killBannerTimer = new System.Threading.Timer(killBanner_Tick, null, 5000, Timeout.Infinite);
				}
				waitEvent.Set();
				return false;
			}
			try
			{
				laststepDownload = -2;
				string localFileName  = PE_folders.Folder_MyPenmap + "\\" + SafePath.GetFileNameWithoutExtension(project.Info.InfoCloud.FullName) + ".tmp";
				string remoteFilename = project.Info.InfoCloud.FullName;

				PAD.EnsureCloudIO(StarterConfig.ShareConfig.Mode);

				PAD.Cloud.DownloadProgress -= DownloadProgress;
				PAD.Cloud.DownloadProgress += DownloadProgress;
				if (!PAD.Cloud.IsConnected)
				{
					if (PAD.Cloud.Connect(StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder) != 0)
					{
						MessageBox.Show(MapCloudError(PAD.Cloud.ErrorMessage), AATools.GetTrText("_messx197"));
						PAD.Cloud.DownloadProgress -= DownloadProgress;
						PAD.Cloud = null;
						KillBanner ();
						waitEvent.Set();
						return false;
					}
					PAD.Cloud.Folder = StarterConfig.PDT_FOLDER;
				}
				// From here the tile is the running download; DownloadProgress clears the field
				// when the download completes or fails.
				download = project;
				download.ProcessRunning = true;
				this.deleteCloudFile = deleteCloud;
				// In CloudMode.BrimetoCloudMobile the file is fetched by its remote ID; other
				// modes fetch it by path.
				if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
				{
					string tc_RemoteId = project.Info.InfoCloud.WorkOrderRemoteID;
					PAD.Cloud.DownloadBrimetoCloudFile(tc_RemoteId, localFileName);
				}
				else
				{
					PAD.Cloud.DownloadFile(remoteFilename, localFileName);
				}
				success = true;
			}
			catch (Exception x)
			{
				primitives.LaunchpadDiagnostic("-- Download error: " + x.Message);
				MessageBox.Show(x.Message, "Download error");
				if (download != null)
				{
					download.ProcessRunning = false;
				}
				download = null;
				PAD.Cloud.DownloadProgress -= DownloadProgress;
				deleteCloudFile = false;
				waitEvent.Set();
				KillBanner ();
			}
			return success;
		}

		private bool Download (SyncInfo info)
		{
			// Downloads one sync entry into its local folder under a .tmp name and finishes in
			// DownloadProgress. An entry that is already .tmp only sets waitEvent.
			primitives.LaunchpadDiagnostic("-- Download: " + info.CloudFileName);
			bool success = false;
			if (localfilesThread != null || cloudfilesThread != null)
			{
				Intaface.messx_Simple(this, AATools.GetTrText("_starter_not_allowed"), AATools.GetTrText("_gl_Warning"));
				waitEvent.Set();
				return false;
			}
			if (downloadInfo != null)
			{
				PresentBanner(AATools.GetTrText("_starter_other_download"), AATools.GetTrText("_starter_other_running"), "#AS_BAD", -1);
				if (killBannerTimer == null)
				{
					killBannerTimer = new System.Threading.Timer(killBanner_Tick, null, 5000, Timeout.Infinite);
				}
				waitEvent.Set();
				return false;
			}
			try
			{
				// project name vom Pfad (string.Empty if upload of project)
				string subDirName = info.CloudFileName.Replace(SafePath.GetFileName(info.CloudFileName),"").TrimEnd(new char[] {'\\','/'});
				// The parent folder's name picks the local folder. For "X/Maps/Town.pbz",
				// "Town.pbz" is removed, the trailing slash trimmed, and "X/Maps" gives "Maps".
				subDirName        = SafePath.GetFileNameWithoutExtension(subDirName);

				laststepDownload = -2;
				string ext       = SafePath.GetExtension(info.CloudFileName);
				if (ext == ".tmp")
				{
					waitEvent.Set();
					return success;
				}

				// remote
				string remoteFile = info.CloudFileName;
				// In BrimetoCloudMobile mode files are addressed by their remote ID, not by path.
				if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
				{
					remoteFile = info.WorkOrderRemoteID;
				}

				// local
				string localFile = string.Empty;
				// Without a local name, Maps, configfiles and BackgroundMaps map to their local
				// folders, and any other folder ends the call. For example,
				// "X/configfiles/Roads.pbz" is fetched into the config folder as Roads.tmp.
				if (info.LocalFileName == string.Empty)
				{
					if (subDirName == "Maps")
					{
						localFile = PE_folders.Folder_MapApplicationData + "\\Maps\\" + SafePath.GetFileName(info.CloudFileName).Replace(ext, ".tmp");
					}
					else if (subDirName == "configfiles")
					{
						localFile = PE_folders.Folder_Configfiles + "\\" + SafePath.GetFileName(info.CloudFileName).Replace(ext, ".tmp");
					}
					else if (subDirName == "BackgroundMaps")
					{
						localFile = PE_folders.Folder_BackgroundMaps + "\\" + SafePath.GetFileName(info.CloudFileName).Replace(ext, ".tmp");
					}
					else
					{
						MessageBox.Show("Should not happen", "Download(SyncInfo info)");
						waitEvent.Set();
						return false;
					}
				}
				else
				{
					localFile = info.LocalFileName.Replace(ext, ".tmp");
				}

				PAD.EnsureCloudIO(StarterConfig.ShareConfig.Mode);

				PAD.Cloud.DownloadProgress -= DownloadProgress;
				PAD.Cloud.DownloadProgress += DownloadProgress;
				if (!PAD.Cloud.IsConnected)
				{
					if (PAD.Cloud.Connect(StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder) != 0)
					{
						MessageBox.Show(MapCloudError(PAD.Cloud.ErrorMessage), AATools.GetTrText("_messx197"));
						PAD.Cloud.DownloadProgress -= DownloadProgress;
						PAD.Cloud = null;
						KillBanner ();
						primitives.LaunchpadDiagnostic("-- Download Connection failed waitEvent.Set()");
						waitEvent.Set();
						return success;
					}
					// remote - change folder if needed (for 'Maps', 'configfiles')
					if (subDirName != StarterConfig.PDT_FOLDER)
					{
						PAD.Cloud.Folder = StarterConfig.PDT_FOLDER + "/" + subDirName;
					}
					else
					{
						PAD.Cloud.Folder = StarterConfig.PDT_FOLDER;
					}
				}
				// From here the entry is the running download; its extension later tells
				// UpdateLocalFile which real name to stamp.
				downloadInfo = info;
				downloadInfo.ProcessRunning = true;
				if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
				{
					string tc_RemoteId = info.WorkOrderRemoteID;
					PAD.Cloud.DownloadBrimetoCloudFile(tc_RemoteId, localFile);
				}
				else
				{
					PAD.Cloud.DownloadFile(remoteFile, localFile);
				}
				success = true;
			}
			catch (Exception x)
			{
				primitives.LaunchpadDiagnostic("-- Download error: " + x.Message);
				MessageBox.Show(x.Message, "Download error");
				if (downloadInfo != null)
				{
					downloadInfo.ProcessRunning = false;
				}
				downloadInfo = null;
				PAD.Cloud.DownloadProgress -= DownloadProgress;
				KillBanner ();
				waitEvent.Set();
			}
			return success;
		}

		//=========================================

		private bool Upload (ProjectInfoControl project, bool deleteLocal)
		{
			// Starts uploading a tile's local .pdt. Outside CloudMode.BrimetoCloudMobile it goes
			// to the current remote folder under the temp name, e.g. Site.pdt goes up as Site.tmp.
			// One project upload at a time; refusals and failures set waitEvent as the download
			// does.
			primitives.LaunchpadDiagnostic("-- Upload: " + project.Info.InfoLocal.FullName);
			bool success = false;
			if (localfilesThread != null || cloudfilesThread != null)
			{
				Intaface.messx_Simple(this, AATools.GetTrText("_starter_not_allowed"), AATools.GetTrText("_gl_Warning"));
				waitEvent.Set();
				return false;
			}
			if (upload != null)
			{
				PresentBanner(AATools.GetTrText("_starter_other_upload"), AATools.GetTrText("_starter_other_running"), "#AS_BAD", -1);
				if (killBannerTimer == null)
				{
					killBannerTimer = new System.Threading.Timer(killBanner_Tick, null, 5000, Timeout.Infinite);
				}
				waitEvent.Set();
				return false;
			}
			try
			{
				laststepUpload = -2;
				PAD.EnsureCloudIO(StarterConfig.ShareConfig.Mode);

				PAD.Cloud.UploadProgress -= UploadProgress;
				PAD.Cloud.UploadProgress += UploadProgress;
				if (!PAD.Cloud.IsConnected)
				{
					if (PAD.Cloud.Connect(StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder) != 0)
					{
						MessageBox.Show(MapCloudError(PAD.Cloud.ErrorMessage), AATools.GetTrText("_messx197"));
						PAD.Cloud.UploadProgress -= UploadProgress;
						PAD.Cloud = null;
						KillBanner ();
						waitEvent.Set();
						return success;
					}
					PAD.Cloud.Folder = StarterConfig.PDT_FOLDER;
				}
				// remote: add ".tmp" temporary files
				string localFile   = project.Info.InfoLocal.FullName;
				string remoteFile  = PAD.Cloud.Folder + SafePath.GetFileNameWithoutExtension(project.Info.InfoLocal.FullName) + ".tmp";
				upload             = project;
				upload.ProcessRunning = true;
				deleteLocalFile = deleteLocal;

				if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
				{
					// BrimetoCloudMobile uploads carry the project's cloud metadata. An empty
					// BrimetoCloudInfo is used when the project has none.
					if (project.Info.PMinfo != null && project.Info.PMinfo.BrimetoCloudInfo != null)
					{
						PAD.Cloud.UploadBrimetoCloudFile(project.Info.PMinfo.BrimetoCloudInfo, localFile);
					}
					else
					{
						PAD.Cloud.UploadBrimetoCloudFile(new BrimetoCloudInfo(), localFile);
					}
				}
				else
				{
					PAD.Cloud.UploadFile(remoteFile, localFile);
				}
				success = true;
			}
			catch (Exception x)
			{
				primitives.LaunchpadDiagnostic("-- Upload error: " + x.Message);
				MessageBox.Show(x.Message, "Upload error");
				PAD.Cloud.UploadProgress -= UploadProgress;
				if (upload != null)
				{
					upload.ProcessRunning = false;
				}
				upload = null;
				KillBanner ();
				deleteLocalFile = false;
				waitEvent.Set();
			}
			return success;
		}


		private bool Upload (SyncInfo info)
		{
			// Uploads one sync entry to the matching remote subfolder under a .tmp name, finishing
			// in UploadProgress. An entry that is already .tmp only sets waitEvent.
			primitives.LaunchpadDiagnostic("-- Upload: " + info.LocalFileName);
			bool success = false;
			if (localfilesThread != null || cloudfilesThread != null)
			{
				Intaface.messx_Simple(this, AATools.GetTrText("_starter_not_allowed"), AATools.GetTrText("_gl_Warning"));
				waitEvent.Set();
				return false;
			}
			if (uploadInfo != null)
			{
				PresentBanner(AATools.GetTrText("_starter_other_upload"), AATools.GetTrText("_starter_other_running"), "#AS_BAD", -1);
				if (killBannerTimer == null)
				{
					killBannerTimer = new System.Threading.Timer(killBanner_Tick, null, 5000, Timeout.Infinite);
				}
				waitEvent.Set();
				return false;
			}
			try
			{
				// project name vom Pfad (string.Empty if upload of project)
				string subDirName = info.LocalFileName.Replace(SafePath.GetFileName(info.LocalFileName),"").TrimEnd(new char[] {'\\','/'});
				subDirName        = SafePath.GetFileNameWithoutExtension(subDirName);
				string ext        = SafePath.GetExtension(info.LocalFileName);
				if (ext == ".tmp")
				{
					waitEvent.Set();
					return success;
				}

				// add ".tmp" temporary files
				string localFile  = info.LocalFileName;
				string fileTmp    = SafePath.GetFileNameWithoutExtension(info.LocalFileName) + ".tmp";

				laststepUpload = -2;
				PAD.EnsureCloudIO(StarterConfig.ShareConfig.Mode);

				PAD.Cloud.UploadProgress -= UploadProgress;
				PAD.Cloud.UploadProgress += UploadProgress;
				if (!PAD.Cloud.IsConnected)
				{
					if (PAD.Cloud.Connect(StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder) != 0)
					{
						MessageBox.Show(MapCloudError(PAD.Cloud.ErrorMessage), AATools.GetTrText("_messx197"));
						PAD.Cloud.UploadProgress -= UploadProgress;
						PAD.Cloud = null;
						KillBanner ();
						primitives.LaunchpadDiagnostic("-- Upload Connection failed waitEvent.Set()");
						waitEvent.Set();
						return success;
					}
					// remote - change folder if needed (for 'Maps', 'configfiles')
					if (subDirName != StarterConfig.PDT_FOLDER)
					{
						PAD.Cloud.Folder = StarterConfig.PDT_FOLDER + "/" + subDirName;
					}
					else
					{
						PAD.Cloud.Folder = StarterConfig.PDT_FOLDER;
					}
				}
				string remoteFile = PAD.Cloud.Folder + fileTmp;
				uploadInfo        = info;
				uploadInfo.ProcessRunning = true;
				try
				{
					// A .pbz whose folder of the same name is missing is unpacked there first,
					// with errors ignored. This also gives SetLocalFileProperties a folder to
					// stamp later.
					string unzipFolder = Path.Combine(Path.GetDirectoryName(localFile), Path.GetFileNameWithoutExtension(localFile));
					if (localFile.EndsWith(".pbz") && !Directory.Exists(unzipFolder))
					{
						Directory.CreateDirectory(unzipFolder);
						penmapcore.net.GZipContainer.DecompressToDirectory(localFile, unzipFolder, false, null);
					}
				}
				catch (Exception)
				{}
				PAD.Cloud.UploadFile(remoteFile, localFile);
				success = true;
			}
			catch (Exception x)
			{
				primitives.LaunchpadDiagnostic("-- Upload error: " + x.Message);
				MessageBox.Show(x.Message, "Upload error");
				PAD.Cloud.UploadProgress -= UploadProgress;
				if (uploadInfo != null)
				{
					uploadInfo.ProcessRunning = false;
				}
				uploadInfo = null;
				KillBanner ();
				waitEvent.Set();
			}
			return success;
		}


		//=========================================
		//

		private delegate void UploadProgressCallback(object sender, PMProgressEventArgs e);
		/// <summary>
		/// Handles every upload event on the UI thread. An error deletes the partial remote file
		/// and resets the transfer. Completion hands the check and the time stamp to a helper
		/// thread. Any other event updates the progress. On error or completion, upload, uploadInfo
		/// and deleteLocalFile clear at once, so a new upload may start while the helper still
		/// runs.
		/// </summary>
		private void UploadProgress(object sender, PMProgressEventArgs e)
		{
			if (this.InvokeRequired)
			{
				UploadProgressCallback d = new UploadProgressCallback(UploadProgress);
				try
				{
					this.Invoke(d, new object[] {sender, e});
				}
				catch {}
			}
			else
			{
				// Set on every event; only the paths that end the transfer clear it.
				uploadDownloadRunning = true;
				if (e.Exception != null)
				{
					// Fehler	
					PAD.Cloud.UploadProgress -= UploadProgress;
					if (upload != null)
					{
						upload.Progress = -1;
						upload.ProcessRunning = false;
					}
					upload = null;
					deleteLocalFile = false;
					if (uploadInfo != null)
					{
						uploadInfo.ProcessRunning = false;
					}
					MessageBox.Show("Upload failed");
					primitives.LaunchpadDiagnostic("Upload failed");
					string remoteFileUrl = e.RemoteFileUrl;
					PAD.Cloud.Delete(remoteFileUrl);
					KillBanner ();
					// After an error, only a project upload reloads the list here; a sync entry
					// leaves that to its batch.
					if (uploadInfo == null)
					{
						GetFiles ();
					}
					uploadInfo = null;
					primitives.LaunchpadDiagnostic("-- UploadProgress waitEvent.Set(1)");
					waitEvent.Set();
					uploadDownloadRunning = false;
				}
				else if (e.IsComplete)
				{
					// Datei vollstaendig hochgeladen
					primitives.LaunchpadDiagnostic("Upload completed");
					PAD.Cloud.UploadProgress -= UploadProgress;
					if (upload != null)
					{
						primitives.LaunchpadDiagnostic("Upload completed PDT");
						Thread.Sleep(200);
						// The tile shows a full bar briefly and is then reset to -1.
						upload.Progress = 100;
						Thread.Sleep(200);
						upload.Progress = -1;

						// deleteLocalFile picks the follow-up: DeleteLocalFile removes the local
						// copy after checking it, otherwise UpdateLocalFile stamps the cloud time
						// onto it. Either one sets waitEvent when done.
						if (deleteLocalFile)
						{
							Thread thread = new Thread(() => { DeleteLocalFile(e.LocalFilePath, e.RemoteFileUrl, e.RemoteFileUrlRaw, false);});
							thread.Start();
						}
						else
						{
							upload.UpdateLocalFileThreadRunning = true;
							IContactProjectInfoControl control = upload;
							Thread thread = new Thread(() => {UpdateLocalFile(e.LocalFilePath, e.RemoteFileUrl, e.RemoteFileUrlRaw, false, ".pdt", control);});
							thread.Start();
						}
					}
					else if (uploadInfo != null)
					{
						string ext = SafePath.GetExtension(uploadInfo.LocalFileName);

						primitives.LaunchpadDiagnostic("Upload completed " + ext);
						Thread.Sleep(500);
						uploadInfo.UpdateLocalFileThreadRunning = true;
						IContactProjectInfoControl control = uploadInfo;
						Thread thread = new Thread(() => {UpdateLocalFile (e.LocalFilePath, e.RemoteFileUrl, e.RemoteFileUrlRaw, false, ext, control);});
						thread.Start();
					}

					if (upload != null)
					{
						upload.ProcessRunning = false;
					}
					upload = null;
					if (uploadInfo != null)
					{
						uploadInfo.ProcessRunning = false;
					}
					uploadInfo = null;
					KillBanner ();
					deleteLocalFile = false;
				}
				else
				{
					if (upload != null)
					{
						// Outside CloudMode.BrimetoCloudMobile the event reports bytes. A
						// 2,000,000-byte file at 500,000 bytes gives factor 0.00005 and step 25. A
						// step is shown only if it rose by at least 2, so after 23 the step 24 is
						// skipped and 25 is shown.
						double factor = 100 / (double)upload.Info.InfoLocal.Length;
						int step;

						// In BrimetoCloudMobile mode the event's Progress is already a percentage
						// and is used as is.
						if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
						{
							step = (int) e.Progress;
						}
						else
						{
							step = (int)(decimal.Truncate((decimal)(double)(factor * e.Progress)));
						}
						
						if (step - laststepUpload > 1)
						{
							if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
							{
								int localDownloadedFileSize = (int)((upload.Info.InfoLocal.Length/100)*e.Progress);
								primitives.LaunchpadDiagnostic("UploadProgress(" + upload.Info.ProjectName + "): " + localDownloadedFileSize + "/" + upload.Info.InfoLocal.Length + " Step: " + step);
							}
							else
							{
								primitives.LaunchpadDiagnostic("UploadProgress(" + upload.Info.ProjectName + "): " + e.Progress + "/" + upload.Info.InfoLocal.Length + " Step: " + step);
							}
							upload.Progress = step;
							laststepUpload = step;
						}
					}
					else if (uploadInfo != null)
					{
						// Sync entries show the percentage in the progress box instead of on a
						// tile.
						double factor = 100 / (double)uploadInfo.LocalLength;
						int step;
						if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
						{
							step = (int) e.Progress;
						}
						else
						{
							step = (int)(decimal.Truncate((decimal)(double)(factor * e.Progress)));
						}

						if (step - laststepUpload > 1)
						{
							primitives.LaunchpadDiagnostic("UploadProgress(" + SafePath.GetFileName(uploadInfo.LocalFileName) + "): " + step + " Size: " + uploadInfo.LocalLength + " Progress: " + e.Progress);
							string message = step.ToString() + "%";
							Intaface.SendMessBoxProgressCommand(uploadInfo.ProgressMessage, uploadInfo.ProgressTitle, message, step, false);
							laststepUpload = step;
						}
					}
				}
			}
		}

		private delegate void DownloadProgressCallback(object sender, PMProgressEventArgs e);
		/// <summary>
		/// Download counterpart of UploadProgress. An error resets the transfer and removes the
		/// partial local temp file. Completion starts DeleteCloudFile or UpdateLocalFile for a
		/// project, or UpdateLocalFile with the entry's extension for a sync entry, on a helper
		/// thread.
		/// </summary>
		private void DownloadProgress(object sender, PMProgressEventArgs e)
		{
			if (this.InvokeRequired)
			{
				DownloadProgressCallback d = new DownloadProgressCallback(DownloadProgress);
				try
				{
					this.Invoke(d, new object[] {sender, e});
				}
				catch {}
			}
			else
			{
				uploadDownloadRunning = true;
				if (e.Exception != null)
				{
					// Fehler
					primitives.LaunchpadDiagnostic("Download failed");
					PAD.Cloud.DownloadProgress -= DownloadProgress;
					if (download != null)
					{
						download.Progress = -1;
						download.ProcessRunning = false;
					}
					if (downloadInfo != null)
					{
						downloadInfo.ProcessRunning = false;
					}
					e.Exception = null;
					deleteCloudFile = false;
					download = null;
					downloadInfo = null;
					KillBanner ();
					primitives.LaunchpadDiagnostic("-- DownloadProgress waitEvent.Set(1)");
					waitEvent.Set();
					uploadDownloadRunning = false;
					// The partial temp file is removed last; a failure to delete it is ignored.
					try
					{
						if (File.Exists(e.LocalFilePath))
						{
							File.Delete (e.LocalFilePath);
						}
					}
					catch (Exception)
					{}
				}
				else if (e.IsComplete)
				{
					// Datei vollstaendig heruntergeladen
					primitives.LaunchpadDiagnostic("Download completed");
					PAD.Cloud.DownloadProgress -= DownloadProgress;
					if (download != null)
					{
						Thread.Sleep(200);
						download.Progress = 100;
						Thread.Sleep(200);
						download.Progress = -1;
						// Removing the cloud copy is skipped in BrimetoCloudMobile mode. Both
						// DeleteCloudFile and UpdateLocalFile accept the temp file, so only one of
						// them runs: the timestamp update when the cloud copy stays.
						if (deleteCloudFile && PAD.Cloud.Cloud != CloudMode.BrimetoCloudMobile)
						{
							// The length is taken now because download is cleared right after the
							// helper thread starts.
							long remoteLength = download.Info.InfoCloud.Length;
							Thread thread = new Thread(() => { DeleteCloudFile(e.RemoteFileUrl, remoteLength, e.LocalFilePath);});
							thread.Start();
						}
						else
						{
							download.UpdateLocalFileThreadRunning = true;
							IContactProjectInfoControl control = download;
							Thread thread1 = new Thread(() => { UpdateLocalFile(e.LocalFilePath, e.RemoteFileUrl, e.RemoteFileUrlRaw, true, ".pdt", control);});
							thread1.Start();
						}
					}
					else if (downloadInfo != null)
					{
						Thread.Sleep(500);
						string ext = SafePath.GetExtension(downloadInfo.CloudFileName);
						downloadInfo.UpdateLocalFileThreadRunning = true;
						IContactProjectInfoControl control = downloadInfo;
						Thread thread = new Thread(() => { UpdateLocalFile(e.LocalFilePath, e.RemoteFileUrl, e.RemoteFileUrlRaw, true, ext, control);});
						thread.Start();
					}
					deleteCloudFile = false;
					if (download != null)
					{
						download.ProcessRunning = false;
					}
					download = null;
					if (downloadInfo != null)
					{
						downloadInfo.ProcessRunning = false;
					}
					downloadInfo = null;
					KillBanner ();
				}
				else
				{
					if (download != null)
					{
						// Same step rule as for uploads, with the cloud file's length as the size.
						double factor = 100 / (double)download.Info.InfoCloud.Length;
						int step;
						if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
						{
							step = (int) e.Progress;
						}
						else
						{
							step = (int)(decimal.Truncate((decimal)(double)(factor * e.Progress)));
						}
						if (step - laststepDownload > 1)
						{
							if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
							{
								int downloadedSize = (int)(download.Info.InfoCloud.Length / 100 * e.Progress);
								primitives.LaunchpadDiagnostic("DownloadProgress(" + download.Info.ProjectName + "): " + downloadedSize + "/" + download.Info.InfoCloud.Length + " Step: " + step);
							}
							else
							{
								primitives.LaunchpadDiagnostic("DownloadProgress(" + download.Info.ProjectName + "): " + e.Progress + "/" + download.Info.InfoCloud.Length + " Step: " + step);
							}
							download.Progress = step;
							laststepDownload = step;
						}
					}
					else if (downloadInfo != null)
					{
						double factor = 100 / (double)downloadInfo.CloudLength;
						int step;
						if (PAD.Cloud.Cloud == CloudMode.BrimetoCloudMobile)
						{
							step = (int) e.Progress;
						}
						else
						{
							step = (int)(decimal.Truncate((decimal)(double)(factor * e.Progress)));
						}
						if (step - laststepDownload > 1)
						{
							primitives.LaunchpadDiagnostic("DownloadProgress(" + SafePath.GetFileName(downloadInfo.CloudFileName) + "): " + step);
							string message = step.ToString() + "%";
							Intaface.SendMessBoxProgressCommand(downloadInfo.ProgressMessage, downloadInfo.ProgressTitle, message, step, false);
							laststepDownload = step;
						}
					}
				}
			}
		}
		#endregion

		//==========================================================================================================
		// Designer
		//

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout for a 240 × 294 client area. A 50-pixel button bar sits on top, with a
		/// hidden search bar of the same height below it, and the project list starts at y = 55.
		/// The menu holds Diagnostics, Exit and Options.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.LB_Projects = new DalroRo.PM_SmoothListbox();
			this.BT_Sync = new DalroRo.PM_TransparentPictureBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemDiagnostics = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemOptions = new System.Windows.Forms.MenuItem();
			this.LB_Account = new System.Windows.Forms.Label();
			this.panelMain = new System.Windows.Forms.Panel();
			this.pictureBoxNew = new DalroRo.PM_TransparentPictureBox();
			this.pictureBoxOptions = new DalroRo.PM_TransparentPictureBox();
			this.pictureBoxSearchPanel = new DalroRo.PM_TransparentPictureBox();
			this.pictureBoxExit = new DalroRo.PM_TransparentPictureBox();
			this.panelSearch = new System.Windows.Forms.Panel();
			this.pictureBoxSearch = new DalroRo.PM_TransparentPictureBox();
			this.textBoxFilter = new penmapcore.net.TextBoxPop(this.components);
			this.pictureBoxBack = new DalroRo.PM_TransparentPictureBox();
			this.panelMain.SuspendLayout();
			this.panelSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// LB_Projects
			// 
			this.LB_Projects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LB_Projects.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
			this.LB_Projects.DeaccelerationFactor = 0.5F;
			this.LB_Projects.DragDistanceFactor = 50F;
			this.LB_Projects.KeyAcceleration = 80F;
			this.LB_Projects.Location = new System.Drawing.Point(2, 55);
			this.LB_Projects.MaxVelocity = 500F;
			this.LB_Projects.MultiSelectEnabled = false;
			this.LB_Projects.Name = "LB_Projects";
			this.LB_Projects.ScrollIndicator = true;
			this.LB_Projects.Size = new System.Drawing.Size(236, 235);
			this.LB_Projects.SnapBackFactor = 0.6F;
			this.LB_Projects.TabIndex = 39;
			this.LB_Projects.UnselectEnabled = true;
			this.LB_Projects.ListItemClicked += new DalroRo.ListItemClickedHandler(this.LB_Projects_ListItemClicked);
			// 
			// BT_Sync
			// 
			this.BT_Sync.Location = new System.Drawing.Point(98, 3);
			this.BT_Sync.Name = "BT_Sync";
			this.BT_Sync.Size = new System.Drawing.Size(44, 44);
			this.BT_Sync.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.BT_Sync.Click += new System.EventHandler(this.BT_Sync_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemDiagnostics);
			this.mainMenu1.MenuItems.Add(this.menuItemExit);
			this.mainMenu1.MenuItems.Add(this.menuItemOptions);
			// 
			// menuItemDiagnostics
			// 
			this.menuItemDiagnostics.Text = "Diagnostics";
			this.menuItemDiagnostics.Checked = false;
			this.menuItemDiagnostics.Click += new System.EventHandler(this.menuItemDiagnostics_Click);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemOptions
			// 
			this.menuItemOptions.Text = "Options";
			this.menuItemOptions.Click += new System.EventHandler(this.menuItemOptions_Click);
			// 
			// LB_Account
			// 
			this.LB_Account.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LB_Account.Location = new System.Drawing.Point(31, 128);
			this.LB_Account.Name = "LB_Account";
			this.LB_Account.Size = new System.Drawing.Size(192, 16);
			this.LB_Account.Text = "no account";
			this.LB_Account.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.LB_Account.Visible = false;
			// 
			// panelMain
			// 
			this.panelMain.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
			this.panelMain.Controls.Add(this.pictureBoxNew);
			this.panelMain.Controls.Add(this.pictureBoxOptions);
			this.panelMain.Controls.Add(this.pictureBoxSearchPanel);
			this.panelMain.Controls.Add(this.pictureBoxExit);
			this.panelMain.Controls.Add(this.BT_Sync);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(240, 50);
			// 
			// pictureBoxNew
			// 
			this.pictureBoxNew.Location = new System.Drawing.Point(192, 3);
			this.pictureBoxNew.Name = "pictureBoxNew";
			this.pictureBoxNew.Size = new System.Drawing.Size(44, 44);
			this.pictureBoxNew.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxNew.Click += new System.EventHandler(this.pictureBoxNew_Click);
			// 
			// pictureBoxOptions
			// 
			this.pictureBoxOptions.Location = new System.Drawing.Point(145, 3);
			this.pictureBoxOptions.Name = "pictureBoxOptions";
			this.pictureBoxOptions.Size = new System.Drawing.Size(44, 44);
			this.pictureBoxOptions.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxOptions.Click += new System.EventHandler(this.pictureBoxOptions_Click);
			// 
			// pictureBoxSearchPanel
			// 
			this.pictureBoxSearchPanel.Location = new System.Drawing.Point(51, 3);
			this.pictureBoxSearchPanel.Name = "pictureBoxSearchPanel";
			this.pictureBoxSearchPanel.Size = new System.Drawing.Size(44, 44);
			this.pictureBoxSearchPanel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxSearchPanel.Click += new System.EventHandler(this.pictureBoxSearchPanel_Click);
			// 
			// pictureBoxExit
			// 
			this.pictureBoxExit.Location = new System.Drawing.Point(4, 3);
			this.pictureBoxExit.Name = "pictureBoxExit";
			this.pictureBoxExit.Size = new System.Drawing.Size(44, 44);
			this.pictureBoxExit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxExit.Click += new System.EventHandler(this.pictureBoxExit_Click);
			// 
			// panelSearch
			// 
			this.panelSearch.BackColor = System.Drawing.Color.FromArgb(127, 127, 127);
			this.panelSearch.Controls.Add(this.pictureBoxSearch);
			this.panelSearch.Controls.Add(this.textBoxFilter);
			this.panelSearch.Controls.Add(this.pictureBoxBack);
			this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSearch.Location = new System.Drawing.Point(0, 50);
			this.panelSearch.Name = "panelSearch";
			this.panelSearch.Size = new System.Drawing.Size(240, 50);
			this.panelSearch.Visible = false;
			// 
			// pictureBoxSearch
			// 
			this.pictureBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxSearch.Location = new System.Drawing.Point(200, 8);
			this.pictureBoxSearch.Name = "pictureBoxSearch";
			this.pictureBoxSearch.Size = new System.Drawing.Size(34, 34);
			this.pictureBoxSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxSearch.Click += new System.EventHandler(this.pictureBoxSearch_Click);
			// 
			// textBoxFilter
			// 
			this.textBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxFilter.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.textBoxFilter.Location = new System.Drawing.Point(51, 11);
			this.textBoxFilter.Name = "textBoxFilter";
			this.textBoxFilter.Size = new System.Drawing.Size(148, 28);
			this.textBoxFilter.TabIndex = 89;
			this.textBoxFilter.TextChanged += new System.EventHandler(this.textBoxFilter_TextChanged);
			// 
			// pictureBoxBack
			// 
			this.pictureBoxBack.Location = new System.Drawing.Point(4, 3);
			this.pictureBoxBack.Name = "pictureBoxBack";
			this.pictureBoxBack.Size = new System.Drawing.Size(44, 44);
			this.pictureBoxBack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxBack.Click += new System.EventHandler(this.pictureBoxBack_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(146, 146, 146);
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.panelSearch);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.LB_Account);
			this.Controls.Add(this.LB_Projects);
			this.ForeColor = System.Drawing.SystemColors.Info;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "MainForm";
			this.Text = "Penmap Launchpad";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panelMain.ResumeLayout(false);
			this.panelSearch.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
