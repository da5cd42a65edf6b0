using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: stake-out.
    /// A point that stake-out keeps is a free node whose method is StakeMethod and whose third
    /// note tells what it was staked or verified against; the recording gets a line
    /// "STAKE	&lt;target&gt;	&lt;kind&gt;	&lt;mode&gt;	&lt;x&gt;	&lt;y&gt;	&lt;z&gt;	&lt;dx&gt;	&lt;dy&gt;	&lt;dz&gt;"
    /// (the found point less the target), a log that the repair skips; when a verification
    /// overrides the old point, the moved node's "DELNODE" line (store.RecordDelete) that it replays.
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
                    st.RecordDelete(target, -1);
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
            st.NodeMethod = StakeMethod;
            st.NodeNote = note;
            int ni = st.AddNode(new coord(c), null);
            st.NodeMethod = st.NodeNote = "";
            return ni;
        }

        static string F(double d)
        {
            return d.ToString("F3", CultureInfo.InvariantCulture);
        }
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
