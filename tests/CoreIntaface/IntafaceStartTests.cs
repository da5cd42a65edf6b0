/*
 * Starts a real intaface on a shown WinForms form and checks that it registers itself and its
 * store in global, begins with an empty survey, and paints what the store holds onto the canvas
 * bitmap. The drawing test adds nodes and an area directly through st.WRAP, fits the view with
 * zoomlimits, calls RedrawMap and samples pixels. A second test covers the serial file and the
 * demo day count when there is no licence key.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;
using PEFolders;
using Xunit;

namespace Tests.CoreIntaface
{
    public class IntafaceStartTests
    {
        [Fact]
        public void NewIntafaceOnAFormStartsAnEmptySurveyAndDrawsWhatTheStoreHolds()
        {
            using (Form form = new Form())
            {
                SOL_MainPanel canvas = new SOL_MainPanel();
                canvas.BackColor = Color.White;
                Panel strip = new Panel();
                form.ClientSize = new Size(240, 240);
                form.Controls.Add(strip);
                form.Controls.Add(canvas);
                // The canvas is 200 by 200 pixels, so its centre pixel is (100,100).
                canvas.Bounds = new Rectangle(0, 40, 200, 200);
                List<M_buttonbarfunc> latched = new List<M_buttonbarfunc>();

                // The SizeF of 144 on each side shows up below as a Height multiplier of 1.5.
                intaface iface = new intaface(form, canvas, strip, new SizeF(144f, 144f));
                // Only latched presses are recorded, so the list ends up holding just the one
                // press sent below.
                iface.LatchButton_Event += (s, e) => { if (e.Latch) latched.Add(e.ID); };
                form.Show();
                iface.firstload();

                Assert.Same(iface, global.intface);
                Assert.Same(iface.st, global.thestore);
                Assert.Equal(1.5f, iface.multipliers.Height);
                Assert.Equal(0, iface.st.WRAP.NODE_Count);
                // Before anything is added, the centre of the canvas is plain background.
                Assert.Equal(Color.White.ToArgb(), canvas.bitmap.GetPixel(100, 100).ToArgb());

                // A square area of 10 m with a free point at its centre: the view fits the square.
                int a = iface.st.WRAP.NODE_Add(new coord(0, 0, 0), false);
                iface.st.WRAP.NODE_Add(new coord(10, 0, 0), false);
                iface.st.WRAP.NODE_Add(new coord(10, 10, 0), false);
                iface.st.WRAP.NODE_Add(new coord(0, 10, 0), false);
                graphics area = new graphics();
                area.id = graphic.area;
                area.nodes.AddRange(new int[] { a, a + 1, a + 2, a + 3 });
                iface.st.WRAP.GFX_Add(area);
                iface.st.Addfreenode(new coord(5, 5, 0), false);
                // zoomlimits fits the view to the 10 m square. The free point at the square's
                // centre is then expected at the canvas centre, drawn red.
                iface.zoomlimits();
                iface.RedrawMap(RedrawMapMode.full, 0);

                Bitmap b = canvas.bitmap;
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(100, 100).ToArgb());
                // (70,130) lies inside the square and shows the area's fill. (3,3) lies outside
                // and stays white.
                Assert.Equal(Color.FromArgb(200, 230, 200).ToArgb(), b.GetPixel(70, 130).ToArgb());
                Assert.Equal(Color.White.ToArgb(), b.GetPixel(3, 3).ToArgb());

                iface.SendLatchButton(M_buttonbarfunc.enter, true);
                Assert.Equal(new List<M_buttonbarfunc> { M_buttonbarfunc.enter }, latched);
            }
        }

        [Fact]
        public void WithNoLicenceKeyThereIsNoModelThoughTheDemoDaysCountFromTheSerialFile()
        {
            Directory.CreateDirectory(PE_folders.Folder_Settings);
            string serial = intaface.SerialFileName;
            Assert.False(File.Exists(serial));
            // With no serial file, loadserialfile gives an empty list.
            Assert.Empty(intaface.loadserialfile());
            File.WriteAllLines(serial, new string[] { "PM-1234", "", "ABCD-EFGH" });
            try
            {
                // Blank lines are dropped, and the other lines keep their order.
                Assert.Equal(new List<string> { "PM-1234", "ABCD-EFGH" }, intaface.loadserialfile());
                Assert.Equal(intaface.model.UNKNOWN, intaface.currentmodel);
                // While the serial file exists, remdemodays(30) answers the full 30. Once the file
                // is deleted it answers 0.
                Assert.Equal(30, intaface.remdemodays(30));
            }
            finally
            {
                File.Delete(serial);
            }
            Assert.Equal(0, intaface.remdemodays(30));
        }
    }
}
