using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace penmapcore.net
{
    /// <summary>
    /// A line link to an instrument on a serial port. A port that has no modem lines (a
    /// pseudo-terminal, where Mono's SerialPort fails to set DTR) is opened as a plain device
    /// file instead. Lines are read by a thread of the link, so a read can wait a bounded time.
    /// A device file link stays open for the next user of the same port once it is closed: a
    /// read blocked on a device file can't be ended.
    /// </summary>
    public class SerialLink
    {
        static readonly System.Collections.Generic.Dictionary<string, SerialLink> devicelinks = new System.Collections.Generic.Dictionary<string, SerialLink>();

        SerialPort port;
        Stream stream;
        Stream output;
        Thread reader;
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        volatile bool open;

        /// <summary>
        /// Opens the port; null when it can't be opened.
        /// </summary>
        public static SerialLink Open(string name, int baud, Parity parity, int databits, StopBits stopbits, Handshake handshake)
        {
            if (name == null || name.Length == 0) return null;
            lock (devicelinks)
            {
                SerialLink d;
                if (devicelinks.TryGetValue(name, out d) && d.open) return d;
            }
            SerialLink l = new SerialLink();
            try
            {
                l.port = new SerialPort(name, baud, parity, databits, stopbits);
                l.port.Handshake = handshake;
                l.port.Open();
                l.stream = l.output = l.port.BaseStream;
            }
            catch (Exception)
            {
                l.port = null;
                try
                {
                    // A FileStream is not safe to read and write from two threads: one for each way.
                    l.stream = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                    l.output = new FileStream(name, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                }
                catch (Exception)
                {
                    return null;
                }
                lock (devicelinks)
                {
                    devicelinks[name] = l;
                }
            }
            l.open = true;
            l.reader = new Thread(l.ReadLines);
            l.reader.IsBackground = true;
            l.reader.Start();
            return l;
        }

        /// <summary>
        /// The ports a link can be opened on: the system's serial ports and the pseudo-terminals
        /// (/dev/pts/N, where the stand-in devices of stubs/ are).
        /// </summary>
        public static string[] PortNames()
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>(SerialPort.GetPortNames());
            if (Directory.Exists("/dev/pts"))
            {
                foreach (string f in Directory.GetFiles("/dev/pts"))
                {
                    int n;
                    if (int.TryParse(Path.GetFileName(f), out n)) names.Add(f);
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// While set, the bytes read go to it as they come (a correction stream) and make no lines.
        /// </summary>
        public NTRIPclient.DataHandler Data;

        public bool IsOpen
        {
            get { return open; }
        }

        void ReadLines()
        {
            StringBuilder sb = new StringBuilder();
            byte[] buf = new byte[256];
            try
            {
                while (open)
                {
                    int n = stream.Read(buf, 0, buf.Length);
                    if (n <= 0) break;
                    NTRIPclient.DataHandler d = Data;
                    if (d != null)
                    {
                        d(buf, n);
                        continue;
                    }
                    for (int i = 0; i < n; i++)
                    {
                        char c = (char)buf[i];
                        if (c == '\n')
                        {
                            lines.Add(sb.ToString().Trim());
                            sb.Length = 0;
                        }
                        else
                        {
                            sb.Append(c);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            open = false;
        }

        /// <summary>
        /// Drops the lines that came before.
        /// </summary>
        public void Discard()
        {
            string s;
            while (lines.TryTake(out s))
            {
            }
        }

        public void WriteLine(string text)
        {
            Write(Encoding.ASCII.GetBytes(text + "\r\n"));
        }

        /// <summary>
        /// Writes bytes as they are (count of them; all with -1).
        /// </summary>
        public void Write(byte[] b, int count = -1)
        {
            output.Write(b, 0, count < 0 ? b.Length : count);
            output.Flush();
        }

        /// <summary>
        /// The next line; null when none comes within the time (milliseconds).
        /// </summary>
        public string ReadLine(int timeout)
        {
            string s;
            return lines.TryTake(out s, timeout) ? s : null;
        }

        /// <summary>
        /// Sends a command and returns the fields of the answer; null when there is none.
        /// </summary>
        public string[] Ask(string command, int timeout)
        {
            try
            {
                Discard();
                WriteLine(command);
                string s = ReadLine(timeout);
                return s == null ? null : s.Split(',');
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Close()
        {
            if (port == null) return;
            open = false;
            try
            {
                port.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
