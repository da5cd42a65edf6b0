/*
 * Tests of the launcher's MainForm that drive its private click handlers through reflection (Call,
 * Field) and check what lands in the projects folder and on the local server. Each test first puts
 * the shared fixture into a known state: Reset, StartWithCloud, or its own files. It then starts
 * the form through LauncherFixture.Start, which returns only after the listing has settled. The
 * Answer and OnForm timers must be armed before a tap, because the tap opens a modal box and Call
 * returns only once that box is closed. Static settings such as StarterConfig.EditMode and
 * ShareConfig, and the main program's window, outlive a test, so the tests that change them put
 * them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PenmapStart;
using Xunit;
using static Tests.Launcher.LauncherFixture;
using static Tests.Reflect;

namespace Tests.Launcher
{
    /// <summary>
    /// The launcher's jobs, each from its start (MainForm as Main makes it) through the tiles and
    /// buttons as the program joins them.
    /// </summary>
    public class LauncherTests : IClassFixture<LauncherFixture>
    {
        /// <summary>
        /// xUnit hands the same fixture to every test of this class, so no test may rely on files
        /// another test left behind.
        /// </summary>
        private readonly LauncherFixture fx;

        public LauncherTests(LauncherFixture fixture)
        {
            fx = fixture;
        }

        [Fact]
        public void Local_projects_are_listed_newest_first_with_their_info_and_thumbnail()
        {
            // A null account saves an empty SHAREconfig, so the launcher lists local projects
            // only.
            fx.Reset(null);
            // Ages are 60, 10 and 120 minutes, in an order that differs from both the creation
            // order and the name order. A newest-first listing must therefore give Alpha (10),
            // Bravo (60), Charlie (120).
            MakeProject(fx.Projects, "Bravo", "river", "", 60);
            MakeProject(fx.Projects, "Alpha", "road north", "", 10);
            MakeProject(fx.Projects, "Charlie", "road south", "", 120);
            using (MainForm form = LauncherFixture.Start())
            {
                List<ProjectInfoControl> tiles = Tiles(form);
                Assert.Equal(new[] { "Alpha", "Bravo", "Charlie" }, tiles.Select(t => t.Info.ProjectName));
                // Info.Tags holds the tag string split at the space, while PMinfo.Tags, checked
                // next, keeps the raw text.
                Assert.Equal(new[] { "road", "north" }, tiles[0].Info.Tags);
                Assert.Equal("river", tiles[1].Info.PMinfo.Tags);
                // The thumbnail is the 32×24 JPEG that MakeProject packed into the .pdt.
                Assert.NotNull(tiles[2].Info.Thumbnail);
                // Visible with a non-zero height shows that every tile was laid out, not just
                // added to the list.
                Assert.All(tiles, t => Assert.True(t.Visible && t.Height > 0));
            }
        }

        [Fact]
        public void The_search_panel_filters_the_tiles_by_name_and_by_tag()
        {
            fx.Reset(null);
            MakeProject(fx.Projects, "Alpha", "road north", "", 10);
            MakeProject(fx.Projects, "Bravo", "river", "", 60);
            MakeProject(fx.Projects, "Roadside", "", "", 90);
            using (MainForm form = LauncherFixture.Start())
            {
                // The form itself is passed as sender, just as a click on the search picture box
                // would pass it.
                Call(form, "pictureBoxSearchPanel_Click", form, EventArgs.Empty);
                Assert.True(Field<Panel>(form, "panelSearch").Visible);
                TextBox filter = Field<TextBox>(form, "textBoxFilter");
                // No project name contains "river", so only Bravo's tag can match, and the
                // upper-case filter shows that the match ignores case.
                filter.Text = "RIVER";
                Assert.Equal(new[] { "Bravo" }, Tiles(form).Where(t => t.Visible).Select(t => t.Info.ProjectName));
                // "road" matches Alpha through its tag "road north" and Roadside through its name
                // alone, since its tags are empty.
                filter.Text = "road";
                Assert.Equal(new[] { "Alpha", "Roadside" }, Tiles(form).Where(t => t.Visible).Select(t => t.Info.ProjectName));
                filter.Text = "";
                Assert.Equal(3, Tiles(form).Count(t => t.Visible));
                // The back button hides the search panel and shows the main panel again.
                Call(form, "pictureBoxBack_Click", form, EventArgs.Empty);
                Assert.True(Field<Panel>(form, "panelMain").Visible);
            }
        }

        /// <summary>Local Alpha and Bravo; on the server Alpha (same time) and Delta.</summary>
        private MainForm StartWithCloud()
        {
            // The saved account points at the fixture's WebDAV server, so the listing also reads
            // the server's Projects folder.
            fx.Reset(fx.WebdavAccount());
            MakeProject(fx.Projects, "Alpha", "road", "", 10);
            MakeProject(fx.Projects, "Bravo", "river", "", 60);
            File.Copy(Path.Combine(fx.Projects, "Alpha.pdt"), Path.Combine(fx.CloudProjects, "Alpha.pdt"));
            // The server copy gets the local file's exact write time, whatever the copy kept,
            // because the Synched state asserted later rests on equal times.
            File.SetLastWriteTime(Path.Combine(fx.CloudProjects, "Alpha.pdt"), File.GetLastWriteTime(Path.Combine(fx.Projects, "Alpha.pdt")));
            // Delta exists only on the server and is 30 minutes old, which places it between Alpha
            // and Bravo.
            MakeProject(fx.CloudProjects, "Delta", "lake", "", 30);
            // The caller owns the returned form and disposes it.
            return LauncherFixture.Start();
        }

        /// <summary>
        /// The tile's click handler opens its action box, so the Answer timer must already be
        /// running when this is called.
        /// </summary>
        private static void Tap(ProjectInfoControl tile)
        {
            Call(tile, "ProjectInfoControl_Click", tile, EventArgs.Empty);
        }

        [Fact]
        public void With_a_WebDAV_account_the_cloud_list_is_merged_by_name()
        {
            using (MainForm form = StartWithCloud())
            {
                List<ProjectInfoControl> tiles = Tiles(form);
                // Merged and ordered by time: Alpha at 10 minutes, the cloud-only Delta at 30, the
                // local-only Bravo at 60.
                Assert.Equal(new[] { "Alpha", "Delta", "Bravo" }, tiles.Select(t => t.Info.ProjectName));
                // Alpha exists on both sides with the same time, so it makes one tile that is both
                // local and cloud.
                Assert.True(tiles[0].Info.IsLocal && tiles[0].Info.IsCloud);
                Assert.Equal(ProjectInfoControl.SyncState.Synched, tiles[0].Synched);
                Assert.Equal(ProjectInfoControl.SyncState.CloudOnly, tiles[1].Synched);
                Assert.False(tiles[2].Info.IsCloud);
            }
        }

        [Fact]
        public void A_cloud_project_is_downloaded_from_its_tile()
        {
            using (MainForm form = StartWithCloud())
            {
                // Only the download button is pressed. Any plain MessageBox the job raises is
                // closed by Answer, so the test fails on its asserts instead of hanging.
                List<string> seen = Answer(Tr("_starter_cloud_download"));
                Tap(Tile(form, "Delta"));
                // Listed waits for the transfer flag and for the relisting that follows it.
                Listed(form);
                // Exactly one box was answered, so the tap asked only once.
                Assert.Single(seen);
                string local = Path.Combine(fx.Projects, "Delta.pdt");
                Assert.Equal(File.ReadAllBytes(Path.Combine(fx.CloudProjects, "Delta.pdt")), File.ReadAllBytes(local));
                // The downloaded file keeps the server's write time to within 2 seconds, which
                // lets the next listing count it as synched.
                Assert.True(Math.Abs((File.GetLastWriteTime(local) - File.GetLastWriteTime(Path.Combine(fx.CloudProjects, "Delta.pdt"))).TotalSeconds) < 2);
                // The tile is looked up again from the finished listing rather than kept from
                // before the download.
                Assert.Equal(ProjectInfoControl.SyncState.Synched, Tile(form, "Delta").Synched);
            }
        }

        [Fact]
        public void A_local_project_is_uploaded_from_its_tile()
        {
            using (MainForm form = StartWithCloud())
            {
                List<string> seen = Answer(Tr("_starter_cloud_upload"));
                Tap(Tile(form, "Bravo"));
                Listed(form);
                Assert.Single(seen);
                Assert.Equal(File.ReadAllBytes(Path.Combine(fx.Projects, "Bravo.pdt")), File.ReadAllBytes(Path.Combine(fx.CloudProjects, "Bravo.pdt")));
                // The upload leaves no temporary Bravo.tmp behind on the server.
                Assert.False(File.Exists(Path.Combine(fx.CloudProjects, "Bravo.tmp")));
                Assert.Equal(ProjectInfoControl.SyncState.Synched, Tile(form, "Bravo").Synched);
            }
        }

        [Fact]
        public void A_project_is_deleted_locally_in_the_cloud_or_both()
        {
            using (MainForm form = StartWithCloud())
            {
                // Delta is copied down so that it exists on both sides. Calling GetFiles and then
                // Listed puts the copy into the listing before any tap.
                File.Copy(Path.Combine(fx.CloudProjects, "Delta.pdt"), Path.Combine(fx.Projects, "Delta.pdt"));
                Call(form, "GetFiles");
                Listed(form);
                // Three presses: Delete in the tile's box, the local side in the next box, then
                // Delete again to confirm.
                Answer(Tr("_Delete"), Tr("_starter_at_local"), Tr("_Delete"));
                Tap(Tile(form, "Alpha"));
                Listed(form);
                Assert.False(File.Exists(Path.Combine(fx.Projects, "Alpha.pdt")));
                Assert.True(File.Exists(Path.Combine(fx.CloudProjects, "Alpha.pdt")));
                // Only the local copy is gone, so Alpha's tile remains as cloud-only.
                Assert.Equal(ProjectInfoControl.SyncState.CloudOnly, Tile(form, "Alpha").Synched);

                // A failed connect of an earlier transfer drops the cloud object.
                Field<PenmapStart.Launchpad>(form, "PAD").Cloud = null;
                // The delete in the cloud must still reach the server even though PAD.Cloud was
                // set to null just above.
                Answer(Tr("_Delete"), Tr("_starter_at_cloud"), Tr("_Delete"));
                Tap(Tile(form, "Alpha"));
                Listed(form);
                Assert.False(File.Exists(Path.Combine(fx.CloudProjects, "Alpha.pdt")));
                // Once Alpha is gone from both sides, it has no tile left.
                Assert.Null(Tile(form, "Alpha"));

                Answer(Tr("_Delete"), Tr("_starter_at_both"), Tr("_Delete"));
                Tap(Tile(form, "Delta"));
                Listed(form);
                Assert.False(File.Exists(Path.Combine(fx.Projects, "Delta.pdt")));
                Assert.False(File.Exists(Path.Combine(fx.CloudProjects, "Delta.pdt")));
                // After Delta is deleted on both sides, only the local-only Bravo is listed.
                Assert.Equal(new[] { "Bravo" }, Tiles(form).Select(t => t.Info.ProjectName));
            }
        }

        [Fact]
        public void Properties_of_a_project_are_written_into_its_info()
        {
            using (MainForm form = StartWithCloud())
            {
                // Two independent timers: Answer picks Properties in the tile's box, and
                // AnswerProperties fills the dialog that opens next.
                Answer(Tr("$_aa_Properties"));
                AnswerProperties("bridge", "Checked");
                Tap(Tile(form, "Bravo"));
                Listed(form);
                // The info packed in the project is edited and packed again with the survey.
                Assert.False(File.Exists(Path.Combine(fx.Projects, "Bravo_INFO.xml")));
                System.Drawing.Image thumb;
                penmapcore.net.PenmapInfo info;
                // The info and thumbnail are read from inside the .pdt itself, since no separate
                // _INFO.xml is left beside it.
                new penmapcore.net.onefile().PeekInfoAndThumbnail(Path.Combine(fx.Projects, "Bravo.pdt"), out thumb, out info);
                Assert.NotNull(thumb);
                // The dialog's tags are added to the stored ones: "river" plus "bridge" gives
                // "river bridge".
                Assert.Equal("river bridge", info.Tags);
                // The comment is appended to the description MakeProject wrote, "Bravo site", with
                // ". " between them.
                Assert.Equal("Bravo site. Checked", info.Description);
                // The tile's info is refreshed with the new tags by the relisting.
                Assert.Equal("river bridge", Tile(form, "Bravo").Info.PMinfo.Tags);
            }
        }

        private static void EditMode(MainForm form, bool on)
        {
            // The options box names its button "Enable" or "Disable" followed by the edit-mode
            // text, so pressing the matching one switches StarterConfig.EditMode to the wanted
            // value.
            Answer(Tr(on ? "_Enable" : "_Disable") + " " + Tr("_starter_editmode"));
            Call(form, "pictureBoxOptions_Click", form, EventArgs.Empty);
            // EditMode is a static setting, so any test that turns it on must turn it off again in
            // a finally block.
            Assert.Equal(on, StarterConfig.EditMode);
        }

        private static void Check(MainForm form, params string[] names)
        {
            foreach (string name in names)
            {
                ProjectInfoControl tile = Tile(form, name);
                // A click on the tile's panel toggles the tick, so the assert holds only for tiles
                // that were unticked before the call.
                Call(tile, "ProjectInfoControlPanel_Click", tile, EventArgs.Empty);
                Assert.True(tile.Checked);
            }
        }

        [Fact]
        public void In_edit_mode_the_checked_projects_are_synchronised_deleted_and_tagged_together()
        {
            using (MainForm form = StartWithCloud())
            {
                EditMode(form, true);
                try
                {
                    Check(form, "Bravo", "Delta");
                    // This button is matched by its untranslated text, unlike the others, which go
                    // through Tr.
                    Answer("Synchronize");
                    // In edit mode, tapping one of the checked tiles opens a single box that acts
                    // on all checked tiles.
                    Tap(Tile(form, "Bravo"));
                    Listed(form);
                    // Bravo was uploaded and Delta downloaded; Alpha was already synched, so all
                    // three tiles end up synched.
                    Assert.True(File.Exists(Path.Combine(fx.CloudProjects, "Bravo.pdt")));
                    Assert.True(File.Exists(Path.Combine(fx.Projects, "Delta.pdt")));
                    Assert.All(Tiles(form), t => Assert.Equal(ProjectInfoControl.SyncState.Synched, t.Synched));

                    // Check toggles ticks, so this passes only if the sync above left Delta
                    // unticked.
                    Check(form, "Alpha", "Delta");
                    AnswerProperties("dam", null);
                    // The two timers look for different forms, so the order in which they are
                    // armed does not matter.
                    Answer(Tr("$_aa_Properties"));
                    Tap(Tile(form, "Alpha"));
                    Listed(form);
                    System.Drawing.Image thumb;
                    penmapcore.net.PenmapInfo info;
                    new penmapcore.net.onefile().PeekInfoAndThumbnail(Path.Combine(fx.Projects, "Delta.pdt"), out thumb, out info);
                    // "dam" is added to each project's own tags: Delta's "lake" becomes "lake
                    // dam", and Alpha's "road" becomes "road dam".
                    Assert.Equal("lake dam", info.Tags);
                    new penmapcore.net.onefile().PeekInfoAndThumbnail(Path.Combine(fx.Projects, "Alpha.pdt"), out thumb, out info);
                    Assert.Equal("road dam", info.Tags);

                    Check(form, "Alpha", "Bravo");
                    // The group delete is answered with two presses, where the single delete above
                    // needed a third, confirming Delete.
                    Answer(Tr("_Delete"), Tr("_starter_at_both"));
                    Tap(Tile(form, "Alpha"));
                    Listed(form);
                    Assert.False(File.Exists(Path.Combine(fx.Projects, "Alpha.pdt")) || File.Exists(Path.Combine(fx.CloudProjects, "Alpha.pdt")));
                    Assert.False(File.Exists(Path.Combine(fx.Projects, "Bravo.pdt")) || File.Exists(Path.Combine(fx.CloudProjects, "Bravo.pdt")));
                    // Only Delta is left, the one project that was not ticked.
                    Assert.Equal(new[] { "Delta" }, Tiles(form).Select(t => t.Info.ProjectName));
                }
                finally
                {
                    // Puts the static setting back even when an assert above fails.
                    StarterConfig.EditMode = false;
                }
            }
        }

        [Fact]
        public void In_edit_mode_a_tap_on_a_tiles_title_or_message_ticks_and_unticks_it()
        {
            // A local-only listing with one tile is enough for the tick behaviour.
            fx.Reset(null);
            MakeProject(fx.Projects, "Alpha", "road", "", 10);
            using (MainForm form = LauncherFixture.Start())
            {
                ProjectInfoControl tile = Tile(form, "Alpha");
                // Calling the label's OnClick raises its Click event as a real click would.
                // Outside edit mode this leaves the tile unticked.
                Call(Field<Label>(tile, "title"), "OnClick", EventArgs.Empty);
                Assert.False(tile.Checked);
                EditMode(form, true);
                try
                {
                    Call(Field<Label>(tile, "title"), "OnClick", EventArgs.Empty);
                    Assert.True(tile.Checked);
                    // The message label toggles the same tick as the title, so a second click on
                    // either one unticks the tile.
                    Call(Field<Label>(tile, "message"), "OnClick", EventArgs.Empty);
                    Assert.False(tile.Checked);
                }
                finally
                {
                    StarterConfig.EditMode = false;
                }
            }
        }

        [Fact]
        public void The_sync_wizard_syncs_background_maps_and_map_packs_with_the_mobile_device()
        {
            // With the BrimetoMobile mode the account's URL is a local folder, and this folder
            // stands for the device's storage.
            string device = Path.Combine(fx.Projects, "device");
            string localMaps = PEFolders.PE_folders.Folder_MapApplicationData + "\\Maps";
            // Remembered so that the finally block removes the maps folder only if this test
            // created it.
            bool hadMaps = Directory.Exists(localMaps);
            penmapcore.net.SHAREconfig mobile = new penmapcore.net.SHAREconfig();
            mobile.Name = "Mobile";
            mobile.URL = device;
            mobile.UseCloud = true;
            mobile.Mode = global::PMWDwrap.CloudMode.BrimetoMobile;
            fx.Reset(mobile);
            string onDevice = Path.Combine(device, "Projects");
            Directory.CreateDirectory(Path.Combine(onDevice, "Maps"));
            // The device's map pack is 3000 bytes and the local one below is 2000, so the final
            // sizes show which way each file went.
            File.WriteAllBytes(Path.Combine(onDevice, "Maps", "s13remote.pack"), Tests.PMWDwrap.LocalServer.Bytes(3000));
            string remoteMap = Path.Combine(fx.Projects, "Remote");
            Directory.CreateDirectory(Path.Combine(onDevice, "BackgroundMaps"));
            Directory.CreateDirectory(remoteMap);
            File.WriteAllBytes(Path.Combine(remoteMap, "r.png"), Tests.PMWDwrap.LocalServer.Bytes(500));
            // The device holds the background map only as Remote.pbz. The source folder is removed
            // next, so a local Remote folder can only come from unpacking it.
            penmapcore.net.GZipContainer.CompressDirectory(remoteMap, Path.Combine(onDevice, "BackgroundMaps", "Remote.pbz"), null);
            Directory.Delete(remoteMap, true);
            string localArea = Path.Combine(fx.Projects, "BackgroundMaps", "Area");
            // A local background map that exists only here, expected to reach the device as
            // Area.pbz.
            Directory.CreateDirectory(localArea);
            File.WriteAllBytes(Path.Combine(localArea, "a.png"), Tests.PMWDwrap.LocalServer.Bytes(700));
            Directory.CreateDirectory(localMaps);
            File.WriteAllBytes(Path.Combine(localMaps, "s13local.pack"), Tests.PMWDwrap.LocalServer.Bytes(2000));
            try
            {
                using (MainForm form = LauncherFixture.Start())
                {
                    // step counts the wizard pages handled: 0 for the first page, then 1 and 2 for
                    // the two selection pages. laidout and unticked each gain one per selection
                    // page.
                    int step = 0, laidout = 0, unticked = 0;
                    System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                    t.Interval = 50;
                    t.Tick += delegate
                    {
                        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x is Form_SyncSelect && x.Visible);
                        if (f == null) return;
                        // The page field is read as text so that it can be compared with the page
                        // names.
                        string page = Field<object>(f, "page").ToString();
                        // The list shows (OK enabled) just before the launcher's listing thread ends; a sync
                        // asked for while it still runs is refused, so the user presses OK once it is idle.
                        bool ready = Field<Control>(f, "BT_OK").Enabled && !Field<bool>(form, "multiProcessRunning");
                        // On the first page both kinds are ticked and Next is pressed.
                        if (step == 0)
                        {
                            Field<CheckBox>(f, "CB_BackgroundMaps").Checked = true;
                            Field<CheckBox>(f, "CB_MapPacks").Checked = true;
                            Call(f, "BT_NEXT_Click", f, EventArgs.Empty);
                            step++;
                        }
                        else if (ready && (step == 1 && page == "BackgroundMapsSelection" || step == 2 && page == "MapPacksSelection"))
                        {
                            // the list shows its items: laid out, the inner panel is as high as they are
                            Control item = Field<DalroRo.PM_SmoothListbox>(f, "LB_SyncItems").Items[0];
                            // The item counts as laid out when it has a height and its parent
                            // panel is at least as high as the item.
                            laidout += item.Parent.Height >= item.Height && item.Height > 0 ? 1 : 0;
                            // a tap on a tile unticks it, a second ticks it again
                            Call(item, "ProjectSyncControl_Click", item, EventArgs.Empty);
                            // The first tap must untick the item; the second puts the tick back,
                            // so that the item is still synced.
                            unticked += ((ProjectSyncControl)item).Checked ? 0 : 1;
                            Call(item, "ProjectSyncControl_Click", item, EventArgs.Empty);
                            Call(f, "BT_OK_Click", f, EventArgs.Empty);
                            // After the map packs page, step reaches 3 and the timer stops.
                            if (++step == 3) t.Stop();
                        }
                    };
                    t.Start();
                    // Answer presses the sync settings entry in the options box. The options call
                    // then blocks while the wizard runs modally.
                    Answer(Tr("Form_SyncSettings"));
                    Call(form, "pictureBoxOptions_Click", form, EventArgs.Empty);
                    // Stopping the timer here also covers a wizard that closed before reaching
                    // step 3.
                    t.Stop();
                    // The map packs sync goes on in its own thread after the wizard has closed.
                    PumpUntil(() => File.Exists(Path.Combine(onDevice, "Maps", "s13local.pack")) && File.Exists(Path.Combine(localMaps, "s13remote.pack")));
                    Listed(form);
                    Assert.Equal(3, step);
                    Assert.Equal(2, laidout);
                    Assert.Equal(2, unticked);
                    // The wizard stores both ticked kinds in StarterConfig.
                    Assert.True(StarterConfig.SyncBackgroundMaps && StarterConfig.SyncMaps);
                    Assert.True(File.Exists(Path.Combine(onDevice, "BackgroundMaps", "Area.pbz")));
                    // Remote.pbz from the device was unpacked into the local BackgroundMaps
                    // folder.
                    Assert.True(File.Exists(Path.Combine(fx.Projects, "BackgroundMaps", "Remote", "r.png")));
                    Assert.Equal(2000, new FileInfo(Path.Combine(onDevice, "Maps", "s13local.pack")).Length);
                    Assert.Equal(3000, new FileInfo(Path.Combine(localMaps, "s13remote.pack")).Length);
                }
            }
            finally
            {
                // Only this test's pack files are removed from the real maps folder.
                File.Delete(Path.Combine(localMaps, "s13local.pack"));
                File.Delete(Path.Combine(localMaps, "s13remote.pack"));
                if (!hadMaps) Directory.Delete(localMaps, true);
                Directory.Delete(device, true);
                Directory.Delete(Path.Combine(fx.Projects, "BackgroundMaps"), true);
            }
        }

        [Fact]
        public void Over_FTP_each_sync_list_reads_its_own_folder_and_leaves_no_connection_in_it()
        {
            string localMaps = PEFolders.PE_folders.Folder_MapApplicationData + "\\Maps";
            bool hadMaps = Directory.Exists(localMaps);
            // ShareConfig is static and is put back in the finally block.
            penmapcore.net.SHAREconfig before = StarterConfig.ShareConfig;
            using (Tests.PMWDwrap.FtpServer ftp = new Tests.PMWDwrap.FtpServer())
            {
                try
                {
                    penmapcore.net.SHAREconfig account = new penmapcore.net.SHAREconfig();
                    account.URL = ftp.Url;
                    account.UserID = Tests.PMWDwrap.LocalServer.User;
                    account.Password = Tests.PMWDwrap.LocalServer.Pass;
                    account.Mode = global::PMWDwrap.CloudMode.CLOUD_FTP;
                    StarterConfig.ShareConfig = account;
                    // The fixture's FTP server holds one map pack and one background map, each in
                    // its own folder under Projects.
                    ftp.Folder("Projects/Maps", "m.pack", 300);
                    ftp.Folder("Projects/BackgroundMaps", "Remote.pbz", 200);
                    Directory.CreateDirectory(localMaps);
                    Directory.CreateDirectory(Path.Combine(fx.Projects, "BackgroundMaps"));
                    // A Launchpad is used without the form; it lists from the FTP account set just
                    // above.
                    PenmapStart.Launchpad pad = new PenmapStart.Launchpad();
                    Assert.Contains(pad.SyncListMapPacks(), s => s.CloudFileName.EndsWith("m.pack"));
                    // The list leaves no connection open in its folder; one still open in a
                    // subfolder is not listed from.
                    Assert.False(pad.Cloud.IsConnected);
                    // A zero return is what the test takes as a successful connect, here one left
                    // open in /Projects/Maps.
                    Assert.Equal(0, pad.Cloud.Connect(ftp.Url, Tests.PMWDwrap.LocalServer.User, Tests.PMWDwrap.LocalServer.Pass, "/Projects/Maps"));
                    Assert.Contains(pad.SyncListBackgroundMaps(), s => s.CloudFileName.EndsWith("Remote.pbz"));
                    // Had the background list worked inside the open Maps connection, a
                    // BackgroundMaps folder could appear under Maps; its absence shows the list
                    // used its own folder.
                    Assert.False(Directory.Exists(Path.Combine(ftp.Root, "Projects", "Maps", "BackgroundMaps")));
                    // Closes the connection the test opened, before the server is disposed.
                    pad.Cloud.Disconnect();
                }
                finally
                {
                    StarterConfig.ShareConfig = before;
                    if (!hadMaps) Directory.Delete(localMaps, true);
                    Directory.Delete(Path.Combine(fx.Projects, "BackgroundMaps"), true);
                }
            }
        }

        [Fact]
        public void An_upload_whose_final_copy_fails_is_not_verified()
        {
            // Both files are placed inside the fixture's projects folder, and the device folder is
            // removed in the finally block.
            string device = Path.Combine(fx.Projects, "device");
            Directory.CreateDirectory(device);
            string tmp = Path.Combine(device, "p.tmp");
            File.WriteAllBytes(tmp, Tests.PMWDwrap.LocalServer.Bytes(100));
            string local = Path.Combine(device, "x.pdt");
            File.WriteAllBytes(local, Tests.PMWDwrap.LocalServer.Bytes(100));
            try
            {
                PenmapStart.Launchpad pad = new PenmapStart.Launchpad();
                // Makes a Cloud object for the mobile mode without going through the form.
                pad.EnsureCloudIO(global::PMWDwrap.CloudMode.BrimetoMobile);
                // The device is a plain folder, so user, password and start path are all empty.
                Assert.Equal(0, pad.Cloud.Connect(device, "", "", ""));
                // The target is named from the raw URL: here in a folder the device lacks.
                Assert.False(pad.VerifyUpload(tmp, Path.Combine(device, "gone", "p.tmp"), local));
            }
            finally
            {
                Directory.Delete(device, true);
            }
        }

        /// <summary>Presses the list button, then the item of its list as the pen does.</summary>
        private static void Pick(GalsaNor.SOL_ListButton button, string item)
        {
            // The list button's click shows its list among the button's parent controls, and the
            // first visible one is taken.
            Call(button, "OnClick", EventArgs.Empty);
            GalsaNor.SOL_List list = button.Parent.Controls.OfType<GalsaNor.SOL_List>().First(l => l.Visible);
            Control slot = list.Controls.Cast<Control>().First(c => c.Text == item);
            MouseEventArgs pen = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            // A press and release at (5, 5) inside the slot, the pair a pen tap delivers.
            Call(slot, "OnMouseDown", pen);
            Call(slot, "OnMouseUp", pen);
        }

        /// <summary>The main program's window, shown, past the first-use wizard.</summary>
        private static galnevex.MainWindow MainProgram()
        {
            galnevex.MainWindow w;
            // FirstUse wraps only the construction, as in LauncherFixture.Start.
            using (new FirstUse())
            {
                // Started with no command-line arguments.
                w = new galnevex.MainWindow(new string[0]);
            }
            w.Show();
            return w;
        }

        /// <summary>Closes the main window the launcher started, so the next start makes a new one.</summary>
        private static void CloseMainWindow()
        {
            // The window is kept in a static field, so it is disposed and cleared here to let the
            // next open build a new one.
            if (galnevex.StartUp.mainWindow != null) galnevex.StartUp.mainWindow.Dispose();
            galnevex.StartUp.mainWindow = null;
        }

        [Fact]
        public void New_project_opens_the_main_window_which_creates_it_and_the_launcher_lists_it()
        {
            fx.Reset(null);
            // A template whose name, s13new, is the item that Pick chooses from the dialog's list.
            string template = PEFolders.PE_folders.Folder_Configfiles + "\\template.s13new.txt";
            Directory.CreateDirectory(PEFolders.PE_folders.Folder_Configfiles);
            File.WriteAllText(template, "name=s13new\nlayer=layer_empty\nsymbol=symbol_empty\ngis=gis_empty\ncodes=codes_empty\n");
            // The folder the user chose for projects before.
            penmapcore.net.config.UpdateEntry("folder_project", fx.Projects);
            // Created before the try block so that the finally block can dispose it even if the
            // start fails.
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer();
            try
            {
                using (MainForm form = LauncherFixture.Start())
                {
                    // The user names the project, picks the template from its list, adds tags and a comment, and
                    // creates it (or gives up after 20 s).
                    DateTime deadline = DateTime.Now.AddSeconds(20);
                    user.Interval = 50;
                    user.Tick += delegate
                    {
                        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "Form_NewProject" && x.Visible);
                        if (f == null) return;
                        GalsaNor.SOL_ListButton tb = Field<GalsaNor.SOL_ListButton>(f, "button_template");
                        // On timeout the dialog is cancelled, so the modal call below returns and
                        // the asserts fail instead of hanging.
                        if (DateTime.Now > deadline)
                        {
                            user.Stop();
                            Field<MenuItem>(f, "menuItem_cancel").PerformClick();
                        }
                        else if (Field<TextBox>(f, "textBox_tag").Text == "")
                        {
                            Field<TextBox>(f, "textBox_projname").Text = "Culvert";
                            Field<TextBox>(f, "textBox_tag").Text = "drain west";
                            Field<TextBox>(f, "textBox_comment").Text = "Under the road";
                            Pick(tb, "s13new");
                        }
                        else if (tb.SelectedIndex > 0)
                        {
                            user.Stop();
                            Field<MenuItem>(f, "menuItem_create").PerformClick();
                        }
                    };
                    user.Start();
                    // The main window is built during this click, so FirstUse must wrap it as it
                    // wraps Start.
                    using (new FirstUse())
                    {
                        Call(form, "pictureBoxNew_Click", form, EventArgs.Empty);
                    }
                    user.Stop();
                    Assert.True(galnevex.StartUp.mainWindow.Visible);
                    // The launcher and the main program share one core object.
                    Assert.Same(penmapcore.net.global.intface, Field<penmapcore.net.intaface>(form, "Intaface"));
                    Assert.EndsWith("Culvert.pdt", penmapcore.net.global.lastfilename);

                    // GetFiles and Listed relist, so that the project the main window created gets
                    // its tile.
                    Call(form, "GetFiles");
                    Listed(form);
                    ProjectInfoControl tile = Tile(form, "Culvert");
                    Assert.Equal("drain west", tile.Info.PMinfo.Tags);
                    Assert.Equal("Under the road", tile.Info.PMinfo.Description);
                    // The thumbnail was packed into Culvert.pdt when it was created.
                    Assert.NotNull(tile.Info.Thumbnail);
                }
            }
            finally
            {
                user.Dispose();
                CloseMainWindow();
                // Removes the project folder entry that was written for this test.
                penmapcore.net.config.UpdateEntry("folder_project", "");
                File.Delete(template);
            }
        }

        [Fact]
        public void A_project_the_main_program_saved_opens_from_its_tile_with_its_stored_view()
        {
            fx.Reset(null);
            // The main program makes the survey: a new project, three points, a closer view, saved.
            using (MainProgram())
            {
                penmapcore.net.intaface core = penmapcore.net.global.intface;
                // The path has no extension; the save below writes Pit.pdt.
                core.NewProject(fx.Projects + "\\Pit", "North pit", "gravel", new penmapcore.net.TemplateInfo());
                core.EnterNodeAt(40, 60);
                core.EnterNodeAt(120, 110);
                core.EnterNodeAt(200, 150);
                // Zooming to a 30×30 pixel box, converted to user coordinates, stores a view much
                // closer than the default one.
                core.setzoomtocoordpair(penmapcore.net.global.t.PixelToUser(30, 50), penmapcore.net.global.t.PixelToUser(60, 80));
                // savesurvey must report success, or there is no .pdt to open.
                Assert.True(core.savesurvey(true, true));
            }
            string pdt = Path.Combine(fx.Projects, "Pit.pdt");
            System.Drawing.Image thumb;
            penmapcore.net.PenmapInfo stored;
            new penmapcore.net.onefile().PeekInfoAndThumbnail(pdt, out thumb, out stored);
            // The view string packed in the info must parse, or the bounds compared below would
            // not be set.
            Assert.True(stored.ParseView(stored.ViewAsString));
            try
            {
                using (MainForm form = LauncherFixture.Start())
                {
                    Assert.Equal("gravel", Tile(form, "Pit").Info.PMinfo.Tags);
                    // The tile's box is answered with Open, and FirstUse wraps the tap because the
                    // main window is made during it.
                    Answer(Tr("_gl_Open"));
                    using (new FirstUse())
                    {
                        Tap(Tile(form, "Pit"));
                    }
                    Assert.True(galnevex.StartUp.mainWindow.Visible);
                    penmapcore.net.intaface opened = penmapcore.net.global.intface;
                    Assert.Same(opened, Field<penmapcore.net.intaface>(form, "Intaface"));
                    Assert.EndsWith("Pit.pdt", penmapcore.net.global.lastfilename);
                    // The three nodes entered above came back with the project.
                    Assert.Equal(3, opened.st.WRAP.NODE_Count);
                    // The view is the stored one: its centre where the stored view's was.
                    penmapcore.net.coord nw = penmapcore.net.global.t.PixelToUser(0, 0);
                    penmapcore.net.coord se = penmapcore.net.global.t.PixelToUser(penmapcore.net.global.t.width, penmapcore.net.global.t.height);
                    // A tenth of the stored width: for a stored width of 100, each coordinate of
                    // the centre may be off by at most 10.
                    double tolerance = (stored.SouthEast.x - stored.NorthWest.x) / 10;
                    Assert.InRange((nw.x + se.x) / 2, (stored.NorthWest.x + stored.SouthEast.x) / 2 - tolerance, (stored.NorthWest.x + stored.SouthEast.x) / 2 + tolerance);
                    Assert.InRange((nw.y + se.y) / 2, (stored.NorthWest.y + stored.SouthEast.y) / 2 - tolerance, (stored.NorthWest.y + stored.SouthEast.y) / 2 + tolerance);
                    // The shown width must lie between 0.9 and 1.5 times the stored width; for
                    // 100, that is 90 to 150.
                    Assert.InRange(se.x - nw.x, (stored.SouthEast.x - stored.NorthWest.x) * 0.9, (stored.SouthEast.x - stored.NorthWest.x) * 1.5);
                }
            }
            finally
            {
                CloseMainWindow();
            }
        }

        [Fact]
        public void Under_a_window_manager_each_project_opened_from_the_launcher_fills_the_screen()
        {
            fx.Reset(null);
            // Two saved projects, made by the main program.
            using (MainProgram())
            {
                // Both projects are saved by the same main program window, one after the other.
                foreach (string name in new[] { "East", "West" })
                {
                    penmapcore.net.intaface core = penmapcore.net.global.intface;
                    core.NewProject(fx.Projects + "\\" + name, name + " side", "", new penmapcore.net.TemplateInfo());
                    core.EnterNodeAt(40, 60);
                    Assert.True(core.savesurvey(true, true));
                }
            }
            try
            {
                // The window manager runs before the launcher starts, because without one no
                // window is maximised.
                using (new WindowManager())
                using (MainForm form = LauncherFixture.Start())
                {
                    // Open, back to the launcher (logo > LaunchPad), the next: the main window is
                    // the one of the first open, hidden in between.
                    foreach (string name in new[] { "East", "West", "East" })
                    {
                        Answer(Tr("_gl_Open"));
                        using (new FirstUse())
                        {
                            Tap(Tile(form, name));
                        }
                        galnevex.MainWindow main = galnevex.StartUp.mainWindow;
                        Assert.EndsWith(name + ".pdt", penmapcore.net.global.lastfilename);
                        // The failure message shows the bounds the window actually got.
                        Assert.True(PumpUntil(() => main.Bounds == Screen.PrimaryScreen.Bounds), name + " opened in " + main.Bounds);
                        // The logo picker event with these arguments is the LaunchPad choice; it
                        // returns to the launcher and hides the main window.
                        Call(main, "LogoPicker_Event", null, new penmapcore.net.MultiPurposeEventArgs(true, 4));
                        Assert.True(PumpUntil(() => !main.Visible));
                    }
                }
            }
            finally
            {
                CloseMainWindow();
            }
        }

        [Fact]
        public void About_shows_the_program_and_its_version()
        {
            fx.Reset(null);
            using (MainForm form = LauncherFixture.Start())
            {
                string text = null;
                // Answer picks About in the options box, and OnForm then reads the blue box and
                // closes it through its DialogResult.
                Answer(Tr("Picker_Logo.but_about"));
                OnForm("messageboxblue", f =>
                {
                    // The box's control texts are joined with "|", so the version can be found in
                    // any of them.
                    text = string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text));
                    f.DialogResult = DialogResult.OK;
                });
                Call(form, "pictureBoxOptions_Click", form, EventArgs.Empty);
                // The version is read from the core assembly, so the text must match the build
                // that is running.
                Assert.Contains("Penmap encore " + typeof(penmapcore.net.intaface).Assembly.GetName().Version, text);
            }
        }

        [Fact]
        public void Exit_asks_first_and_a_cancel_keeps_the_launcher()
        {
            fx.Reset(null);
            using (MainForm form = LauncherFixture.Start())
            {
                // Cancel is the only press, so the exit box must be the one box that opens.
                List<string> seen = Answer(Tr("_Cancel"));
                Call(form, "pictureBoxExit_Click", form, EventArgs.Empty);
                // One line for the one box, listing its buttons Exit and Cancel in control order,
                // each followed by "|".
                Assert.Equal(new[] { Tr("_gl_Exit") + "|" + Tr("_Cancel") + "|" }, seen);
                // A cancelled exit must leave the form alive.
                Assert.False(form.IsDisposed);
            }
        }
    }
}
