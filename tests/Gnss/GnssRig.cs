using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using galnevex;
using PEFolders;
using penmapcore.net;

namespace Tests.Gnss
{
    /// <summary>
    /// The stand-ins (stubs/GnssReceiver on a socat pseudo-terminal, stubs/NtripCaster on
    /// 127.0.0.1) and the main window as StartUp.Main makes it (passed the first-use wizard, which
    /// shows on every start without a licence key), with the receiver settings pointing at the
    /// stand-in. Modal dialogs are answered by handlers of their form type.
    /// Everything it changes is put back on Dispose.
    /// </summary>
    class GnssRig : IDisposable
    {
        public static readonly string Root = FindRoot();

        /// <summary>
        /// WGS84 latitude and longitude (degrees) as UTM easting and northing in the zone of the
        /// longitude (northings of the south carrying the 10 000 km false northing), height kept.
        /// </summary>
        public static coord ToGrid(double lat, double lon, double alt)
        {
            // the survey's coordinate system follows the zone (the background map is placed by it)
            if (global.intface != null) global.intface.CoordinateSystem.SetUTMZone((int)Math.Floor((lon + 180.0) / 6.0) + 1, lat < 0);
            // a system with none chosen: UTM on WGS84 in the zone of this (its first) position
            CoordinateSystem utm = new CoordinateSystem();
            utm.System = null;
            return utm.CoordFromWGS84(new earthcoord(lat, lon, alt));
        }

        public readonly string Link = "/tmp/penmap_gnss_" + Process.GetCurrentProcess().Id;
        public readonly string Report = "/tmp/penmap_gnss_report_" + Process.GetCurrentProcess().Id;
        public readonly int CasterPort = 20000 + Process.GetCurrentProcess().Id % 20000;
        public MainWindow Window;
        public Process Receiver;
        public Process Caster;
        public readonly List<string> CasterLog = new List<string>();
        readonly string settingsfile;
        readonly string langfile = PE_folders.Folder_Settings + "\\lang.txt";
        readonly bool madelang;
        readonly string configfile = config.FileName;
        readonly string configsaved;
        readonly Dictionary<string, Action<Form>> answers = new Dictionary<string, Action<Form>>();
        readonly System.Windows.Forms.Timer modaltimer = new System.Windows.Forms.Timer();
        System.Threading.Timer watchdog;
        public readonly List<string> Left = new List<string>();
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly double green = global.gpsmaxrms_green, epochs = global.gpscoll_ave_epochs, cont = global.gpscoll_cont_interval;
        readonly int collmode = global.gpscoll_mode;
        readonly double pole = global.RoverPoleHeight;
        // The point manager keeps its filter between openings (RTX init opens it on the GNSS points).
        readonly int ptmanmode = PointManGlobal.PtMan_Mode;
        // Pickers still open when the window goes keep their autosave inhibit.
        readonly int inhibit = global.AutoSaveInhibitCounter;

        static string FindRoot()
        {
            string d = Path.GetDirectoryName(typeof(GnssRig).Assembly.Location);
            while (d.Length > 1 && !Directory.Exists(Path.Combine(d, "stubs/GnssReceiver"))) d = Path.GetDirectoryName(d);
            return d;
        }

        /// <param name="settings">lines added to the stand-in receiver's settings</param>
        public GnssRig(bool window, bool caster, string settings = "")
        {
            settingsfile = Path.GetTempFileName();
            File.WriteAllText(settingsfile, File.ReadAllText(Path.Combine(Root, "stubs/GnssReceiver/receiver.txt")) + "report = " + Report + "\n" + settings);
            Receiver = Start("socat", "pty,link=" + Link + ",raw,echo=0 EXEC:\"python3 " + Root + "/stubs/GnssReceiver/gnss_receiver.py " + settingsfile + "\"");
            Wait(() => File.Exists(Link), 5000);
            if (caster)
            {
                Caster = Start("python3", "-u " + Root + "/stubs/NtripCaster/ntrip_caster.py " + CasterPort + " STANDIN user pass");
                Caster.OutputDataReceived += delegate (object s, DataReceivedEventArgs e) { if (e.Data != null) lock (CasterLog) CasterLog.Add(e.Data); };
                Caster.BeginOutputReadLine();
                Wait(() => CasterLogHas("listening"), 5000);
            }
            if (!window) return;
            Directory.CreateDirectory(PE_folders.Folder_Settings);
            configsaved = File.Exists(configfile) ? File.ReadAllText(configfile) : null;
            madelang = !File.Exists(langfile);
            if (madelang) File.WriteAllText(langfile, "English.txt\r\n");
            using (new FirstUse())
            {
                Window = new MainWindow(new string[0]);
            }
            Window.Show();
            modaltimer.Interval = 150;
            modaltimer.Tick += delegate { AnswerModal(); };
            modaltimer.Start();
            // Bounds every wait on a dialog: one left open after 60 s is cancelled (and named).
            watchdog = new System.Threading.Timer(delegate
            {
                try
                {
                    Window.BeginInvoke((MethodInvoker)delegate
                    {
                        foreach (Form f in new List<Form>(EnumerateForms()))
                        {
                            if (f != Window && f.Modal)
                            {
                                string texts = "";
                                foreach (Control c in f.Controls) texts += " " + c.Text;
                                Left.Add(f.GetType().Name + ":" + f.Text + texts);
                                f.DialogResult = DialogResult.Cancel;
                            }
                        }
                    });
                }
                catch { }
            }, null, 60000, 5000);
            Pump(500);
        }

