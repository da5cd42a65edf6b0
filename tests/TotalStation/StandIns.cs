using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests.TotalStation
{
    /// <summary>
    /// Starts stand-in instruments (stubs/TotalStation/ts_standin.py behind socat pseudo-terminals)
    /// with settings given as JSON, and stops them on Dispose.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        /// <summary>
        /// Every socat process started by Start, kept so Dispose can kill each one.
        /// </summary>
        readonly List<Process> procs = new List<Process>();
        public readonly string Dir;

        public StandIns()
        {
            // Eight hex characters of a new GUID keep each instance's directory apart from other
            // runs.
            Dir = Path.Combine(Path.GetTempPath(), "penmap-ts-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Dir);
        }

        /// <summary>
        /// Walks up from the test assembly's folder until some ancestor holds
        /// stubs/TotalStation/ts_standin.py, so the tests find the script whatever the build output
        /// depth; past the root it throws.
        /// </summary>
        static string Script()
        {
            string d = Path.GetDirectoryName(typeof(StandIns).Assembly.Location);
            while (d != null)
            {
                string s = Path.Combine(d, "stubs", "TotalStation", "ts_standin.py");
                if (File.Exists(s)) return s;
                d = Path.GetDirectoryName(d);
            }
            throw new FileNotFoundException("ts_standin.py");
        }

        /// <summary>
        /// Starts one instrument of the kind (ts, rf, sensor) as name; returns its port.
        /// </summary>
        public string Start(string kind, string name, string json)
        {
            string settings = Path.Combine(Dir, name + ".json");
            File.WriteAllText(settings, json);
            // socat creates this path as a link to the pseudo-terminal, and the script is started
            // with the kind and the settings file as its arguments.
            string link = Path.Combine(Dir, name);
            ProcessStartInfo psi = new ProcessStartInfo("socat",
                "pty,link=" + link + ",raw,echo=0 \"EXEC:python3 " + Script() + " " + kind + " " + settings + "\"");
            psi.UseShellExecute = false;
            procs.Add(Process.Start(psi));
            Stopwatch sw = Stopwatch.StartNew();
            while (!File.Exists(link) && sw.ElapsedMilliseconds < 5000) Thread.Sleep(50);
            // Waits up to 5 s, polling every 50 ms, for the link to appear, then allows a further
            // 200 ms before the port is handed out.
            Thread.Sleep(200);
            if (!File.Exists(link)) throw new TimeoutException("stand-in " + name + " did not start");
            return link;
        }

        public void Dispose()
        {
            // Failures are swallowed per process, so one dead or already-reaped process does not
            // stop the rest from being killed or the directory from being deleted.
            foreach (Process p in procs)
            {
                try
                {
                    if (!p.HasExited) p.Kill();
                    p.WaitForExit(2000);
                }
                catch (Exception)
                {
                }
            }
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
