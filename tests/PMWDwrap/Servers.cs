// Test servers on 127.0.0.1 for the PMWDwrap tests: Debian's `rclone serve webdav` and
// `python3 -m pyftpdlib`, each with a user and password over a temp folder, started on a free
// port and stopped when the tests of the class are done.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.PMWDwrap
{
    /// <summary>
    /// Start creates a fresh temp root, picks a port, launches the server process and waits until
    /// it accepts connections; Dispose kills the process and deletes the root, and xUnit disposes a
    /// class fixture once the class's tests are done.
    /// </summary>
    public abstract class LocalServer : IDisposable
    {
        public const string User = "surveyor";
        public const string Pass = "s3cret";

        private Process process;

        public string Root { get; private set; }
        public int Port { get; private set; }

        protected void Start(string fileName, Func<int, string> arguments)
        {
            // A GUID in the folder name gives every server instance a root of its own.
            Root = Path.Combine(Path.GetTempPath(), "pmwd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            // Binding to port 0 lets the OS choose a free port, and the probe is stopped at once
            // so the server can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments(Port));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            // Points rclone's config file into the temp root, which Dispose deletes along with
            // everything else.
            info.EnvironmentVariables["RCLONE_CONFIG"] = Path.Combine(Root, ".rclone.conf");
            process = Process.Start(info);
            // Output is redirected and drained by empty handlers so that a full pipe buffer cannot
            // stall the server process.
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            // Up to 100 tries 100 ms apart, about ten seconds, until a TCP connection succeeds.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, Port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // On timeout the process is killed and the root removed before the failure is thrown.
            Dispose();
            throw new InvalidOperationException(fileName + " did not start on port " + Port);
        }

        /// <summary>A new folder on the server, with files of the given names and sizes.</summary>
        public string Folder(string name, params object[] filesAndSizes)
        {
            string dir = Path.Combine(Root, name);
            Directory.CreateDirectory(dir);
            // Arguments come as name and size pairs; a trailing name without a size fails the i +
            // 1 bound and is skipped.
            for (int i = 0; i + 1 < filesAndSizes.Length; i += 2)
            {
                File.WriteAllBytes(Path.Combine(dir, (string)filesAndSizes[i]), Bytes((int)filesAndSizes[i + 1]));
            }
            return dir;
        }

        public static byte[] Bytes(int size)
        {
            byte[] data = new byte[size];
            // Seeding Random with the size makes the bytes depend only on the size, so tests
            // recompute the expected content with Bytes(n) instead of storing it.
            new Random(size).NextBytes(data);
            return data;
        }

        public void Dispose()
        {
            if (process != null && !process.HasExited)
            {
                process.Kill();
                process.WaitForExit(5000);
            }
            process = null;
            // Errors while deleting the folder are ignored.
            try { Directory.Delete(Root, true); } catch { }
        }
    }

    public class WebdavServer : LocalServer
    {
        public WebdavServer()
        {
            // --dir-cache-time 0s makes rclone reread directories on every request, so files the
            // tests write straight into Root show up at once.
            Start("rclone", port => "serve webdav \"" + Root + "\" --addr 127.0.0.1:" + port + " --user " + User + " --pass " + Pass + " --dir-cache-time 0s");
        }

        public string Url { get { return "http://127.0.0.1:" + Port; } }
    }

    public class FtpServer : LocalServer
    {
        public FtpServer()
        {
            // Uses /usr/bin/python3 when it exists and otherwise python3 from the search path.
            string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            // -w gives the user write permission, which uploads, renames and deletes need.
            Start(python, port => "-m pyftpdlib -i 127.0.0.1 -p " + port + " -u " + User + " -P " + Pass + " -d \"" + Root + "\" -w");
        }

        public string Url { get { return "ftp://127.0.0.1:" + Port; } }
    }
}
