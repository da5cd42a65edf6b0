using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: #19 stake-out.
    /// A point that stake-out keeps is a free node whose method is StakeMethod and whose third
    /// note tells what it was staked or verified against; the recording gets a line
    /// "STAKE	&lt;target&gt;	&lt;kind&gt;	&lt;mode&gt;	&lt;x&gt;	&lt;y&gt;	&lt;z&gt;	&lt;dx&gt;	&lt;dy&gt;	&lt;dz&gt;"
    /// (the found point less the target), and "MOVE	&lt;node&gt;	&lt;x&gt;	&lt;y&gt;	&lt;z&gt;" when a
    /// verification overrides the old point.
    /// </summary>
    public partial class intaface
    {
        public const string StakeMethod = "stake";

        /// <summary>
        /// The window is asked to show the check of a point found by stake-out.
        /// </summary>
        public void SendStakeoutAccept(StakeoutAcceptEventArgs e)
        {
            if (StakeoutAccept_Event != null) StakeoutAccept_Event(this, e);
        }

        /// <summary>
        /// The main bar takes the modal button set of e (an empty set restores the bar).
        /// </summary>
        public void SendMainModalStateEvent(MainModalEventArgs e)
        {
            if (MainModalStateEvent != null) MainModalStateEvent(this, e);
        }

        /// <summary>
        /// A tap on the map that stake-out wants (a target or a line's node); true when taken.
        /// </summary>
        bool StakeTap(int x, int y)
        {
            return StakeObject != null && StakeObject.MapTap(x, y);
        }

        /// <summary>
        /// Centres the map on the last point stake-out kept, else on its target.
        /// </summary>
        public void zoomstakelast()
        {
            if (StakeObject == null) return;
            coord c = StakeObject.LastStaked;
            if (!c.IsValid())
            {
                List<int> t = StakeObject.TargetNodes();
                if (t.Count == 0) return;
                c = st.coordAtIndex(t[0]);
            }
            if (!c.IsValid()) return;
            lastview = new transform(global.t);
            global.t.centre = new coord(c.x, c.y, 0.0);
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// Backs up the survey after stake-out (force: even when autosave is inhibited for now).
        /// </summary>
        public void force_stakeautosave(bool force)
        {
            if (!global.modified) return;
            if (force && global.AutoSaveInhibited)
            {
                string real = global.lastfilename ?? "";
                string name = real == "" ? "Untitled" : SafePath.GetFileNameWithoutExtension(real);
                WriteSurveyContainer(PEFolders.PE_folders.Folder_AutoSaveList + "\\" + name + "_bak.pdt", true, false);
                return;
            }
            autosave();
        }

        /// <summary>
        /// Marks the stake-out target (a ringed cross, the line between a line's nodes) on the map.
        /// </summary>
        public void DrawStakeoutMarkers()
        {
            if (StakeObject == null || canvas == null || canvas.bitmapgraphics == null) return;
            List<int> t = StakeObject.TargetNodes();
            if (t.Count == 0) return;
            lock (canvas.bitmap)
            {
                Graphics g = canvas.bitmapgraphics;
                using (Pen p = new Pen(Color.Magenta, 2))
                {
                    PointF last = PointF.Empty;
                    for (int i = 0; i < t.Count; i++)
                    {
                        coord c = st.coordAtIndex(t[i]);
                        if (!c.IsValid()) continue;
                        PointF s = SurveyToScreen(c);
                        g.DrawEllipse(p, s.X - 7, s.Y - 7, 14, 14);
                        g.DrawLine(p, s.X - 10, s.Y, s.X + 10, s.Y);
                        g.DrawLine(p, s.X, s.Y - 10, s.X, s.Y + 10);
                        if (i > 0) g.DrawLine(p, last, s);
                        last = s;
                    }
                }
            }
            canvas.RefreshAll();
        }

        /// <summary>
        /// Marks the targets staked (green) and verified (blue) in this session.
        /// </summary>
        public void DrawVerifiedMarkers()
        {
            if (StakeObject == null || canvas == null || canvas.bitmapgraphics == null) return;
            if (StakeObject.StakedTargets.Count + StakeObject.VerifiedTargets.Count == 0) return;
            lock (canvas.bitmap)
            {
                Graphics g = canvas.bitmapgraphics;
                using (Pen staked = new Pen(Color.Green, 2))
                using (Pen verified = new Pen(Color.Blue, 2))
                {
                    foreach (int ni in StakeObject.StakedTargets) DrawTick(g, staked, ni);
                    foreach (int ni in StakeObject.VerifiedTargets) DrawTick(g, verified, ni);
                }
            }
            canvas.RefreshAll();
        }

        void DrawTick(Graphics g, Pen p, int ni)
        {
            coord c = st.coordAtIndex(ni);
            if (!c.IsValid()) return;
            PointF s = SurveyToScreen(c);
            g.DrawRectangle(p, s.X - 5, s.Y - 5, 10, 10);
        }

        public void remotelogStakeoutGPSpoint(gpsnode node, stakeoutoptype optype, verifyacceptmode mode)
        {
            if (node == null) return;
            LogStakeoutPoint(node.grec.newc, optype, mode);
        }

        public void remotelogStakeoutTSpoint(totstnnode node, coord c, stakeoutoptype optype, verifyacceptmode mode)
        {
            if (c == null) return;
            LogStakeoutPoint(c, optype, mode);
        }

        /// <summary>
        /// A surface-navigation point the user kept: stored, its cut or fill in its third note.
        /// </summary>
        public void remotelogSurfNavGPSpoint(gpsnode node, bool wasaveraged)
        {
            if (node == null || StakeObject == null) return;
            coord c = node.grec.newc;
            double dz = StakeObject.SurfaceHeight(c) - c.z;
            AddStakePoint(c, "SURF" + (wasaveraged ? " avg" : "") + " dZ=" + F(dz));
            st.RecordStake("STAKE\t\tsurface\t" + (wasaveraged ? "averaged" : "single") + "\t" + F(c.x) + "\t" + F(c.y) + "\t" + F(c.z) + "\t\t\t" + F(-dz));
            StakeObject.LastStaked = new coord(c);
            RedrawMap(RedrawMapMode.addition, 0);
        }

        /// <summary>
        /// A stake-out or verification point the user accepted at c, by mode: a stake done (sta1)
        /// and a new record (OverrideNew) store it as a new point; a pass (PassOnly) only notes
        /// the target verified; OverrideOld moves the target onto it; F_err keeps nothing.
        /// </summary>
        void LogStakeoutPoint(coord c, stakeoutoptype optype, verifyacceptmode mode)
        {
            if (StakeObject == null || mode == verifyacceptmode.F_err) return;
            List<int> t = StakeObject.TargetNodes();
            int target = t.Count == 1 ? t[0] : -1;
            StakeoutEventArgs off = StakeObject.Offsets(c);
            // The found point less the target: the opposite of the way that was left to go.
            double dx = -off.xoff, dy = -off.yoff, dz = -off.zoff;
            string tname = target >= 0 ? st.NodeInfo(target).name : "";
            bool verify = optype == stakeoutoptype.SeverityVerification;
            string what = verify ? "VERIFY " : "STAKE ";
            string note = t.Count == 2
                ? what + st.NodeInfo(t[0]).name + "-" + st.NodeInfo(t[1]).name + " ch=" + F(off.xoff) + " off=" + F(off.yoff)
                : what + tname + " dE=" + F(dx) + " dN=" + F(dy) + " dZ=" + F(dz);
            switch (mode)
            {
                case verifyacceptmode.PassOnly:
                    break;
                case verifyacceptmode.OverrideOld:
                    if (target < 0) return;
                    st.WRAP.NODE_Get(target).copyfrom(c);
                    st.RecordStake("MOVE\t" + target.ToString(CultureInfo.InvariantCulture) + "\t" + F(c.x) + "\t" + F(c.y) + "\t" + F(c.z));
                    break;
                default:
                    AddStakePoint(c, note);
                    break;
            }
            st.RecordStake("STAKE\t" + surveyfile.Esc(tname) + "\t" + optype.ToString() + "\t" + mode.ToString() + "\t" + F(c.x) + "\t" + F(c.y) + "\t" + F(c.z)
                + "\t" + F(dx) + "\t" + F(dy) + "\t" + F(dz));
            if (target >= 0)
            {
                List<int> marks = verify ? StakeObject.VerifiedTargets : StakeObject.StakedTargets;
                if (!marks.Contains(target)) marks.Add(target);
            }
            StakeObject.LastStaked = new coord(c);
            RedrawMap(RedrawMapMode.addition, 0);
        }

        int AddStakePoint(coord c, string note)
        {
            int ni = st.AddNode(new coord(c), null);
            nodedata d = st.WRAP.NODE_Data(ni);
            d.method = StakeMethod;
            d.notes[2] = note;
            d.time = DateTime.Now;
            return ni;
        }

        static string F(double d)
        {
            return d.ToString("F3", CultureInfo.InvariantCulture);
        }

        #region walk closure
        List<int> walkclosenodes = new List<int>();
        bool walkclosehooked;

        /// <summary>
        /// A walked figure meant to close on its start (its nodes, first to last): the window is
        /// shown the closing error, the last point less the first (Info_WalkClose); on its
        /// accept the figure is adjusted to close (WalkCloseAdjust). Returns what it was shown.
        /// </summary>
        public WalkAcceptEventArgs WalkClosePresent(List<int> nodes)
        {
            walkclosenodes = new List<int>(nodes);
            WalkAcceptEventArgs e = new WalkAcceptEventArgs(false, true);
            if (nodes.Count < 2) return e;
            coord a = st.coordAtIndex(nodes[0]), b = st.coordAtIndex(nodes[nodes.Count - 1]);
            e.x_err = b.x - a.x;
            e.y_err = b.y - a.y;
            e.tot_err = Math.Sqrt(e.x_err * e.x_err + e.y_err * e.y_err);
            if (!walkclosehooked)
            {
                walkclosehooked = true;
                GeneralSignal_Event += WalkCloseSignal;
            }
            SendGeneralSignalPlus(this, GeneralSignalPlus.Walk_AcceptClose, e);
            return e;
        }

        // The window's answer to the walk closure: the right angles kept or not.
        void WalkCloseSignal(object sender, GeneralSignalEventArgs e)
        {
            if (e.Signal == GeneralSignal.createWalkCloseNonSquareNewPoint) WalkCloseAdjust(true);
            else if (e.Signal == GeneralSignal.createWalkCloseNewPoint) WalkCloseAdjust(false);
        }

        /// <summary>
        /// Closes the walked figure WalkClosePresent was given: its points take the adjusted
        /// places (levels kept) and its last point falls on its first.
        /// </summary>
        public void WalkCloseAdjust(bool keepangles)
        {
            if (walkclosenodes.Count < 2) return;
            List<coord> adjusted = WalkCloseAdjusted(st.CoordsOf(walkclosenodes), keepangles);
            for (int i = 0; i < walkclosenodes.Count; i++)
            {
                coord c = st.WRAP.NODE_Get(walkclosenodes[i]);
                c.x = adjusted[i].x;
                c.y = adjusted[i].y;
                st.RecordStake("MOVE\t" + walkclosenodes[i].ToString(CultureInfo.InvariantCulture) + "\t" + F(c.x) + "\t" + F(c.y) + "\t" + F(c.z));
            }
            walkclosenodes.Clear();
            SendRedrawSurveyStart();
            RedrawMap(RedrawMapMode.full, 0);
        }

        /// <summary>
        /// The walk adjusted to close (its last point on its first). Without keepangles the
        /// closing error is spread along the walk in proportion to the distance walked to each
        /// point (compass rule); with keepangles every leg keeps its direction, so right angles
        /// stay right, and only the legs' lengths change, each by a share that grows with its
        /// length (least squares weighted by length). Legs all of one direction cannot close by
        /// length alone: they take the compass rule.
        /// </summary>
        public static List<coord> WalkCloseAdjusted(List<coord> walk, bool keepangles)
        {
            int n = walk.Count - 1;
            double mx = walk[n].x - walk[0].x, my = walk[n].y - walk[0].y;
            double[] len = new double[n], ux = new double[n], uy = new double[n];
            double total = 0, nxx = 0, nxy = 0, nyy = 0;
            for (int i = 0; i < n; i++)
            {
                double dx = walk[i + 1].x - walk[i].x, dy = walk[i + 1].y - walk[i].y;
                len[i] = Math.Sqrt(dx * dx + dy * dy);
                ux[i] = len[i] > 0 ? dx / len[i] : 0;
                uy[i] = len[i] > 0 ? dy / len[i] : 0;
                total += len[i];
                nxx += len[i] * ux[i] * ux[i];
                nxy += len[i] * ux[i] * uy[i];
                nyy += len[i] * uy[i] * uy[i];
            }
            List<coord> res = new List<coord>();
            double det = nxx * nyy - nxy * nxy;
            if (keepangles && Math.Abs(det) > 1e-9 * (total * total + 1))
            {
                double lx = (-mx * nyy + my * nxy) / det, ly = (-my * nxx + mx * nxy) / det;
                coord c = new coord(walk[0]);
                res.Add(new coord(c));
                for (int i = 0; i < n; i++)
                {
                    double l = len[i] + len[i] * (ux[i] * lx + uy[i] * ly);
                    c = new coord(c.x + l * ux[i], c.y + l * uy[i], walk[i + 1].z);
                    res.Add(c);
                }
                return res;
            }
            double s = 0;
            for (int i = 0; i <= n; i++)
            {
                if (i > 0) s += len[i - 1];
                double f = total > 0 ? s / total : (double)i / n;
                res.Add(new coord(walk[i].x - mx * f, walk[i].y - my * f, walk[i].z));
            }
            return res;
        }
        #endregion
    }

    public partial class store
    {
        /// <summary>
        /// A line of stake-out's (or the walk closure's) for the recording.
        /// </summary>
        public void RecordStake(string line)
        {
            Record(line);
            modified();
        }
    }
}
