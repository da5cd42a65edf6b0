/*
 * Shows a small borderless, topmost window with a measured distance and bearing. UpdateData can be
 * called from any thread: off the UI thread it re-invokes itself through Invoke. It formats each
 * value in the global units and shows an empty label when the value is double.MinValue.
 */
using System.Drawing;
using System.Windows.Forms;
using penmapcore.net;

namespace galnevex
{
    public partial class Picker_Measure : GalsaNor.AAForm
    {
        Point lastClick = new Point(0, 0);

        public Picker_Measure()
        {
            InitializeComponent();

        }

        public Picker_Measure(int topRef, int bottomRef)
        {
            InitializeComponent();
            // Centres the window over the shell canvas and puts its bottom 4 px above topRef, e.g.
            // canvas 480 and width 180 give x 150, and topRef 400 with height 50 gives y 346.
            this.Location = new Point((global.intface.shellcanvas.Width - this.Width) / 2, (topRef - this.Height) - 4);
        }

        delegate void UpdateDataCallback(penmapcore.net.MeasureDisplay data);  

        public void UpdateData(MeasureDisplay data)
        {
            if (this.InvokeRequired)
            {
                UpdateDataCallback cb = new UpdateDataCallback(UpdateData);
                try
                {
                    // Any exception from Invoke is swallowed, so that update is dropped.
                    this.Invoke(cb, new object[] { data });
                }
                catch { }

            }
            else
            {
                string R1 = "";
                string R2 = "";

                // double.MinValue marks a missing distance, which leaves R1 empty and blanks the
                // label.
                if (data.distance > double.MinValue)
                {
                    primitives.DisplayDistance(data.distance, out R1, global.distanceunit);
                    R1 += " " + primitives.getunitsShort(global.distanceunit);
                }
                if (data.bearing > double.MinValue)
                {
                    // The bearing arrives in radians and is turned into degrees before formatting.
                    primitives.DisplayAngleHigh(primitives.RadiansToDegrees(data.bearing),
                        ref R2, global.angleunit);
                    R2 += " " + primitives.getunitsShort(global.angleunit);
                }
                this.LL_DistanceVal.Text = R1;
                this.LL_BearingVal.Text = R2;
                
                // Raises the window on every update so it stays above other windows.
                this.TopMost = true;
                this.BringToFront();
            }
        }





    }
}
