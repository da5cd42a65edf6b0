using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using GalsaNor;
using penmapcore.net.GPSandWAAS.NMEA;

namespace penmapcore.net
{
    /// <summary>
    /// A receiver that speaks NMEA 0183 over a serial port (global.gps7_port*): GGA, GSA, GSV,
    /// RMC and GST feed the display clients and the point collection; each GGA ends an epoch.
    /// Corrections (NTRIP, or a GSM modem's or a radio's stream) are written to the same port. What NMEA lacks (what the receiver is)
    /// comes from $PSTND,INFO, asked for with $PSTND,INFO; base station, tilt sensor and RTX
    /// through the other $PSTND sentences of stubs/GnssReceiver.
    /// </summary>
    public class GPS_NMEA : GPS_DeviceParent
    {
        readonly string portname;
        comparams cp;
        SerialLink link;
        Thread reader;
        volatile bool stopreading;
        readonly object portlock = new object();

        readonly NMEAstate state = new NMEAstate();
        DateTime lastfix = DateTime.MinValue;
        gpsnode current;

        // Point collection: averaging of epochs, or continuous storing by time or distance.
        readonly List<gpsrec> epochs = new List<gpsrec>();
        bool averaging;
        bool continuous;
        ContinuousMode contmode;
        DateTime lastcontstore;
        coord lastcontc;

        NTRIPclient ntrip;
        SerialLink corrlink;   // the GSM modem's or the radio's link, while its stream comes in
        int corrlinkin;
        int ggasent;
        int ntripout;
        DateTime lastgga = DateTime.MinValue;

        public GPS_NMEA(intaface parent, gpsmanufacturer manu, gpsmodel model, string portname, comparams cp)
            : base(parent, manu, model)
        {
            this.portname = portname;
            this.cp = cp ?? new comparams();
        }

        public string PortName
        {
            get { return portname; }
        }

        /// <summary>
        /// The port settings: those of the caller that set the receiver up last (the receiver
        /// form's, which Advanced then edits).
        /// </summary>
        internal comparams Comms
        {
            get { return cp; }
            set { cp = value ?? new comparams(); }
        }

        public override bool supportsSBAS { get { return true; } }
        public override bool gives2Drms { get { return true; } }
        public override bool supportsBubble { get { return true; } }
        public override bool supportsMagnetometer { get { return true; } }
        public override bool supportsRTX { get { return true; } }
        // corrections over a GSM modem or a radio on a port of the controller, or NTRIP
        public override bool supportsGSMExternal { get { return true; } }
        public override bool supportsRADIO { get { return true; } }
        public override bool supportsGPRSExternal { get { return true; } }

        /// <summary>
        /// True while a point is being averaged.
        /// </summary>
        public override bool Busy
        {
            get { return averaging; }
        }

        static int Baud(baudratemodes b)
        {
            return int.Parse(b.ToString().TrimStart('_'), CultureInfo.InvariantCulture);
        }

        bool OpenPort()
        {
            lock (portlock)
            {
                if (link != null && link.IsOpen) return true;
                link = SerialLink.Open(portname, Baud(cp.baud), Parity.None, 8, StopBits.One, Handshake.None);
                if (link == null) intface.WriteDiag("GNSS port " + portname + ": cannot be opened");
                else link.Discard();
                return link != null;
            }
        }

        void ClosePort()
        {
            lock (portlock)
            {
                if (link != null) link.Close();
                link = null;
            }
        }

        void Write(string text)
        {
            lock (portlock)
            {
                if (link != null) link.Write(Encoding.ASCII.GetBytes(text));
            }
        }

        void StartReader()
        {
            if (reader != null && reader.IsAlive) return;
            stopreading = false;
            reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Name = "GNSS NMEA";
            reader.Start();
        }

        void StopReader()
        {
            stopreading = true;
            if (reader != null && reader != Thread.CurrentThread) reader.Join(3000);
            reader = null;
        }

        public override bool StartGPS()
        {
            if (running) return true;
            if (!OpenPort())
            {
                intface.show_top_messagetimed(AATools.GetTrText("_gl_Exception") + " " + portname, 5000, true);
                return false;
            }
            running = true;
            StartReader();
            intface.SendGPSrunning(true);
            return true;
        }

