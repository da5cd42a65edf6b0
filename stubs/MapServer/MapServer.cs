// Stand-in of a map tile server and an OGC WMS GetMap server on 127.0.0.1, for the map control of
// Solvarix.MapView. Each answer is a PNG made from the request: white, with a border, the image
// size and the tile's zoom/x/y (path .../{zoom}/{x}/{y}.png) or the BBOX of a GetMap request drawn
// on it. Any path prefix (e.g. the {SERVER} letter) is allowed. Other requests get 404.
// Run alone: mono MapServer.exe [port]   (stops on Enter)
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MapServerStub
{
    public class MapServer : IDisposable
    {
        private HttpListener listener = new HttpListener();
        private Thread thread;

        public int Port { get; private set; }

        /// <summary>
        /// Path and query of every request, in order.
        /// </summary>
        public List<string> Requests = new List<string>();

        /// <summary>
        /// Starts the server on the given port, or on a free one for 0.
        /// </summary>
        public MapServer(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(ctx);
                }
                catch (Exception)
                {
                }
                finally
                {
                    ctx.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            Uri url = ctx.Request.Url;
            lock (Requests) Requests.Add(url.PathAndQuery);
            var q = System.Web.HttpUtility.ParseQueryString(url.Query);
            string[] seg = url.AbsolutePath.Trim('/').Split('/');
            int width = 256, height = 256;
            string text;
            if (string.Equals(q["REQUEST"], "GetMap", StringComparison.OrdinalIgnoreCase) && q["BBOX"] != null)
            {
                width = int.Parse(q["WIDTH"] ?? "256");
                height = int.Parse(q["HEIGHT"] ?? "256");
                text = (q["SRS"] ?? q["CRS"]) + "\n" + q["BBOX"].Replace(",", "\n");
            }
            else if (seg.Length >= 3 && seg[seg.Length - 1].EndsWith(".png"))
            {
                int z = int.Parse(seg[seg.Length - 3]);
                int x = int.Parse(seg[seg.Length - 2]);
                int y = int.Parse(Path.GetFileNameWithoutExtension(seg[seg.Length - 1]));
                if (z < 0 || x < 0 || y < 0 || x >= (1 << z) || y >= (1 << z))
                {
                    ctx.Response.StatusCode = 404;
                    return;
                }
                text = z + "/" + x + "/" + y;
            }
            else
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            byte[] png = Draw(width, height, text + "\n" + width + "x" + height);
            ctx.Response.ContentType = "image/png";
            ctx.Response.ContentLength64 = png.Length;
            ctx.Response.OutputStream.Write(png, 0, png.Length);
        }

        private static byte[] Draw(int width, int height, string text)
        {
            using (Bitmap bmp = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.DarkGray, 0, 0, width - 1, height - 1);
                g.DrawString(text, font, Brushes.Black, 4, 4);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public void Dispose()
        {
            if (!listener.IsListening) return;
            listener.Close();
            thread.Join(5000);
        }

        public static void Main(string[] args)
        {
            using (MapServer server = new MapServer(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine("Map server on " + server.BaseUrl + " (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
