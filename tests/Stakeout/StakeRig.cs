using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using galnevex;
using penmapcore.net;
using Tests.Gnss;

namespace Tests.Stakeout
{
    /// <summary>
    /// The main window as StartUp.Main makes it (behind the first-use wizard) with the GNSS
    /// stand-in (stubs/GnssReceiver) walking a track of its own: the given points, then a rest on
    /// the last one, five epochs a second, RTK fixed with 1 cm deviations. Stake-out events are
    /// recorded. STAKE_SHOTS names a folder for screenshots of the runs (none without it).
    /// </summary>
    sealed class StakeRig : IDisposable
    {
        public readonly GnssRig Gnss;
        public readonly List<StakeoutEventArgs> Events = new List<StakeoutEventArgs>();
        readonly string track = Path.GetTempFileName();

        public StakeRig(params double[][] latlonalt)
        {
            Gnss = new GnssRig(true, false);
            string s = "rate = 5\nquality = 4\nsd = 0.01\nsats = 12\nreport = " + Gnss.Report + "\n";
            for (int i = 0; i < latlonalt.Length + 60; i++)
            {
                double[] p = latlonalt[Math.Min(i, latlonalt.Length - 1)];
                s += "point = " + p[0].ToString("R") + ", " + p[1].ToString("R") + ", " + p[2].ToString("R") + "\n";
            }
            File.WriteAllText(track, s);
            // The stand-in of the rig's own settings gives way to this track's.
            try { Gnss.Receiver.Kill(); } catch { }
            Gnss.Receiver.WaitForExit(3000);
            File.Delete(Gnss.Link);
            ProcessStartInfo psi = new ProcessStartInfo("socat", "pty,link=" + Gnss.Link + ",raw,echo=0 EXEC:\"python3 " + GnssRig.Root + "/stubs/GnssReceiver/gnss_receiver.py " + track + "\"");
            psi.UseShellExecute = false;
            Gnss.Receiver = Process.Start(psi);
            GnssRig.Wait(() => File.Exists(Gnss.Link), 5000);
            // A fresh survey, the start picker put away.
            global.intface.ClearSurvey("", false);
            Picker_StartUp start = Find<Picker_StartUp>(Window);
            if (start != null)
            {
                start.Hide();
                start.Finish();
                // What the picker's handler does on its close: autosave may run again.
                global.AutoSaveInhibit_CounterChange("PickerStartup", false, 17);
            }
            Gnss.UseStandIn();
            Gnss.TurnOnGPS();
            // The GPS button collects once it shows the satellites.
            GnssRig.Wait(() => Reflect.Field<int>(Window, "satcount") == 12, 4000);
            global.gpsmaxrms_green = 0.5;
            global.gpscoll_mode = 0;
            global.RoverPoleHeight = 0;   // the track's heights are the ground's
        }

        public MainWindow Window
        {
            get { return Gnss.Window; }
        }

        public intaface Core
        {
            get { return Gnss.Core; }
        }

        /// <summary>
        /// The grid coordinate the receiver gives at that place.
        /// </summary>
        public static coord Grid(double[] p)
        {
            return GnssRig.ToGrid(p[0], p[1], p[2]);
        }

        public void Record()
        {
            Core.StakeObject.StakeOutEvent += (s, e) => { lock (Events) Events.Add(e); };
        }

        public StakeoutEventArgs Last(Func<StakeoutEventArgs, bool> cond, int ms)
        {
            StakeoutEventArgs found = null;
            GnssRig.Wait(() =>
            {
                lock (Events) found = Events.FindLast(e => cond(e));
                return found != null;
            }, ms);
            return found;
        }

        /// <summary>
        /// The visible panel of type T on the window (an info panel on the canvas).
        /// </summary>
        public T Panel<T>() where T : Control
        {
            T found = null;
            GnssRig.Wait(() => (found = Find<T>(Window)) != null, 5000);
            return found;
        }

        static T Find<T>(Control c) where T : Control
        {
            foreach (Control k in c.Controls)
            {
                if (k is T && k.Visible) return (T)k;
                T f = Find<T>(k);
                if (f != null) return f;
            }
            return null;
        }

        public void Shot(string name)
        {
            string dir = Environment.GetEnvironmentVariable("STAKE_SHOTS");
            if (string.IsNullOrEmpty(dir)) return;
            Gnss.Pump(300);
            Rectangle r = Window.Bounds;
            using (Bitmap b = new Bitmap(r.Width, r.Height))
            {
                using (Graphics g = Graphics.FromImage(b)) g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                b.Save(Path.Combine(dir, name + ".png"));
            }
        }

        public void Dispose()
        {
            Gnss.Dispose();
            File.Delete(track);
        }
    }
}
