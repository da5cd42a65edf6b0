using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;
using Xunit;

namespace Tests.TotalStation
{
    /// <summary>
    /// The total-station, rangefinder and sensor jobs through intaface against the stand-in
    /// instruments on pseudo-terminals.
    /// </summary>
    public class TSJobsTests
    {
        // Station 1000,2000,50, instrument 1.55, circle zero at bearing 37.5, prism 1.8; the
        // first prism is on the backsight 1100,2000,51.
        const string TS = "{\"station\":[1000,2000,50],\"instht\":1.55,\"orientation\":37.5,\"prismht\":1.8," +
            "\"prisms\":[[1100,2000,51],[1050,2080,49.3],[960,1940,52.25]],\"tilt\":[0.004,-0.002]," +
            "\"info\":[\"Plain\",\"TS stand-in\",\"1.0\",\"0001\"],\"battery\":80}";

        /// <summary>
        /// The core on f with the plain-serial total station on the stand-in of these settings.
        /// </summary>
        static intaface Brimeto(StandIns s, Form f, string json)
        {
            // The link name is always "ts", and intface_tsdetail.device selects the instrument
            // without the test step that the first test uses.
            string port = s.Start("ts", "ts", json);
            intaface iface = new intaface(f);
            iface.SetTSdevice(tsmanufacturer.brimeto, tsmodel.brimeto_NetCom, port, new comparams(), null, intface_tsdetail.device);
            return iface;
        }

        static void Same(coord want, coord got)
        {
            Assert.NotNull(got);
            Assert.Equal(want.x, got.x, 3);
            Assert.Equal(want.y, got.y, 3);
            Assert.Equal(want.z, got.z, 3);
        }

        [Fact]
        public void ChosenInstrumentAnswersItsTestWithTheStandInsInfoTable()
        {
            using (StandIns s = new StandIns())
            using (Form f = new Form())
            {
                string port = s.Start("ts", "ts", TS);
                intaface iface = new intaface(f);
                object data = null;
                // Only the last CalibrationOpenTable payload is kept; the one asserted is raised
                // by SendGetInstrumentInfoSignal below.
                iface.GeneralSignalPlus_Event += (o, e) => { if (e.Signal == GeneralSignalPlus.CalibrationOpenTable) data = e.data; };
                iface.SetTSdevice(tsmanufacturer.brimeto, tsmodel.brimeto_NetCom, port, new comparams(), null, intface_tsdetail.test);
                Assert.IsType<TS_PlainSerial>(iface.TSunit);
                Assert.True(iface.TSvalidForProduct);
                DeviceInfo di = iface.TSunit.GetInfo();
                Assert.Equal("TS stand-in", di.DeviceName);
                iface.SendGetInstrumentInfoSignal(f, new List<string> { "Manufacturer", "Serial" }, new List<string> { di.Manufacturer, di.Serial });
                InstrumentInfos info = Assert.IsType<InstrumentInfos>(data);
                Assert.Equal(new List<string> { "Plain", "0001" }, info.SubItems);

                // The maker-SDK models have no driver here; "no total station" is none at all.
                iface.SetTSdevice(tsmanufacturer.alrinor, tsmodel.alrinor_TS30, "", new comparams(), null, intface_tsdetail.device);
                // A maker-SDK model yields a unit that is not the plain-serial driver, while None
                // clears the unit altogether.
                Assert.False(iface.TSunit is TS_PlainSerial);
                iface.SetTSdevice(tsmanufacturer.None, tsmodel.NoTotalStation, "", new comparams(), null, intface_tsdetail.device);
                Assert.Null(iface.TSunit);
            }
        }

