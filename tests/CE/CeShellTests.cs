/*
 * Tests the GalsaNor and PEFolders code against a real screen and file system. ShowForm puts a
 * form on screen and ScreenPixel reads back one pixel of it, so each drawing test paints or
 * captures and then compares colors by ARGB value. The remaining tests compare the battery
 * percentage from two entry points and check free disk space and folder paths against DriveInfo
 * and the HOME variable.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GalsaNor;
using PEFolders;
using Xunit;

namespace Tests.CE
{
    /// <summary>
    /// The jobs that rest on the Windows CE stand-ins: drawing through the control DC helpers,
    /// screen capture, and the coredll calls of PE_folders (stubs/coredll).
    /// </summary>
    public class CeShellTests
    {
        /// <summary>Gives the X server time to show what was drawn (no message is handled), then reads one screen pixel.</summary>
        internal static Color ScreenPixel(Control c, int x, int y)
        {
            // The wait is needed because no message is handled here; without it the copy could
            // read the screen before the drawing shows.
            Thread.Sleep(200);
            // CopyFromScreen works in screen coordinates, so the control-relative point is
            // converted first.
            Point p = c.PointToScreen(new Point(x, y));
            using (Bitmap b = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(b)) g.CopyFromScreen(p, Point.Empty, new Size(1, 1));
                return b.GetPixel(0, 0);
            }
        }

        /// <summary>
        /// Shows a 240x160 client area at (20,20). DoEvents, a 200 ms sleep and DoEvents again let
        /// the show and paint messages run before callers read the screen.
        /// </summary>
        internal static Form ShowForm(Color back)
        {
            Form f = new Form();
            f.StartPosition = FormStartPosition.Manual;
            f.Location = new Point(20, 20);
            f.ClientSize = new Size(240, 160);
            f.BackColor = back;
            f.Show();
            Application.DoEvents();
            Thread.Sleep(200);
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void RefreshQuick_paints_the_buffer_onto_the_shown_panel()
        {
            using (Form f = ShowForm(Color.White))
            {
                SOL_MainPanel panel = new SOL_MainPanel();
                panel.Bounds = new Rectangle(30, 25, 200, 120);
                f.Controls.Add(panel);
                Application.DoEvents();
                Thread.Sleep(200);
                Application.DoEvents();
                // Only the buffer changes: no paint message is handled before the screen is read.
                panel.bitmapgraphics.Clear(Color.FromArgb(200, 30, 40));
                // RefreshQuick(false) alone must put the cleared buffer on screen, so pixel (2,2)
                // of the panel should read back as (200,30,40).
                panel.RefreshQuick(false);
                Color c = ScreenPixel(panel, 2, 2);
                Assert.Equal(Color.FromArgb(200, 30, 40).ToArgb(), c.ToArgb());
            }
        }

        [Fact]
        public void ScreenCapture_writes_a_bitmap_of_the_shown_form()
        {
            using (Form f = ShowForm(Color.FromArgb(10, 120, 200)))
            {
                string file = Path.Combine(Path.GetTempPath(), "ce013_cap.bmp");
                // Removing any earlier file makes sure the bitmap loaded below is the one
                // ScreenCapture wrote.
                File.Delete(file);
                Bitmap returned = new Tools().ScreenCapture(file, f.Handle, new Rectangle(0, 0, 100, 50));
                Assert.NotNull(returned);
                using (Bitmap saved = new Bitmap(file))
                {
                    Assert.Equal(new Size(100, 50), saved.Size);
                    // Pixel (50,25) is the middle of the 100x50 capture, inside the form's client
                    // area, so it should carry the form's background color.
                    Assert.Equal(Color.FromArgb(10, 120, 200).ToArgb(), saved.GetPixel(50, 25).ToArgb());
                }
                returned.Dispose();
                File.Delete(file);
            }
        }

        [Fact]
        public void ControlSnapshot_copies_the_pixels_of_the_shown_control()
        {
            using (Form f = ShowForm(Color.FromArgb(10, 120, 200)))
            using (Graphics gx = f.CreateGraphics())
            using (Bitmap b = new Tools().ControlSnapshot(gx, f.RectangleToScreen(new Rectangle(0, 0, 100, 50))))
            {
                Assert.Equal(Color.FromArgb(10, 120, 200).ToArgb(), b.GetPixel(50, 25).ToArgb());
                gx.Clear(Color.White);
            }
        }

        [Fact]
        public void Battery_left_is_the_main_batterys_percentage()
        {
            // The type is found by name in the assembly of Tools and its static method is invoked
            // with no arguments; the boxed result is unboxed as byte before widening to int.
            object left = typeof(Tools).Assembly.GetType("GalsaNor.TRIK_Unmanaged").GetMethod("GetBatteryLeftPercentage").Invoke(null, null);
            Assert.Equal(new Tools().GetBatteryPercent(), (int)(byte)left);
        }

        [Fact]
        public void PE_folders_reads_free_space_and_special_folders_through_coredll()
        {
            string dir = Path.GetTempPath();
            ulong free, total, totalfree;
            // The path is passed with backslashes, and a nonzero return means the call succeeded.
            Assert.NotEqual(0, PE_folders.GetDiskFreeSpaceEx(dir.Replace('/', '\\'), out free, out total, out totalfree));
            long expected = new DriveInfo(dir).AvailableFreeSpace;
            // Free space may change between the two reads, so a gap of up to 1% of the total is
            // allowed; for a 200 GB disk that is 2 GB.
            Assert.True(Math.Abs((double)free - expected) < 0.01 * total, free + " against " + expected);
            Assert.True(total >= totalfree && totalfree >= free);

            string home = Environment.GetEnvironmentVariable("HOME");
            Assert.Equal(home, CEFolders.getPath(CEFolders.CSIDL_PERSONAL));
            Assert.Equal(home + "/.local/lib", PE_folders.Folder_Programs);
            Assert.Equal(home + "/.local/lib\\Common files", CEFolders.getCommonPath());
            // An unknown folder id gives an empty string rather than null.
            Assert.Equal("", CEFolders.getPath(0x7777));
        }
    }
}
