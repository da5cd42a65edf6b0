/*
 * Drives the main window through an EditingRig as a user would, then checks the survey's points
 * and lines through rig.Core.st.WRAP. Each test starts a view with Start, chooses a method with
 * Method, taps map coordinates and answers the keypad and entry forms through handlers set up with
 * Answer. The handlers are set up before the step that brings their form up. Points are numbered
 * in entry order: with Start(true), A is index 0 and B is index 1, so the first measured point is
 * index 2 and the tests expect it to get id "3". Tests that change global or core settings put
 * them back in finally blocks, so later tests start from the same defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using galnevex;
using penmapcore.net;
using Tests.Editing;
using Xunit;

namespace Tests.Methods
{
    /// <summary>
    /// The measuring methods as a user runs them in the main window: the method button, taps
    /// on the map, the values typed on the pads.
    /// </summary>
    public class MethodJobTests
    {
        /// <summary>
        /// A and B lie 10 m apart on an east–west line with A to the west. The base line A→B
        /// therefore runs due east, and "right of the line" means south, toward lower y.
        /// </summary>
        static readonly coord A = new coord(1000, 2000, 0), B = new coord(1010, 2000, 0);

        /// <summary>
        /// The main window on a fresh survey, the view round A and B; with points, A and B are
        /// entered first.
        /// </summary>
        static EditingRig Start(bool points)
        {
            EditingRig rig = new EditingRig();
            // The zoom window is a 40 m square (985–1025, 1980–2020) holding A and B with a
            // margin. The redraw puts that view on the canvas before any tap.
            rig.Core.setzoomtocoordpair(new coord(985, 1980, 0), new coord(1025, 2020, 0));
            rig.Core.RedrawMap(RedrawMapMode.normal, 0);
            // Because the points are entered in this order, the first point a method adds lands at
            // index 2.
            if (points)
            {
                rig.Core.EnterNodeAt(A);
                rig.Core.EnterNodeAt(B);
            }
            return rig;
        }

        /// <summary>
        /// The next number pad gets text and OK; null cancels it.
        /// </summary>
        static void Pad(EditingRig rig, string text)
        {
            // The handler is offered each form and returns false for anything that is not a
            // keypad, leaving it to other answers. A null text sets only DialogResult.Cancel, so
            // no value is accepted. Otherwise the text goes into the pad's text box and its accept
            // button is clicked, as a user's OK would be.
            rig.Answer(delegate(Form f)
            {
                if (!(f is form_keypadparent)) return false;
                if (text == null)
                {
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                }
                EditingRig.Find<TextBox>(f).Text = text;
                ((Button)f.AcceptButton).PerformClick();
                return true;
            });
        }

        static void Method(EditingRig rig, M_buttonbarfunc f, bool latched)
        {
            // latched is passed on unchanged, and the snap test shows that pressing a running
            // method again with true ends it. The 100 ms pump lets the window handle what the
            // method posts before the test taps.
            rig.Window.ReactMETHOD(rig.Window, f, latched);
            EditingRig.Pump(100);
        }

        /// <summary>
        /// A line code made the current one; the nodes given are entered on it.
        /// </summary>
        static escode LineCode(intaface iface, params coord[] nodes)
        {
            // The new code is a line feature. Adding it and making its index current, with
            // codingactive on, joins the nodes entered next into this line rather than leaving
            // them as loose points.
            escode ec = new escode(iface, new escodedef("KERB", "Kerbs", "", escodefeature.line, 0, "K", false), 1);
            iface.escodes.Add(ec);
            iface.escodeindex = iface.escodes.Count - 1;
            iface.codingactive = true;
            foreach (coord c in nodes) iface.EnterNodeAt(c);
            return ec;
        }

        /// <summary>
        /// The method started, then a tap on A, the pads' values and a tap on B.
        /// </summary>
        static void FromAtoB(EditingRig rig, M_buttonbarfunc f, params string[] pads)
        {
            // A is tapped first and B last, so A→B is the base line. The pad answers are set up
            // between the two taps, in the order the method asks for its values.
            Method(rig, f, false);
            rig.Tap(1000, 2000);
            foreach (string p in pads) Pad(rig, p);
            rig.Tap(1010, 2000);
        }

        static void Near(double x, double y, coord c)
        {
            // Compares to 4 decimal places, which matches rounded expectations such as 1007.0711.
            Assert.Equal(x, c.x, 4);
            Assert.Equal(y, c.y, 4);
        }

        static coord Node(EditingRig rig, int i)
        {
            // The index is the point's place in entry order. The line node lists checked in the
            // tests refer to these same indices.
            return rig.Core.st.coordAtIndex(i);
        }

        [Fact]
        public void PolarEntersPointsByBearingAndDistanceFromTheTappedStationUntilThePickerChangesMode()
        {
            using (EditingRig rig = Start(true))
            {
                Method(rig, M_buttonbarfunc.MA2_COLLECT_MEASUREMENTS, false);
                // The two pads give bearing 135 and distance 10, and cancelling the third ends the
                // values asked for.
                Pad(rig, "135");
                Pad(rig, "10");
                Pad(rig, null);
                // This tap is 0.36 m from A, so A is taken as the station. Bearings run clockwise
                // from north: x = 1000 + 10·sin 135° = 1007.0711 and y = 2000 + 10·cos 135° =
                // 1992.9289.
                rig.Tap(1000.3, 2000.2);
                Assert.Equal(3, rig.Core.st.WRAP.NODE_Count);
                Near(1007.0711, 1992.9289, Node(rig, 2));
                Assert.Equal("3", rig.Core.st.WRAP.NODE_Data(2).id);
                // The polar method is still the running one after a point, so further shots can
                // follow.
                Assert.Equal(toolboxtypes.polar1, rig.Core.NonModalMethod.Toolboxtype);

                // the mode picker: reflectorless is kept, the running polar method ends
                rig.Pick("PolarPicker_Event", 2);
                // polarmode is global and saved to the settings. It is set back to normal and
                // saved even when an assertion fails, so later tests do not start in reflectorless
                // mode.
                try
                {
                    Assert.Equal(rangefindermode.reflectorless, global.polarmode);
                    Assert.Null(rig.Core.NonModalMethod);
                }
                finally
                {
                    global.polarmode = rangefindermode.normal;
                    global.savePolar();
                }
            }
        }

        [Fact]
        public void InARangefinderModePolarAndBilaterationTakeTheRangefindersShotsNotThePads()
        {
            using (Tests.TotalStation.StandIns s = new Tests.TotalStation.StandIns())
            using (EditingRig rig = Start(true))
            {
                // a shot 10 m north, level; then 6 m to A and 8 m to B
                string port = s.Start("rf", "rf", "{\"readings\":[[10,10,0,0],[6,6,0,0],[8,8,0,0]]}");
                try
                {
                    // The rangefinder instrument reads from the port the readings are served on.
                    // RFgma and RFpoleht are set to 0 so the expected points follow from the
                    // readings alone.
                    global.ins2type = (int)primitives.Instruments.LASER;
                    global.inst2 = primitives.getrangefinderinst(global.ins2type);
                    global.inst2.settings.port = port;
                    global.RFgma = 0;
                    global.RFpoleht = 0;
                    rig.Pick("PolarPicker_Event", 2);
                    rig.Pick("BilaterationPicker_Event", 3);
                    // a pad shown (the typed way) is cancelled
                    Pad(rig, null);
                    Pad(rig, null);
                    // The tap on A makes it the station, and the first reading, 10 m level, lands
                    // 10 m north at (1000, 2010) without any pad.
                    Method(rig, M_buttonbarfunc.MA2_COLLECT_MEASUREMENTS, false);
                    rig.Tap(1000, 2000);
                    Assert.Equal(3, rig.Core.st.WRAP.NODE_Count);
                    Near(1000, 2010, Node(rig, 2));

                    // The next two readings give 6 m to A and 8 m to B. The third tap chooses the
                    // southern solution (1003.6, 1995.2), the same point as in the typed
                    // bilateration test.
                    Method(rig, M_buttonbarfunc.MA1_METHOD_FREE_BEARING, false);
                    rig.Tap(1000, 2000);
                    rig.Tap(1010, 2000);
                    rig.Tap(1004, 1996);
                    Assert.Equal(4, rig.Core.st.WRAP.NODE_Count);
                    Near(1003.6, 1995.2, Node(rig, 3));
                }
                finally
                {
                    // This closes the rangefinder and resets both modes, then reloads the settings
                    // so the instrument and RF values changed above do not carry into other tests.
                    global.inst2.Close();
                    global.polarmode = global.bilaterationmode = rangefindermode.normal;
                    global.savePolar();
                    global.saveBilateration();
                    global.loadsettings();
                }
            }
        }

        [Fact]
        public void BilaterationFromTwoPointsTakesTheSolutionOnTheSideTapped()
        {
            using (EditingRig rig = Start(true))
            {
                // Distances of 6 to A and 8 to B on the 10 m base give along = (36 − 64 + 100)/20
                // = 3.6 and across = √(36 − 12.96) = 4.8. The two answers are (1003.6, 2004.8) and
                // (1003.6, 1995.2).
                FromAtoB(rig, M_buttonbarfunc.MA1_METHOD_FREE_BEARING, "6", "8");
                // No point is entered until a side is chosen.
                Assert.Equal(2, rig.Core.st.WRAP.NODE_Count);
                // This tap lies south of A→B, so the southern solution is the one entered.
                rig.Tap(1004, 1996);
                Assert.Equal(3, rig.Core.st.WRAP.NODE_Count);
                Near(1003.6, 1995.2, Node(rig, 2));
            }
        }

        [Fact]
        public void ChainAndOffsetEntersPointsAlongAndSquareToTheBaseLine()
        {
            using (EditingRig rig = Start(true))
            {
                // Values come in chain-then-offset pairs. 4,3 gives (1004, 1997), 3 m right
                // (south) of the base at 4 m along. 12,−2 runs past B, and its negative offset
                // goes left (north) to (1012, 2002). The final null ends entry.
                FromAtoB(rig, M_buttonbarfunc.MA1_METHOD_CHAIN, "4", "3", "12", "-2", null);
                Assert.Equal(4, rig.Core.st.WRAP.NODE_Count);
                Near(1004, 1997, Node(rig, 2));
                Near(1012, 2002, Node(rig, 3));
            }
        }

        [Fact]
        public void ConstructionBuildsOnSquareFromTheLineBeingMeasuredWhileRepeatIsOn()
        {
            using (EditingRig rig = Start(false))
            {
                // Line A→B is open and current, so construction builds on from its last leg at B.
                escode ec = LineCode(rig.Core, A, B);
                rig.Core.constructrepeat = true;
                try
                {
                    // Each length goes square to the right of the previous leg. The 5 from B
                    // heading south gives (1010, 1995), then the 10 heading west gives (1000,
                    // 1995).
                    Pad(rig, "5");
                    Pad(rig, "10");
                    Pad(rig, null);
                    Method(rig, M_buttonbarfunc.MA1_METHOD_CONSTRUCTION, false);
                }
                finally
                {
                    // Reset in finally so the flag is cleared even if the method throws.
                    rig.Core.constructrepeat = false;
                }
                // Both new points join the line after A and B, and once the pads run out the
                // method is no longer running.
                Assert.Equal(new List<int> { 0, 1, 2, 3 }, rig.Core.st.WRAP.GFX_GetData(ec.GFXindex).nodes);
                Near(1010, 1995, Node(rig, 2));
                Near(1000, 1995, Node(rig, 3));
                Assert.Null(rig.Core.NonModalMethod);
            }
        }

        [Fact]
        public void WalkRoundAFigureShowsTheClosureAndItsAcceptAdjustsThePointsOntoTheStart()
        {
            using (EditingRig rig = Start(true))
            {
                // The legs 5, 10 and 5.02 run square-right from B to (1010, 1995), (1000, 1995)
                // and (1000, 2000.02). That misses A by 0.02 m, so there are five points before
                // the closure is accepted.
                FromAtoB(rig, M_buttonbarfunc.MA1_METHOD_WALK, "5", "10", "5.02", null);
                Assert.Equal(5, rig.Core.st.WRAP.NODE_Count);
                Info_WalkClose panel = null;
                // The closure panel is found by scanning every control in the window for a visible
                // one.
                foreach (Control c in EditingRig.All(rig.Window)) if (c is Info_WalkClose && c.Visible) panel = (Info_WalkClose)c;
                Assert.NotNull(panel);
                // Sending true is the panel's accept.
                panel.Send_Info_WalkClose_ButtonEvent(true);
                EditingRig.Pump(100);
                // the last leg's point falls on A; the others keep the right angles
                Assert.Equal(4, rig.Core.st.WRAP.NODE_Count);
                // The across legs total 5 + 5.02 = 10.02 m, and the 0.02 m misclose is shared by
                // length. The first leg therefore moves 0.02·5/10.02 ≈ 0.00998 m, giving y =
                // 1994.99002. The last point merges into A, leaving four points.
                Near(1010, 1994.990020, Node(rig, 2));
                Near(1000, 1994.990020, Node(rig, 3));
                Assert.Equal("4", rig.Core.st.WRAP.NODE_Data(3).id);
            }
        }

        [Fact]
        public void ContinuousFeatureCarriesOnTheTappedLineFromItsNearerEnd()
        {
            using (EditingRig rig = Start(false))
            {
                escode ec = LineCode(rig.Core, A, B);
                // The graphic index is read before the method touches the line.
                int gi = ec.GFXindex;
                // Ending the line leaves it not started, so the continuous method has to reopen
                // it.
                rig.Core.ESCODE_EndClose();
                Assert.False(ec.Started);
                Method(rig, M_buttonbarfunc.MA0_METHOD_CONTINUOUS_FEATURE, false);
                // This tap is 1 m from A, so the line is picked at its nearer end, A, and
                // restarted.
                rig.Tap(1001, 2000);
                Assert.True(ec.Started);
                rig.Tap(990, 2000);
                // The line is turned round to B, A and then carries on from A with the new node 2.
                Assert.Equal(new List<int> { 1, 0, 2 }, rig.Core.st.WRAP.GFX_GetData(gi).nodes);
            }
        }

        [Fact]
        public void NodeEntryEntersTheTypedCoordinateAsTheNextNumberedPoint()
        {
            using (EditingRig rig = Start(true))
            {
                // The handler fills the entry form's first three boxes and accepts it. It must be
                // in place before the method opens the form.
                rig.Answer(delegate(Form f)
                {
                    if (!(f is form_enterENL)) return false;
                    f.Controls.Find("TB_0", true)[0].Text = "1005.5";
                    f.Controls.Find("TB_1", true)[0].Text = "2003.25";
                    f.Controls.Find("TB_2", true)[0].Text = "51.5";
                    ((Button)f.AcceptButton).PerformClick();
                    return true;
                });
                Method(rig, M_buttonbarfunc.MA1_NODE, false);
                Assert.Equal(3, rig.Core.st.WRAP.NODE_Count);
                coord c = Node(rig, 2);
                // The point keeps the typed values exactly, shown to three decimals.
                Assert.Equal("1005.500,2003.250,51.500", c.ToString());
                Assert.Equal("3", rig.Core.st.WRAP.NODE_Data(2).id);
            }
        }

        [Fact]
        public void SnapEntersPointsOnThePointTappedUntilSwitchedOff()
        {
            using (EditingRig rig = Start(true))
            {
                Method(rig, M_buttonbarfunc.MA0_METHOD_LATCHED, false);
                // its prompt stays on the top strip for its seconds
                EditingRig.Pump(1000);
                // The message strip is read through reflection and must still be showing after the
                // 1 s pump.
                Label strip = Reflect.Field<Label>(rig.Window, "message_label");
                Assert.True(strip.Visible && strip.Text == "Tap a point to snap to", strip.Text);
                // This tap is 0.42 m from B and enters a new point with B's exact coordinates. The
                // next tap is near no point and adds nothing, which is why the count is 3.
                rig.Tap(1009.7, 2000.3);
                rig.Tap(995, 2015);
                Assert.Equal(3, rig.Core.st.WRAP.NODE_Count);
                Assert.Equal(B.ToString(), Node(rig, 2).ToString());
                // Pressing the button again with latched true ends the method.
                Method(rig, M_buttonbarfunc.MA0_METHOD_LATCHED, true);
                Assert.Null(rig.Core.NonModalMethod);
            }
        }

        [Fact]
        public void FreeReticleEntersPointsWhereTappedEvenBesideAPoint()
        {
            using (EditingRig rig = Start(true))
            {
                Method(rig, M_buttonbarfunc.MA1_METHOD_FREE_RETICLE, false);
                // This tap is 0.71 m from B, yet the point is entered where tapped rather than on
                // B. Only 0.2 m of difference in x is allowed.
                rig.Tap(1009.5, 2000.5);
                Assert.Equal(3, rig.Core.st.WRAP.NODE_Count);
                Assert.NotEqual(B.ToString(), Node(rig, 2).ToString());
                Assert.True(Math.Abs(Node(rig, 2).x - 1009.5) < 0.2);
            }
        }

        [Fact]
        public void FreehandDrawsTheCurrentLineAlongThePenStroke()
        {
            using (EditingRig rig = Start(false))
            {
                // The line starts with no nodes, so freehand draws every one of them.
                escode ec = LineCode(rig.Core);
                Method(rig, M_buttonbarfunc.MA1_METHOD_FREEHAND, false);
                Assert.Equal(escodetype.shapefreehand, ec.CurrentGraphic);
                // The stroke is given in canvas pixels. UserToPixelXY turns the map start (990,
                // 2000) into the matching pixel.
                System.Drawing.Point p = global.t.UserToPixelXY(990, 2000);
                // The canvas mouse handlers are called directly: a press, five moves 12 px apart
                // to the right, and a release at 64 px.
                Reflect.Call(rig.Window, "CanvasPanel_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                for (int i = 1; i <= 5; i++)
                    Reflect.Call(rig.Window, "CanvasPanel_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, p.X + 12 * i, p.Y, 0));
                Reflect.Call(rig.Window, "CanvasPanel_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, p.X + 64, p.Y, 0));
                // the start, a point each 12 pixels and the end
                Assert.Equal(7, rig.Core.st.WRAP.GFX_GetData(ec.GFXindex).nodes.Count);
                // No points existed before the stroke, so its start is node 0.
                Near(990, 2000, Node(rig, 0));
            }
        }

        [Fact]
        public void SnapToPolyPathPutsThePathBetweenTwoVerticesIntoTheCurrentLine()
        {
            using (EditingRig rig = Start(false))
            {
                // The road runs through A, B and (1010, 2010) and is ended, and then an empty kerb
                // line is made current.
                escode road = LineCode(rig.Core, A, B, new coord(1010, 2010, 0));
                rig.Core.ESCODE_EndClose();
                escode kerb = LineCode(rig.Core);
                // as the snap button's menu starts it: grabbing waits for the route
                rig.Window.In_GrabSuspend = true;
                rig.Core.respond_menu_snaptopolypath();
                // These taps are on the road's first and last vertices. The kerb takes the road's
                // own nodes 0, 1 and 2 between them rather than new points.
                rig.Tap(1000, 2000);
                rig.Tap(1010, 2010);
                Assert.Equal(new List<int> { 0, 1, 2 }, rig.Core.st.WRAP.GFX_GetData(kerb.GFXindex).nodes);
                // The kerb stays a graphic of its own, and grab suspension is lifted once the
                // route is taken.
                Assert.NotEqual(road.LastGFXindex, kerb.GFXindex);
                Assert.Equal(false, Reflect.Field<object>(rig.Window, "GrabSuspend"));
            }
        }
    }
}