        public override bool StopGPS()
        {
            if (!running) return false;
            StopCorrections();
            averaging = false;
            continuous = false;
            running = false;
            StopReader();
            ClosePort();
            outqual = gpsquality.unknown;
            foreach (GPS_DisplayParent client in DisplayClients) ShowState(client);
            intface.SendGPSrunning(false);
            return true;
        }

        void ReadLoop()
        {
            while (!stopreading)
            {
                SerialLink l = link;
                if (l == null) break;
                string line = l.ReadLine(500);
                if (line != null) Line(line);
            }
        }

        void Line(string line)
        {
            {
                string type;
                lock (state)
                {
                    type = state.Parse(line);
                }
                if (type == "GGA" && running)
                {
                    try { Epoch(); }
                    catch (Exception ex) { intface.WriteDiag("GNSS epoch: " + ex.Message); }
                }
                if (type == "PSTND") StandInAnswer(NMEAsentence.Fields(line));
            }
        }

        readonly object asklock = new object();
        string askfor;
        string[] answer;

        /// <summary>
        /// Sends the $PSTND question and returns the fields of its answer (that of type reply);
        /// null when none comes within ms.
        /// </summary>
        string[] Ask(string body, string reply, int ms)
        {
            lock (asklock)
            {
                askfor = reply;
                answer = null;
            }
            try
            {
                Write(NMEAsentence.Make(body));
                DateTime end = DateTime.Now.AddMilliseconds(ms);
                while (DateTime.Now < end)
                {
                    lock (asklock)
                    {
                        if (answer != null) return answer;
                    }
                    Thread.Sleep(50);
                }
            }
            catch (Exception ex)
            {
                intface.WriteDiag("GNSS " + body + ": " + ex.Message);
            }
            finally
            {
                lock (asklock) askfor = null;
            }
            return null;
        }

        /// <summary>
        /// An answer of the receiver: the one asked for, or the calibration's progress, end and
        /// state and the tilt reading, which go to GPSprogressEvent and GNSSBubbleEvent.
        /// </summary>
        void StandInAnswer(string[] f)
        {
            lock (asklock)
            {
                if (askfor == f[1])
                {
                    answer = f;
                    return;
                }
            }
            switch (f[1])
            {
                case "CALPROG":
                    RaiseProgress(new MultiPurposeEventArgs(true, Math.Min(100, NMEAsentence.Integer(f[2], 0))));
                    break;
                case "CALEND":
                    if (f[2] == "OK") RaiseProgress(new MultiPurposeEventArgs(true, 255, AATools.GetTrText("$_calib_ok")));
                    else if (f[2] == "ABORT") RaiseProgress(new MultiPurposeEventArgs(false, 253, AATools.GetTrText("$_calib_aborted")));
                    else RaiseProgress(new MultiPurposeEventArgs(false, 254, AATools.GetTrText("$_calib_failed")));
                    break;
                case "CALSTAT":
                    TSBubbleEventArgs e = new TSBubbleEventArgs();
                    e.Status = CalibrationStatus(f, ref tiltstate);
                    intface.GPS_UI(delegate { RaiseBubble(e); });
                    break;
                case "TILT":
                    // the tilt sensor's reading: along, across, TiltState
                    TSBubbleEventArgs t = new TSBubbleEventArgs();
                    t.InclinationLength = NMEAsentence.Number(f[2]);
                    t.InclinationCross = NMEAsentence.Number(f[3]);
                    t.Status = NMEAsentence.Integer(f[4], 0);
                    intface.GPS_UI(delegate { RaiseBubble(t); });
                    break;
            }
        }

        string tiltstate = "MISSING";

