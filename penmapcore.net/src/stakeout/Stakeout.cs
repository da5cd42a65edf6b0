using System;
using System.Collections.Generic;
using System.Threading;

namespace penmapcore.net
{
    /// <summary>
    /// The stake-out engine (intaface.StakeObject): guides to a target node by GNSS or total
    /// station and reports through StakeOutEvent.
    /// The target is a node (stakeouttarget), a line between two nodes (StartLineDefine, then two
    /// taps on the map) or the survey's surface (StartSurfNavMode). Guidance figures are the move
    /// still to make: xoff east, yoff north, zoff up (target level less present level: positive
    /// is fill, negative is cut); along a line xoff is the chainage from its first node and yoff
    /// the offset, right of the line positive. A point collected (GNSS) or measured (total
    /// station) while a target is set is checked against it and handed to the window through
    /// intaface.StakeoutAccept_Event instead of being stored.
    /// </summary>
    public class Stakeout
    {
        public delegate void StakeoutEventHandler(object sender, StakeoutEventArgs e);

        public event StakeoutEventHandler StakeOutEvent;

        /// <summary>
        /// Below this horizontal distance (survey units) to the target the guidance turns from
        /// bearing and distance to the offsets east and north (in and out, left and right for a
        /// total station).
        /// </summary>
        public const double NearDistance = 5.0;

        intaface iface;

        public StakeOutStage Stakestage;
        public stakeoutoptype OperationType;
        public bool StakeAndCollect;
        public bool VerifyMode;
        public bool FromPointManager;
        public bool PresentVerifyButton;
        public bool RequestStartSelectNodeOnLine;
        public int stakeouttarget = -1;
        public bool IsGNSS;
        public bool UseVertical;

        /// <summary>
        /// Where the last point accepted by stake-out lies (invalid before the first), and the
        /// targets staked and verified in this session (their markers).
        /// </summary>
        public coord LastStaked = coord.Invalid;
        public List<int> StakedTargets = new List<int>();
        public List<int> VerifiedTargets = new List<int>();

        int lineA = -1;
        int lineB = -1;
        bool surfnav;
        bool active;
        // 0: no tap wanted; 1: the next tap picks the target; 2, 3: the next taps pick the line's
        // first and second node.
        int picking;
        bool near;
        double lastdist = double.NaN;
        StakeClient gpsclient;
        // The total station is read while tspoll holds the run that reads it.
        volatile int tspoll;

        public Stakeout(intaface iface, bool isgnss)
        {
            this.iface = iface;
            IsGNSS = isgnss;
        }

        /// <summary>
        /// The suffix of the survey's distance unit, shown after every stake-out figure.
        /// </summary>
        public string Stakeunitssuffix
        {
            get { return primitives.getunitsShort(global.distanceunit); }
        }

        // The window shows surface navigation (GPS_SurfNav, GPS_SurfNavAcquire) in its GNSS
        // handler alone, also for the total station.
        protected void SendStakeOutEvent(StakeoutEventArgs e)
        {
            e.IsGPS = IsGNSS || surfnav;
            if (StakeOutEvent != null) StakeOutEvent(this, e);
        }

        /// <summary>
        /// Starts stake-out by GNSS (true) or total station: the positions of that instrument
        /// are followed from now on. A target kept from before (a reset) is taken up again;
        /// with none, the next tap on the map picks one.
        /// </summary>
        public void SetMode(bool gnss)
        {
            Detach();
            IsGNSS = gnss;
            if (gnss)
            {
                if (iface.gpsunit != null)
                {
                    if (gpsclient == null) gpsclient = new StakeClient(this);
                    iface.gpsunit.AddDisplayClient(gpsclient);
                }
            }
            else
            {
                Thread t = new Thread(PollTS);
                t.IsBackground = true;
                t.Start(++tspoll);
            }
            iface.RedrawMapEndEvent += iface_RedrawMapEndEvent;
            if (surfnav) StartSurfNavMode();
            else if (lineA >= 0 && lineB >= 0) StartLine(lineA, lineB);
            else if (iface.st.IsLiveNode(stakeouttarget)) StartWithIndex(stakeouttarget, false);
            else AskForTarget();
        }

