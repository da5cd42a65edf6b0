using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using penmapcore.net;
using PMWDwrap;
using GalsaNor;
using DalroRo;
using System.Threading;
using System.Diagnostics;

namespace PenmapStart
{
   public partial class Form_SyncSelect : AAForm
	{
		private enum currentPage
      {
			PreSelection,
			TemplateSelection,
			SettingsSelection,
			MapPacksSelection,
			BackgroundMapsSelection,
			ProjectsSelection
      }

		private buttonIconStore BIS;
		private currentPage page;
		private Image imageSync;

		public Form_SyncSelect()
		{
			InitializeComponent();
		}

		public Form_SyncSelect(bool projects, bool templates, bool bgmaps, bool maps)
		{
			InitializeComponent();

			BIS = @global.ButtonIconStore;
			BT_OK.image=BIS.GetImageFromNameIfAvailable("#M_OK");
			BT_Cancel.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
			BT_Next.image = BIS.GetImageFromNameIfAvailable("#M_MORE");
			imageSync = BIS.GetImageFromNameIfAvailable("#HANDREV");			

			CB_Templates.Checked = templates;
			CB_BackgroundMaps.Checked = bgmaps;
			CB_MapPacks.Checked = maps;
			// Both controls are docked Top; raising their child index decides their stacking, so
			// the title sits above the list.
			Controls.SetChildIndex(LB_SyncItems, 40);
			Controls.SetChildIndex(LL_Title, 41);
			ShowPage();
		}

		  /// <summary>
		  /// Checked when the items are to be synced
		  /// </summary>
		  /// <value>
		  ///  True if sync is to be performed
		  /// </value>
		public bool SyncTemplates { get { return CB_Templates.Checked; } }

		/// <summary>
		/// Checked when the items are to be synced
		/// </summary>
		/// <value>
		///  True if sync is to be performed
		/// </value>
		public bool SyncBackgroundMaps { get { return CB_BackgroundMaps.Checked; } }

		/// <summary>
		/// Checked when the items are to be synced
		/// </summary>
		/// <value>
		///  True if sync is to be performed
		/// </value>
		public bool SyncMaps { get { return CB_MapPacks.Checked; } }

		/// <summary>
		/// Re-adds the three leading spaces the designer text has, since translation replaces the
		/// checkbox text. They leave room between the box and the caption.
		/// </summary>
		protected override bool AdditionalManualTranslation()
		{
			CB_Templates.Text = "   " + CB_Templates.Text;
			CB_BackgroundMaps.Text = "   " + CB_BackgroundMaps.Text;
			CB_MapPacks.Text = "   " + CB_MapPacks.Text;
			BT_SelectAll.Text = AATools.GetTrText("form_MultiOpenDialog.button_all");
			BT_UnselectAll.Text = AATools.GetTrText("form_MultiOpenDialog.button_none");
			return true;
		}