        /// <summary>
        /// The status code of a CALSTAT answer as the tilt calibration screen reads it: TILT,s
        /// gives 3 calibrated, 8 expired, 1 missing (and is kept as tilt); MAG,m,a gives 100 all
        /// three calibrated, 102 the magnetometer calibrated, else 101 tilt expired, 104 tilt
        /// missing, 103 tilt calibrated.
        /// </summary>
        public static int CalibrationStatus(string[] f, ref string tilt)
        {
            if (f[2] == "TILT" && f.Length >= 4)
            {
                tilt = f[3];
                return tilt == "OK" ? 3 : tilt == "EXPIRED" ? 8 : 1;
            }
            if (f[2] != "MAG" || f.Length < 5) return 0;
            if (f[3] == "OK") return (f[4] == "OK" && tilt == "OK") ? 100 : 102;
            return tilt == "EXPIRED" ? 101 : tilt == "OK" ? 103 : 104;
        }

        /// <summary>
        /// The tilt sensor: its calibration state, a calibration valid for data2 hours, the stop
        /// of one, and the tilt response (Config_tilt, data the device value).
        /// </summary>
        public override void SetupSensor(SensorConfigType type, object data, object data2)
        {
            if (!running)
            {
                base.SetupSensor(type, data, data2);
                return;
            }
            string hours = Convert.ToInt32(data2 ?? 0).ToString(CultureInfo.InvariantCulture);
            switch (type)
            {
                case SensorConfigType.TiltSensorCalibrationStatus: Write(NMEAsentence.Make("PSTND,CALSTAT,TILT")); break;
                case SensorConfigType.MagnetometerCalibrationStatus: Write(NMEAsentence.Make("PSTND,CALSTAT,MAG")); break;
                case SensorConfigType.StopSensor: Write(NMEAsentence.Make("PSTND,CAL,STOP")); break;
                case SensorConfigType.CalibrateTiltSensor: Write(NMEAsentence.Make("PSTND,CAL,TILT," + hours)); break;
                case SensorConfigType.CalibrateMagnetometer: Write(NMEAsentence.Make("PSTND,CAL,MAG," + hours)); break;
                case SensorConfigType.AlignMagnetometer: Write(NMEAsentence.Make("PSTND,CAL,ALIGN," + hours)); break;
                case SensorConfigType.Config_tilt: Write(NMEAsentence.Make("PSTND,TILTCFG," + Convert.ToInt32(data).ToString(CultureInfo.InvariantCulture))); break;
            }
        }

        /// <summary>
        /// The receiver becomes a base station at e's position once it says so; else the user is
        /// told it is not connected.
        /// </summary>
        public override void StartBaseStation(BaseStartEventArgs e)
        {
            string[] a = running ? Ask("PSTND,BASE," + e.lat.ToString("0.000000000", CultureInfo.InvariantCulture) + "," + e.lon.ToString("0.000000000", CultureInfo.InvariantCulture)
                + "," + e.height.ToString("0.000", CultureInfo.InvariantCulture), "BASE", 3000) : null;
            if (a == null || a[2] != "OK")
            {
                base.StartBaseStation(e);
                return;
            }
            SwitchToBaseOrRover(false);
            intface.show_top_messagetimed(AATools.GetTrText("_base_started", "Base station started"), 5000, false);
        }

        /// <summary>
        /// True when the receiver holds an RTX subscription ($PSTND,RTX answers NONE without).
        /// </summary>
        bool RTXsubscribed()
        {
            string[] a = running ? Ask("PSTND,RTX", "RTX", 3000) : null;
            return a != null && a[2] != "NONE";
        }

        /// <summary>
        /// Sends the point's WGS84 position ($PSTND,RTXINIT) to a receiver with a subscription.
        /// </summary>
        public override string InitRTX(coord c)
        {
            if (!running) return base.InitRTX(c);
            if (!RTXsubscribed()) return AATools.GetTrText("_rtx_notsubscribed", "RTX: not subscribed");
            earthcoord e = intface.CoordinateSystem.DeriveWGS84FromCoord(c);
            Write(NMEAsentence.Make("PSTND,RTXINIT," + primitives.RadiansToDegrees(e.lat).ToString("0.000000000", CultureInfo.InvariantCulture) + ","
                + primitives.RadiansToDegrees(e.lon).ToString("0.000000000", CultureInfo.InvariantCulture) + "," + e.alt.ToString("0.000", CultureInfo.InvariantCulture)));
            return "";
        }

