/*
 * Talks NTRIP 1 to a caster over TCP. CasterHost turns a host string and a port string into one
 * endpoint, and both Internet.GetSourceTable and NTRIPclient.Connect use it before sending the GET
 * request that NTRIPclient.Request builds. GetSourceTable reads the whole text answer with a
 * StreamReader and parses it into a SourceTable. Connect reads the answer header one byte at a
 * time, then hands the socket to a background thread that passes raw stream bytes to Data
 * subscribers until Close is called or the stream ends. SendGGA writes on the same socket from the
 * caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace penmapcore.net
{
    /// <summary>
    /// Fetches an NTRIP caster's source table; throws on a network error.
    /// </summary>
    public class Internet
    {
        /// <summary>
        /// The caster's source table (NTRIP 1: "GET / HTTP/1.0", answered "SOURCETABLE 200 OK"
        /// and CAS/STR lines up to ENDSOURCETABLE); null when the caster answers otherwise.
        /// </summary>
        public SourceTable GetSourceTable(string host, string port, string mountpoint, string user, string password)
        {
            CasterHost ch = new CasterHost(host, port);
            IPEndPoint ep = ch.IPTarget;
            // A bad port or an unresolvable host ends here. Socket errors and timeouts from the
            // calls below are not caught and reach the caller.
            if (ep == null) throw new IOException("no address for " + host + ":" + port);
            using (TcpClient tcp = new TcpClient())
            {
                // Both timeouts are in milliseconds, so a caster that stays silent makes ReadLine
                // throw after 10 s instead of blocking forever.
                tcp.ReceiveTimeout = 10000;
                tcp.SendTimeout = 10000;
                tcp.Connect(ep);
                NetworkStream ns = tcp.GetStream();
                // An empty mount point gives "GET / HTTP/1.0", which is the source table request.
                // Credentials go in only when user is non-empty.
                byte[] req = Encoding.ASCII.GetBytes(NTRIPclient.Request("", host, user, password));
                ns.Write(req, 0, req.Length);
                StreamReader sr = new StreamReader(ns, Encoding.ASCII);
                string first = sr.ReadLine();
                // Any other answer, such as ICY 200 from a mount point or a 401, yields null
                // rather than an empty table.
                if (first == null || !first.StartsWith("SOURCETABLE 200")) return null;
                SourceTable table = new SourceTable();
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Reading also stops when the caster closes the connection, because ReadLine
                    // then returns null.
                    if (line.StartsWith("ENDSOURCETABLE")) break;
                    // Lines whose first field is neither STR nor CAS, and records with too few
                    // fields, are skipped without error.
                    string[] f = line.Split(';');
                    // STR needs at least 12 fields (indices 0 to 11). Generator sits at index 13,
                    // so it is read only when there are 14 or more.
                    if (f[0] == "STR" && f.Length >= 12)
                    {
                        SourceTable.NTRIPDataStream s = new SourceTable.NTRIPDataStream();
                        s.MountPoint = f[1];
                        s.NetWork = f[7];
                        s.Country = f[8];
                        s.Latitude = Num(f[9]);
                        s.Longitude = Num(f[10]);
                        int nmea;
                        // An empty or non-numeric NMEA field leaves nmea at 0.
                        int.TryParse(f[11], out nmea);
                        s.NMEA = nmea;
                        if (f.Length > 13) s.Generator = f[13];
                        table.DataStreams.Add(s);
                    }
                    else if (f[0] == "CAS" && f.Length >= 10)
                    {
                        SourceTable.NTRIPCaster c = new SourceTable.NTRIPCaster();
                        c.Host.Address = f[1];
                        c.Host.Port = f[2];
                        c.Identifier = f[3];
                        c.Operator = f[4];
                        // Only the exact text "1" counts as true. Any other value, "0" included,
                        // is false.
                        c.NMEA = f[5] == "1";
                        c.Country = f[6];
                        c.Latitude = Num(f[7]);
                        c.Longitude = Num(f[8]);
                        c.FallbackHost.Address = f[9];
                        // The fallback port is optional: with exactly 10 fields it keeps whatever
                        // value the new NTRIPCaster gave it.
                        if (f.Length > 10) c.FallbackHost.Port = f[10];
                        table.Casters.Add(c);
                    }
                }
                return table;
            }
        }

        /// <summary>
        /// Parses with the invariant culture, so "52.5" reads as 52.5 even where the decimal
        /// separator is a comma. Empty or bad text gives 0.
        /// </summary>
        static double Num(string s)
        {
            double v;
            double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
            return v;
        }
    }

    /// <summary>
    /// A caster's host and port; IPTarget is the endpoint they resolve to, null if none.
    /// </summary>
    public class CasterHost
    {
        public string Host;
        public string Port;

        public CasterHost(string host, string port)
        {
            Host = host;
            Port = port;
        }

        /// <summary>
        /// Resolved again on every read, so each call may do a DNS lookup. Example: Port "2101"
        /// gives 2101, while "0", "70000" or "abc" give null before any lookup.
        /// </summary>
        public IPEndPoint IPTarget
        {
            get
            {
                int p;
                if (!int.TryParse(Port, out p) || p <= 0 || p > 65535) return null;
                IPAddress ip;
                if (IPAddress.TryParse(Host, out ip)) return new IPEndPoint(ip, p);
                try
                {
                    foreach (IPAddress a in Dns.GetHostAddresses(Host))
                    {
                        // Only the first IPv4 address is taken. A host with only IPv6 addresses
                        // yields null.
                        if (a.AddressFamily == AddressFamily.InterNetwork) return new IPEndPoint(a, p);
                    }
                }
                catch
                {
                }
                // Also reached when DNS throws, because the empty catch turns every lookup failure
                // into "no address".
                return null;
            }
        }
    }

    /// <summary>
    /// An NTRIP 1 client of one mount point: connects with the account (Basic authorisation),
    /// passes the stream's bytes on through Data, sends GGA positions and counts bytes. Error
    /// holds why a connection failed or ended ("" while there is none).
    /// </summary>
    public class NTRIPclient
    {
        public delegate void DataHandler(byte[] data, int count);
        public event DataHandler Data;

        TcpClient tcp;
        NetworkStream stream;
        Thread reader;
        volatile bool connected;
        /// <summary>
        /// Written only by the reader thread. Other threads read it through BytesIn without a lock.
        /// </summary>
        int bytesin;

        public string Error = "";

        public bool Connected
        {
            get { return connected; }
        }

        public int BytesIn
        {
            get { return bytesin; }
        }

        /// <summary>
        /// Builds the HTTP/1.0 request ending in a blank line. The Basic credentials are Base64 of
        /// "user:password" in ASCII; for example, user "a" and password "b" become "YTpi".
        /// </summary>
        public static string Request(string mountpoint, string host, string user, string password)
        {
            string r = "GET /" + mountpoint + " HTTP/1.0\r\nHost: " + host + "\r\nUser-Agent: NTRIP penmap\r\nAccept: */*\r\n";
            if (!string.IsNullOrEmpty(user))
            {
                r += "Authorization: Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(user + ":" + password)) + "\r\n";
            }
            return r + "\r\n";
        }

        /// <summary>
        /// Connects to the mount point; false (with Error) when the caster cannot be reached, or
        /// answers other than "ICY 200 OK" (e.g. 401 for a wrong password).
        /// </summary>
        public bool Connect(GPS_NTRIP_params p)
        {
            // Cleared first, so after a successful connect Error stays "" until the reader or
            // SendGGA records a failure.
            Error = "";
            IPEndPoint ep = new CasterHost(p.Caster, p.Port).IPTarget;
            if (ep == null)
            {
                Error = "no address for " + p.Caster + ":" + p.Port;
                return false;
            }
            try
            {
                tcp = new TcpClient();
                tcp.ReceiveTimeout = 10000;
                tcp.SendTimeout = 10000;
                tcp.Connect(ep);
                stream = tcp.GetStream();
                byte[] req = Encoding.ASCII.GetBytes(Request(p.MountPoint, p.Caster, p.User, p.Password));
                stream.Write(req, 0, req.Length);
                string status = ReadStatusLine();
                // Mount points answer with the NTRIP 1 "ICY 200" line, but casters that answer as
                // a plain HTTP 200 are accepted too.
                if (status == null || !(status.StartsWith("ICY 200") || status.StartsWith("HTTP/1.0 200") || status.StartsWith("HTTP/1.1 200")))
                {
                    // The caster's own status line, such as "HTTP/1.0 401 Unauthorized", becomes
                    // the error text.
                    Error = (status == null || status.Length == 0) ? "no answer" : status;
                    Close();
                    return false;
                }
                // An ICY answer is followed directly by stream data. An HTTP answer has header
                // lines that must be consumed first, or they would reach Data as stream bytes.
                if (status.StartsWith("HTTP")) SkipHeaders();
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                Close();
                return false;
            }
            // Set before the thread starts, because ReadLoop exits at once while connected is
            // false.
            connected = true;
            reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Name = "NTRIP";
            reader.Start();
            return true;
        }

        /// <summary>
        /// Reads byte by byte instead of through a StreamReader, whose buffering would swallow
        /// stream bytes that follow the header. Drops CR and stops at LF. Returns null only when
        /// the stream ends before any character.
        /// </summary>
        string ReadStatusLine()
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n') break;
                if (b != '\r') sb.Append((char)b);
            }
            return (b < 0 && sb.Length == 0) ? null : sb.ToString();
        }

        void SkipHeaders()
        {
            string h;
            // Stops at the first empty line, which ends the HTTP header, or when the stream ends.
            while ((h = ReadStatusLine()) != null && h.Length > 0)
            {
            }
        }

        void ReadLoop()
        {
            byte[] buf = new byte[4096];
            try
            {
                // Zero means no receive timeout, so a quiet stream no longer throws after the 10 s
                // set during the handshake.
                tcp.ReceiveTimeout = 0;
                while (connected)
                {
                    int n = stream.Read(buf, 0, buf.Length);
                    if (n <= 0)
                    {
                        if (connected) Error = "stream ended";
                        break;
                    }
                    bytesin += n;
                    DataHandler h = Data;
                    // Data runs on the reader thread and gets the same buffer every time. A
                    // handler must copy the first count bytes before returning, because the next
                    // Read overwrites them.
                    if (h != null) h(buf, n);
                }
            }
            catch (Exception ex)
            {
                // After Close has cleared connected, the exception from the closed socket is not
                // recorded, so Error keeps any earlier message.
                if (connected) Error = ex.Message;
            }
            // Also cleared when the caster ends the stream, so Connected turns false without Close
            // being called.
            connected = false;
        }

        /// <summary>
        /// Sends a GGA sentence (the rover's position) to the caster; false when not connected.
        /// </summary>
        public bool SendGGA(string gga)
        {
            // The caller supplies the whole sentence, including its line ending. It is written
            // unchanged as ASCII.
            if (!connected) return false;
            try
            {
                byte[] b = Encoding.ASCII.GetBytes(gga);
                stream.Write(b, 0, b.Length);
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return false;
            }
        }

        public void Close()
        {
            // Cleared before closing the socket, so the exception this causes in the reader's
            // blocked Read is treated as a deliberate close.
            connected = false;
            try { if (tcp != null) tcp.Close(); }
            catch { }
            // Joining its own thread would deadlock, so a Close made from a Data handler skips the
            // wait. Otherwise it waits at most 2 s.
            if (reader != null && reader != Thread.CurrentThread) reader.Join(2000);
            reader = null;
        }
    }
}