		private void ShowPage()
		{
			switch (page)
			{
				case currentPage.TemplateSelection:
					DetailsPage();
					UpdateTitle();
					// Buttons stay disabled until the list arrives, so OK cannot collect the
					// placeholder item as a selection.
					EnableButtons(false);
					// Subscribe before sending the request so a reply raised during
					// SendGeneralSignalPlus is not missed. The handler unsubscribes itself once
					// the list has arrived.
					StarterConfig.MainForm.TemplateListRequested += OnTemplateListRequested;
					StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestTemplatesToSync, null);
					break;
				case currentPage.BackgroundMapsSelection:
					DetailsPage();
					UpdateTitle();
					EnableButtons(false);
					StarterConfig.MainForm.BackgroundMapListRequested += OnBackgroundMapListRequested;
					StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestBackgroundMapsToSync, null);
					break;
				case currentPage.MapPacksSelection:
					DetailsPage();
					UpdateTitle();
					EnableButtons(false);
					StarterConfig.MainForm.MapPackListRequested += OnMapPackListRequested;
					StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestMapPacksToSync, null);
					break;
				default:
					CB_MapPacks.Show();
					CB_BackgroundMaps.Show();
					CB_Templates.Show();
					LL_Title.Hide();
					LB_SyncItems.Hide();
					BT_SelectAll.Hide();
					BT_UnselectAll.Hide();
					break;
			}
		}

		private void DetailsPage()
		{
			LB_SyncItems.Items.Clear();
			BT_OK.image = imageSync;
			LL_Title.Show();
			LB_SyncItems.Show();
			BT_SelectAll.Show();
			BT_UnselectAll.Show();
			CB_MapPacks.Hide();
			CB_BackgroundMaps.Hide();
			CB_Templates.Hide();

			// placeholder item until the list arrives
			ProjectSyncControl psync = new ProjectSyncControl();
			SyncInfo dummyInfo = new SyncInfo();
			dummyInfo.LocalFileName = AATools.GetTrText("_messx241");
			// A negative LocalLength marks an entry that is a message and not a file; -2 is the
			// loading placeholder, -1 the "no files" notice.
			dummyInfo.LocalLength = -2;
			dummyInfo.LocalTime = DateTime.Now;
			psync.Info = dummyInfo;
			LB_SyncItems.AddItem(psync);
		}

		private void EnableButtons(bool enabled)
		{
			BT_OK.Enabled = enabled;
			// Cancel is disabled too, so the dialog cannot be closed while a list request or sync
			// is running.
			BT_Cancel.Enabled = enabled;
			BT_Next.Enabled = enabled;
			BT_SelectAll.Enabled = enabled;
			BT_UnselectAll.Enabled = enabled;
			LB_SyncItems.Enabled = enabled;
		}

		private void BT_OK_Click(object sender, EventArgs e)
		{
			// On the first page OK keeps the ticked kinds for the caller through the Sync
			// properties, without syncing here.
			if(page==currentPage.PreSelection)
			{
				DialogResult = DialogResult.OK;
			}
			else if(page==currentPage.TemplateSelection)
			{
				List<SyncInfo> syncList = new List<SyncInfo>();
				// create list of selected items to sync
				foreach (ProjectSyncControl item in LB_SyncItems.Items)
				{
					if (item.Checked)
					{
						syncList.Add(item.Info);
					}
				}

				// With nothing ticked the page still moves on through the done handler, so an
				// empty selection skips the sync but keeps the wizard going.
				if (syncList.Count > 0)
					SynchroniseTemplates(syncList);
				else
					OnTemplatesSyncDone( this );
			}
			else if (page == currentPage.BackgroundMapsSelection)
			{
				List<SyncInfo> syncList = new List<SyncInfo>();
				// create list of selected items to sync
				foreach (ProjectSyncControl item in LB_SyncItems.Items)
				{
					if (item.Checked)
					{
						syncList.Add(item.Info);
					}
				}

				if (syncList.Count > 0)
					SynchroniseBackgroundMaps(syncList);
				else
					OnBackgroundMapsSyncDone( this );
			}
			else if(page==currentPage.MapPacksSelection)
			{
				List<SyncInfo> syncList = new List<SyncInfo>();
				// create list of selected items to sync
				foreach (ProjectSyncControl item in LB_SyncItems.Items)
				{
					if (item.Checked)
					{
						syncList.Add(item.Info);
					}
				}
				// sync
				if(syncList.Count>0)
					SynchroniseMapPacks(syncList);
				// Unlike the other pages, map packs are the last step: the dialog closes with OK
				// right after the sync thread starts, without waiting for OnMapPackSyncDone.
				DialogResult = DialogResult.OK;
			}
		}

		private void BT_NEXT_Click(object sender, EventArgs e)
		{
			if(page==currentPage.PreSelection)
			{
				// The pages follow a fixed order: templates, then background maps, then map packs.
				// Each step skips unticked kinds, and with none ticked the dialog closes as
				// Cancel.
				if(CB_Templates.Checked)
				{
					page=currentPage.TemplateSelection;
					ShowPage();
				}
				else if (CB_BackgroundMaps.Checked)
				{
					page = currentPage.BackgroundMapsSelection;
					ShowPage();
				}
				else if(CB_MapPacks.Checked)
				{
					page=currentPage.MapPacksSelection;
					ShowPage();
				}
				else
				{
					// nothing selected
					DialogResult = DialogResult.Cancel;
				}
			}
			else if(page==currentPage.TemplateSelection)
			{
				if (CB_BackgroundMaps.Checked)
				{
					page = currentPage.BackgroundMapsSelection;
					ShowPage();
				}
				else if (CB_MapPacks.Checked)
				{
					page = currentPage.MapPacksSelection;
					ShowPage();
				}
				else DialogResult = DialogResult.Cancel;
			}
			else if(page==currentPage.BackgroundMapsSelection)
			{
				if (CB_MapPacks.Checked)
				{
					page = currentPage.MapPacksSelection;
					ShowPage();
				}
				else DialogResult = DialogResult.Cancel;
			}
			else if (page == currentPage.MapPacksSelection )
			{
				// Next on the last page closes the dialog as Cancel without syncing map packs.
				DialogResult = DialogResult.Cancel;
			}
		}

		private void BT_Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void BT_SelectAll_Click(object sender, EventArgs e)
		{
			foreach (ProjectSyncControl item in LB_SyncItems.Items)
			{
				item.Checked = true;
			}
			UpdateTitle();
		}

		private void BT_UnselectAll_Click(object sender, EventArgs e)
		{
			foreach (ProjectSyncControl item in LB_SyncItems.Items)
			{
				item.Checked = false;
			}
			UpdateTitle();
		}

		/// <summary>
		/// when the list was returned, get it and show it
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="listToSync"></param>
		/// <returns></returns>
		private bool OnMapPackListRequested( object sender, List<SyncInfo> listToSync )
		{
			// The list can arrive from a worker thread; controls may only be touched on the UI
			// thread, so the call is re-run there through Invoke and its result returned.
			if (this.InvokeRequired)
			{
				OnMapPackListRequestedCallback d = new OnMapPackListRequestedCallback( OnMapPackListRequested );
				return (bool)this.Invoke( d, new object[] { sender, listToSync } );
			}
			else
			{
				// add items to listbox
				List<SyncInfo> list = new List<SyncInfo>();
				// The list is copied before use, so the sender's list can change after the call
				// without touching this loop.
				list.AddRange(listToSync);
				LB_SyncItems.Items.Clear();
				foreach (SyncInfo si in list)
				{
					if (si.Todo != SyncTodo.DoNothing)
					{
						ProjectSyncControl psync = new ProjectSyncControl();
						psync.Info = si;
						psync.Checked = true;
						LB_SyncItems.AddItem( psync );
					}
				}
				// no remote or local! Warn user
				if (LB_SyncItems.Items.Count == 0)
				{
					ProjectSyncControl psync = new ProjectSyncControl();
					SyncInfo dummyInfo = new SyncInfo();
					dummyInfo.LocalFileName = "No files to sync found!";
					dummyInfo.LocalLength = -1;
					dummyInfo.LocalTime = DateTime.Now;
					psync.Info = dummyInfo;
					LB_SyncItems.AddItem( psync );
				}

				StarterConfig.MainForm.MapPackListRequested -= OnMapPackListRequested;
				UpdateTitle();
				EnableButtons(true);
				return true;
			}
		}

		/// <summary>
		/// when the syncing is done, enable the buttons again
		/// </summary>
		/// <param name="sender"></param>
		/// <returns></returns>
		private bool OnMapPackSyncDone(object sender)
		{
			// The dialog closes as soon as the map packs sync starts, so the sync mostly ends
			// after it: there is nothing left to enable.
			if (IsDisposed || !IsHandleCreated)
			{
				StarterConfig.MainForm.SynchronizationDone -= OnMapPackSyncDone;
				return true;
			}
			if (this.InvokeRequired)
			{
				// handle cross thread evetns
				OnMapPackSyncDoneCallback d = new OnMapPackSyncDoneCallback( OnMapPackSyncDone );
				return (bool)this.Invoke( d, new object[] { sender } );
			}
			else
			{
				StarterConfig.MainForm.SynchronizationDone -= OnMapPackSyncDone;
					EnableButtons(true);
					return true;
			}
		}

		
		/// <summary>
		/// when the list was returned, get it and show it
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="listToSync"></param>
		/// <returns></returns>
		private bool OnTemplateListRequested( object sender, List<SyncInfo> listToSync )
		{
			if (this.InvokeRequired)
			{
				OnTemplateListRequestedCallback d = new OnTemplateListRequestedCallback( OnTemplateListRequested );
				return (bool)this.Invoke( d, new object[] { sender, listToSync } );
			}
			else
			{
				// add items to listbox
				List<SyncInfo> list = new List<SyncInfo>();
				list.AddRange(listToSync);
				LB_SyncItems.Items.Clear();
				foreach (SyncInfo si in list)
				{
					if (si.Todo != SyncTodo.DoNothing)
					{
						ProjectSyncControl psync = new ProjectSyncControl();
						psync.Info = si;
						psync.Checked = true;
						LB_SyncItems.AddItem( psync );
					}
				}
				// no remote or local! Warn user
				if (LB_SyncItems.Items.Count == 0)
				{
					ProjectSyncControl psync = new ProjectSyncControl();
					SyncInfo dummyInfo = new SyncInfo();
					dummyInfo.LocalFileName = "No files to sync found!";
					dummyInfo.LocalLength = -1;
					dummyInfo.LocalTime = DateTime.Now;
					psync.Info = dummyInfo;
					LB_SyncItems.AddItem( psync );
				}

				StarterConfig.MainForm.TemplateListRequested -= OnTemplateListRequested;
				UpdateTitle();
				EnableButtons(true);
				return true;
			}
		}

		/// <summary>
		/// when the syncing is done, go to the next page or close this dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <returns></returns>
		private bool OnTemplatesSyncDone(object sender)
		{
			if (this.InvokeRequired)
			{
				// handle cross thread evetns
				OnTemplatesSyncDoneCallback d = new OnTemplatesSyncDoneCallback( OnTemplatesSyncDone );
				return (bool)this.Invoke( d, new object[] { sender } );
			}
			else
			{
				StarterConfig.MainForm.SynchronizationDone -= OnTemplatesSyncDone;
				//done
				if (CB_BackgroundMaps.Checked)
				{
					page = currentPage.BackgroundMapsSelection;
					ShowPage();
				}
				else if (CB_MapPacks.Checked)
				{
					page = currentPage.MapPacksSelection;
					ShowPage();
				}
				else DialogResult = DialogResult.OK;
				// Runs after ShowPage, so a new page's buttons are enabled while its list request
				// is still open and the placeholder is selectable.
				EnableButtons(true);
				return true;
			}
		}

		/// <summary>
		/// when the list was returned, get it and show it
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="listToSync"></param>
		/// <returns></returns>
		private bool OnBackgroundMapListRequested( object sender, List<SyncInfo> listToSync )
		{
			if (this.InvokeRequired)
			{
				OnBackgroundMapListRequestedCallback d = new OnBackgroundMapListRequestedCallback( OnBackgroundMapListRequested );
				return (bool)this.Invoke( d, new object[] { sender, listToSync } );
			}
			else
			{
				// add items to listbox
				List<SyncInfo> list = new List<SyncInfo>();
				list.AddRange(listToSync);
				LB_SyncItems.Items.Clear();
				foreach (SyncInfo si in list)
				{
					if (si.Todo != SyncTodo.DoNothing)
					{
						ProjectSyncControl psync = new ProjectSyncControl();
						psync.Info = si;
						psync.Checked = true;
						LB_SyncItems.AddItem( psync );
					}
				}
				// no remote or local! Warn user
				if (LB_SyncItems.Items.Count == 0)
				{
					ProjectSyncControl psync = new ProjectSyncControl();
					SyncInfo dummyInfo = new SyncInfo();
					dummyInfo.LocalFileName = "No files to sync found!";
					dummyInfo.LocalLength = -1;
					dummyInfo.LocalTime = DateTime.Now;
					psync.Info = dummyInfo;
					LB_SyncItems.AddItem( psync );
				}

				StarterConfig.MainForm.BackgroundMapListRequested -= OnBackgroundMapListRequested;
				UpdateTitle();
				EnableButtons(true);
				return true;
			}
		}

		/// <summary>
		/// when the syncing is done, go to the next page or close this dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <returns></returns>
		private bool OnBackgroundMapsSyncDone(object sender)
		{
			if (this.InvokeRequired)
			{
				// handle cross thread evetns
				OnBackgroundMapsSyncDoneCallback d = new OnBackgroundMapsSyncDoneCallback( OnBackgroundMapsSyncDone );
				return (bool)this.Invoke( d, new object[] { sender } );
			}
			else
			{
				StarterConfig.MainForm.SynchronizationDone -= OnBackgroundMapsSyncDone;
				//done
				if (CB_MapPacks.Checked)
				{
					page = currentPage.MapPacksSelection;
					ShowPage();
				}
				else DialogResult = DialogResult.OK;
				EnableButtons(true);
				return true;
			}
		}

		private void SynchroniseMapPacks(List<SyncInfo> syncList)
		{
			EnableButtons(false);
			Trace.WriteLine("Form_SyncSelect SynchroniseMapPacks");
			// The worker thread only subscribes and sends the signal; the sync-done handler then
			// comes back on that or another thread and is marshalled to the UI thread by
			// InvokeRequired. Buttons stay disabled until that handler runs, so the user cannot
			// start a second sync meanwhile.
			Thread trd = new Thread(() => { SynchroniseMapPacksThread(syncList); });
			trd.Start();
		}

		protected virtual void SynchroniseMapPacksThread(List<SyncInfo> syncList)
		{
			// Each sync-done handler removes its own subscription when it runs, so a later
			// SynchronizationDone reaches only the sync that is running.
			StarterConfig.MainForm.SynchronizationDone += OnMapPackSyncDone;
			StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.SynchroniseMapPacks, syncList);
		}

		private void SynchroniseTemplates(List<SyncInfo> syncList)
		{
			EnableButtons(false);
			Trace.WriteLine("Form_SyncSelect SynchroniseTemplates");
			Thread trd = new Thread(() => { SynchroniseTemplatesThread(syncList); });
			trd.Start();
		}

		protected virtual void SynchroniseTemplatesThread(List<SyncInfo> syncList)
		{
			// OnTemplatesSyncDone removes itself before it moves the page on by the checkbox
			// state, so a later background map sync does not trigger it again.
			StarterConfig.MainForm.SynchronizationDone += OnTemplatesSyncDone;
			StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.SynchroniseTemplates, syncList);
		}

		private void SynchroniseBackgroundMaps(List<SyncInfo> syncList)
		{
			EnableButtons(false);
			Trace.WriteLine("Form_SyncSelect SynchroniseBackgroundMaps");
			Thread trd = new Thread(() => { SynchroniseBackgroundMapsThread(syncList); });
			trd.Start();
		}

		protected virtual void SynchroniseBackgroundMapsThread(List<SyncInfo> syncList)
		{
			// Removed by the handler when it runs, like the other sync-done subscriptions.
			StarterConfig.MainForm.SynchronizationDone += OnBackgroundMapsSyncDone;
			StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.SynchroniseBackgroundMaps, syncList);
		}

		private static AutoResetEvent waitEvent = new AutoResetEvent(false);

		delegate bool OnMapPackListRequestedCallback( object sender, List<SyncInfo> listToSync );
		delegate bool OnMapPackSyncDoneCallback( object sender );
		delegate bool OnTemplateListRequestedCallback( object sender, List<SyncInfo> listToSync );
		delegate bool OnTemplatesSyncDoneCallback( object sender );
		delegate bool OnBackgroundMapListRequestedCallback( object sender, List<SyncInfo> listToSync );
		delegate bool OnBackgroundMapsSyncDoneCallback( object sender );

		private void LB_SyncItems_ListItemClicked( PM_SmoothListbox sender, Control listItem, bool isSelected )
		{
			UpdateTitle();
		}

		private void UpdateTitle()
		{
			int total = LB_SyncItems.Items.Count;
			int checkedcount = 0;
			foreach (ProjectSyncControl item in LB_SyncItems.Items)
			{
				// Total counts every item, including placeholder or notice items, e.g. one notice
				// gives "(0/1)".
				if(item != null && item.Checked )
				{
					checkedcount++;
				}
			}

			switch (page)
			{
				case currentPage.TemplateSelection:
					// The title uses the checkbox translations, so it matches the label the user
					// ticked on the first page.
					LL_Title.Text = AATools.GetTrText( "Form_SyncSelect.CB_Templates" ) + " (" + checkedcount + "/" + total + ")";
					break;
				case currentPage.BackgroundMapsSelection:
					LL_Title.Text = AATools.GetTrText( "Form_SyncSelect.CB_BackgroundMaps" ) + " (" + checkedcount + "/" + total + ")";
					break;
				case currentPage.MapPacksSelection:
					LL_Title.Text = AATools.GetTrText( "Form_SyncSelect.CB_MapPacks" ) + " (" + checkedcount + "/" + total + ")";
					break;
			}
		}
	}
}