        /// <summary>
        /// One epoch (after a GGA): the fix is shown to every display client, then taken by the
        /// averaging or continuous collection running.
        /// </summary>
        void Epoch()
        {
            gpsnode node = null;
            double rms;
            List<satrec> sats;
            lock (state)
            {
                outqual = state.Quality;
                rms = state.RMS2D;
                sats = state.Sats;
                if (state.FixQuality > 0 && !double.IsNaN(state.Latitude))
                {
                    lastfix = DateTime.Now;
                    node = new gpsnode();
                    node.grec.wgs84 = new earthcoord(state.Latitude, state.Longitude, state.Altitude);
                    node.grec.newc = intface.CoordinateSystem.CoordFromWGS84(node.grec.wgs84);
                    node.grec.rms2D = double.IsNaN(rms) ? 0 : rms;
                }
            }
            current = node;
            int age = (lastfix == DateTime.MinValue) ? int.MaxValue : (int)(DateTime.Now - lastfix).TotalSeconds;
            double rms1d = double.IsNaN(state.SdAlt) ? rms : state.SdAlt;
            double rms3d = Math.Sqrt((double.IsNaN(rms) ? 0 : rms * rms) + (double.IsNaN(rms1d) ? 0 : rms1d * rms1d));
            double corrage = double.IsNaN(state.CorrAge) ? 0 : state.CorrAge;

            foreach (GPS_DisplayParent client in DisplayClients)
            {
                try
                {
                    client.show_SatCount(state.SatsUsed, node != null);
                    client.show_FixType(outqual, state.FixDim);
                    client.show_SatStatus(outqual, age);
                    client.show_DOP(state.PDOP, gpsdoptype.pdop_code);
                    client.show_DOP(state.HDOP, gpsdoptype.hdop);
                    client.show_Sats(sats, sattype.allsats);
                    client.show_CombinedRMS(rms1d, rms, rms3d);
                    client.show_RTKage(corrage);
                    client.show_CorrStatus(ConnectedCorr, (float)corrage, CorrParams.mode);
                    client.show_RtkStats(ggasent, ntrip == null ? corrlinkin : ntrip.BytesIn, ntripout);
                    client.show_StaticRoving(rover);
                    if (node != null) client.show_PosDetail(node.grec, "");
                }
                catch (Exception ex)
                {
                    intface.WriteDiag("GNSS display: " + ex.Message);
                }
            }

            if (ntrip != null && ntrip.Connected && (DateTime.Now - lastgga).TotalSeconds >= 5)
            {
                string gga = GGAline();
                if (gga != null && ntrip.SendGGA(gga))
                {
                    ggasent++;
                    lastgga = DateTime.Now;
                }
            }

            if (node == null) return;
            if (averaging) AverageEpoch(node);
            if (continuous) ContinuousEpoch(node);
        }

        string GGAline()
        {
            lock (state)
            {
                if (double.IsNaN(state.Latitude)) return null;
                string ns, ew;
                string lat = NMEAsentence.ToNMEA(state.Latitude, 2, "N", "S", out ns);
                string lon = NMEAsentence.ToNMEA(state.Longitude, 3, "E", "W", out ew);
                string body = "GPGGA," + DateTime.UtcNow.ToString("HHmmss.ff", CultureInfo.InvariantCulture) + "," + lat + "," + ns + "," + lon + "," + ew + ","
                    + state.FixQuality + "," + state.SatsUsed.ToString("00") + "," + state.HDOP.ToString("0.0", CultureInfo.InvariantCulture) + ","
                    + state.Altitude.ToString("0.000", CultureInfo.InvariantCulture) + ",M,0.0,M,,";
                return NMEAsentence.Make(body);
            }
        }

        public override bool HasValidPosition()
        {
            return running && current != null && (DateTime.Now - lastfix).TotalSeconds < 5;
        }

        /// <summary>
        /// The last epoch's point; null with no fix.
        /// </summary>
        public override gpsnode CurrentNode
        {
            get { return HasValidPosition() ? new gpsnode(current) : null; }
        }