        static Process Start(string exe, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(exe, args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            return Process.Start(psi);
        }

        public bool CasterLogHas(string text)
        {
            lock (CasterLog) return CasterLog.Exists(l => l.StartsWith(text));
        }

        /// <summary>
        /// Answers the next dialog of type T with the handler (once per dialog).
        /// </summary>
        public void Answer<T>(Action<T> handler) where T : Form
        {
            answers[typeof(T).Name] = f => handler((T)f);
        }

        public void AnswerNamed(string typename, Action<Form> handler)
        {
            answers[typename] = handler;
        }

        /// <summary>
        /// Answers the next message box with OK.
        /// </summary>
        public void AnswerMessageBox()
        {
            answers["MessageBoxForm"] = f => f.DialogResult = DialogResult.OK;
        }

        void AnswerModal()
        {
            foreach (Form f in new List<Form>(EnumerateForms()))
            {
                Action<Form> a;
                if (f.Visible && !answered.Contains(f) && answers.TryGetValue(f.GetType().Name, out a))
                {
                    answered.Add(f);
                    answers.Remove(f.GetType().Name);
                    // Answered from the message loop, so that a dialog it opens is answered too.
                    f.BeginInvoke((MethodInvoker)delegate { a(f); });
                    return;
                }
            }
        }

        static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public void Pump(int ms)
        {
            Wait(() => false, ms);
        }

        /// <summary>
        /// Pumps the window's messages until cond holds or ms have passed.
        /// </summary>
        public static bool Wait(Func<bool> cond, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (cond()) return true;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return cond();
        }

        /// <summary>
        /// Calls a (private) method of the main window as its button would.
        /// </summary>
        public object Call(string method, params object[] args)
        {
            return Reflect.Call(Window, method, args);
        }

        public intaface Core
        {
            get { return global.intface; }
        }

        /// <summary>
        /// The receiver settings as the receiver form leaves them: a serial NMEA receiver on the
        /// stand-in's port.
        /// </summary>
        public void UseStandIn()
        {
            global.gps7_manu = gpsmanufacturer.GENERIC_NMEA;
            global.gps7_model = gpsmodel.GenericNMEA;
            global.gps7_portname = Link;
            global.gps7_baud = baudratemodes._9600;
            Core.SetGPSdevice(global.gps7_manu, global.gps7_model, global.gps7_portname, new comparams(), new BrimetoPrecisionSDKparams(), 4);
        }

        /// <summary>
        /// Starts the receiver as the GPS button does past its licence check (TURN_GPS_ON refuses
        /// without a key) and waits for the stand-in's first fix.
        /// </summary>
        public void TurnOnGPS()
        {
            Call("TurnOnGPS", false);
            Wait(() => Core.gpsunit.HasValidPosition(), 8000);
        }

        public void Dispose()
        {
            modaltimer.Stop();
            if (watchdog != null) watchdog.Dispose();
            if (Window != null)
            {
                try
                {
                    if (Core != null && Core.gpsunit != null) Core.gpsunit.StopGPS();
                }
                catch { }
                foreach (Form f in new List<Form>(EnumerateForms())) if (f != Window) f.Dispose();
                Window.Dispose();
                if (madelang) File.Delete(langfile);
                if (configsaved != null) File.WriteAllText(configfile, configsaved);
                else File.Delete(configfile);
            }
            foreach (Process p in new Process[] { Receiver, Caster })
            {
                if (p == null) continue;
                try { if (!p.HasExited) p.Kill(); } catch { }
                p.WaitForExit(3000);
            }
            File.Delete(settingsfile);
            File.Delete(Report);
            File.Delete(Link);   // socat, killed, leaves its link
            global.gpsmaxrms_green = green;
            global.gpscoll_ave_epochs = epochs;
            global.gpscoll_cont_interval = cont;
            global.gpscoll_mode = collmode;
            global.RoverPoleHeight = pole;
            PointManGlobal.PtMan_Mode = ptmanmode;
            global.AutoSaveInhibitCounter = inhibit;
            global.gps7_manu = gpsmanufacturer.none;
            global.gps7_model = gpsmodel.NoGPS;
            global.gps7_portname = "";
        }
    }
}