        /// <summary>
        /// Guides to node nodeindex (fromlist: picked in a list rather than on the map).
        /// </summary>
        public void StartWithIndex(int nodeindex, bool fromlist)
        {
            if (!iface.st.IsLiveNode(nodeindex)) return;
            stakeouttarget = nodeindex;
            lineA = lineB = -1;
            surfnav = false;
            // the target is set: the banner that asked for a tap is taken down
            if (picking != 0) iface.SendTopMessageStripEvent("", false, 0, false);
            picking = 0;
            OperationType = VerifyMode ? stakeoutoptype.Walk : stakeoutoptype.XY;
            UseVertical = !double.IsNaN(iface.st.coordAtIndex(nodeindex).z);
            Begin();
        }

        /// <summary>
        /// Ends guidance. Reasons 0 (cancelled) and 1 (stake-out left) forget the target; 2 (a
        /// run ended) and 3 (reset) keep it for SetMode to take up again.
        /// </summary>
        public void StopAndCleanup(int reason)
        {
            active = false;
            picking = 0;
            Detach();
            if (reason == 0 || reason == 1)
            {
                stakeouttarget = -1;
                lineA = lineB = -1;
                surfnav = false;
                StakeAndCollect = false;
            }
            iface.RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// The next target: in verify mode the present target again (or a tap picks one),
        /// otherwise the next point of the survey after the present target that stake-out did
        /// not itself store.
        /// </summary>
        public void GetNode1()
        {
            if (VerifyMode)
            {
                if (iface.st.IsLiveNode(stakeouttarget)) StartWithIndex(stakeouttarget, false);
                else AskForTarget();
                return;
            }
            foreach (int ni in exchange.Points(iface.st, new Dictionary<int, int>()))
            {
                if (ni > stakeouttarget && iface.st.WRAP.NODE_Data(ni).method != intaface.StakeMethod)
                {
                    StartWithIndex(ni, false);
                    return;
                }
            }
            AskForTarget();
        }

        /// <summary>
        /// The next two taps on the map pick the line to stake out, first node first.
        /// </summary>
        public void StartLineDefine()
        {
            active = false;
            picking = 2;
            iface.show_top_messagetimed(GalsaNor.AATools.GetTrText("_StakeLine1", "Tap the first point of the line"), 10000, false);
        }

        /// <summary>
        /// Surface navigation: the level of the survey's surface under the rover (a plane through
        /// the three nearest points) against the rover's, as cut or fill.
        /// </summary>
        public void StartSurfNavMode()
        {
            surfnav = true;
            stakeouttarget = -1;
            lineA = lineB = -1;
            picking = 0;
            OperationType = stakeoutoptype.XY;
            UseVertical = true;
            active = true;
            near = false;
            StakeoutEventArgs e = new StakeoutEventArgs();
            e.eventmode = StakeOutEventMode.GPS_SurfNav;
            SendStakeOutEvent(e);
            Feed();
        }

        void StartLine(int a, int b)
        {
            stakeouttarget = -1;
            lineA = a;
            lineB = b;
            surfnav = false;
            // the line is set: the banner that asked for its second point is taken down
            if (picking != 0) iface.SendTopMessageStripEvent("", false, 0, false);
            picking = 0;
            OperationType = VerifyMode ? stakeoutoptype.Walk : stakeoutoptype.XY;
            coord ca = iface.st.coordAtIndex(a), cb = iface.st.coordAtIndex(b);
            UseVertical = !double.IsNaN(ca.z) && !double.IsNaN(cb.z);
            Begin();
        }

        void AskForTarget()
        {
            active = false;
            picking = 1;
            iface.show_top_messagetimed(GalsaNor.AATools.GetTrText("_StakeTap", "Tap the point to stake out"), 10000, false);
        }

        void Begin()
        {
            active = true;
            near = false;
            lastdist = double.NaN;
            StakeoutEventArgs e = new StakeoutEventArgs();
            if (IsGNSS) e.eventmode = (lineA >= 0) ? StakeOutEventMode.SearchValueAcquire1 : StakeOutEventMode.SearchMenu;
            else e.eventmode = StakeOutEventMode.search_enter;
            SendStakeOutEvent(e);
            iface.DrawStakeoutMarkers();
            Feed();
        }

        void Detach()
        {
            tspoll++;
            if (gpsclient != null && iface.gpsunit != null) iface.gpsunit.RemoveDisplayClient(gpsclient);
            iface.RedrawMapEndEvent -= iface_RedrawMapEndEvent;
        }

        void iface_RedrawMapEndEvent(object sender, EventArgs e)
        {
            iface.DrawStakeoutMarkers();
            iface.DrawVerifiedMarkers();
        }

        /// <summary>
        /// A tap on the map while a target or a line's node is wanted: the nearest point takes
        /// it. False when no tap is wanted (or none is near), so the map does what it does.
        /// </summary>
        public bool MapTap(int x, int y)
        {
            if (picking == 0) return false;
            int ni = iface.NearestNode(x, y, true, true);
            if (ni < 0) return false;
            switch (picking)
            {
                case 1:
                    StartWithIndex(ni, false);
                    break;
                case 2:
                    lineA = ni;
                    picking = 3;
                    iface.show_top_messagetimed(GalsaNor.AATools.GetTrText("_StakeLine2", "Tap the second point of the line"), 10000, false);
                    break;
                default:
                    if (ni == lineA) return true;
                    StartLine(lineA, ni);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Guidance from the instrument's present position, when it has one (for GNSS the pole's
        /// foot, global.RoverPoleHeight below the antenna).
        /// </summary>
        void Feed()
        {
            if (IsGNSS)
            {
                gpsnode n = (iface.gpsunit == null) ? null : iface.gpsunit.CurrentNode;
                if (n != null) Position(new coord(n.grec.newc.x, n.grec.newc.y, n.grec.newc.z - global.RoverPoleHeight));
            }
        }

        /// <summary>
        /// The guidance figures of position p to the target: see the class summary. dist is the
        /// horizontal distance to the point (to the line for a line), az the bearing to it in
        /// degrees from grid north; zoff is NaN where a level is missing.
        /// </summary>
        public StakeoutEventArgs Offsets(coord p)
        {
            StakeoutEventArgs e = new StakeoutEventArgs();
            e.IsGPS = IsGNSS;
            if (surfnav)
            {
                e.zoff = SurfaceHeight(p) - p.z;
            }
            else if (lineA >= 0)
            {
                coord a = iface.st.coordAtIndex(lineA), b = iface.st.coordAtIndex(lineB);
                double len = Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
                double ux = (b.x - a.x) / len, uy = (b.y - a.y) / len;
                double chain = (p.x - a.x) * ux + (p.y - a.y) * uy;
                double offset = (p.x - a.x) * uy - (p.y - a.y) * ux;
                e.xoff = chain;
                e.yoff = offset;
                e.inout = chain;
                e.leftright = offset;
                e.dist = Math.Abs(offset);
                e.az = primitives.RadiansToDegrees(Math.Atan2(-uy * offset, ux * offset));
                if (e.az < 0) e.az += 360.0;
                e.zoff = UseVertical ? a.z + (b.z - a.z) * chain / len - p.z : double.NaN;
                e.ChainOffValid = true;
            }
            else
            {
                coord t = iface.st.coordAtIndex(stakeouttarget);
                e.xoff = t.x - p.x;
                e.yoff = t.y - p.y;
                e.dist = Math.Sqrt(e.xoff * e.xoff + e.yoff * e.yoff);
                e.az = primitives.RadiansToDegrees(Math.Atan2(e.xoff, e.yoff));
                if (e.az < 0) e.az += 360.0;
                e.zoff = UseVertical ? t.z - p.z : double.NaN;
                e.ChainOffValid = true;
            }
            e.go_east = e.xoff > 0;
            e.go_north = e.yoff > 0;
            e.go_up = e.zoff > 0;
            return e;
        }

        /// <summary>
        /// A GNSS position (the receiver's thread): the window is told the way.
        /// </summary>
        void Position(coord p)
        {
            if (!active || !p.IsValid()) return;
            StakeoutEventArgs e = Offsets(p);
            if (surfnav) e.eventmode = StakeOutEventMode.GPS_SurfNavAcquire;
            else if (lineA >= 0) e.eventmode = StakeOutEventMode.GoalValueAcquire2;
            else if (e.dist > NearDistance) e.eventmode = StakeOutEventMode.SearchValue;
            else e.eventmode = StakeOutEventMode.GoalValue2;
            e.az = Math.Round(e.az, 1);
            e.dist = Math.Round(e.dist, 3);
            SendStakeOutEvent(e);
        }

        /// <summary>
        /// A total station position p from measurement m on the set-up r: the way to the target
        /// across the line of sight (leftright, right positive: a distance while the instrument
        /// tracks, else the angle in degrees) and along it (inout, with goOut when the target
        /// lies beyond the prism); near the target the offsets in and out (xoff, out positive)
        /// and left and right (yoff), within the tolerance the final cross-hair. Along a line
        /// the chainage and offset; on the surface its level, as a GNSS position (Position).
        /// </summary>
        void TSPosition(coord p, resnode r)
        {
            if (!active || !p.IsValid()) return;
            if (surfnav)
            {
                Position(p);
                return;
            }
            StakeoutEventArgs e = Offsets(p);
            if (lineA >= 0)
            {
                e.eventmode = StakeOutEventMode.stakeout;
                SendStakeOutEvent(e);
                return;
            }
            coord t = iface.st.coordAtIndex(stakeouttarget);
            double bp = Math.Atan2(p.x - r.station.x, p.y - r.station.y);
            double bt = Math.Atan2(t.x - r.station.x, t.y - r.station.y);
            double dp = Math.Sqrt((p.x - r.station.x) * (p.x - r.station.x) + (p.y - r.station.y) * (p.y - r.station.y));
            double dt = Math.Sqrt((t.x - r.station.x) * (t.x - r.station.x) + (t.y - r.station.y) * (t.y - r.station.y));
            double turn = Math.IEEERemainder(bt - bp, 2 * Math.PI);
            double across = dt * Math.Sin(turn);
            double along = dt * Math.Cos(turn) - dp;
            e.inout = Math.Abs(along);
            e.goOut = along > 0;
            e.leftright = (iface.TSunit != null && iface.TSunit.IsTracking) ? across : primitives.RadiansToDegrees(turn);
            if (e.dist <= global.stakeout_Hlimit)
            {
                e.eventmode = StakeOutEventMode.final_crosshair;
            }
            else if (e.dist <= NearDistance)
            {
                if (!near)
                {
                    near = true;
                    StakeoutEventArgs enter = new StakeoutEventArgs();
                    enter.eventmode = StakeOutEventMode.seekmode_enter;
                    SendStakeOutEvent(enter);
                }
                e.eventmode = StakeOutEventMode.stakeout;
            }
            else
            {
                e.eventmode = (double.IsNaN(lastdist) || e.dist <= lastdist) ? StakeOutEventMode.search_towards : StakeOutEventMode.search_away;
            }
            if (e.eventmode != StakeOutEventMode.search_towards && e.eventmode != StakeOutEventMode.search_away)
            {
                e.xoff = along;
                e.yoff = across;
            }
            lastdist = e.dist;
            SendStakeOutEvent(e);
        }

        /// <summary>
        /// While the total station tracks the prism its position is read about once a second.
        /// </summary>
        void PollTS(object run)
        {
            while (tspoll == (int)run)
            {
                Thread.Sleep(1000);
                if (tspoll != (int)run || !active) continue;
                TS_DeviceParent ts = iface.TSunit;
                resnode r = iface.CurrentTSsetup;
                if (ts == null || r == null || !ts.Running || !ts.IsTracking) continue;
                totstnnode m = ts.Measure(true);
                if (m != null && tspoll == (int)run) TSPosition(tsgeometry.PolarReduce(r.station, r.instht, r.orientation, m, ts.PrismHeightStored), r);
            }
        }

        /// <summary>
        /// The level of the survey's surface at p: the plane through the three nearest points
        /// with a level (stake-out's own points left out), the nearest one's level where those
        /// three lie in a line; NaN with none.
        /// </summary>
        public double SurfaceHeight(coord p)
        {
            List<KeyValuePair<double, coord>> near3 = new List<KeyValuePair<double, coord>>();
            foreach (int ni in iface.st.PointNodes())
            {
                if (iface.st.WRAP.NODE_Data(ni).method == intaface.StakeMethod) continue;
                coord c = iface.st.coordAtIndex(ni);
                if (!c.IsValid() || double.IsNaN(c.z)) continue;
                near3.Add(new KeyValuePair<double, coord>((c.x - p.x) * (c.x - p.x) + (c.y - p.y) * (c.y - p.y), c));
            }
            if (near3.Count == 0) return double.NaN;
            near3.Sort((u, v) => u.Key.CompareTo(v.Key));
            if (near3.Count < 3) return near3[0].Value.z;
            coord a = near3[0].Value, b = near3[1].Value, c3 = near3[2].Value;
            double det = (b.x - a.x) * (c3.y - a.y) - (c3.x - a.x) * (b.y - a.y);
            if (Math.Abs(det) < 1e-9) return a.z;
            double s = ((p.x - a.x) * (c3.y - a.y) - (c3.x - a.x) * (p.y - a.y)) / det;
            double u2 = ((b.x - a.x) * (p.y - a.y) - (p.x - a.x) * (b.y - a.y)) / det;
            return a.z + s * (b.z - a.z) + u2 * (c3.z - a.z);
        }

        /// <summary>
        /// The check of a point found at c: horizontal error (to the target, or off the line)
        /// and vertical error against the stake-out limits, the verification limits in verify
        /// mode; on the surface, whether it has a level there.
        /// </summary>
        void Check(StakeoutAcceptEventArgs a, coord c)
        {
            StakeoutEventArgs e = Offsets(c);
            a.unitsuffix = Stakeunitssuffix;
            a.usevert = UseVertical;
            if (surfnav)
            {
                a.h_ok = true;
                a.v_err = Math.Abs(e.zoff);
                a.v_ok = !double.IsNaN(e.zoff);
                a.accept = a.v_ok;
                return;
            }
            double hlim = VerifyMode ? global.verify_Hlimit : global.stakeout_Hlimit;
            double vlim = VerifyMode ? global.verify_Vlimit : global.stakeout_Vlimit;
            a.h_err = e.dist;
            a.h_ok = a.h_err <= hlim;
            a.v_err = UseVertical ? Math.Abs(e.zoff) : 0;
            a.v_ok = !UseVertical || a.v_err <= vlim;
            a.accept = a.h_ok && a.v_ok;
        }

        // The stage an accept is shown in: verification, surface navigation or a stake done.
        void AcceptStage()
        {
            Stakestage = surfnav ? StakeOutStage.GPSSurfNav : VerifyMode ? StakeOutStage.Verify : StakeOutStage.HomingDirection;
        }

        /// <summary>
        /// A GNSS point collected while stake-out runs: checked and handed to the window. False
        /// when no target is set (the point is then stored as usual).
        /// </summary>
        public bool TakeGPSnode(gpsnode node)
        {
            if (!active) return false;
            stakeoutoptype op = VerifyMode ? stakeoutoptype.SeverityVerification : OperationType;
            StakeoutAcceptEventArgs a = new StakeoutAcceptEventArgs(false, new gpsnode(node), op, verifyacceptmode.PassOnly);
            a.wasaveraged = true;
            Check(a, node.grec.newc);
            AcceptStage();
            iface.SendStakeoutAccept(a);
            return true;
        }

        /// <summary>
        /// A total station measurement m, reduced to c on set-up r, while stake-out runs: the
        /// way is shown, then the point is checked and handed to the window. False when no
        /// target is set.
        /// </summary>
        public bool TakeTSnode(totstnnode m, coord c, resnode r)
        {
            if (!active) return false;
            TSPosition(c, r);
            stakeoutoptype op = VerifyMode ? stakeoutoptype.SeverityVerification : OperationType;
            StakeoutAcceptEventArgs a = new StakeoutAcceptEventArgs(false, new totstnnode(m), new coord(c), op, verifyacceptmode.PassOnly);
            Check(a, c);
            AcceptStage();
            iface.SendStakeoutAccept(a);
            return true;
        }

        /// <summary>
        /// The target's and the line's nodes, for the markers.
        /// </summary>
        public List<int> TargetNodes()
        {
            List<int> l = new List<int>();
            if (lineA >= 0 && lineB >= 0)
            {
                l.Add(lineA);
                l.Add(lineB);
            }
            else if (stakeouttarget >= 0) l.Add(stakeouttarget);
            return l;
        }

        /// <summary>
        /// Feeds the GNSS positions to the engine as one of the receiver's display clients.
        /// </summary>
        class StakeClient : GPS_DisplayParent
        {
            Stakeout owner;

            public StakeClient(Stakeout owner)
            {
                this.owner = owner;
            }

            protected internal override void show_PosDetail(gpsrec grec, string status)
            {
                owner.Position(grec.newc);
            }
        }
    }
}