        #region point collection
        public override void StartAveraging(CollectionMode mode)
        {
            if (!running) return;
            lock (epochs)
            {
                epochs.Clear();
            }
            global.gpscoll_count = 0;
            averaging = true;
        }

        public override void StopAveraging(string reason)
        {
            averaging = false;
            lock (epochs)
            {
                epochs.Clear();
            }
            global.gpscoll_count = -1;
        }

        /// <summary>
        /// Stores the mean of the epochs averaged so far as one point.
        /// </summary>
        public override void StopAveragingUseData()
        {
            averaging = false;
            gpsnode node;
            lock (epochs)
            {
                node = Average(epochs);
                epochs.Clear();
            }
            global.gpscoll_count = -1;
            if (node != null) intface.GPS_StoreNode(node);
        }

        /// <summary>
        /// The mean of the epochs' grid and WGS84 positions, with the mean of their RMS; null
        /// for no epochs.
        /// </summary>
        public static gpsnode Average(List<gpsrec> recs)
        {
            if (recs.Count == 0) return null;
            gpsnode node = new gpsnode();
            foreach (gpsrec r in recs)
            {
                node.grec.newc.x += r.newc.x / recs.Count;
                node.grec.newc.y += r.newc.y / recs.Count;
                node.grec.newc.z += r.newc.z / recs.Count;
                node.grec.wgs84.lat += r.wgs84.lat / recs.Count;
                node.grec.wgs84.lon += r.wgs84.lon / recs.Count;
                node.grec.wgs84.alt += r.wgs84.alt / recs.Count;
                node.grec.rms2D += r.rms2D / recs.Count;
            }
            return node;
        }

        void AverageEpoch(gpsnode node)
        {
            int want = Math.Max(1, (int)global.gpscoll_ave_epochs);
            int n;
            lock (epochs)
            {
                epochs.Add(new gpsrec(node.grec));
                n = epochs.Count;
            }
            global.gpscoll_count = n;
            intface.GPS_UI(delegate { intface.show_top_messagetimed(n.ToString() + " / " + want.ToString(), 2000, false); });
            if (n >= want) StopAveragingUseData();
        }

        public override void StartContinuous(ContinuousMode mode)
        {
            contmode = mode;
            lastcontc = null;
            lastcontstore = DateTime.MinValue;
            continuous = true;
        }

        public override void StopContinuous()
        {
            continuous = false;
        }

        /// <summary>
        /// Continuous collection stores an epoch when gpscoll_cont_interval seconds have passed
        /// (Contin, UseColl) or the receiver has moved gpscoll_dist_interval metres (Track) since
        /// the last point stored; an interval of 0 stores every epoch.
        /// </summary>
        void ContinuousEpoch(gpsnode node)
        {
            bool store;
            if (lastcontc == null)
            {
                store = true;
            }
            else if (contmode == ContinuousMode.Track)
            {
                double dx = node.grec.newc.x - lastcontc.x, dy = node.grec.newc.y - lastcontc.y;
                store = Math.Sqrt(dx * dx + dy * dy) >= global.gpscoll_dist_interval;
            }
            else
            {
                store = (DateTime.Now - lastcontstore).TotalSeconds >= global.gpscoll_cont_interval - 0.05;
            }
            if (!store) return;
            lastcontc = new coord(node.grec.newc);
            lastcontstore = DateTime.Now;
            intface.GPS_StoreNode(node);
        }
        #endregion

        public override void SetUpdateRate(bool fast)
        {
        }

        #region corrections
        public override bool ConnectedCorr
        {
            get { return (ntrip != null && ntrip.Connected) || corrlink != null; }
        }

