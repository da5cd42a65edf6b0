/*
 * Drives whole stake-out jobs end to end. Each test builds a StakeRig from receiver positions,
 * puts target nodes into the core's store, starts stake-out through the main window, waits for
 * guidance events, takes the point with the GPS or measure button and confirms the panel that
 * follows. The results are then read from the store: the node count, the stored point's method and
 * notes, the report rows and the stake object's target lists. Targets sit at small known offsets
 * from the grid position of There, so every expected offset and note can be worked out by hand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using galnevex;
using GalsaNor;
using penmapcore.net;
using Tests.Gnss;
using Xunit;

namespace Tests.Stakeout
{
    /// <summary>
    /// The stake-out jobs through the main window and the core, with the GNSS stand-in walking
    /// to the target (the user carrying the rover) and the GPS button taking the point.
    /// </summary>
    public class StakeoutJobsTests
    {
        /// <summary>
        /// Geographic positions (latitude, longitude, height) handed to StakeRig in this order. All
        /// share There's longitude, so the rover comes from due north and its bearing to the target
        /// is about 180.
        /// </summary>
        static readonly double[] Far = { 52.2051000, 0.1190000, 45.0 };     // about 11 m north
        static readonly double[] Close = { 52.2050300, 0.1190000, 45.0 };   // about 3 m north
        static readonly double[] There = { 52.2050000, 0.1190000, 45.0 };

        /// <summary>
        /// Calls a panel's private click handler by name through Reflect, with a null sender, as a
        /// tap on that button would.
        /// </summary>
        static void Click(object panel, string handler)
        {
            Reflect.Call(panel, handler, null, EventArgs.Empty);
        }

        [Fact]
        public void PointIsStakedOutWithinToleranceAndAccepted()
        {
            using (StakeRig rig = new StakeRig(Far, Close, There))
            {
                // The target is 1 cm east of and 2 cm above the grid position of There, so at the
                // end of the walk the move still to make is xoff 0.01 east and zoff 0.02 up.
                coord g = StakeRig.Grid(There);
                rig.Core.st.Addfreenode(new coord(g.x + 0.01, g.y, g.z + 0.02), false);
                rig.Core.zoomlimits();
                rig.Core.EnsureStakeobject(true);
                rig.Record();
                // The point manager's stake button.
                rig.Window.StartStakeout(0, false);
                // Each rig.Last call is followed by Assert.NotNull, because it yields null when no
                // matching event arrived within the wait it is given.
                StakeoutEventArgs search = rig.Last(e => e.eventmode == StakeOutEventMode.SearchValue, 8000);
                Assert.NotNull(search);
                Assert.InRange(search.az, 175, 185);   // walking south
                // The dist < 0.05 filter picks the GoalValue2 event sent once the rover stands at
                // There, not an earlier one from Far or Close.
                StakeoutEventArgs goal = rig.Last(e => e.eventmode == StakeOutEventMode.GoalValue2 && e.dist < 0.05, 8000);
                Assert.NotNull(goal);
                Assert.True(goal.go_east && goal.go_up);
                Assert.Equal(0.01, goal.xoff, 3);
                Assert.Equal(0.02, goal.zoff, 3);
                // A point stake-out leaves Stakestage at HomingDirection here; started in verify
                // mode, the same guidance leaves it at Verify instead, as a later test shows.
                Assert.Equal(StakeOutStage.HomingDirection, rig.Core.StakeObject.Stakestage);
                rig.Shot("stake_point_guidance");

                // The GPS button takes the point; nothing is stored until the Info_Stakeout panel
                // is confirmed with OK.
                rig.Window.ReactGPSButton(null);
                Info_Stakeout done = rig.Panel<Info_Stakeout>();
                Assert.NotNull(done);
                rig.Shot("stake_point_done");
                Click(done, "BI_OK_Click");

                // There are two nodes: the target at index 0 and the staked point appended after
                // it at index 1.
                Assert.Equal(2, rig.Core.st.WRAP.NODE_Count);
                nodedata d = rig.Core.st.WRAP.NODE_Data(1);
                Assert.Equal(intaface.StakeMethod, d.method);
                // The note records measured minus target, the opposite sign of the guidance: 0.01
                // east and 0.02 up still to go become dE=-0.010 and dZ=-0.020. The 1 after STAKE
                // is the target's name.
                Assert.StartsWith("STAKE 1 dE=-0.010 dN=0.000 dZ=-0.020", d.notes[2]);
                Assert.Equal(new List<int> { 0 }, rig.Core.StakeObject.StakedTargets);
                // The report gains a tab-separated STAKE row for target 1 with operation type XY.
                Assert.Contains(rig.Core.st.WRAP.Report, l => l.StartsWith("STAKE\t1\tXY\tsta1\t"));

                // Reset: the same target is taken up again, from the search.
                int before = rig.Events.Count;
                // The event count is taken before the reset, so that only events sent after it can
                // satisfy the wait below.
                rig.Gnss.Call("ResetGPSstakeout");
                Assert.NotNull(rig.Last(e => rig.Events.IndexOf(e) >= before && e.eventmode == StakeOutEventMode.GoalValue2, 4000));
                Assert.Equal(0, rig.Core.StakeObject.stakeouttarget);
            }
        }

        [Fact]
        public void LineIsPickedOnTheMapStakedOutWithinToleranceAndAccepted()
        {
            using (StakeRig rig = new StakeRig(Far, Close, There))
            {
                coord g = StakeRig.Grid(There);
                intaface core = rig.Core;
                // The two ends lie 10 m west and 10 m east of There, 1 cm north of it. The line
                // therefore runs east, and There sits at chainage 10 from the first end, 0.01 to
                // its right.
                core.st.Addfreenode(new coord(g.x - 10, g.y + 0.01, g.z), false);
                core.st.Addfreenode(new coord(g.x + 10, g.y + 0.01, g.z), false);
                core.zoomlimits();
                core.EnsureStakeobject(true);
                rig.Record();
                // -1 starts stake-out with no target chosen; the line picked next supplies the
                // targets.
                rig.Window.StartStakeout(-1, false);
                // The stake control's line button, then the line's two points tapped.
                rig.Window.ReactSTAKEOUTCONTROL(null, M_buttonbarfunc.STK_CTL1_DO_PARALLELROAD);
                for (int i = 0; i < 2; i++)
                {
                    // Each node is turned into screen pixels, and a left press and release there
                    // taps it on the map, picking nodes 0 and 1 in that order.
                    System.Drawing.PointF p = core.SurveyToScreen(core.st.coordAtIndex(i));
                    core.mousedownLeft((int)p.X, (int)p.Y);
                    core.mouseup((int)p.X, (int)p.Y);
                }
                Assert.Equal(new List<int> { 0, 1 }, core.StakeObject.TargetNodes());
                // Far is about 11 m off the line, so the yoff filter waits for the guidance given
                // at There, within 5 cm of the line.
                StakeoutEventArgs on = rig.Last(e => e.eventmode == StakeOutEventMode.GoalValueAcquire2 && Math.Abs(e.yoff) < 0.05, 8000);
                Assert.NotNull(on);
                Assert.Equal(10.0, on.xoff, 2);     // chainage from the first point
                Assert.Equal(0.01, on.yoff, 3);     // right of the line
                rig.Shot("stake_line_guidance");

                rig.Window.ReactGPSButton(null);
                Info_Stakeout done = rig.Panel<Info_Stakeout>();
                Assert.NotNull(done);
                Click(done, "BI_OK_Click");
                // There are three nodes: the two line ends and the staked point at index 2, whose
                // note gives chainage and offset instead of dE, dN and dZ.
                Assert.Equal(3, core.st.WRAP.NODE_Count);
                Assert.StartsWith("STAKE 1-2 ch=10.000 off=0.010", core.st.WRAP.NODE_Data(2).notes[2]);
            }
        }

        [Fact]
        public void VerificationPassesThenOverridesThePointItFindsOutOfTolerance()
        {
            // With only There given, the receiver has just that one position to report.
            using (StakeRig rig = new StakeRig(There))
            {
                coord g = StakeRig.Grid(There);
                intaface core = rig.Core;
                // The target lies 2 cm north of There.
                core.st.Addfreenode(new coord(g.x, g.y + 0.02, g.z), false);
                core.zoomlimits();
                core.EnsureStakeobject(true);
                rig.Record();
                // The second argument, true, starts in verification, so the guidance below leaves
                // Stakestage at Verify.
                rig.Window.StartStakeout(0, true);
                Assert.NotNull(rig.Last(e => e.eventmode == StakeOutEventMode.GoalValue2, 8000));
                Assert.Equal(StakeOutStage.Verify, core.StakeObject.Stakestage);

                // Within the limits: the user keeps it as a pass, nothing is stored.
                rig.Window.ReactGPSButton(null);
                Info_Verify v = rig.Panel<Info_Verify>();
                Assert.NotNull(v);
                rig.Shot("verify_pass");
                // Choice 0 in the verify list is the pass. It is selected through the list's
                // private handler, then confirmed with OK.
                Reflect.Call(v, "LBX_Verify_SelectedIndexChanged", null, new Sol_ListButtonEventArgs(0, ""));
                Click(v, "BI_OK_Click");
                Assert.Equal(1, core.st.WRAP.NODE_Count);
                Assert.Equal(new List<int> { 0 }, core.StakeObject.VerifiedTargets);
                Assert.Contains(core.st.WRAP.Report, l => l.StartsWith("STAKE\t1\tSeverityVerification\tPassOnly\t"));

                // The point lies 0.2 m off what was set out: verified again, the old point is
                // overridden by the one found.
                core.st.WRAP.NODE_Get(0).x += 0.2;
                // STK2_VERIFY_CUR_POINT verifies the current target again; Pump(500) lets the
                // receiver deliver positions before the GPS button takes one.
                rig.Window.ReactSTAKEOUTCONTROL(null, M_buttonbarfunc.STK2_VERIFY_CUR_POINT);
                rig.Gnss.Pump(500);
                rig.Window.ReactGPSButton(null);
                v = rig.Panel<Info_Verify>();
                // With the target moved 0.2 m east of There, the status label must show the
                // translated bad-status text.
                Assert.Equal(AATools.GetTrText("_StakeStatBad"), Reflect.Field<Label>(v, "LL_Status").Text);
                rig.Shot("verify_override");
                // Choice 1 overrides: node 0 is moved to the position found, so both its 0.2 m
                // east and 2 cm north offsets are gone, and the node count stays 1.
                Reflect.Call(v, "LBX_Verify_SelectedIndexChanged", null, new Sol_ListButtonEventArgs(1, ""));
                Click(v, "BI_OK_Click");
                Assert.Equal(1, core.st.WRAP.NODE_Count);
                Assert.Equal(g.x, core.st.coordAtIndex(0).x, 3);
                Assert.Equal(g.y, core.st.coordAtIndex(0).y, 3);
            }
        }

        [Fact]
        public void AVerifiedPointKeptAsNewAndAnOverrideComeBackFromTheRecordingAfterAKill()
        {
            using (StakeRig rig = new StakeRig(There))
            {
                coord g = StakeRig.Grid(There);
                intaface core = rig.Core;
                // The project is a real .pdt file under My Documents, which TestIfRepairNeeded
                // reads later. NewProject is given the path without its extension.
                string pdt = PEFolders.PE_folders.Folder_MyDocuments + "\\stakerec.pdt";
                core.NewProject(pdt.Replace(".pdt", ""), "", "", new TemplateInfo());
                core.st.Addfreenode(new coord(g.x + 0.2, g.y, g.z), false);
                core.zoomlimits();
                core.EnsureStakeobject(true);
                rig.Record();
                rig.Window.StartStakeout(0, true);
                // 0.2 m off: the point found is kept as a new record (a stake point), then it overrides the old one
                foreach (int choice in new[] { 2, 1 })
                {
                    rig.Window.ReactSTAKEOUTCONTROL(null, M_buttonbarfunc.STK2_VERIFY_CUR_POINT);
                    rig.Gnss.Pump(500);
                    rig.Window.ReactGPSButton(null);
                    Info_Verify v = rig.Panel<Info_Verify>();
                    Reflect.Call(v, "LBX_Verify_SelectedIndexChanged", null, new Sol_ListButtonEventArgs(choice, ""));
                    Click(v, "BI_OK_Click");
                }
                Assert.Equal(intaface.StakeMethod, core.st.WRAP.NODE_Data(1).method);
                Assert.Equal(g.x, core.st.coordAtIndex(0).x, 1);

                // killed now: the next open rebuilds the survey from its recording as it stands
                string rec = "", got = "";
                // TestIfRepairNeeded must answer OK for this project and fill rec, which is the
                // input for the rebuild below.
                Assert.Equal(DialogResult.OK, core.TestIfRepairNeeded(pdt, ref rec, true));
                // A second core on a new form rebuilds the survey from that recording into My
                // Documents.
                intaface fresh = new intaface(new Form());
                global.intface = core;
                Assert.True(fresh.repairsurvey(new librarycard(rec, new recordinginfo(rec), false), PEFolders.PE_folders.Folder_MyDocuments, ref got, true));
                List<string> kept = surveyfile.Lines(core.st), repaired = surveyfile.Lines(fresh.st);
                // The survey lines of both cores must match one for one from the fourth line on;
                // the first three lines are left out of the comparison.
                Assert.Equal(kept.GetRange(3, kept.Count - 3), repaired.GetRange(3, repaired.Count - 3));
            }
        }

        /// <summary>The rig's core with its receiver stopped and the stand-in total station (settings ts).</summary>
        static intaface TotalStationOnly(TotalStation.StandIns s, StakeRig rig, string ts)
        {
            intaface core = rig.Core;
            // The receiver is stopped and gpsunit cleared before the total station is attached,
            // and the test then checks that the stake object made later reports IsGNSS false.
            core.gpsunit.StopGPS();
            core.gpsunit = null;
            core.SetTSdevice(tsmanufacturer.brimeto, tsmodel.brimeto_NetCom, s.Start("ts", "ts", ts), new comparams(), null, 0);
            return core;
        }

        [Fact]
        public void TotalStationGuidesToThePointAndItsMeasurementIsAccepted()
        {
            // Total-station settings: the station at 1000,2000,50, instrument height 1.5 and prism
            // height 2. In the prisms list, the first entry is the backsight that TSsetupKnown is
            // given, and the next is the point at 1050,2080,49.3.
            const string TS = "{\"station\":[1000,2000,50],\"instht\":1.5,\"orientation\":0,\"prismht\":2," +
                "\"prisms\":[[1100,2000,51],[1050,2080,49.3],[1050,2080,49.3]]}";
            using (TotalStation.StandIns s = new TotalStation.StandIns())
            using (StakeRig rig = new StakeRig(There))
            {
                intaface core = TotalStationOnly(s, rig, TS);
                int station = core.st.AddNode(new coord(1000, 2000, 50), null);
                core.TSsetupKnown(new coord(1000, 2000, 50), station, 1.5, new coord(1100, 2000, 51), 2, ResectionType.known);
                // The target is 2 cm east of that prism, so the measured prism falls 2 cm short of
                // it to the west.
                int target = core.st.AddNode(new coord(1050.02, 2080, 49.3), null);
                core.zoomlimits();
                core.EnsureStakeobject(false);
                rig.Record();
                rig.Window.StartStakeout(target, false);
                Assert.False(core.StakeObject.IsGNSS);
                Assert.NotNull(rig.Last(e => e.eventmode == StakeOutEventMode.search_enter, 2000));

                // The bar's measure button: the prism is 2 cm short of the target, west.
                core.BroadcastMainButtonEvent(core.TSunit.GetTSbuttonfunc(true));
                StakeoutEventArgs fin = rig.Last(e => e.eventmode == StakeOutEventMode.final_crosshair, 2000);
                Assert.NotNull(fin);
                Assert.False(fin.IsGPS);
                Assert.Equal(0.02, fin.dist, 3);
                // xoff lies along the line of sight. From the station to the prism, dE=50 and
                // dN=80, so the bearing is atan2(50, 80), about 32 degrees, and the 2 cm east
                // shortfall projects onto it as 0.02 × 0.53 ≈ 0.0106.
                Assert.Equal(0.02 * Math.Sin(Math.Atan2(50, 80)), fin.xoff, 3);   // out, along the line of sight
                Info_Stakeout done = rig.Panel<Info_Stakeout>();
                Assert.NotNull(done);
                rig.Shot("stake_ts_done");
                Click(done, "BI_OK_Click");
                Assert.Equal(3, core.st.WRAP.NODE_Count);
                // Node 2 is the staked point, after the station and the target; measured minus
                // target gives dE=-0.020.
                Assert.StartsWith("STAKE " + core.st.NodeInfo(target).name + " dE=-0.020 dN=0.000 dZ=0.000", core.st.WRAP.NODE_Data(2).notes[2]);
                // The total station is stopped before the using blocks dispose s and the rig.
                core.TSunit.StopTS();
            }
        }

        [Fact]
        public void TotalStationGuidesToTheSurfaceItsCutAsGnssDoes()
        {
            const string TS = "{\"station\":[1000,2000,50],\"instht\":1.5,\"orientation\":0,\"prismht\":2," +
                "\"prisms\":[[1100,2000,51],[1050,2080,49.3]]}";
            using (TotalStation.StandIns s = new TotalStation.StandIns())
            using (StakeRig rig = new StakeRig(There))
            {
                intaface core = TotalStationOnly(s, rig, TS);
                // Station index -1 sets up the station without a node, so the only nodes are the
                // three surface points.
                core.TSsetupKnown(new coord(1000, 2000, 50), -1, 1.5, new coord(1100, 2000, 51), 2, ResectionType.known);
                // The surface: a plane at 49.033 round the prism's place.
                core.st.AddNode(new coord(1040, 2070, 49.033), null);
                core.st.AddNode(new coord(1060, 2070, 49.033), null);
                core.st.AddNode(new coord(1050, 2095, 49.033), null);
                core.zoomlimits();
                core.EnsureStakeobject(false);
                rig.Record();
                rig.Window.StartStakeout(-1, false);
                // STK2_MB_GREEK turns the started stake-out to the surface, the case this test
                // names.
                rig.Window.ReactSTAKEOUTCONTROL(null, M_buttonbarfunc.STK2_MB_GREEK);
                // The bar's measure button on the prism at 1050,2080,49.3.
                core.BroadcastMainButtonEvent(core.TSunit.GetTSbuttonfunc(true));
                StakeoutEventArgs cut = rig.Last(e => e.eventmode == StakeOutEventMode.GPS_SurfNavAcquire, 2000);
                Assert.NotNull(cut);
                // zoff is surface minus measured height: 49.033 - 49.3 = -0.267, a cut. The stake
                // button shows the same value with three decimals.
                Assert.Equal(-0.267, cut.zoff, 3);
                Assert.StartsWith("-0.267", rig.Window.BN_Stakeout.Text);
                rig.Shot("stake_ts_surface");
                core.TSunit.StopTS();
            }
        }

        [Fact]
        public void ModalToolboxTakesTheBarAndGivesItBackWhenClosed()
        {
            using (StakeRig rig = new StakeRig(There))
            {
                intaface core = rig.Core;
                // A modal toolbox is set up by hand; the modal event carrying its CANCEL and enter
                // buttons must switch global.mainButtonMode to Modal.
                core.MBmodal = new MBmodal_parent(core, toolboxcategory.PointToolBox, toolboxtypes.SYMADJUST, "Tool");
                MainModalEventArgs open = new MainModalEventArgs();
                open.buts.AddRange(new[] { M_buttonbarfunc.CANCEL, M_buttonbarfunc.enter });
                core.SendMainModalStateEvent(open);
                Assert.Equal(MainButtonMode.Modal, global.mainButtonMode);
                // Killing the tools of the PointToolBox category must both clear MBmodal and hand
                // the bar back in mode Main.
                core.killtoolbycategory(toolboxcategory.PointToolBox);
                Assert.Null(core.MBmodal);
                Assert.Equal(MainButtonMode.Main, global.mainButtonMode);
            }
        }
    }
}
