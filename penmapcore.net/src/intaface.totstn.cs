using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// The total station's work in the survey: choosing the driver, the set-ups (known station
    /// with a backsight, resection, traverse), measuring points with the set-up in use, and the
    /// dual-prism hidden point.
    /// </summary>
    public partial class intaface
    {
        bool tsbusy;
        bool tssetupopen;

        /// <summary>
        /// The table SendGetInstrumentInfoSignal showed last.
        /// </summary>
        public InstrumentInfos LastInstrumentInfo;

        /// <summary>
        /// The node index of the last point the total station stored; -1 for none.
        /// </summary>
        public int LastTSnode = -1;

        /// <summary>
        /// The instrument of a make and model: the plain serial driver for the serial models,
        /// no driver for the models that go through the maker's SDK, none for "no total station".
        /// </summary>
        TS_DeviceParent NewTSdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp)
        {
            if (manu == tsmanufacturer.None || model == tsmodel.NoTotalStation) return null;
            switch (model)
            {
                case tsmodel.brimeto_S6DRP_USB:
                case tsmodel.brimeto_S6DRP_USBPIPE:
                case tsmodel.brimeto_S6DR_S:
                case tsmodel.brimeto_S6DR_USB:
                case tsmodel.alrinor_TM30:
                case tsmodel.alrinor_TS30:
                case tsmodel.TTS4xx:
                case tsmodel.TTS5xx:
                case tsmodel.TTS7xx:
                case tsmodel.TTS33x:
                case tsmodel.TTS32x:
                case tsmodel.unknown:
                    return new TS_DeviceParent(this, manu, model);
            }
            return new TS_PlainSerial(this, manu, model, portname, cp);
        }

        TS_DeviceParent ChooseTSdevice(TS_DeviceParent current, tsmanufacturer manu, tsmodel model, string portname, comparams cp)
        {
            if (current != null && current.TS_manufacturer == manu && current.TS_model == model)
            {
                TS_PlainSerial ps = current as TS_PlainSerial;
                if (ps == null || ps.PortName == portname) return current;
            }
            TS_DeviceParent n = NewTSdevice(manu, model, portname, cp);
            if (current != null)
            {
                if (n != null)
                {
                    n.ResectionIndex = current.ResectionIndex;
                    n.PrismHeightStored = current.PrismHeightStored;
                }
                if (current.Running) current.StopTS();
            }
            return n;
        }

        /// <summary>
        /// The total station started or stopped: its button and the top strip follow.
        /// </summary>
        public void SendTSrunningEvent(bool running)
        {
            SendTotalStationStateEvent(running);
            if (TSrunningEvent != null) TSrunningEvent(this, new MultiPurposeEventArgs(running, 0));
        }

        /// <summary>
        /// The set-up the total station measures from; null when it has none.
        /// </summary>
        public resnode CurrentTSsetup
        {
            get { return TSunit == null ? null : st.GetResectionNode(TSunit.ResectionIndex); }
        }

        /// <summary>
        /// Makes the set-up on that station node the one in use and connects the instrument.
        /// </summary>
        public bool TSuseSetup(int index)
        {
            if (TSunit == null || st.GetResectionNode(index) == null) return false;
            TSunit.ResectionIndex = index;
            if (!TSunit.Running) TSunit.StartTS();
            Send_TSResectionEvent_Done();
            return TSunit.Running;
        }

        void Send_TSResectionEvent_Done()
        {
            SendTotalStationStateEvent(TSunit != null && TSunit.Running);
            RedrawMap(RedrawMapMode.addition, 0);
        }

        /// <summary>
        /// Set-up on a known station: the instrument measures the backsight, whose bearing from
        /// the station orients the circle. The station stands on the node stationnode when it
        /// is one. The set-up's residual is the misfit of the measured horizontal distance to the
        /// backsight (zero when it was measured by angle only). Null when the instrument does not
        /// answer.
        /// </summary>
        public resnode TSsetupKnown(coord station, int stationnode, double instht, coord backsight, double prismht, ResectionType type)
        {
            if (TSunit == null) return null;
            if (!TSunit.Running) TSunit.StartTS();
            totstnnode m = TSunit.Measure(true);
            if (m == null) m = TSunit.Measure(false);
            if (m == null) return null;
            resnode r = new resnode();
            r.TypeOfResection = type;
            r.station = new coord(station);
            r.instht = instht;
            r.backsight = new coord(backsight);
            r.knownpoints.Add(new coord(backsight));
            r.orientation = tsgeometry.Orientation(station, backsight, m.hz);
            if (m.sd > 0)
            {
                double dx = backsight.x - station.x, dy = backsight.y - station.y;
                r.residual = Math.Abs(tsgeometry.HorizontalDistance(m) - Math.Sqrt(dx * dx + dy * dy));
            }
            TSunit.PrismHeightStored = prismht;
            TSuseSetup(st.AddResection(r, stationnode));
            return r;
        }

        /// <summary>
        /// Resection from the known points and the measurements the instrument took on them, in
        /// the same order. Null when they do not fix a station.
        /// </summary>
        public resnode TSresection(List<coord> known, List<totstnnode> obs, double instht, double prismht)
        {
            if (TSunit == null) return null;
            resnode r = new resnode();
            r.TypeOfResection = ResectionType.resection;
            if (!tsgeometry.Resection(known, obs, instht, prismht, r)) return null;
            foreach (coord c in known) r.knownpoints.Add(new coord(c));
            TSunit.PrismHeightStored = prismht;
            TSuseSetup(st.AddResection(r, -1));
            return r;
        }

        /// <summary>
        /// The next station of a traverse: the last point the instrument measured, with the
        /// station of the set-up in use as backsight. Null when there is no such pair.
        /// </summary>
        public resnode TStraverse(double instht, double prismht)
        {
            resnode from = CurrentTSsetup;
            if (from == null || !st.IsValidNodeIndex(LastTSnode)) return null;
            return TSsetupKnown(st.coordAtIndex(LastTSnode), LastTSnode, instht, from.station, prismht, ResectionType.traverse);
        }

        /// <summary>
        /// Stores a point the total station found as a measured node: into the current feature
        /// code, else a free point, with the point number, code and notes of the point strip.
        /// </summary>
        public void TSstorePoint(coord c)
        {
            st.NodeMethod = "TS";
            ESCODE_AddNode(c);
            st.NodeMethod = "";
            LastTSnode = st.WRAP.NODE_Count - 1;
            RedrawMap(RedrawMapMode.addition, 0);
        }

        /// <summary>
        /// One measurement reduced with the set-up in use and stored. With the dual-prism hidden
        /// point on, the first measurement is the upper prism and the second the lower one; the
        /// point under the pole is stored when the measured prism separation fits, else it waits
        /// for the user's word (AcceptHiddenPoint). Returns the point stored, null for none.
        /// </summary>
        public coord TSmeasure()
        {
            resnode r = CurrentTSsetup;
            if (r == null || TSunit == null || !TSunit.Running) return null;
            tsbusy = true;
            try
            {
                totstnnode m = TSunit.Measure(true);
                // the measure mode "single, repeat" measures once more when the first one fails
                if (m == null && TSunit.ReadMode == TS_ReadMode.single_repeat) m = TSunit.Measure(true);
                if (m == null)
                {
                    show_top_messagetimed(international.GetString("ra_noinst"), 3000, true);
                    return null;
                }
                TS_DeviceParent.HiddenPointParams hp = TSunit.HiddenPointSettings;
                if (hp.Mode != HiddenPointMode.Dualpoint)
                {
                    coord c = tsgeometry.PolarReduce(r.station, r.instht, r.orientation, m, TSunit.PrismHeightStored);
                    // While stake-out runs the point is its check, not a point of the survey.
                    if (StakeObject != null && StakeObject.TakeTSnode(m, c, r)) return c;
                    TSstorePoint(c);
                    return c;
                }
                // Both prisms are taken at their centres: the prism height is not applied.
                coord p = tsgeometry.PolarReduce(r.station, r.instht, r.orientation, m, 0);
                if (TSunit.HiddenPointFirst == null)
                {
                    TSunit.HiddenPointFirst = p;
                    return null;
                }
                coord upper = TSunit.HiddenPointFirst;
                TSunit.HiddenPointFirst = null;
                coord hidden = tsgeometry.HiddenPoint(upper, p, hp.TipDistance);
                double dx = p.x - upper.x, dy = p.y - upper.y, dz = p.z - upper.z;
                double err = Math.Abs(Math.Sqrt(dx * dx + dy * dy + dz * dz) - hp.PrismSeparation);
                if (err <= hp.Tolerance)
                {
                    TSstorePoint(hidden);
                    return hidden;
                }
                TSunit.HiddenPointPending = hidden;
                HiddenPointAcceptEventArgs e = new HiddenPointAcceptEventArgs(false, HiddenPointMode.Dualpoint);
                e.p1p2_ok = false;
                e.p1p2_err = err;
                e.p2p3_ok = true;
                e.limit = hp.Tolerance;
                e.unitsuffix = GetSurveyUnitSuffix();
                SendGeneralSignalPlus(this, GeneralSignalPlus.HiddenPointTollerance, e);
                return null;
            }
            finally
            {
                tsbusy = false;
            }
        }

        /// <summary>
        /// The total-station button: connect (on the latest set-up when none is in use) or
        /// measure and store. Like the window's own button (MA1_TOPO_TOTSTN), it connects only
        /// with the licence (global.texthint).
        /// </summary>
        public void TSbutton(M_buttonbarfunc function)
        {
            if (TSunit == null)
            {
                messx_Simple(international.GetString("ra_noinst"), "");
                return;
            }
            switch (function)
            {
                case M_buttonbarfunc.totstn_connect:
                    if (!global.texthint)
                    {
                        MessageBox.Show(international.GetString("aa_KeyNVal"));
                        return;
                    }
                    if (CurrentTSsetup == null)
                    {
                        int last = st.GetLastResectionIndex();
                        if (last < 0)
                        {
                            messx_Simple(international.GetString("aa_Insnsc"), international.GetString("aa_InsErr"));
                            return;
                        }
                        TSunit.ResectionIndex = last;
                    }
                    TSunit.StartTS();
                    break;
                case M_buttonbarfunc.totstn_fetchstore:
                case M_buttonbarfunc.totstn_recalldata:
                case M_buttonbarfunc.totstn_fetchrecall:
                    TSmeasure();
                    break;
                case M_buttonbarfunc.totstn_search:
                    TSunit.SearchControl();
                    break;
                case M_buttonbarfunc.totstn_backsight:
                    addTSsetupKnowntoolbox(-1);
                    break;
            }
        }

        /// <summary>
        /// A point's level with the depth/height sensor of the settings (Form_Sensor): its
        /// reading added to or taken from the point's own level, or from the fixed reference
        /// level. Without a sensor or a reading the point is kept as it is.
        /// </summary>
        public coord SensorLevel(coord c)
        {
            if (global.Sensor_model == SensorModel.NONE) return c;
            double v = SensorGetValue();
            if (double.IsNaN(v)) return c;
            coord r = new coord(c);
            r.z = (global.Sensor_UseRef ? global.Sensor_RefLevel : c.z) + (global.Sensor_Add ? v : -v);
            return r;
        }

        /// <summary>
        /// The set-up dialog of the kind, or (index a set-up's station node) that set-up again.
        /// Every set-up starts the instrument, so, as the window's button (MA1_TOPO_TOTSTN), it
        /// opens only with the licence (global.texthint).
        /// </summary>
        void TSsetupDialog(ResectionType type, int index)
        {
            if (TSunit == null)
            {
                messx_Simple(international.GetString("ra_noinst"), "");
                return;
            }
            if (!global.texthint)
            {
                MessageBox.Show(international.GetString("aa_KeyNVal"));
                return;
            }
            if (index >= 0)
            {
                if (!TSuseSetup(index)) messx_Simple(international.GetString("aa_Insnsc"), international.GetString("aa_InsErr"));
                return;
            }
            form_TSsetup f = new form_TSsetup(this, type);
            tssetupopen = true;
            try
            {
                global.Show_Dialog(f);
            }
            finally
            {
                tssetupopen = false;
            }
        }
    }
}