        /// <summary>
        /// Starts the NTRIP stream of CorrParams; with no caster set, or after the last connection
        /// failed, the user is asked for one (NTRIPstreamWanted) and the stream starts from the
        /// answer.
        /// </summary>
        public override void StartCorrections()
        {
            if (CorrParams.mode == gpscorrmode.NTRIP && CorrParams.NTRIP.Caster.Length > 0 && correrror.Length == 0)
            {
                ConnectNTRIP();
                return;
            }
            switch (CorrParams.mode)
            {
                case gpscorrmode.GSM:
                case gpscorrmode.RADIO:
                case gpscorrmode.sbas:
                case gpscorrmode.RTX:
                case gpscorrmode.RTXMODE:
                    // the service's settings are asked for (its dialog), then its link opened
                    GPS_CorrCombined_params p = new GPS_CorrCombined_params(CorrParams.Name, CorrParams.mode);
                    p.CopyFrom(CorrParams);
                    AskService(p, delegate (GPS_CorrCombined_params answer)
                    {
                        CorrParams.CopyFrom(answer);
                        ConnectLink();
                    });
                    return;
            }
            WantNTRIPstreamEventArgs e = new WantNTRIPstreamEventArgs();
            e.parameters = new GPS_CorrCombined_params(CorrParams.Name, gpscorrmode.NTRIP);
            e.parameters.NTRIP.CopyFrom(CorrParams.NTRIP);
            e.desthandler = delegate (object sender, WantNTRIPstreamEventArgs answer)
            {
                CorrParams.CopyFrom(answer.parameters);
                // a stored NTRIP service keeps the caster details corrected here
                if (LoadService(CorrParams.Name).mode == gpscorrmode.NTRIP) SaveService(CorrParams);
                ConnectNTRIP();
            };
            intface.SendNTRIPstreamWanted(e);
        }

        void ConnectNTRIP()
        {
            StopCorrections();
            NTRIPclient client = new NTRIPclient();
            client.Data += new NTRIPclient.DataHandler(ntrip_Data);
            ntrip = client;
            ggasent = 0;
            ntripout = 0;
            lastgga = DateTime.MinValue;
            if (client.Connect(CorrParams.NTRIP))
            {
                connectedcorr = true;
                correrror = "";
                string gga = GGAline();
                if (gga != null && client.SendGGA(gga))
                {
                    ggasent++;
                    lastgga = DateTime.Now;
                }
                intface.show_top_messagetimed("NTRIP " + CorrParams.NTRIP.MountPoint, 3000, false);
            }
            else
            {
                ntrip = null;
                connectedcorr = false;
                correrror = client.Error;
                intface.show_top_messagetimed("NTRIP: " + client.Error, 8000, true);
            }
            ShowCorr();
        }

        /// <summary>
        /// Opens the link of CorrParams' GSM modem (its init strings, PIN and dial until CONNECT)
        /// or radio (tuned to its channel): its bytes then go to the receiver. SBAS is the
        /// receiver's own; RTX needs a subscription.
        /// </summary>
        void ConnectLink()
        {
            StopCorrections();
            string[] a = null;
            SerialLink l = null;
            switch (CorrParams.mode)
            {
                case gpscorrmode.GSM:
                    GPS_GSM_params g = CorrParams.GSM;
                    l = SerialLink.Open(g.PortName, Baud(g.COMpar.baud), Parity.None, 8, StopBits.One, Handshake.None);
                    if (l == null) break;
                    a = new string[] { "OK" };
                    foreach (string cmd in new string[] { g.Init1, g.Init2, g.PIN.Length > 0 ? "AT+CPIN=" + g.PIN : "" })
                    {
                        if (cmd.Length > 0 && a != null && a[0] == "OK") a = l.Ask(cmd, 3000);
                    }
                    if (a != null && a[0] == "OK") a = l.Ask((g.Dial.Length > 0 ? g.Dial : "ATD") + g.Number, 30000);
                    if (a != null && !a[0].StartsWith("CONNECT")) a = null;
                    break;
                case gpscorrmode.RADIO:
                    GPS_Radio_params r = CorrParams.RADIO;
                    l = SerialLink.Open(r.PortSettings.port.TrimStart('#'), r.PortSettings.baudrate, r.PortSettings.parity, r.PortSettings.databits, r.PortSettings.stopbits, r.PortSettings.handshake);
                    a = (l == null) ? null : l.Ask("CHANNEL " + r.channel.ToString(CultureInfo.InvariantCulture), 3000);
                    if (a != null && a[0] != "OK " + r.channel.ToString(CultureInfo.InvariantCulture)) a = null;
                    break;
                case gpscorrmode.sbas:
                    intface.show_top_messagetimed("SBAS", 3000, false);
                    return;
                default:
                    if (!RTXsubscribed()) intface.show_top_messagetimed(AATools.GetTrText("_rtx_notsubscribed", "RTX: not subscribed"), 5000, true);
                    return;
            }
            if (a == null)
            {
                correrror = CorrParams.mode.ToString() + ": " + AATools.GetTrText("_NTRIP_ConnNOT");
                intface.show_top_messagetimed(correrror, 8000, true);
                ShowCorr();
                return;
            }
            corrlinkin = 0;
            ntripout = 0;
            correrror = "";
            connectedcorr = true;
            corrlink = l;
            l.Data = delegate (byte[] data, int count)
            {
                corrlinkin += count;
                ntrip_Data(data, count);
            };
            intface.show_top_messagetimed(CorrParams.mode.ToString() + " " + a[0], 3000, false);
            ShowCorr();
        }

