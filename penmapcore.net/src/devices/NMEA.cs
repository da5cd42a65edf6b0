using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace penmapcore.net.GPSandWAAS.NMEA
{
    /// <summary>
    /// NMEA 0183 sentences: the checksum ("$" body "*" two hex digits, the XOR of the body's
    /// bytes) and the fields of a sentence.
    /// </summary>
    public static class NMEAsentence
    {
        /// <summary>
        /// The fields of a sentence whose checksum is right (field 0 is the address, e.g.
        /// "GPGGA"); null for a line that is no sentence or has a wrong checksum. A sentence with
        /// no checksum is taken as it is.
        /// </summary>
        public static string[] Fields(string line)
        {
            if (line == null) return null;
            line = line.Trim();
            if (line.Length < 6 || line[0] != '$') return null;
            string body = line.Substring(1);
            int star = body.IndexOf('*');
            if (star >= 0)
            {
                if (star + 3 > body.Length) return null;
                int cs;
                if (!int.TryParse(body.Substring(star + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out cs)) return null;
                body = body.Substring(0, star);
                if (Checksum(body) != cs) return null;
            }
            return body.Split(',');
        }

        public static int Checksum(string body)
        {
            int cs = 0;
            foreach (char c in body) cs ^= (byte)c;
            return cs;
        }

        /// <summary>
        /// A sentence of the body with its checksum and line end.
        /// </summary>
        public static string Make(string body)
        {
            return "$" + body + "*" + Checksum(body).ToString("X2") + "\r\n";
        }

        /// <summary>
        /// ddmm.mmmm (or dddmm.mmmm) with its hemisphere in decimal degrees; NaN when empty.
        /// </summary>
        public static double Degrees(string value, string hemisphere)
        {
            double v;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return double.NaN;
            double deg = Math.Floor(v / 100.0);
            double d = deg + (v - deg * 100.0) / 60.0;
            if (hemisphere == "S" || hemisphere == "W") d = -d;
            return d;
        }

        /// <summary>
        /// Decimal degrees as ddmm.mmmmmm (digits of whole degrees) and the hemisphere letter.
        /// </summary>
        public static string ToNMEA(double degrees, int digits, string pos, string neg, out string hemisphere)
        {
            hemisphere = degrees < 0 ? neg : pos;
            degrees = Math.Abs(degrees);
            double deg = Math.Floor(degrees);
            double min = (degrees - deg) * 60.0;
            return deg.ToString(new string('0', digits), CultureInfo.InvariantCulture) + min.ToString("00.000000", CultureInfo.InvariantCulture);
        }

        public static double Number(string value)
        {
            double v;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return double.NaN;
            return v;
        }

        public static int Integer(string value, int none)
        {
            int v;
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return none;
            return v;
        }
    }

    /// <summary>
    /// What a receiver has said in the sentences the driver reads: GGA (position, fix quality,
    /// satellites used, HDOP, correction age), GSA (satellites used, PDOP/HDOP/VDOP), GSV
    /// (satellites in view), RMC (validity, speed, course) and GST (standard deviations), and
    /// the stand-in receiver's own $PSTND (INFO: what the receiver is; its other answers are the
    /// driver's, see stubs/GnssReceiver).
    /// </summary>
    public class NMEAstate
    {
        public double Latitude = double.NaN;
        public double Longitude = double.NaN;
        /// <summary>Height above the ellipsoid (GGA altitude plus geoid separation), metres.</summary>
        public double Altitude = double.NaN;
        /// <summary>The GGA fix quality: 0 none, 1 autonomous, 2 DGPS, 4 RTK fixed, 5 RTK float.</summary>
        public int FixQuality;
        public int SatsUsed;
        /// <summary>The GSA fix dimension: 1 none, 2 (2D) or 3 (3D).</summary>
        public int FixDim;
        public double HDOP = double.NaN;
        public double PDOP = double.NaN;
        public double VDOP = double.NaN;
        /// <summary>Seconds since the last correction (GGA field 13); NaN with none.</summary>
        public double CorrAge = double.NaN;
        public double SdLat = double.NaN;
        public double SdLon = double.NaN;
        public double SdAlt = double.NaN;
        public bool RMCvalid;
        public double SpeedKnots;
        public double Course;
        public List<int> UsedPRN = new List<int>();
        public List<satrec> Sats = new List<satrec>();
        public DeviceInfo Info;

        // Satellites in view per talker while a GSV group comes in, and the last whole group.
        readonly Dictionary<string, List<satrec>> gsvpending = new Dictionary<string, List<satrec>>();
        readonly Dictionary<string, List<satrec>> gsvdone = new Dictionary<string, List<satrec>>();

        /// <summary>
        /// Takes one line; returns the sentence type taken (e.g. "GGA", "PSTND") or null for a
        /// line that is no sentence, has a wrong checksum or is of another type.
        /// </summary>
        public string Parse(string line)
        {
            string[] f = NMEAsentence.Fields(line);
            if (f == null || f[0].Length < 3) return null;
            if (f[0] == "PSTND") return ParseStandIn(f) ? "PSTND" : null;
            if (f[0].Length != 5) return null;
            string talker = f[0].Substring(0, 2);
            string type = f[0].Substring(2);
            switch (type)
            {
                case "GGA":
                    if (f.Length < 14) return null;
                    Latitude = NMEAsentence.Degrees(f[2], f[3]);
                    Longitude = NMEAsentence.Degrees(f[4], f[5]);
                    FixQuality = NMEAsentence.Integer(f[6], 0);
                    SatsUsed = NMEAsentence.Integer(f[7], 0);
                    HDOP = NMEAsentence.Number(f[8]);
                    double sep = NMEAsentence.Number(f[11]);
                    Altitude = NMEAsentence.Number(f[9]) + (double.IsNaN(sep) ? 0 : sep);
                    CorrAge = NMEAsentence.Number(f[13]);
                    return type;
                case "GSA":
                    if (f.Length < 18) return null;
                    // Several GSA (one per system) may follow each other: a GN talker or a new
                    // epoch starts the list again.
                    if (talker == "GN" || talker == "GP") UsedPRN.Clear();
                    for (int i = 3; i <= 14; i++)
                    {
                        int prn = NMEAsentence.Integer(f[i], -1);
                        if (prn > 0 && !UsedPRN.Contains(prn)) UsedPRN.Add(prn);
                    }
                    FixDim = NMEAsentence.Integer(f[2], 0);
                    PDOP = NMEAsentence.Number(f[15]);
                    HDOP = NMEAsentence.Number(f[16]);
                    VDOP = NMEAsentence.Number(f[17]);
                    return type;
                case "GSV":
                    {
                        if (f.Length < 4) return null;
                        int total = NMEAsentence.Integer(f[1], 0);
                        int num = NMEAsentence.Integer(f[2], 0);
                        List<satrec> list;
                        if (num == 1 || !gsvpending.TryGetValue(talker, out list))
                        {
                            list = new List<satrec>();
                            gsvpending[talker] = list;
                        }
                        for (int i = 4; i + 2 < f.Length; i += 4)
                        {
                            int prn = NMEAsentence.Integer(f[i], -1);
                            if (prn <= 0) continue;
                            satrec s = new satrec();
                            s.prn = prn;
                            s.elevation = NMEAsentence.Number(f[i + 1]);
                            s.azimuth = NMEAsentence.Number(f[i + 2]);
                            s.snr = (i + 3 < f.Length) ? NMEAsentence.Number(f[i + 3]) : double.NaN;
                            s.type = TalkerType(talker);
                            list.Add(s);
                        }
                        if (num == total)
                        {
                            gsvdone[talker] = list;
                            gsvpending.Remove(talker);
                            List<satrec> all = new List<satrec>();
                            foreach (List<satrec> l in gsvdone.Values) all.AddRange(l);
                            foreach (satrec s in all) s.used = UsedPRN.Contains(s.prn);
                            Sats = all;
                        }
                        return type;
                    }
                case "RMC":
                    if (f.Length < 10) return null;
                    RMCvalid = f[2] == "A";
                    SpeedKnots = NMEAsentence.Number(f[7]);
                    Course = NMEAsentence.Number(f[8]);
                    if (RMCvalid)
                    {
                        Latitude = NMEAsentence.Degrees(f[3], f[4]);
                        Longitude = NMEAsentence.Degrees(f[5], f[6]);
                    }
                    return type;
                case "GST":
                    if (f.Length < 9) return null;
                    SdLat = NMEAsentence.Number(f[6]);
                    SdLon = NMEAsentence.Number(f[7]);
                    SdAlt = NMEAsentence.Number(f[8]);
                    return type;
            }
            return null;
        }

        /// <summary>
        /// $PSTND,INFO,maker,name,firmware,serial,antenna,mount height (m): what the stand-in
        /// receiver answers to $PSTND,INFO.
        /// </summary>
        bool ParseStandIn(string[] f)
        {
            if (f.Length >= 8 && f[1] == "INFO")
            {
                DeviceInfo di = new DeviceInfo();
                di.Manufacturer = f[2];
                di.DeviceName = f[3];
                di.Firmware = f[4];
                di.Serial = f[5];
                di.GNSS.AntennaName = f[6];
                double h = NMEAsentence.Number(f[7]);
                di.GNSS.BottomOfAntennaMount = double.IsNaN(h) ? 0 : h;
                Info = di;
                return true;
            }
            // its other answers (BASE, CALPROG, CALEND, CALSTAT, TILTCFG, RTX) go to the driver
            return f.Length >= 3;
        }

        static sattype TalkerType(string talker)
        {
            switch (talker)
            {
                case "GP": return sattype.GPSsattype;
                case "GL": return sattype.GLONASSsattype;
                case "GA": return sattype.GALILEOsattype;
                case "GB":
                case "BD": return sattype.BEIDOUsattype;
            }
            return sattype.allsats;
        }

        /// <summary>
        /// The horizontal RMS: from GST's standard deviations, else HDOP times a code range error
        /// of 3 m (NMEA without GST gives no better); NaN with neither.
        /// </summary>
        public double RMS2D
        {
            get
            {
                if (!double.IsNaN(SdLat) && !double.IsNaN(SdLon)) return Math.Sqrt(SdLat * SdLat + SdLon * SdLon);
                if (!double.IsNaN(HDOP)) return HDOP * 3.0;
                return double.NaN;
            }
        }

        /// <summary>
        /// The fix quality as the core names it.
        /// </summary>
        public gpsquality Quality
        {
            get
            {
                switch (FixQuality)
                {
                    case 1: return gpsquality.autonomous;
                    case 2: return gpsquality.DGPS;
                    case 3: return gpsquality.PPP;
                    case 4: return gpsquality.RTKFix;
                    case 5: return gpsquality.float_RTK;
                    case 6: return gpsquality.PhantomAutonomous;
                    case 7: return gpsquality.RTKFix;     // manual input: a base at its given, fixed position
                    case 8: return gpsquality.simulation;
                    case 9: return gpsquality.SBAS;
                }
                return gpsquality.unknown;
            }
        }
    }
}