        [Fact]
        public void KnownStationWithBacksightThenMeasuredPointsThenTraverseToOne()
        {
            using (StandIns s = new StandIns())
            using (Form f = new Form())
            {
                intaface iface = Brimeto(s, f, TS);

                resnode r = iface.TSsetupKnown(new coord(1000, 2000, 50), -1, 1.55, new coord(1100, 2000, 51), 1.8, ResectionType.known);
                Assert.NotNull(r);
                Assert.Equal(37.5, primitives.RadiansToDegrees(r.orientation), 4);
                Assert.InRange(r.residual, 0, 0.001);
                Assert.True(iface.TSunit.Running);
                Assert.Equal(iface.TSunit.ResectionIndex, iface.st.GetLastResectionIndex());
                // Once the station is set up, the button bar offers fetch-and-store.
                Assert.Equal(M_buttonbarfunc.totstn_fetchstore, iface.TSunit.GetTSbuttonfunc(true));

                // Fetch-and-store measures the second prism and stores it as a node with method
                // "TS", which LastTSnode then points to.
                iface.BroadcastMainButtonEvent(M_buttonbarfunc.totstn_fetchstore);
                Same(new coord(1050, 2080, 49.3), iface.st.coordAtIndex(iface.LastTSnode));
                Assert.Equal("TS", iface.st.NodeInfo(iface.LastTSnode).method);
                Same(new coord(960, 1940, 52.25), iface.TSmeasure());

                // The traverse goes on to the last point; the stand-in there sees the old
                // station first.
                string port2 = s.Start("ts", "ts2", "{\"station\":[960,1940,52.25],\"instht\":1.4,\"orientation\":200," +
                    "\"prismht\":1.8,\"prisms\":[[1000,2000,50],[900,1900,55]]}");
                iface.SetTSdevice(tsmanufacturer.brimeto, tsmodel.brimeto_NetCom, port2, new comparams(), null, intface_tsdetail.device);
                resnode t = iface.TStraverse(1.4, 1.8);
                Assert.Equal(ResectionType.traverse, t.TypeOfResection);
                Same(new coord(960, 1940, 52.25), t.station);
                Assert.Equal(200, primitives.RadiansToDegrees(t.orientation), 4);
                Same(new coord(900, 1900, 55), iface.TSmeasure());
                iface.TSunit.StopTS();
                Assert.False(iface.TSunit.Running);
            }
        }

        [Fact]
        public void ResectionFromTwoKnownPointsPutsTheStationWhereTheStandInStands()
        {
            using (StandIns s = new StandIns())
            using (Form f = new Form())
            {
                string port = s.Start("ts", "ts", TS);
                intaface iface = new intaface(f);
                iface.SetTSdevice(tsmanufacturer.topcon, tsmodel.topcon_ES, port, new comparams(), null, intface_tsdetail.device);
                iface.TSunit.StartTS();
                // The two raw observations use up the first two prisms, which are the known points
                // passed to TSresection in the same order.
                List<totstnnode> obs = new List<totstnnode> { iface.TSunit.Measure(true), iface.TSunit.Measure(true) };
                resnode r = iface.TSresection(new List<coord> { new coord(1100, 2000, 51), new coord(1050, 2080, 49.3) }, obs, 1.55, 1.8);
                Same(new coord(1000, 2000, 50), r.station);
                Assert.Equal(37.5, primitives.RadiansToDegrees(r.orientation), 4);
                // The stored resection is the very object returned, under the index the unit now
                // carries.
                Assert.Same(r, iface.st.GetResectionNode(iface.TSunit.ResectionIndex));
                Same(new coord(960, 1940, 52.25), iface.TSmeasure());
                iface.TSunit.StopTS();
            }
        }

        [Fact]
        public void PointManagerStationingListsEachSetUpWithItsKindAndInstrumentHeight()
        {
            using (StandIns s = new StandIns())
            using (Form f = new Form())
            {
                intaface iface = Brimeto(s, f, TS);
                // The known set-up adds station node 0, the measurement adds node 1, and the
                // traverse set-up adds node 2 even though it reuses the same coordinate; these
                // node numbers end each expected row.
                iface.TSsetupKnown(new coord(1000, 2000, 50), -1, 1.55, new coord(1100, 2000, 51), 1.8, ResectionType.known);
                iface.TSmeasure();
                iface.TSsetupKnown(new coord(1000, 2000, 50), -1, 1.4, new coord(1100, 2000, 51), 1.8, ResectionType.traverse);
                Assert.Equal(new List<string> { "1.550m " + AATools.GetTrText("Picker_InstrumentSetup.But_KnownStn") + " 1000.000 0",
                    "1.400m " + AATools.GetTrText("Picker_InstrumentSetup.But_TStrav") + " 1000.000 2" }, Stationing(iface));
                iface.TSunit.StopTS();
            }
        }

        /// <summary>
        /// The point manager's Stationing list: instrument height, kind, easting, station node.
        /// </summary>
        static List<string> Stationing(intaface iface)
        {
            PointManTools pmt = new PointManTools(iface);
            List<string> rows = new List<string>();
            // Indices with no set-up give null and are skipped, so only set-ups make rows.
            for (int i = 0; i < iface.st.WRAP.NODE_FreenodeCount; i++)
            {
                ListViewItem it = pmt.GetResectionDescription(i, false, PointManColumn.method, PointManColumn.heighttype, PointManColumn.resection_type,
                    PointManColumn.eastings, PointManColumn.northings, PointManColumn.level);
                // Subitems 1, 2, 3 and 6 hold height, kind, easting and node; the northing and
                // level subitems are left out.
                if (it != null) rows.Add(it.SubItems[1].Text + " " + it.SubItems[2].Text + " " + it.SubItems[3].Text + " " + it.SubItems[6].Text);
            }
            return rows;
        }

