/*
 * Exercises the survey core directly: a helper writes a HeXML file that splices the given
 * ellipsoid, datum and projection fragments into one coordinate-system element, and
 * CoordinateSystem loads, projects and inverts it. A store with nodes added two ways is written by
 * surveyfile and read into a second intaface, and a hand-written line without the newer fields is
 * read as well. The last two tests call intaface's bar-button and point-manager entry points and
 * catch what they raise on GeneralSignalPlus_Event. Each test builds its own intaface on a new
 * Form, but the plot check reads the shared global.t.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using penmapcore.net;
using Xunit;

namespace Tests.Survey
{
    /// <summary>
    /// The survey's coordinate system (HeXML files read by solvarix.core), the node details the survey file
    /// keeps, and the point-manager pick and bar buttons that reach the core.
    /// </summary>
    public class CoordSystemTests
    {
        /// <summary>
        /// A HeXML coordinate system: a transverse Mercator with the given parts.
        /// </summary>
        public static string HeXML(string folder, string name, string ellipsoid, string datum, string projection)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name + ".xml");
            // The fragments go in as raw text, so an empty string leaves that element out, as the
            // LCC case does for ellipsoid and datum.
            File.WriteAllText(path, "<LandXML><HexagonLandXML><CoordinateSystem name=\"" + name + "\" type=\"2step\">" + ellipsoid + datum
                + "<Projection>" + projection + "</Projection></CoordinateSystem></HexagonLandXML></LandXML>");
            return path;
        }

        [Fact]
        public void ASystemWithADatumShiftProjectsAndInvertsAndOnlyTransverseMercatorOrUtmIsTaken()
        {
            string folder = Path.Combine(Path.GetTempPath(), "s14cs_" + Guid.NewGuid().ToString("N"));
            try
            {
                CoordinateSystem cs = new CoordinateSystem();
                // Load reports whether the system was accepted; the transverse Mercator here on a
                // Bessel ellipsoid with a Helmert shift must be.
                Assert.True(cs.Load(HeXML(folder, "GK3", "<Ellipsoid name=\"Bessel\" SemiMajorAxis=\"6377397.155\" ReciprocFlattening=\"299.1528128\" />",
                    "<DatumTransformation name=\"DHDN\"><Helmert3DTransformation shiftdX=\"-598.1\" shiftdY=\"-73.7\" shiftdZ=\"-418.2\" rotationX=\"-0.97e-6\" rotationY=\"-0.22e-6\" rotationZ=\"11.9e-6\" scale=\"0.9999933\" /></DatumTransformation>",
                    "<TransverseMercatorProjection falseE=\"3500000\" lambda0=\"9\" scale0=\"1\" />")));
                // The input is in degrees, while the inverse below gives radians and is converted
                // back before comparing.
                coord c = cs.CoordFromWGS84(new earthcoord(50, 9, 100));
                // the ellipsoid and datum move the grid by some hundred metres from the same projection on WGS84
                Assert.InRange(c.x, 3499000, 3501000);
                // A window of ±1000 m around that northing allows for the shift without fixing its
                // exact size.
                Assert.InRange(c.y - 5540847.04, -1000, 1000);
                // The height passes through unchanged: 100 in, 100 out.
                Assert.Equal(100, c.z);
                earthcoord back = cs.DeriveWGS84FromCoord(c);
                // Six decimal places of a degree is about 0.1 m, so the inverse must undo the
                // datum shift, not only the projection.
                Assert.Equal(50, primitives.RadiansToDegrees(back.lat), 6);
                Assert.Equal(9, primitives.RadiansToDegrees(back.lon), 6);

                // A Lambert conformal conic is refused, and the refusal leaves the earlier system
                // in place, still named GK3.
                Assert.False(cs.Load(HeXML(folder, "LCC", "", "", "<LambertConformalConicProjection falseE=\"1\" />")));
                Assert.Equal("GK3", cs.System.Name);
            }
            finally
            {
                // The recursive delete removes both XML files the helper wrote.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheSurveyFileKeepsNodeMethodTimeAndDeletedOfBothEntryPaths()
        {
            string folder = Path.Combine(Path.GetTempPath(), "s14pdn_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The loop below compares indices 0 to 2, the three nodes added here in that
                // order.
                intaface iface = new intaface(new Form());
                store st = iface.st;
                st.AddNode(new coord(1, 2, 3), null);                                  // the pen's numbered entry
                int gnss = st.AddNamedNode(new coord(4, 5, 6), "G1", "TREE", "GNSS", true);
                int gone = st.AddNamedNode(new coord(7, 8, 9), "K1", "", "Keyed", true);
                // The deleted node stays in the store with its flag set, so its index still takes
                // part in the round trip.
                Assert.True(new PointManTools(iface).DeleteNode(gone));
                string pdn = Path.Combine(folder, "keep.pdn");
                surveyfile.Write(st, pdn);

                intaface other = new intaface(new Form());
                Assert.True(surveyfile.Read(other.st, pdn));
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(st.NodeInfo(i).method, other.st.NodeInfo(i).method);
                    Assert.Equal(st.NodeInfo(i).time, other.st.NodeInfo(i).time);
                    Assert.Equal(st.NodeInfo(i).deleted, other.st.NodeInfo(i).deleted);
                }
                // The pen's entry is given no time by its caller, yet must come back with one.
                Assert.NotEqual(DateTime.MinValue, other.st.NodeInfo(0).time);
                Assert.Equal("GNSS", other.st.NodeInfo(gnss).method);
                Assert.False(other.st.IsLiveNode(gone));

                // a survey written before these fields reads them as unknown
                File.WriteAllLines(pdn, new string[] { surveyfile.Header, "NODE\t1\t1\t2\t3\t1\tC\t\t\t" });
                // The hand-written line stops at empty trailing fields; method then reads as ""
                // and the node is live.
                intaface old = new intaface(new Form());
                Assert.True(surveyfile.Read(old.st, pdn));
                Assert.Equal("", old.st.NodeInfo(0).method);
                Assert.True(old.st.IsLiveNode(0));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void BarButtonsAndThePointManagerPickMeasureAndPlotAndARunningLineKeepsTheCoordinateSystem()
        {
            intaface iface = new intaface(new Form());
            int a = iface.st.AddNamedNode(new coord(100, 200, 0), "A", "", "Keyed", true);
            int b = iface.st.AddNamedNode(new coord(103, 204, 0), "B", "", "Keyed", true);
            MeasureDisplay shown = null;
            // shown stays null unless the measure signal is raised, so the distance check would
            // fail on it.
            iface.GeneralSignalPlus_Event += delegate(object s, GeneralSignalPlusEventArgs e) { if (e.Signal == GeneralSignalPlus.InfoPicker_Measure) shown = (MeasureDisplay)e.data; };

            iface.BroadcastMainButtonEvent(M_buttonbarfunc.p_measuring);
            Assert.Equal(intaface.edittool.id_measure, iface.EditTool);
            iface.ResultFromPointManager(M_buttonbarfunc.MEASURE, a);
            // A at (100, 200) and B at (103, 204) differ by 3 and 4, so the distance must be 5 to
            // nine places.
            iface.ResultFromPointManager(M_buttonbarfunc.MEASURE, b);
            Assert.Equal(5, shown.distance, 9);

            // PLOT moves the shared view centre onto B.
            iface.ResultFromPointManager(M_buttonbarfunc.PLOT, b);
            Assert.Equal(103, global.t.centre.x);
            Assert.Equal(204, global.t.centre.y);
            iface.BroadcastMainButtonEvent(M_buttonbarfunc.blank);   // an empty slot does nothing
            Assert.Equal(intaface.edittool.id_measure, iface.EditTool);

            // A line-type code; while it is started, choosing a coordinate system is refused, and
            // allowed again once it stops.
            escode ec = new escode(iface, new escodedef("Kerb", "Kerbs", "", escodefeature.line, 0, "K", false), 1);
            iface.escodes.Add(ec);
            ec.Started = true;
            Assert.False(iface.OKtoSelectCoordSystem());
            ec.Started = false;
            Assert.True(iface.OKtoSelectCoordSystem());
        }

        [Fact]
        public void StakePointBarButtonsOpenThePointManagerWithTheButtonAsCallSource()
        {
            intaface iface = new intaface(new Form());
            List<int> picked = new List<int>();
            iface.GeneralSignalPlus_Event += delegate(object s, GeneralSignalPlusEventArgs e) { if (e.Signal == GeneralSignalPlus.PointManager_PickPoint) picked.Add((int)e.data); };

            iface.BroadcastMainButtonEvent(M_buttonbarfunc.c_stakepoint);
            iface.BroadcastMainButtonEvent(M_buttonbarfunc.s_stakeout);
            // Each press must raise one pick with the button's own value as its source, in the
            // order pressed.
            Assert.Equal(new int[] { (int)M_buttonbarfunc.c_stakepoint, (int)M_buttonbarfunc.s_stakeout }, picked.ToArray());
        }
    }
}
