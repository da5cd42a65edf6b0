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
    /// Corrections (NTRIP) are written to the same port. What NMEA lacks (what the receiver is)
    /// comes from $PSTND,INFO, asked for with $PSTND,INFO.
    /// </summary>
    public class GPS_NMEA : GPS_DeviceParent
    {
        readonly string portname;
        readonly comparams cp;
        SerialPort port;
        // The port's byte stream: the serial port's, or the device opened as a file where the
        // serial driver cannot take it (Mono's SerialPort refuses a pseudo-terminal).
        Stream io;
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

        public override bool supportsSBAS { get { return true; } }
        public override bool gives2Drms { get { return true; } }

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
                if (io != null) return true;
                try
                {
                    port = new SerialPort(portname, Baud(cp.baud), Parity.None, 8, StopBits.One);
                    port.Handshake = Handshake.None;
                    port.ReadTimeout = 500;
                    port.WriteTimeout = 2000;
                    port.Open();
                    io = port.BaseStream;
                    return true;
                }
                catch (Exception ex)
                {
                    port = null;
                    intface.WriteDiag("GNSS port " + portname + ": " + ex.Message);
                }
                try
                {
                    if (!File.Exists(portname)) return false;
                    io = new FileStream(portname, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1, false);
                    return true;
                }
                catch (Exception ex)
                {
                    io = null;
                    intface.WriteDiag("GNSS port " + portname + ": " + ex.Message);
                    return false;
                }
            }
        }

        void ClosePort()
        {
            lock (portlock)
            {
                try
                {
                    if (port != null) port.Close();
                    else if (io != null) io.Close();
                }
                catch { }
                port = null;
                io = null;
            }
        }

        void Write(string text)
        {
            lock (portlock)
            {
                if (io != null)
                {
                    byte[] b = Encoding.ASCII.GetBytes(text);
                    io.Write(b, 0, b.Length);
                    io.Flush();
                }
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
                intface.show_top_messagetimed(AATools.GetTrText("_gl_Exception") + " " + portname, 5, true);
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
            byte[] buf = new byte[1024];
            StringBuilder sb = new StringBuilder();
            while (!stopreading)
            {
                int n;
                try
                {
                    Stream s = io;
                    if (s == null) break;
                    n = s.Read(buf, 0, buf.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    if (stopreading) break;
                    Thread.Sleep(200);
                    continue;
                }
                if (n <= 0)
                {
                    Thread.Sleep(100);
                    continue;
                }
                for (int i = 0; i < n; i++)
                {
                    if (buf[i] != '\n')
                    {
                        if (sb.Length < 1024) sb.Append((char)buf[i]);
                        continue;
                    }
                    string line = sb.ToString();
                    sb.Length = 0;
                    Line(line);
                }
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
            }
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
                    client.show_RtkStats(ggasent, ntrip == null ? 0 : ntrip.BytesIn, ntripout);
                    client.show_StaticRoving(rover);
                    if (node != null) client.show_PosDetail(node.grec, outqual.ToString());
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
            intface.GPS_UI(delegate { intface.show_top_messagetimed(n.ToString() + " / " + want.ToString(), 2, false); });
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
            get { return ntrip != null && ntrip.Connected; }
        }

        /// <summary>
        /// Starts the NTRIP stream of CorrParams; with no caster set the user is asked for one
        /// (NTRIPstreamWanted) and the stream starts from the answer.
        /// </summary>
        public override void StartCorrections()
        {
            if (CorrParams.mode == gpscorrmode.NTRIP && CorrParams.NTRIP.Caster.Length > 0)
            {
                ConnectNTRIP();
                return;
            }
            if (CorrParams.mode == gpscorrmode.RTX || CorrParams.mode == gpscorrmode.RTXMODE)
            {
                intface.show_top_messagetimed("RTX: not subscribed", 5, true);
                return;
            }
            WantNTRIPstreamEventArgs e = new WantNTRIPstreamEventArgs();
            e.parameters = new GPS_CorrCombined_params(CorrParams.Name, gpscorrmode.NTRIP);
            e.parameters.NTRIP.CopyFrom(CorrParams.NTRIP);
            e.desthandler = delegate (object sender, WantNTRIPstreamEventArgs answer)
            {
                CorrParams.CopyFrom(answer.parameters);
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
                string gga = GGAline();
                if (gga != null && client.SendGGA(gga))
                {
                    ggasent++;
                    lastgga = DateTime.Now;
                }
                intface.show_top_messagetimed("NTRIP " + CorrParams.NTRIP.MountPoint, 3, false);
            }
            else
            {
                ntrip = null;
                connectedcorr = false;
                correrror = client.Error;
                intface.show_top_messagetimed("NTRIP: " + client.Error, 8, true);
            }
            ShowCorr();
        }

        void ntrip_Data(byte[] data, int count)
        {
            lock (portlock)
            {
                if (io != null)
                {
                    try
                    {
                        io.Write(data, 0, count);
                        io.Flush();
                        ntripout += count;
                    }
                    catch { }
                }
            }
        }

        public override void StopCorrections()
        {
            NTRIPclient client = ntrip;
            ntrip = null;
            connectedcorr = false;
            if (client != null)
            {
                client.Close();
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

        public int CorrBytesIn
        {
            get { NTRIPclient c = ntrip; return c == null ? 0 : c.BytesIn; }
        }

        public int CorrBytesOut
        {
            get { return ntripout; }
        }

        public int GGAsent
        {
            get { return ggasent; }
        }

        void ShowCorr()
        {
            foreach (GPS_DisplayParent client in DisplayClients)
            {
                try
                {
                    client.show_CorrStatus(ConnectedCorr, 0, CorrParams.mode);
                    client.show_RtkStats(ggasent, ntrip == null ? 0 : ntrip.BytesIn, ntripout);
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
            try
            {
                Write(NMEAsentence.Make("PSTND,INFO"));
                DateTime end = DateTime.Now.AddSeconds(3);
                while (DateTime.Now < end)
                {
                    lock (state)
                    {
                        info = state.Info;
                    }
                    if (info != null) break;
                    Thread.Sleep(50);
                }
            }
            catch (Exception ex)
            {
                intface.WriteDiag("GNSS info: " + ex.Message);
            }
            if (!wasrunning)
            {
                StopReader();
                ClosePort();
            }
            return info ?? new DeviceInfo();
        }

        public override void ShowConfig(System.Windows.Forms.Form owner)
        {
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

        /// <summary>
        /// WGS84 latitude and longitude (degrees) as UTM easting and northing in the zone of the
        /// longitude (northings of the south carrying the 10 000 km false northing), height kept.
        /// </summary>
        public static coord ToGrid(double lat, double lon, double alt)
        {
            const double a = 6378137.0, f = 1 / 298.257223563, k0 = 0.9996;
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            int zone = (int)Math.Floor((lon + 180.0) / 6.0) + 1;
            double lon0 = (zone - 1) * 6 - 180 + 3;
            // the survey's coordinate system follows the zone (the background map is placed by it)
            if (global.intface != null) global.intface.CoordinateSystem.SetUTMZone(zone, lat < 0);
            double phi = lat * Math.PI / 180, dl = (lon - lon0) * Math.PI / 180;
            double sin = Math.Sin(phi), cos = Math.Cos(phi), tan = Math.Tan(phi);
            double N = a / Math.Sqrt(1 - e2 * sin * sin);
            double T = tan * tan, C = ep2 * cos * cos, A = cos * dl;
            double M = a * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256) * phi
                - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(2 * phi)
                + (15 * e2 * e2 / 256 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(4 * phi)
                - (35 * e2 * e2 * e2 / 3072) * Math.Sin(6 * phi));
            double x = k0 * N * (A + (1 - T + C) * A * A * A / 6 + (5 - 18 * T + T * T + 72 * C - 58 * ep2) * Math.Pow(A, 5) / 120) + 500000.0;
            double y = k0 * (M + N * tan * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * Math.Pow(A, 4) / 24
                + (61 - 58 * T + T * T + 600 * C - 330 * ep2) * Math.Pow(A, 6) / 720));
            if (lat < 0) y += 10000000.0;
            return new coord(x, y, double.IsNaN(alt) ? 0 : alt);
        }
    }
}