        [Fact]
        public void SetUpsAreKeptInTheSurveyFileSoTheStationingListComesBackWithTheSurvey()
        {
            using (StandIns s = new StandIns())
            using (Form f = new Form())
            {
                intaface iface = Brimeto(s, f, TS);
                iface.TSsetupKnown(new coord(1000, 2000, 50), -1, 1.55, new coord(1100, 2000, 51), 1.8, ResectionType.known);
                iface.TSmeasure();
                // the station typed in is a point with a number of its own
                Assert.NotEqual(iface.st.NodeInfo(0).name, iface.st.NodeInfo(1).name);
                // A resection built by hand, unbound to any instrument, shows that a second kind
                // of set-up, with its known points and residual, round-trips too.
                resnode r = new resnode();
                r.TypeOfResection = ResectionType.resection;
                r.station = new coord(1000.25, 2000, 50);
                r.knownpoints.AddRange(new coord[] { new coord(1100, 2000, 51), new coord(1050, 2080, 49.3) });
                r.residual = 0.0125;
                iface.st.AddResection(r, -1);
                iface.TSunit.StopTS();
                string pdn = System.IO.Path.Combine(s.Dir, "setups.pdn");
                // The survey is written and then read into a fresh intaface, so the rows, the
                // stationing list and the last resection index must all come back unchanged.
                surveyfile.Write(iface.st, pdn);

                intaface other = new intaface(f);
                Assert.True(surveyfile.Read(other.st, pdn));
                Assert.Equal(surveyfile.Lines(iface.st), surveyfile.Lines(other.st));
                Assert.Equal(2, Stationing(other).Count);
                Assert.Equal(Stationing(iface), Stationing(other));
                Assert.Equal(iface.st.GetLastResectionIndex(), other.st.GetLastResectionIndex());
            }
        }

        [Fact]
        public void LevellingShowsTheStandInsTiltAndSwitchesTheCompensator()
        {
            using (StandIns s = new StandIns())
            using (Form f = new Form())
            {
                intaface iface = Brimeto(s, f, TS);
                iface.TSunit.StartTS();
                ManualResetEvent got = new ManualResetEvent(false);
                TSBubbleEventArgs seen = null;
                // The bubble event arrives asynchronously, so the handler keeps the arguments and
                // signals the wait below, which allows 5 s.
                iface.TSunit.TSBubbleEvent += (o, e) => { seen = e; got.Set(); };
                iface.TSunit.CompensatorControl(true, true);
                Assert.True(got.WaitOne(5000));
                // The compensator is switched off before the asserts so CompensatorIsOn can be
                // checked as false.
                iface.TSunit.CompensatorControl(false, false);
                Assert.Equal(primitives.DegreesToRadians(0.004), seen.InclinationLength, 9);
                Assert.Equal(primitives.DegreesToRadians(-0.002), seen.InclinationCross, 9);
                Assert.Equal((int)BubbleStatusValue.OK, seen.Status);
                Assert.False(iface.TSunit.CompensatorIsOn);
                iface.TSunit.StopTS();
            }
        }

        [Fact]
        public void DualPrismHiddenPointIsStoredWhenThePrismsFitAndWaitsForTheUserWhenNot()
        {
            // Pole standing at 1010,2000,48 leaning 0.3 east in 1.5; prisms at 1.5 and 2.0 up
            // its length; then a pair 0.6 apart that the user accepts.
            string json = "{\"station\":[1000,2000,50],\"instht\":1.5,\"orientation\":0,\"prismht\":0," +
                "\"prisms\":[[1010.4,2000,49.9596],[1010.3,2000,49.4697],[1010.4,2000,49.9596],[1010.3,2000,49.3697]]}";
            using (StandIns s = new StandIns())
            using (Form f = new Form())
            {
                intaface iface = Brimeto(s, f, json);
                resnode r = new resnode();
                r.station = new coord(1000, 2000, 50);
                r.instht = 1.5;
                // A set-up is added by hand for the station and instrument height, and the unit is
                // bound to its index so measurements are reduced from it; prismht 0 in the
                // settings makes readings the prisms themselves.
                iface.TSunit.ResectionIndex = iface.st.AddResection(r, -1);
                iface.TSunit.StartTS();
                iface.TSunit.HiddenPointSettings.Mode = HiddenPointMode.Dualpoint;
                iface.TSunit.HiddenPointSettings.PrismSeparation = 0.5;
                iface.TSunit.HiddenPointSettings.TipDistance = 1.5;
                HiddenPointAcceptEventArgs asked = null;
                iface.GeneralSignalPlus_Event += (o, e) => { if (e.Signal == GeneralSignalPlus.HiddenPointTollerance) asked = (HiddenPointAcceptEventArgs)e.data; };

                // The first of a dual pair gives no point yet; the second completes it.
                Assert.Null(iface.TSmeasure());
                coord h = iface.TSmeasure();
                // The prisms are 0.5 apart, matching PrismSeparation, so the pole tip at
                // 1010,2000,48 is stored without asking the user.
                Assert.Equal(1010, h.x, 2);
                Assert.Equal(48, h.z, 2);
                Assert.Null(asked);

                // The next pair is 0.6 apart, which is about 0.1 off the expected 0.5, so
                // HiddenPointTollerance is raised, and no node is added until the user accepts.
                int before = iface.st.WRAP.NODE_Count;
                Assert.Null(iface.TSmeasure());
                Assert.Null(iface.TSmeasure());
                Assert.NotNull(asked);
                Assert.InRange(asked.p1p2_err, 0.09, 0.11);
                Assert.Equal(before, iface.st.WRAP.NODE_Count);
                // Accepting stores the pending hidden point as exactly one new node.
                iface.TSunit.AcceptHiddenPoint(true, true);
                Assert.Equal(before + 1, iface.st.WRAP.NODE_Count);
                iface.TSunit.StopTS();
            }
        }

