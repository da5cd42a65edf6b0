using System;
using System.Collections.Generic;
using System.Drawing;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: measuring methods. A method runs as the non-modal method (NonModalMethod, an
    /// MBmethod): it takes the taps on the map (MethodPenUp, MethodPenMove), asks for the
    /// measurements on the number pads and enters its points as a tap does (EnterNodeAt), so they
    /// are numbered, coded and recorded like any other point.
    /// </summary>
    public partial class intaface
    {
        /// <summary>
        /// Freehand enters a point each time the pen has moved this many pixels.
        /// </summary>
        public const int FreehandStep = 10;

        /// <summary>
        /// Each tap enters a point on the point or vertex tapped (a tap off every point enters
        /// nothing), until the method is switched off.
        /// </summary>
        public void respond_menu_snapnode()
        {
            StartMethod(toolboxtypes.snapnode, "_MTsnap", "Tap a point to snap to");
        }

        /// <summary>
        /// Each tap enters a point just where the reticle is put, snapping to nothing, until the
        /// method is switched off.
        /// </summary>
        public void respond_menu_freenode()
        {
            StartMethod(toolboxtypes.freenode, "_MTfree", "Tap the new points");
        }

        /// <summary>
        /// The pen draws the current line or area: a point every FreehandStep pixels of a stroke
        /// and one where it ends.
        /// </summary>
        public void respond_menu_freehandNEW()
        {
            StartMethod(toolboxtypes.FreehandMetToolBox, "_MTfreehand", "Draw with the pen");
        }

        /// <summary>
        /// A point typed by its coordinates (easting, northing, level).
        /// </summary>
        public void respond_menu_enterdatanode()
        {
            killNonModalMethod();
            int result = 0;
            coord c = primitives.EnterENL(this, true, false, ref result);
            if (c.IsValid()) EnterNodeAt(c);
        }

        /// <summary>
        /// Polar: a tap picks the station (a point), then each bearing and distance typed enters
        /// a point from it, until the pad is cancelled; the next tap picks a new station. In a
        /// rangefinder mode (any but normal) the tap on the station takes the rangefinder's shot
        /// from it instead: its azimuth, distance and inclination give the point.
        /// </summary>
        public void respond_menu_bearnode()
        {
            toolboxtypes t = toolboxtypes.polar1;
            if (global.polarmode == rangefindermode.tracking) t = toolboxtypes.polar1track;
            else if (global.polarmode == rangefindermode.reflectorless) t = toolboxtypes.polar1reflectorless;
            StartMethod(t, "_MTstation", "Tap the station point");
        }

        /// <summary>
        /// Bilateration: taps pick two points A and B, then the distances from A and from B are
        /// typed; where the circles cross twice, a tap picks the side of the new point. In a
        /// rangefinder mode (reflectorless, prism) the tap on A and on B each takes the
        /// rangefinder's horizontal distance to it instead.
        /// </summary>
        public void respond_menu_bilatnode()
        {
            toolboxtypes t = toolboxtypes.bilaterate1;
            if (global.bilaterationmode == rangefindermode.reflectorless) t = toolboxtypes.bilaterate1reflectorless;
            else if (global.bilaterationmode == rangefindermode.prism) t = toolboxtypes.bilaterate1prism;
            StartMethod(t, "_MTpointA", "Tap the first point");
        }

        /// <summary>
        /// Chain and offset: taps pick the base line A-B, then each chainage (along A-B from A)
        /// and offset (right of A-B positive) typed enters a point, until the pad is cancelled.
        /// </summary>
        public void respond_menu_chainnode()
        {
            StartMethod(toolboxtypes.chain1, "_MTpointA", "Tap the first point");
        }

        /// <summary>
        /// Construction: a point square off the end of A-B (the current graphic's last two
        /// nodes, else two points tapped) at the distance typed, right positive; with
        /// constructrepeat the next is built on from it until the pad is cancelled.
        /// </summary>
        public void respond_menu_constructionnode()
        {
            StartMethod(toolboxtypes.construction1, "_MTpointA", "Tap the first point");
            MBmethod m = NonModalMethod as MBmethod;
            if (m != null && LastTwoOfCurrentGraphic(m.refs)) RunMethod(m);
        }

        /// <summary>
        /// Extend: a tap on a line carries it on with the current code, from its end (fromend),
        /// else from the end nearer the tap.
        /// </summary>
        public void respond_menu_extend(bool fromend)
        {
            StartMethod(toolboxtypes.extend1, "_MTline", "Tap the line to extend");
            ((MBmethod)NonModalMethod).fromend = fromend;
        }

        /// <summary>
        /// Walk: from A-B (the current graphic's last two nodes, else two points tapped) each
        /// distance typed walks on square to the last leg (right positive), a point each, round
        /// the figure back to A; cancelling the pad shows the closure, whose accept adjusts the
        /// walked points onto A.
        /// </summary>
        public void respond_menu_walk()
        {
            StartMethod(toolboxtypes.walk1, "_MTpointA", "Tap the first point");
            MBmethod m = NonModalMethod as MBmethod;
            if (m != null && LastTwoOfCurrentGraphic(m.refs)) RunMethod(m);
        }

        /// <summary>
        /// Snap to a poly path: taps pick two vertices; the path between them along the
        /// graphics goes into the current code's graphic (the route goes back to the window when
        /// the method closes).
        /// </summary>
        public void respond_menu_snaptopolypath()
        {
            StartMethod(toolboxtypes.snappolypath, "_MTpointA", "Tap the first point");
        }

        #region running the method
        void StartMethod(toolboxtypes type, string prompt, string dflt)
        {
            killNonModalMethod();
            EndTool();
            NonModalMethod = new MBmethod(this, type);
            MethodPrompt(prompt, dflt);
        }

        void MethodPrompt(string key, string dflt)
        {
            SendTopMessageStripEvent(AATools.GetTrText(key, dflt), true, 5000, false);
        }

        /// <summary>
        /// The two last nodes of the current code's graphic into refs; false when it has fewer.
        /// </summary>
        bool LastTwoOfCurrentGraphic(List<coord> refs)
        {
            escode ec = ESCODE_GetCurrentCode();
            graphics g = ec == null ? null : st.WRAP.GFX_GetData(ec.GFXindex);
            if (g == null || g.nodes.Count < 2) return false;
            refs.Clear();
            refs.Add(st.coordAtIndex(g.nodes[g.nodes.Count - 2]));
            refs.Add(st.coordAtIndex(g.nodes[g.nodes.Count - 1]));
            return true;
        }

        /// <summary>
        /// A drag while the freehand method runs; false when no method takes it.
        /// </summary>
        bool MethodPenMove(int x, int y)
        {
            MBmethod m = NonModalMethod as MBmethod;
            if (m == null || canvasmode != canvasmousemode.node || m.Toolboxtype != toolboxtypes.FreehandMetToolBox) return false;
            if (m.lastpixel.X < 0)
            {
                m.lastpixel = pendown;
                EnterNodeAt(pendown.X, pendown.Y);
            }
            if (Math.Abs(x - m.lastpixel.X) + Math.Abs(y - m.lastpixel.Y) >= FreehandStep)
            {
                m.lastpixel = new Point(x, y);
                EnterNodeAt(x, y);
            }
            return true;
        }

        /// <summary>
        /// The pen came up on the map while a method runs (dragged: at the end of a stroke).
        /// </summary>
        void MethodPenUp(int x, int y, bool dragged)
        {
            MBmethod m = NonModalMethod as MBmethod;
            if (m == null) return;
            if (m.Toolboxtype == toolboxtypes.FreehandMetToolBox)
            {
                if (m.lastpixel != new Point(x, y)) EnterNodeAt(x, y);
                m.lastpixel = new Point(-1, -1);
                return;
            }
            if (dragged) return;
            MethodTap(m, x, y);
        }

        void MethodTap(MBmethod m, int x, int y)
        {
            switch (m.Toolboxtype)
            {
                case toolboxtypes.freenode:
                    EnterNodeAt(x, y);
                    return;
                case toolboxtypes.snapnode:
                    {
                        int ni = NearestNode(x, y, true, true);
                        if (ni < 0) MethodPrompt("_MTnopoint", "No point there");
                        else EnterNodeAt(st.coordAtIndex(ni));
                        return;
                    }
                case toolboxtypes.extend1:
                    ExtendTap(x, y, m.fromend);
                    return;
                case toolboxtypes.snappolypath:
                    {
                        int ni = NearestNode(x, y, false, true);
                        if (ni < 0) return;
                        m.refnodes.Add(ni);
                        if (m.refnodes.Count < 2)
                        {
                            MethodMarks(m, st.coordAtIndex(ni));
                            MethodPrompt("_MTpointB", "Tap the second point");
                            return;
                        }
                        SnapPath(m, m.refnodes[0], m.refnodes[1]);
                        killNonModalMethod();
                        return;
                    }
            }
            if (m.solutions.Count == 2)
            {
                // the bilateration's side: the solution nearer the tap
                coord t = global.t.PixelToUser(x, y);
                coord s = Dist2(t, m.solutions[0]) <= Dist2(t, m.solutions[1]) ? m.solutions[0] : m.solutions[1];
                m.solutions.Clear();
                m.refs.Clear();
                EnterNodeAt(s);
                MethodPrompt("_MTpointA", "Tap the first point");
                return;
            }
            // the reference points: a point tapped (the polar station needs one, the others may
            // take the place tapped)
            int rn = NearestNode(x, y, true, true);
            if (rn < 0 && m.Toolboxtype != toolboxtypes.chain1 && m.Toolboxtype != toolboxtypes.construction1 && m.Toolboxtype != toolboxtypes.walk1)
            {
                MethodPrompt("_MTnopoint", "No point there");
                return;
            }
            if (m.Toolboxtype == toolboxtypes.bilaterate1reflectorless || m.Toolboxtype == toolboxtypes.bilaterate1prism)
            {
                rangefinderreading r = RFreading();
                if (r == null) return;
                m.ranges.Add(r.hd);
            }
            m.refs.Add(rn >= 0 ? st.coordAtIndex(rn) : global.t.PixelToUser(x, y));
            bool polar = m.Toolboxtype == toolboxtypes.polar1 || m.Toolboxtype == toolboxtypes.polar1track || m.Toolboxtype == toolboxtypes.polar1reflectorless;
            if (!polar && m.refs.Count < 2)
            {
                MethodMarks(m);
                MethodPrompt("_MTpointB", "Tap the second point");
                return;
            }
            RunMethod(m);
        }

        /// <summary>
        /// The method's measurements on the pads, from its reference points.
        /// </summary>
        void RunMethod(MBmethod m)
        {
            MethodMarks(m);
            switch (m.Toolboxtype)
            {
                case toolboxtypes.polar1:
                case toolboxtypes.polar1track:
                case toolboxtypes.polar1reflectorless:
                    {
                        double brg, dist;
                        if (global.polarmode != rangefindermode.normal)
                        {
                            rangefinderreading r = RFreading();
                            coord from = m.refs[0];
                            m.refs.Clear();
                            if (r == null) break;
                            EnterNodeAt(tsgeometry.RangefinderReduce(from, r, global.RFgma, global.RFpoleht));
                        }
                        else while (AskAngle(AATools.GetTrText("_MTbearing", "Bearing"), out brg) && AskDistance(AATools.GetTrText("_MTdistance", "Distance"), out dist))
                        {
                            EnterNodeAt(Polar(m.refs[0], brg, dist));
                            MethodMarks(m);
                        }
                        m.refs.Clear();
                        MethodPrompt("_MTstation", "Tap the station point");
                        break;
                    }
                case toolboxtypes.bilaterate1:
                case toolboxtypes.bilaterate1reflectorless:
                case toolboxtypes.bilaterate1prism:
                    {
                        double ra, rb;
                        List<coord> sol = null;
                        if (m.ranges.Count == 2)
                            sol = Bilaterate(m.refs[0], m.ranges[0], m.refs[1], m.ranges[1]);
                        else if (AskDistance(AATools.GetTrText("_MTdistA", "Distance from A"), out ra) && AskDistance(AATools.GetTrText("_MTdistB", "Distance from B"), out rb))
                            sol = Bilaterate(m.refs[0], ra, m.refs[1], rb);
                        m.ranges.Clear();
                        if (sol != null && sol.Count == 2)
                        {
                            m.solutions.AddRange(sol);
                            MethodMarks(m);
                            MethodPrompt("_MTside", "Tap the side of the new point");
                            return;
                        }
                        m.refs.Clear();
                        if (sol != null && sol.Count == 1) EnterNodeAt(sol[0]);
                        else if (sol != null) MethodPrompt("_MTnosolution", "The distances do not meet");
                        if (sol == null || sol.Count == 1) MethodPrompt("_MTpointA", "Tap the first point");
                        break;
                    }
                case toolboxtypes.chain1:
                    {
                        double chain, offset;
                        while (AskDistance(AATools.GetTrText("_MTchainage", "Chainage"), out chain) && AskDistance(AATools.GetTrText("_MToffset", "Offset (right +)"), out offset))
                        {
                            EnterNodeAt(ChainOffset(m.refs[0], m.refs[1], chain, offset));
                            MethodMarks(m);
                        }
                        m.refs.Clear();
                        MethodPrompt("_MTpointA", "Tap the first point");
                        break;
                    }
                case toolboxtypes.construction1:
                    {
                        double d;
                        while (AskDistance(AATools.GetTrText("_MTsquare", "Distance square (right +)"), out d))
                        {
                            coord p = Square(m.refs[0], m.refs[1], d);
                            if (!p.IsValid()) break;
                            EnterNodeAt(p);
                            m.refs[0] = m.refs[1];
                            m.refs[1] = p;
                            if (!constructrepeat) break;
                        }
                        killNonModalMethod();
                        break;
                    }
                case toolboxtypes.walk1:
                    {
                        double d;
                        m.walked.Clear();
                        coord a = m.refs[0], b = m.refs[1];
                        while (AskDistance(AATools.GetTrText("_MTleg", "Next leg (right +)"), out d))
                        {
                            coord p = Square(a, b, d);
                            if (!p.IsValid()) break;
                            m.walked.Add(p);
                            m.walkednodes.Add(EnterNodeAt(p));
                            a = b;
                            b = p;
                            MethodMarks(m);
                        }
                        if (m.walked.Count < 2)
                        {
                            killNonModalMethod();
                            break;
                        }
                        // the closure: how far the walk ends from its start A
                        coord e = WalkMisclosure(m.refs[0], m.walked);
                        WalkAcceptEventArgs wa = new WalkAcceptEventArgs(true, true);
                        wa.x_err = e.x;
                        wa.y_err = e.y;
                        wa.tot_err = Math.Sqrt(e.x * e.x + e.y * e.y);
                        m.closurepending = true;
                        SendGeneralSignalPlus(this, GeneralSignalPlus.Walk_AcceptClose, wa);
                        break;
                    }
            }
        }

        /// <summary>
        /// The closure accepted (retain: keeping the right angles): the walked points are taken
        /// back and entered again adjusted, the last onto the walk's start.
        /// </summary>
        internal void WalkClose(MBmethod m, bool retain)
        {
            m.closurepending = false;
            List<coord> adj = WalkAdjust(m.refs[0], m.refs[1], m.walked, retain);
            // only while the walked points are still the newest of the survey
            int n = m.walkednodes.Count;
            if (n == 0 || m.walkednodes[n - 1] != st.WRAP.NODE_Count - 1) return;
            for (int i = 0; i < n; i++) st.UndoEntry();
            for (int i = 0; i < adj.Count - 1; i++) EnterNodeAt(adj[i]);
            killNonModalMethod();
            RedrawMap(RedrawMapMode.full, 0);
        }

        void ExtendTap(int x, int y, bool fromend)
        {
            escode ec = ESCODE_GetCurrentCode();
            int gi = NearestGraphic(x, y);
            graphics g = st.WRAP.GFX_GetData(gi);
            if (ec == null || (ec.FeatureType != escodefeature.line && ec.FeatureType != escodefeature.area) || g == null || g.id != graphic.line || g.nodes.Count < 1)
            {
                MethodPrompt("_Notavail", "Not available");
                return;
            }
            bool endnode = true;
            if (!fromend)
            {
                coord t = global.t.PixelToUser(x, y);
                endnode = Dist2(t, st.coordAtIndex(g.nodes[g.nodes.Count - 1])) <= Dist2(t, st.coordAtIndex(g.nodes[0]));
            }
            int ni = endnode ? g.nodes[g.nodes.Count - 1] : g.nodes[0];
            killNonModalMethod();
            SendGeneralSignalPlus(this, GeneralSignalPlus.EscodeExtend, new EscodeExtend(gi, ni, endnode));
        }

        /// <summary>
        /// The path from a to b as the route the method hands back when it closes.
        /// </summary>
        void SnapPath(MBmethod m, int a, int b)
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null || (ec.FeatureType != escodefeature.line && ec.FeatureType != escodefeature.area))
            {
                MethodPrompt("_Notavail", "Not available");
                return;
            }
            List<int> path = FindPath(a, b);
            if (path == null)
            {
                MethodPrompt("_NoPath", "No path");
                return;
            }
            partholder ph = new partholder();
            ph.nodes.AddRange(path);
            m.route.Add(ph);
        }

        /// <summary>
        /// A shot of the rangefinder (global.inst2); null, told on the strip, without one.
        /// </summary>
        rangefinderreading RFreading()
        {
            rangefinderreading r = global.inst2 == null || global.ins2type == (int)primitives.Instruments.NONE ? null : global.inst2.Measure();
            if (r == null) MethodPrompt("_MTnoRF", "No rangefinder reading");
            return r;
        }

        bool AskDistance(string prompt, out double value)
        {
            value = 0;
            form_keypad7distance f = new form_keypad7distance(prompt, "", global.distanceunit, false, false);
            if (global.Show_Dialog(f) != System.Windows.Forms.DialogResult.OK) return false;
            value = f.outputinmetres;
            return true;
        }

        bool AskAngle(string prompt, out double degrees)
        {
            degrees = 0;
            form_keypad7angle f = new form_keypad7angle(prompt, "", global.angleunit, false);
            if (global.Show_Dialog(f) != System.Windows.Forms.DialogResult.OK) return false;
            degrees = f.outputindegrees;
            return true;
        }

        /// <summary>
        /// The method's reference points (and a bilateration's two solutions) marked over the map.
        /// </summary>
        void MethodMarks(MBmethod m, params coord[] more)
        {
            RedrawMap(RedrawMapMode.normal, 0);
            if (canvas == null || canvas.bitmapgraphics == null) return;
            List<coord> marks = new List<coord>(m.refs);
            marks.AddRange(more);
            lock (canvas.bitmap)
            {
                foreach (coord c in marks) primitives.PaintLinkCircle(canvas.bitmapgraphics, c.x, c.y, 8, global.t, Color.Blue, 2f, false);
                foreach (coord c in m.solutions) primitives.PaintLinkCircle(canvas.bitmapgraphics, c.x, c.y, 8, global.t, Color.Red, 2f, true);
            }
            canvas.RefreshAll();
        }
        #endregion

        #region the methods' geometry
        static double Dist2(coord a, coord b)
        {
            return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);
        }

        /// <summary>
        /// The point at distance dist on the bearing (degrees clockwise from grid north) from s,
        /// at the level of s.
        /// </summary>
        public static coord Polar(coord s, double bearingdegrees, double dist)
        {
            double b = bearingdegrees * Math.PI / 180.0;
            return new coord(s.x + dist * Math.Sin(b), s.y + dist * Math.Cos(b), s.z);
        }

        /// <summary>
        /// The points at distance ra from a and rb from b: two (the one left of a-b first), one
        /// where the circles touch, none where they don't meet (or a and b coincide).
        /// </summary>
        public static List<coord> Bilaterate(coord a, double ra, coord b, double rb)
        {
            List<coord> sol = new List<coord>();
            double dx = b.x - a.x, dy = b.y - a.y;
            double d = Math.Sqrt(dx * dx + dy * dy);
            if (d < 1e-9 || ra < 0 || rb < 0) return sol;
            double along = (ra * ra - rb * rb + d * d) / (2 * d);
            double h2 = ra * ra - along * along;
            double tol = 1e-9 * Math.Max(1.0, ra * ra);
            if (h2 < -tol) return sol;
            double h = h2 > tol ? Math.Sqrt(h2) : 0.0;
            double ux = dx / d, uy = dy / d;
            double fx = a.x + along * ux, fy = a.y + along * uy;
            // the level along a-b as far as the foot
            double z = a.z + (b.z - a.z) * along / d;
            if (h == 0.0)
            {
                sol.Add(new coord(fx, fy, z));
                return sol;
            }
            sol.Add(new coord(fx - h * uy, fy + h * ux, z));
            sol.Add(new coord(fx + h * uy, fy - h * ux, z));
            return sol;
        }

        /// <summary>
        /// The point chain along a-b from a and offset square to it (right of a-b positive).
        /// </summary>
        public static coord ChainOffset(coord a, coord b, double chain, double offset)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            if (len == 0) return coord.Invalid;
            double ux = dx / len, uy = dy / len;
            return new coord(a.x + chain * ux + offset * uy, a.y + chain * uy - offset * ux, a.z + (b.z - a.z) * chain / len);
        }

        /// <summary>
        /// The point square off b from a-b at distance d (right of a-b positive).
        /// </summary>
        public static coord Square(coord a, coord b, double d)
        {
            coord p = ChainOffset(a, b, 0, d);
            if (!p.IsValid()) return p;
            return new coord(b.x + (p.x - a.x), b.y + (p.y - a.y), b.z);
        }

        /// <summary>
        /// How far the walk's last point lies from its start a (last minus a).
        /// </summary>
        public static coord WalkMisclosure(coord a, List<coord> walked)
        {
            coord last = walked[walked.Count - 1];
            return new coord(last.x - a.x, last.y - a.y, 0.0);
        }

        /// <summary>
        /// The walked points (legs from b, each square to the one before) adjusted so that the
        /// last falls on a. retain keeps the right angles: the misclosure along a-b is shared by
        /// the legs along a-b, that across it by the legs across, each in proportion to its
        /// length. Else each point moves back by the misclosure in proportion to the distance
        /// walked to it (compass rule).
        /// </summary>
        public static List<coord> WalkAdjust(coord a, coord b, List<coord> walked, bool retain)
        {
            coord e = WalkMisclosure(a, walked);
            List<coord> adj = new List<coord>();
            double dx = b.x - a.x, dy = b.y - a.y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            double ux = dx / len, uy = dy / len;
            double eu = e.x * ux + e.y * uy, ev = e.x * uy - e.y * ux;
            // the legs' lengths, along and across a-b
            double sumu = 0, sumv = 0, total = 0;
            List<double> lu = new List<double>(), lv = new List<double>();
            coord prev = b;
            foreach (coord p in walked)
            {
                double lx = p.x - prev.x, ly = p.y - prev.y;
                lu.Add(lx * ux + ly * uy);
                lv.Add(lx * uy - ly * ux);
                sumu += Math.Abs(lu[lu.Count - 1]);
                sumv += Math.Abs(lv[lv.Count - 1]);
                total += Math.Sqrt(lx * lx + ly * ly);
                prev = p;
            }
            double cu = 0, cv = 0, walkedso = 0;
            prev = b;
            for (int i = 0; i < walked.Count; i++)
            {
                coord p = walked[i];
                if (retain)
                {
                    if (sumu > 0) cu += eu * Math.Abs(lu[i]) / sumu;
                    if (sumv > 0) cv += ev * Math.Abs(lv[i]) / sumv;
                    adj.Add(new coord(p.x - cu * ux - cv * uy, p.y - cu * uy + cv * ux, p.z));
                }
                else
                {
                    walkedso += Math.Sqrt((p.x - prev.x) * (p.x - prev.x) + (p.y - prev.y) * (p.y - prev.y));
                    double k = total > 0 ? walkedso / total : 0;
                    adj.Add(new coord(p.x - e.x * k, p.y - e.y * k, p.z));
                }
                prev = p;
            }
            return adj;
        }
        #endregion
    }

    /// <summary>
    /// A measuring method running as the non-modal method: the kind is its toolbox type; it
    /// keeps the reference points tapped, a bilateration's two solutions and a walk's points.
    /// </summary>
    public class MBmethod : MBmodal_parent
    {
        public List<coord> refs = new List<coord>();
        public List<int> refnodes = new List<int>();
        public List<coord> solutions = new List<coord>();
        public List<double> ranges = new List<double>();
        public List<coord> walked = new List<coord>();
        public List<int> walkednodes = new List<int>();
        public List<partholder> route = new List<partholder>();
        public bool fromend;
        public bool closurepending;
        public Point lastpixel = new Point(-1, -1);

        public MBmethod(intaface iface, toolboxtypes toolboxtype)
            : base(iface, toolboxcategory.PointToolBox, toolboxtype, toolboxtype.ToString())
        {
            iface.GeneralSignal_Event += new intaface.GeneralSignalEventHandler(iface_GeneralSignal_Event);
        }

        /// <summary>
        /// The walk closure's answer from the window.
        /// </summary>
        void iface_GeneralSignal_Event(object sender, GeneralSignalEventArgs e)
        {
            if (!closurepending) return;
            // the window's right-angle choice selects the NonSquare signal
            if (e.Signal == GeneralSignal.createWalkCloseNonSquareNewPoint) iface.WalkClose(this, true);
            else if (e.Signal == GeneralSignal.createWalkCloseNewPoint) iface.WalkClose(this, false);
        }

        public override void CleanPrematureSearchExit()
        {
        }

        public override void PrepareForExternalForcedClose()
        {
        }

        public override void Close(bool stakeoutexiting)
        {
            iface.GeneralSignal_Event -= new intaface.GeneralSignalEventHandler(iface_GeneralSignal_Event);
            if (iface.NonModalMethod == this) iface.NonModalMethod = null;
            // the snap answers the window with its route, empty when it found none
            if (toolboxtype == toolboxtypes.snappolypath) iface.SendGeneralSignalPlus(iface, GeneralSignalPlus.PolyGraphics_ReturnSnapRoute, route);
            refs.Clear();
            solutions.Clear();
            iface.RedrawMap(RedrawMapMode.normal, 0);
        }
    }
}
