/*
 * Runs the GNSS workflows end to end. Each test builds a GnssRig: the main window and its core,
 * connected to a receiver process through a pseudo-terminal link and, when asked, to a caster.
 * Answers for the dialogs the program will open are queued with rig.Answer or AnswerNamed before
 * the call that opens them. Private handlers are then triggered through Reflect.Call and the
 * core's state is checked. Receiver data arrives asynchronously, so many checks poll with
 * GnssRig.Wait. Settings are static global fields, which later tests and restarts read again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using galnevex;
using GalsaNor;
using penmapcore.net;
using Xunit;

namespace Tests.Gnss
{
    /// <summary>
    /// The GNSS jobs through the main window and the core against the stand-in receiver and
    /// caster (stubs/GnssReceiver, stubs/NtripCaster).
    /// </summary>
    public class GnssJobsTests
    {
        [Fact]
        public void ReceiverChosenInItsFormIsTestedAndSaved()
        {
            // The second flag is true only in the NTRIP test, the one that uses rig.CasterPort and
            // the caster log.
            using (GnssRig rig = new GnssRig(true, false))
            {
                InstrumentInfos info = null;
                // Keeps the InstrumentInfos sent with CalibrationOpenTable; the manufacturer and
                // type checks below read it.
                rig.Core.GeneralSignalPlus_Event += delegate (object s, GeneralSignalPlusEventArgs e)
                {
                    if (e.Signal == GeneralSignalPlus.CalibrationOpenTable) info = (InstrumentInfos)e.data;
                };
                // Answers are queued in the order their dialogs open: the table view, then the
                // first-start message box, then the receiver form.
                rig.Answer<Form_TableView>(f => f.DialogResult = DialogResult.OK);
                // A first start has no receiver stored: the form says so first.
                rig.AnswerMessageBox();
                string[] ports = null;
                int listout = int.MinValue;
                // readlink turns rig.Link into the pseudo-terminal device it points to. That
                // device name is what the comms form offers as a port and what gets stored.
                System.Diagnostics.ProcessStartInfo rl = new System.Diagnostics.ProcessStartInfo("readlink", rig.Link);
                rl.UseShellExecute = false;
                rl.RedirectStandardOutput = true;
                string pts = System.Diagnostics.Process.Start(rl).StandardOutput.ReadToEnd().Trim();
                rig.Answer<Form_GNSS_Receiver>(f =>
                {
                    // The make list (as wide as its button, here 200) opens within the form.
                    SOL_ListButton make = Reflect.Field<SOL_ListButton>(f, "but_make");
                    // Widened to 200 and clicked through its private handler, the make list opens
                    // as a SOL_List on the form. listout records how far its right edge lies past
                    // the client width, and it must fall between -240 and 0.
                    make.Width = 200;
                    Reflect.Call(make, "SOL_ListButton_Click", make, EventArgs.Empty);
                    foreach (Control c in f.Controls) if (c is SOL_List) listout = c.Right - f.ClientSize.Width;
                    // Disposed at once so the open list does not cover the form for the remaining
                    // steps.
                    foreach (Control c in f.Controls) if (c is SOL_List) c.Dispose();
                    f.localmake = gpsmanufacturer.GENERIC_NMEA;
                    f.localmodel = gpsmodel.GenericNMEA;
                    // Connection: the stand-in's pseudo-terminal is offered and chosen.
                    rig.AnswerNamed("form_commsform", c =>
                    {
                        // The port combo is the comms form's second control. Its items are copied
                        // so the test can check that pts was offered, and pts is selected by
                        // value.
                        ComboBox port = (ComboBox)c.Controls[1];
                        ports = new string[port.Items.Count];
                        port.Items.CopyTo(ports, 0);
                        port.SelectedIndex = port.Items.IndexOf(pts);
                        ((Button)c.AcceptButton).PerformClick();
                    });
                    // The answer for the comms form is queued before but_comm_Click opens it; the
                    // speed answer below is queued before but_adv_Click for the same reason.
                    Reflect.Call(f, "but_comm_Click", f, EventArgs.Empty);
                    Reflect.Call(f, "but_test_Click", f, EventArgs.Empty);
                    // Advanced: the port's speed.
                    rig.AnswerNamed("form_commsform", c =>
                    {
                        // The fourth control holds the speeds. "115200" is picked by its text and
                        // later reads back as baudratemodes._115200.
                        ComboBox baud = (ComboBox)c.Controls[3];
                        baud.SelectedIndex = baud.Items.IndexOf("115200");
                        ((Button)c.AcceptButton).PerformClick();
                    });
                    Reflect.Call(f, "but_adv_Click", f, EventArgs.Empty);
                    // OK stores the chosen port and speed, which the global checks below confirm.
                    Reflect.Call(f, "but_ok_Click", f, EventArgs.Empty);
                });
                // The GPS button with no receiver yet opens the receiver form.
                rig.Call("TurnOnGPS", false);
                // An empty rig.Left means every dialog queued above was actually shown.
                Assert.Empty(rig.Left);

                Assert.NotNull(info);
                // The instrument table keeps row names in Items and their values in SubItems at
                // the same index.
                Assert.Equal("StandIn", info.SubItems[info.Items.IndexOf("Manufacturer")]);
                Assert.Equal("STANDIN_ANT", info.SubItems[info.Items.IndexOf("Type")]);
                Assert.Contains(pts, ports);
                Assert.Equal(pts, global.gps7_portname);
                Assert.Equal(baudratemodes._115200, global.gps7_baud);
                Assert.InRange(listout, -240, 0);
                // The configured receiver is a GPS_NMEA that is not yet running. Only
                // rig.TurnOnGPS starts it, after which it reports autonomous quality.
                Assert.IsType<GPS_NMEA>(rig.Core.gpsunit);
                Assert.False(rig.Core.gpsunit.Running);

                rig.TurnOnGPS();
                Assert.True(rig.Core.gpsunit.Running);
                Assert.Equal(gpsquality.autonomous, rig.Core.gpsunit.outqual);
            }
        }

        [Fact]
        public void CorrectionServicesAreAddedCopiedEditedAndDeletedInTheirList()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                List<string> seen = null;
                rig.Answer<Form_GNSS_Corrections>(f =>
                {
                    SOL_ListButton list = Reflect.Field<SOL_ListButton>(f, "BL_Service");
                    // These helpers queue the name dialog, with its text in the second control
                    // followed by OK, and the device-kind dialog, with its selection set to k.
                    Action<string> name = n => rig.Answer<Form_GNSS_AddService>(a =>
                    {
                        ((TextBox)a.Controls[1]).Text = n;
                        ((Button)a.AcceptButton).PerformClick();
                    });
                    Action<int> kind = k => rig.Answer<Form_GNSS_CorrDevice>(d => { d.selection = k; d.DialogResult = DialogResult.OK; });
                    // Added: a radio service on channel 3 of the radio's port.
                    kind(3);
                    name("Base radio");
                    rig.Answer<Form_GNSS_Radio>(r =>
                    {
                        // Index 2 of the channel list is the channel that the saved params later
                        // report as 3.
                        Reflect.Field<SOL_ListButton>(r, "BL_Channel").SelectedIndex = 2;
                        Reflect.Field<SOL_ListButton>(r, "BL_Port").SelectedIndex = 0;
                        Reflect.Call(r, "BI_OK_Click", r, EventArgs.Empty);
                        Reflect.Call(r, "BI_OK_Click", r, EventArgs.Empty);
                    });
                    Reflect.Call(f, "BN_Add_Click", f, EventArgs.Empty);
                    // Copied (the radio dialog again, as it was) and the copy deleted.
                    name("Radio copy");
                    rig.Answer<Form_GNSS_Radio>(r => { Reflect.Call(r, "BI_OK_Click", r, EventArgs.Empty); Reflect.Call(r, "BI_OK_Click", r, EventArgs.Empty); });
                    // Copying asks for a new name and reopens the radio dialog with the copied
                    // settings. The list then shows the copy as the current entry.
                    Reflect.Call(f, "BN_Copy_Click", f, EventArgs.Empty);
                    Assert.Equal("Radio copy", list.Text);
                    // The delete confirmation is answered by the button whose Tag is 0.
                    rig.AnswerNamed("form_messx", m => { foreach (Control c in m.Controls) if (c is Button && (int)c.Tag == 0) ((Button)c).PerformClick(); });
                    Reflect.Call(f, "BN_Delete_Click", f, EventArgs.Empty);
                    // Edited: the NTRIP service gets its caster.
                    list.SelectedIndex = list.Items.IndexOf("NTRIP");
                    kind(2);
                    name("NTRIP");
                    rig.Answer<Form_NTRIPsetup>(n =>
                    {
                        Reflect.Field<TextBox>(n, "TX_Caster").Text = "127.0.0.1";
                        Reflect.Field<TextBox>(n, "TX_MountPoint").Text = "STANDIN";
                        Reflect.Call(n, "but_ok_Click", n, EventArgs.Empty);
                    });
                    Reflect.Call(f, "BN_Edit_Click", f, EventArgs.Empty);
                    // Snapshot after the edits: the deleted copy is gone and the added radio
                    // service comes last.
                    seen = new List<string>(list.Items);
                    list.SelectedIndex = list.Items.IndexOf("Base radio");
                    // OK with Base radio selected makes it the service in use.
                    Reflect.Call(f, "BI_OK_Click", f, EventArgs.Empty);
                });
                // In these tests the settings picker event with 3 opens the corrections form, and
                // every answer above runs inside that call.
                rig.Call("GNSSsettingsPicker_Event", null, new MultiPurposeEventArgs(true, 3));
                Assert.Empty(rig.Left);
                Assert.Equal(new List<string> { "None", "SBAS", "NTRIP", "RTX", "Base radio" }, seen);
                // The active params follow the selection: its name, radio mode and channel 3. The
                // NTRIP entry, reloaded by name, keeps the mount point set in the edit.
                GPS_CorrCombined_params p = rig.Core.gpsunit.CorrParams;
                Assert.Equal("Base radio", p.Name);
                Assert.Equal(gpscorrmode.RADIO, p.mode);
                Assert.Equal(3, p.RADIO.channel);
                Assert.Equal("STANDIN", rig.Core.gpsunit.LoadService("NTRIP").NTRIP.MountPoint);
                // Opened again, the list shows the service in use.
                string shown = null;
                rig.Answer<Form_GNSS_Corrections>(f => { shown = Reflect.Field<SOL_ListButton>(f, "BL_Service").Text; Reflect.Call(f, "BI_Cancel_Click", f, EventArgs.Empty); });
                rig.Call("GNSSsettingsPicker_Event", null, new MultiPurposeEventArgs(true, 3));
                Assert.Equal("Base radio", shown);
            }
        }

        [Fact]
        public void TheChosenCorrectionServiceIsStillChosenAfterARestart()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                rig.Answer<Form_GNSS_Corrections>(f =>
                {
                    SOL_ListButton list = Reflect.Field<SOL_ListButton>(f, "BL_Service");
                    // NTRIP is chosen and confirmed, becoming the current service.
                    list.SelectedIndex = list.Items.IndexOf("NTRIP");
                    Reflect.Call(f, "BI_OK_Click", f, EventArgs.Empty);
                });
                rig.Call("GNSSsettingsPicker_Event", null, new MultiPurposeEventArgs(true, 3));
                // The next start: a new process (the session's choice gone), a new window.
                global.gps_lastconfig = -1;
                MainWindow next;
                // FirstUse is disposed right after construction; the second window itself is
                // disposed by the using below.
                using (new FirstUse()) next = new MainWindow(new string[0]);
                using (next)
                {
                    // Reads the core through global.intface once the second window exists, not
                    // through rig.Core.
                    Assert.Equal("NTRIP", global.intface.gpsunit.CorrParams.Name);
                    string shown = null;
                    rig.Answer<Form_GNSS_Corrections>(f => { shown = Reflect.Field<SOL_ListButton>(f, "BL_Service").Text; Reflect.Call(f, "BI_Cancel_Click", f, EventArgs.Empty); });
                    Reflect.Call(next, "GNSSsettingsPicker_Event", null, new MultiPurposeEventArgs(true, 3));
                    Assert.Equal("NTRIP", shown);
                }
            }
        }

        [Fact]
        public void ANinthCorrectionServiceIsRefusedByTheListsOwnMessage()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                // Builds the list first so its Count is known, then saves SBAS entries until there
                // are eight. For example, with five present it adds S5, S6 and S7.
                rig.Core.gpsunit.CreateCorrectionXList();
                for (int i = rig.Core.gpsunit.CorrXlist.Count; i < 8; i++) rig.Core.gpsunit.SaveService(new GPS_CorrCombined_params("S" + i, gpscorrmode.sbas));
                string told = "";
                rig.Answer<Form_GNSS_Corrections>(f =>
                {
                    // Collects every control text of the message, each followed by '|', so the
                    // translated _messx16 text can be found in it.
                    rig.AnswerNamed("form_messx", m => { foreach (Control c in m.Controls) told += c.Text + "|"; m.Close(); });
                    // Cancel here means that no service is added even if the kind dialog does
                    // open.
                    rig.Answer<Form_GNSS_CorrDevice>(d => d.DialogResult = DialogResult.Cancel);
                    Reflect.Call(f, "BN_Add_Click", f, EventArgs.Empty);
                    Reflect.Call(f, "BI_Cancel_Click", f, EventArgs.Empty);
                });
                rig.Call("GNSSsettingsPicker_Event", null, new MultiPurposeEventArgs(true, 3));
                Assert.Contains(AATools.GetTrText("_messx16"), told);
            }
        }

        [Fact]
        public void TheCorrectionsPickerOfTheTopStripClosesByItsTitle()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                // The click stores the picker in vrspicker. A click on its LL_Title label must
                // close it, clear that field and hide the control.
                rig.Call("TopStrip_VRS_Click", rig.Window, EventArgs.Empty);
                Control picker = Reflect.Field<Control>(rig.Window, "vrspicker");
                Reflect.Call(picker.Controls["LL_Title"], "OnClick", EventArgs.Empty);
                Assert.Null(Reflect.Field<Control>(rig.Window, "vrspicker"));
                Assert.False(picker.Visible);
            }
        }

        [Fact]
        public void SkyPositionAndRtkPlotsShowTheReceiversFix()
        {
            // The third argument gives the rig tilt values; the second one, -0.03, reappears below
            // as the bubble's trunnion.
            using (GnssRig rig = new GnssRig(true, false, "tilt = 0.05, -0.03\n"))
            {
                rig.UseStandIn();
                rig.TurnOnGPS();
                // The failure message lists receiver type, running flag, quality, port and whether
                // the link exists, so a missing position can be traced.
                Assert.True(rig.Core.gpsunit.HasValidPosition(), rig.Core.gpsunit.GetType().Name + " " + rig.Core.gpsunit.Running + " " + rig.Core.gpsunit.outqual + " " + ((GPS_NMEA)rig.Core.gpsunit).PortName + " " + System.IO.File.Exists(rig.Link));
                // The stake bar's plot slots open them.
                rig.Core.BroadcastMainButtonEvent(M_buttonbarfunc.p_skyplot);
                rig.Core.BroadcastMainButtonEvent(M_buttonbarfunc.p_posplot);
                rig.Core.BroadcastMainButtonEvent(M_buttonbarfunc.p_rtkplot);
                // A slot whose tool the program lacks says so on the top strip.
                rig.Core.BroadcastMainButtonEvent(M_buttonbarfunc.p_monitor);
                Control msg = Reflect.Field<Control>(rig.Window, "message_label");
                // The top strip's message label must be visible and end with the name of the
                // slot's function.
                Assert.True(msg.Visible && msg.Text.EndsWith("p_monitor"), msg.Text);
                SkyPlot sky = Reflect.Field<SkyPlot>(rig.Window, "skyplot");
                PosPlot pos = Reflect.Field<PosPlot>(rig.Window, "posplot");
                RTKplot rtk = Reflect.Field<RTKplot>(rig.Window, "rtkplot");
                Label pdop = Reflect.Field<Label>(sky, "label_pdop");
                Label v2d = Reflect.Field<Label>(pos, "label_V2d");
                Label rtk2d = Reflect.Field<Label>(rtk, "LL_2dValue");
                // The labels change only as receiver messages arrive, so they are polled for up to
                // 6 s. PDOP must contain 1.6, and both 2D values must start with 1.5.
                Assert.True(GnssRig.Wait(() => pdop.Text.Contains("1.6") && v2d.Text.StartsWith("1.5") && rtk2d.Text.StartsWith("1.5"), 6000), pdop.Text + " / " + v2d.Text + " / " + rtk2d.Text);
                Assert.Equal(11, sky.sats.Count);
                // The position panel shows the coordinates (northing about 5 785 km).
                Label vn = Reflect.Field<Label>(pos, "label_VN");
                Assert.True(GnssRig.Wait(() => vn.Text.StartsWith("578"), 3000), vn.Text);
                // The e-bubble, opened with the GNSS picker's bubble button, follows the tilt sensor.
                rig.Call("DoGNSSMethodPicker", rig.Window);
                object picker = Reflect.Field<object>(rig.Window, "gnsspicker");
                GalsaNor.SOL_O_PlainButton bub = Reflect.Field<GalsaNor.SOL_O_PlainButton>(picker, "But_Bubble");
                Reflect.Call(picker, "ProcessButtonClick", bub, EventArgs.Empty);
                object bubble = Reflect.Field<object>(rig.Window, "ebubblepicker");
                // An exact comparison with -0.03, so the bubble must pass the tilt value on
                // unchanged.
                Assert.True(GnssRig.Wait(() => Reflect.Field<double>(bubble, "trunnion") == -0.03, 3000));
                // Its close button closes it; the bubble button opens a live one again.
                Reflect.Call(bubble, "Button_Click", bubble, EventArgs.Empty);
                // Button_Click must close the bubble and clear ebubblepicker. The next bubble
                // button press has to build a new one that again receives the tilt.
                Assert.Null(Reflect.Field<object>(rig.Window, "ebubblepicker"));
                Reflect.Call(picker, "ProcessButtonClick", bub, EventArgs.Empty);
                bubble = Reflect.Field<object>(rig.Window, "ebubblepicker");
                Assert.True(GnssRig.Wait(() => Reflect.Field<double>(bubble, "trunnion") == -0.03, 3000));
            }
        }

        [Fact]
        public void TheQualityLabelShowsTheReceiversValuesAsItsTapCyclesTheModes()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                rig.TurnOnGPS();
                // Each tap moves one display mode further, so the three taps must come in this
                // order. Each text is polled because it changes only on a later receiver update.
                Control quality = Reflect.Field<Control>(rig.Window, "clicklabel_quality");
                rig.Call("clicklabel_quality_Click", quality, EventArgs.Empty);     // the 2D RMS
                Assert.True(GnssRig.Wait(() => quality.Text.StartsWith("1.5"), 4000), quality.Text);
                rig.Call("clicklabel_quality_Click", quality, EventArgs.Empty);     // the HDOP
                Assert.True(GnssRig.Wait(() => quality.Text.StartsWith("(H) "), 4000), quality.Text);
                rig.Call("clicklabel_quality_Click", quality, EventArgs.Empty);     // the PDOP
                Assert.True(GnssRig.Wait(() => quality.Text.StartsWith("1.6"), 4000), quality.Text);
            }
        }
    }
}

namespace Tests.Gnss
{
    /// <summary>
    /// Stores points through the GPS button in single, averaged and continuous modes, and refuses
    /// them above the quality limit. Also covers line codes, the licence check, mode cycling, and
    /// corrections over NTRIP, GSM modem and radio.
    /// </summary>
    public class GnssCollectTests
    {
        [Fact]
        public void PointsAreCollectedSingleAveragedAndContinuouslyAndRefusedBelowTheQualityLimit()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                rig.TurnOnGPS();
                intaface core = rig.Core;
                // Waits until the window counts 9 satellites, so receiver data is flowing. The
                // result is not asserted.
                GnssRig.Wait(() => Reflect.Field<int>(rig.Window, "satcount") == 9, 4000);

                // Quality limits set in their form: 0.05 m, the stand-in's 1.5 m is refused.
                rig.Answer<Form_GNSS_Quality>(f =>
                {
                    // The limits are typed as text and saved by OK; the green limit reads back as
                    // 0.05 in global.gpsmaxrms_green.
                    Reflect.Field<Control>(f, "RMS_GREEN").Text = "0.05";
                    Reflect.Field<Control>(f, "RMS_AMBER").Text = "0.50";
                    Reflect.Call(f, "but_ok_Click", f, EventArgs.Empty);
                });
                // Argument 1 of the settings picker event opens the quality form answered above.
                rig.Call("GNSSsettingsPicker_Event", null, new MultiPurposeEventArgs(true, 1));
                Assert.Equal(0.05, global.gpsmaxrms_green);
                bool asked = false;
                rig.AnswerNamed("form_messx", f => { asked = true; f.Close(); });
                // Mode 0 is single-point collection. The averaging and continuous steps below
                // switch to modes 1 and 2.
                global.gpscoll_mode = 0;
                // Over the limit, the press must show the message form, answered by closing it,
                // and store nothing. The 300 ms pump gives the message time to open.
                rig.Window.ReactGPSButton(null);
                rig.Pump(300);
                Assert.True(asked);
                Assert.Equal(0, core.GPSpointsStored);

                // Single, with a 1.850 m pole typed in the top strip's editor (which opens within the
                // window, here 600 wide): the point is the antenna's position 1.850 m lower.
                rig.Window.Bounds = new System.Drawing.Rectangle(0, 0, 600, 400);
                rig.Pump(200);
                int right = 0;
                rig.Answer<form_AntennaSelect>(f =>
                {
                    // The editor's right edge is recorded while it is open; with the window 600
                    // wide it must lie between 300 and 600.
                    right = f.Right;
                    f.Controls[1].Text = "1.850";
                    ((Button)f.AcceptButton).PerformClick();
                });
                rig.Call("clicklabel_antht_Click", null, EventArgs.Empty);
                // Compared to three decimals: the typed "1.850" becomes a pole height of 1.85.
                Assert.Equal(1.85, global.RoverPoleHeight, 3);
                Assert.InRange(right, 300, 600);
                // Raising the green limit to 5.0 lets the 1.5 m RMS pass from here on.
                global.gpsmaxrms_green = 5.0;
                // The antenna height is read before the press. The stored point must lie 1.85 m
                // lower within 0.1001 m: an antenna at 100.00 allows 97.9499 to 98.2501.
                double antenna = core.gpsunit.CurrentNode.grec.newc.z;
                rig.Window.ReactGPSButton(null);
                Assert.True(GnssRig.Wait(() => core.GPSpointsStored == 1, 2000));
                Assert.Equal(1, core.st.WRAP.NODE_Count);
                Assert.InRange(core.st.coordAtIndex(0).z, antenna - 1.85 - 0.1001, antenna - 1.85 + 0.1001);

                // Averaging of 3 epochs: one point, GPS button free again.
                global.gpscoll_mode = 1;
                global.gpscoll_ave_epochs = 3;
                rig.Window.ReactGPSButton(null);
                // Right after the press the core is busy. Once the single averaged point is stored
                // it must be free again, with gpscoll_count back at -1.
                Assert.False(core.GPSnotbusy);
                Assert.True(GnssRig.Wait(() => core.GPSpointsStored == 2, 8000));
                Assert.True(core.GPSnotbusy);
                Assert.Equal(-1, global.gpscoll_count);

                // Continuous, a point a second until the button is pressed again.
                global.gpscoll_mode = 2;
                global.gpscoll_cont_interval = 1;
                rig.Window.ReactGPSButton(null);
                // Two points are already stored, so reaching five needs at least three more at one
                // per second, well inside the 8 s limit.
                Assert.True(GnssRig.Wait(() => core.GPSpointsStored >= 5, 8000));
                rig.Window.ReactGPSButton(null);
                rig.Pump(300);   // a point of the last epoch may still be on its way
                int n = core.GPSpointsStored;
                // Once the count settles after the second press, 2.5 s more must add nothing,
                // showing that the press stopped collection.
                rig.Pump(2500);
                Assert.Equal(n, core.GPSpointsStored);
            }
        }

        [Fact]
        public void PointsStoredUnderALineCodeMakeItsLineAndAreRecordedAsGNSS()
        {
            // Write puts the feature fixture in place for the template load below; Remove in
            // finally takes it away again.
            Tests.Features.FeatureFixture.Write();
            try
            {
                using (GnssRig rig = new GnssRig(true, false))
                {
                    TemplateInfo ti = new TemplateInfo();
                    Assert.True(ti.Load(Tests.Features.FeatureFixture.Template));
                    // A new project from that template, so the points stored below belong to it.
                    rig.Core.NewProject(PEFolders.PE_folders.Folder_MyDocuments + "\\gnssline", "", "", ti);
                    rig.UseStandIn();
                    rig.TurnOnGPS();
                    GnssRig.Wait(() => Reflect.Field<int>(rig.Window, "satcount") == 9, 4000);
                    // the line code KERB from the code picker, then three single points of the GPS button
                    rig.Call("SelectCode", rig.Window, CodePickerMode.addCode, -1, 0);
                    // SelectCode in addCode mode shows a Picker_Feature on the canvas. Sending its
                    // event with the KERB code string makes that code current.
                    foreach (Control c in Reflect.Field<Control>(rig.Window, "CanvasPanel").Controls) if (c is Picker_Feature && c.Visible) ((Picker_Feature)c).Send_CodePicker_Event("KERB#*~1", false, false, false, false);
                    global.gpscoll_mode = 0;
                    global.gpsmaxrms_green = 5.0;
                    for (int i = 1; i <= 3; i++)
                    {
                        rig.Window.ReactGPSButton(null);
                        // Each press must add exactly one point; the wait for count i allows 2 s.
                        Assert.True(GnssRig.Wait(() => rig.Core.GPSpointsStored == i, 2000));
                    }
                    // The current code's graphic record must list nodes 0, 1 and 2. The ?. makes
                    // an absent record fail as a mismatch rather than throw.
                    Assert.Equal(new List<int> { 0, 1, 2 }, rig.Core.st.WRAP.GFX_GetData(rig.Core.ESCODE_GetCurrentCode().GFXindex)?.nodes);
                    // the recording (replayed by the repair after a kill) has them as GNSS points
                    Assert.Equal(new[] { "GNSS", "GNSS", "GNSS" }, rig.Core.st.WRAP.Report.FindAll(l => l.StartsWith("NODE\t")).ConvertAll(l => l.Split('\t')[10]));
                }
            }
            finally
            {
                Tests.Features.FeatureFixture.Remove();
            }
        }

        [Fact]
        public void TheCollectBarsFirstSlotIsTheGPSButtonWhichWithoutAKeySaysSo()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                // ReactMISC with MA0_COLLECT loads the collect bar; its first main button, MB_1,
                // must carry the GPS function.
                rig.Call("ReactMISC", rig.Window, M_buttonbarfunc.MA0_COLLECT);
                ROOT_ClearButton first = Reflect.Field<ROOT_ClearButton>(rig.Window, "MB_1");
                Assert.Equal((int)M_buttonbarfunc.GPS, first.ButtonFunction);
                string said = null;
                rig.AnswerNamed("MessageBoxForm", f =>
                {
                    // The text is read from the box's private field before OK closes it.
                    said = Reflect.Field<string>(f, "msgbox_text");
                    f.DialogResult = DialogResult.OK;
                });
                rig.Call("MainButton_Click", first, EventArgs.Empty);
                Assert.Contains("No valid licence key", said);
                // Without a licence key the press must leave the receiver off.
                Assert.False(rig.Core.gpsunit.Running);
            }
        }

        [Fact]
        public void CollectionModeCyclesThroughTheEnabledModes()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                // Averaging and continuous get non-zero settings and the distance interval gets 0.
                // Starting from single, the three taps give 1, 2, 0, so the cycle skips distance
                // collection and wraps.
                global.gpscoll_ave_epochs = 5;
                global.gpscoll_cont_interval = 5;
                global.gpscoll_dist_interval = 0;
                rig.Core.gpsunit.Mode = CollectionMode.single;
                List<int> seen = new List<int>();
                for (int i = 0; i < 3; i++)
                {
                    // Tapped on the picker the last tap reopened (its repeat timer shows it after 100 ms):
                    // taps fired before it opens leave timers that reopen pickers for ever.
                    object picker = Reflect.Field<object>(rig.Window, "gnsspicker");
                    // The picker is passed as the sender, read fresh on each pass because each tap
                    // reopens a new one.
                    rig.Call("GNSSPicker_Event", picker, new GNSSPicker_EventArgs(GNSSfunc.mode));
                    seen.Add(global.gpscoll_mode);
                    GnssRig.Wait(() => Reflect.Field<object>(rig.Window, "gnsspicker") != null, 3000);
                }
                Assert.Equal(new List<int> { 1, 2, 0 }, seen);
                // Three steps bring the receiver's mode back to single.
                Assert.Equal(CollectionMode.single, rig.Core.gpsunit.Mode);
            }
        }

        [Fact]
        public void NtripConnectsSendsGgaAndFeedsTheReceiverAndAWrongPasswordIsRefused()
        {
            using (GnssRig rig = new GnssRig(true, true))
            {
                rig.UseStandIn();
                rig.TurnOnGPS();
                // The RTK plot is opened first so its labels can be checked once corrections
                // arrive.
                rig.Window.PresentRTKplot();
                // Makes the NTRIP entry of CorrXlist, found by name, the active correction
                // configuration.
                rig.Core.gpsunit.ChangedRealTimeConfig(rig.Core.gpsunit.CorrXlist.GetIndex("NTRIP"), "NTRIP", gpscorrmode.none);
                // The caster is defined from its source table (Caster... in the NTRIP form).
                rig.Answer<Form_NTRIPcaster>(f =>
                {
                    // After BN_Auto, the address and the rig's caster port are typed, and
                    // BN_GetInfo reads the source table; the caster name field is filled from it.
                    Reflect.Call(f, "BN_Auto_Click", f, EventArgs.Empty);
                    Reflect.Field<Control>(f, "TX_IPaddress").Text = "localhost";
                    Reflect.Field<Control>(f, "TX_Port").Text = rig.CasterPort.ToString();
                    Reflect.Call(f, "BN_GetInfo_Click", f, EventArgs.Empty);
                    Assert.Equal("StandInCaster", Reflect.Field<Control>(f, "TX_CasterName").Text);
                    Reflect.Call(f, "BI_OK_Click", f, EventArgs.Empty);
                });
                rig.Answer<Form_NTRIPsetup>(f =>
                {
                    Reflect.Call(f, "BN_Caster_Click", f, EventArgs.Empty);
                    Assert.Equal("127.0.0.1", Reflect.Field<TextBox>(f, "TX_Caster").Text);
                    Reflect.Field<TextBox>(f, "TX_MountPoint").Text = "STANDIN";
                    Reflect.Field<TextBox>(f, "TX_User").Text = "user";
                    Reflect.Field<TextBox>(f, "TX_Password").Text = "pass";
                    Reflect.Call(f, "but_ok_Click", f, EventArgs.Empty);
                });
                // connectto toggles: this call connects, and the next call in the test
                // disconnects.
                rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.connectto));
                GNSSwait(rig, () => rig.Core.gpsunit.ConnectedCorr);
                Assert.True(rig.Core.gpsunit.ConnectedCorr, ((GPS_NMEA)rig.Core.gpsunit).CorrError + " " + rig.Core.gpsunit.CorrParams.mode + " " + rig.Core.gpsunit.CorrParams.NTRIP.Caster + ":" + rig.Core.gpsunit.CorrParams.NTRIP.Port + " " + string.Join("|", rig.Left));
                // The caster log must show a GGA sentence from the program, and a report file
                // starting with "corrections" shows that data reached the receiver.
                Assert.True(GNSSwait(rig, () => rig.CasterLogHas("gga $GPGGA")), "gga " + string.Join("|", rig.CasterLog));
                Assert.True(GNSSwait(rig, () => File.Exists(rig.Report) && File.ReadAllText(rig.Report).StartsWith("corrections")), "report");
                Assert.True(GNSSwait(rig, () => rig.Core.gpsunit.outqual == gpsquality.RTKFix), "fix " + rig.Core.gpsunit.outqual);
                RTKplot rtk = Reflect.Field<RTKplot>(rig.Window, "rtkplot");
                // The RTK panel's solution: fixed (its text _gpsqual_11), 3D.
                Label solution = Reflect.Field<Label>(rtk, "LL_FixTypeValue");
                // Polled because the RTK panel's solution text changes only once the receiver
                // reports RTK fixed with corrections.
                Assert.True(GNSSwait(rig, () => solution.Text == AATools.GetTrText("_gpsqual_11") + " 3D"), solution.Text);
                Assert.True(GNSSwait(rig, () => int.Parse(Reflect.Field<Label>(rtk, "LL_CasterInValue").Text) > 0));

                rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.connectto));
                Assert.False(rig.Core.gpsunit.ConnectedCorr);
                // A changed password in the active params makes the caster answer HTTP 401, which
                // appears in CorrError and as "unauthorized" in the caster log.
                rig.Core.gpsunit.CorrParams.NTRIP.Password = "wrong";
                rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.connectto));
                Assert.False(rig.Core.gpsunit.ConnectedCorr);
                Assert.Contains("401", ((GPS_NMEA)rig.Core.gpsunit).CorrError);
                Assert.True(rig.CasterLogHas("unauthorized"));
                // After the failure the next connect asks for the settings again.
                rig.Answer<Form_NTRIPsetup>(f =>
                {
                    Reflect.Field<TextBox>(f, "TX_Password").Text = "pass";
                    Reflect.Call(f, "but_ok_Click", f, EventArgs.Empty);
                });
                rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.connectto));
                Assert.True(GNSSwait(rig, () => rig.Core.gpsunit.ConnectedCorr));
                // and the service keeps the corrected password for the next start
                Assert.Equal("pass", rig.Core.gpsunit.LoadService("NTRIP").NTRIP.Password);
            }
        }

        [Fact]
        public void GsmModemAndRadioCorrectionsAreAskedForDialledAndFeedTheReceiver()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                // Two more pseudo-terminals beside the receiver's link, each run by socat with a
                // Python script at the far end. The GSM script gets the number 0123456 and the
                // radio script the channel 3.
                string gsm = rig.Link + "_gsm", radio = rig.Link + "_radio";
                List<System.Diagnostics.Process> stand = new List<System.Diagnostics.Process>();
                try
                {
                    stand.Add(System.Diagnostics.Process.Start("socat", "pty,link=" + gsm + ",raw,echo=0 EXEC:\"python3 " + GnssRig.Root + "/stubs/GsmModem/gsm_modem.py 0123456\""));
                    stand.Add(System.Diagnostics.Process.Start("socat", "pty,link=" + radio + ",raw,echo=0 EXEC:\"python3 " + GnssRig.Root + "/stubs/RadioModem/radio_modem.py 3\""));
                    // Both links must exist before their ports are used.
                    Assert.True(GnssRig.Wait(() => File.Exists(gsm) && File.Exists(radio), 5000));
                    rig.UseStandIn();
                    rig.TurnOnGPS();
                    GPS_CorrCombined_params p = rig.Core.gpsunit.CorrParams;
                    // A GSM service: its dialog (three pages) on connecting, then the modem dials.
                    p.mode = gpscorrmode.GSM;
                    p.GSM.PortName = gsm;
                    p.GSM.Init1 = "AT&F";
                    rig.Answer<Form_GNSS_GSM>(f =>
                    {
                        Reflect.Field<TextBox>(f, "TB_Number").Text = "0123456";
                        // Three presses of but_more_Click go through every page of the GSM dialog.
                        for (int i = 0; i < 3; i++) Reflect.Call(f, "but_more_Click", f, EventArgs.Empty);
                    });
                    rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.connectto));
                    Assert.True(GNSSwait(rig, () => rig.Core.gpsunit.ConnectedCorr), ((GPS_NMEA)rig.Core.gpsunit).CorrError + " " + string.Join("|", rig.Left));
                    Assert.True(GNSSwait(rig, () => rig.Core.gpsunit.outqual == gpsquality.RTKFix), "fix " + rig.Core.gpsunit.outqual);
                    rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.connectto));
                    Assert.False(rig.Core.gpsunit.ConnectedCorr);
                    // A radio service on the base's channel 3 of the radio's port.
                    File.Delete(rig.Report);
                    p.mode = gpscorrmode.RADIO;
                    System.Diagnostics.ProcessStartInfo rl = new System.Diagnostics.ProcessStartInfo("readlink", radio);
                    rl.UseShellExecute = false;
                    rl.RedirectStandardOutput = true;
                    // The radio port is set to the resolved device path, while the GSM port above
                    // uses the link itself.
                    p.RADIO.PortSettings.port = System.Diagnostics.Process.Start(rl).StandardOutput.ReadToEnd().Trim();
                    p.RADIO.channel = 3;
                    // The radio dialog opens on connect and is confirmed with the settings placed
                    // in the params above.
                    rig.Answer<Form_GNSS_Radio>(f => { Reflect.Call(f, "BI_OK_Click", f, EventArgs.Empty); Reflect.Call(f, "BI_OK_Click", f, EventArgs.Empty); });
                    rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.connectto));
                    Assert.True(GNSSwait(rig, () => rig.Core.gpsunit.ConnectedCorr), ((GPS_NMEA)rig.Core.gpsunit).CorrError + " " + string.Join("|", rig.Left));
                    Assert.True(GNSSwait(rig, () => File.Exists(rig.Report) && File.ReadAllText(rig.Report).StartsWith("corrections")), "report");
                    rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.connectto));
                }
                finally
                {
                    // The socat processes are ended even when an assertion fails. Kill throws if a
                    // process has already exited, and that is ignored.
                    foreach (System.Diagnostics.Process s in stand)
                    {
                        try { s.Kill(); } catch { }
                        s.WaitForExit(3000);
                    }
                    // Removes the two links so the next run can create them again.
                    File.Delete(gsm);
                    File.Delete(radio);
                }
            }
        }

        static bool GNSSwait(GnssRig rig, Func<bool> cond)
        {
            // Every correction wait shares an 8 s limit. Callers assert the result, or let the
            // next assertion report the failure.
            return GnssRig.Wait(cond, 8000);
        }
    }
}