        void ntrip_Data(byte[] data, int count)
        {
            lock (portlock)
            {
                if (link != null)
                {
                    try
                    {
                        link.Write(data, count);
                        ntripout += count;
                    }
                    catch { }
                }
            }
        }

        public override void StopCorrections()
        {
            NTRIPclient client = ntrip;
            SerialLink l = corrlink;
            ntrip = null;
            corrlink = null;
            connectedcorr = false;
            if (client != null)
            {
                client.Close();
                ShowCorr();
            }
            if (l != null)
            {
                l.Data = null;
                try
                {
                    if (CorrParams.mode == gpscorrmode.GSM) l.WriteLine(CorrParams.GSM.Hangup.Length > 0 ? CorrParams.GSM.Hangup : "ATH");
                }
                catch { }
                l.Close();
                ShowCorr();
            }
        }

        /// <summary>
        /// The NTRIP stream's error; "" while there is none.
        /// </summary>
        public string CorrError
        {
            get { NTRIPclient c = ntrip; return c == null ? correrror : c.Error; }
        }

        string correrror = "";

        void ShowCorr()
        {
            foreach (GPS_DisplayParent client in DisplayClients)
            {
                try
                {
                    client.show_CorrStatus(ConnectedCorr, 0, CorrParams.mode);
                    client.show_RtkStats(ggasent, ntrip == null ? corrlinkin : ntrip.BytesIn, ntripout);
                }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// What the receiver says it is ($PSTND,INFO); opens the port for the question when the
        /// receiver is not running. Empty when it does not answer within 3 s.
        /// </summary>
        public override DeviceInfo GetInfo()
        {
            bool wasrunning = running;
            lock (state)
            {
                state.Info = null;
            }
            if (!wasrunning)
            {
                if (!OpenPort()) return new DeviceInfo();
                StartReader();
            }
            DeviceInfo info = null;
            if (Ask("PSTND,INFO", "INFO", 3000) != null)
            {
                lock (state)
                {
                    info = state.Info;
                }
            }
            if (!wasrunning)
            {
                StopReader();
                ClosePort();
            }
            return info ?? new DeviceInfo();
        }

        /// <summary>
        /// Advanced: the speed of the receiver's port (the receiver form's settings, which the
        /// driver shares, take it).
        /// </summary>
        public override void ShowConfig(System.Windows.Forms.Form owner)
        {
            form_commsform f = new form_commsform(intface, cp, portname, AATools.GetTrText("Form_GNSS_Receiver.but_adv", "Advanced"), AATools.GetTrText("_gl_Port", "Port"), commsform_mode.UF_recorder);
            if (global.Show_Dialog(owner, f) == System.Windows.Forms.DialogResult.OK && !f.new_settings.bluetooth) cp.baud = f.new_settings.baud;
        }

        public override void ShowTestConfig()
        {
        }

        public override string GetPFSDKcomport()
        {
            return portname;
        }

        public override void ForceBTunpair()
        {
        }
    }
}