        [Fact]
        public void RangefinderAndDepthSensorReadTheirStandIns()
        {
            using (StandIns s = new StandIns())
            using (Form f = new Form())
            {
                string rf = s.Start("rf", "rf", "{\"readings\":[[25,25.2,7.2,45]]}");
                string dep = s.Start("sensor", "sensor", "{\"readings\":[3.25]}");
                intaface iface = new intaface(f);
                // These globals are shared state that the test overwrites, so they are saved here
                // and restored in finally even when an assert fails.
                instrum old = global.inst2;
                SensorModel oldmodel = global.Sensor_model;
                bool useref = global.Sensor_UseRef, add = global.Sensor_Add;
                double reflevel = global.Sensor_RefLevel;
                string oldport = global.Sensor_portname;
                double gma = global.RFgma, pole = global.RFpoleht;
                try
                {
                    global.inst2 = primitives.getrangefinderinst(primitives.GetInstrumentKey("Laser rangefinder"));
                    global.inst2.settings.port = rf;
                    global.RFgma = -5;
                    global.RFpoleht = 1.2;
                    // Worked: the bearing 45 shifted by RFgma -5 gives 40 degrees over the
                    // horizontal 25, and the height is 10 plus pole 1.2 plus 25.2 times the sine
                    // of 7.2 degrees.
                    coord c = tsgeometry.RangefinderReduce(new coord(100, 100, 10), global.inst2.Measure(), global.RFgma, global.RFpoleht);
                    Assert.Equal(100 + 25 * Math.Sin(primitives.DegreesToRadians(40)), c.x, 6);
                    Assert.Equal(100 + 25 * Math.Cos(primitives.DegreesToRadians(40)), c.y, 6);
                    Assert.Equal(11.2 + 25.2 * Math.Sin(primitives.DegreesToRadians(7.2)), c.z, 6);
                    Assert.True(global.inst2.IsOnLine());
                    // Closing the instrument port takes the rangefinder off line.
                    iface.CloseInstrumentPort(false);
                    Assert.False(global.inst2.IsOnLine());

                    global.Sensor_model = SensorModel.HT100;
                    global.Sensor_portname = dep;
                    iface.sensor = null;
                    Assert.Equal(3.25, iface.SensorGetValue());
                    // a point's level: the depth taken from its own level, or added to the fixed level
                    Assert.Equal(6.75, iface.SensorLevel(new coord(1, 2, 10)).z, 6);
                    global.Sensor_UseRef = global.Sensor_Add = true;
                    global.Sensor_RefLevel = 100;
                    // With the fixed level in use and adding, the depth is added to 100, giving
                    // 103.25, and the point's own level of 10 is ignored.
                    Assert.Equal(103.25, iface.SensorLevel(new coord(1, 2, 10)).z, 6);
                    // The simulator's value wanders between 1.7 and 2.3, while ValueAt gives a
                    // fixed value for a given time.
                    iface.sensor = Sensor.Create(iface, SensorModel.SIMULATOR);
                    Assert.InRange(iface.SensorGetValue(), 1.7, 2.3);
                    Assert.Equal(2.3, Sensor_Simul.ValueAt(new DateTime(2026, 1, 1, 0, 0, 15)), 6);
                }
                finally
                {
                    global.inst2 = old;
                    global.Sensor_model = oldmodel;
                    global.Sensor_UseRef = useref;
                    global.Sensor_Add = add;
                    global.Sensor_RefLevel = reflevel;
                    global.Sensor_portname = oldport;
                    global.RFgma = gma;
                    global.RFpoleht = pole;
                }
            }
        }
    }
}
