/*
 * Drives the GPS and total station device parents with no receiver attached, and checks that a
 * total station and a tilt sensor saved to the configuration file are read back at start.
 * RecordingStrip stands in for the main window's status strip and records what the GPS parent
 * pushes to it. The second test writes the real configuration file, so it keeps the old content
 * and puts it back, or deletes the file, in its finally block.
 */
using System.IO;
using penmapcore.net;
using Xunit;

namespace Tests.CoreDevices
{
    public class DevicesTests
    {
        /// <summary>
        /// A status strip as the main window derives it: records what the receiver shows it.
        /// </summary>
        class RecordingStrip : GPS_DisplayStatBar
        {
            public int fixcalls;
            /// <summary>
            /// These starting values are ones a unit with no receiver never reports, so the asserts
            /// prove that the calls replaced them.
            /// </summary>
            public gpsquality lastfix = gpsquality.RTKFix;
            public bool lastcorr = true;

            public RecordingStrip() : base(null) { }

            protected override void show_FixType(gpsquality fixqual, int fixtype)
            {
                fixcalls++;
                lastfix = fixqual;
                // Every fix pushed to the strip must come while the parent's output quality is
                // still unknown.
                Assert.Equal(gpsquality.unknown, device.outqual);
            }

            protected override void show_CorrStatus(bool connected, float age, gpscorrmode mode)
            {
                lastcorr = connected;
            }
        }

        [Fact]
        public void ClientOfReceiverlessUnitIsShownNoFixAndStartsAnswerNotConnected()
        {
            GPS_DeviceParent gps = new GPS_DeviceParent(null);
            RecordingStrip strip = new RecordingStrip();

            // Adding a client shows it the current state at once: one fix call, no fix, and the
            // correction not connected.
            gps.AddDisplayClient(strip);
            Assert.Equal(1, strip.fixcalls);
            Assert.Equal(gpsquality.unknown, strip.lastfix);
            Assert.False(strip.lastcorr);

            // With no receiver, StartGPS fails and the parent stays stopped, yet it still pushes
            // the status once more.
            Assert.False(gps.StartGPS());
            Assert.False(gps.Running);
            Assert.Equal(2, strip.fixcalls);

            gps.RemoveDisplayClient(strip);
            // After removal the strip gets nothing, so the count stays at 2.
            gps.StartGPS();
            Assert.Equal(2, strip.fixcalls);

            TS_DeviceParent ts = new TS_DeviceParent(null, global.ts7_manu, global.ts7_model);
            ts.StartTS();
            Assert.False(ts.Running);
            // A total station that did not start gets the connect function on its button.
            Assert.Equal(M_buttonbarfunc.totstn_connect, ts.GetTSbuttonfunc(ts.Running));
        }

        [Fact]
        public void SdkTotalStationAndSensorComeBackAtStart()
        {
            string file = config.FileName;
            // null records that the file did not exist, so the finally block deletes it instead of
            // writing it back.
            string backup = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                // A total station run through the vendor SDK: only its SDK connection is saved.
                global.TrmPSDK_TS.Connection = TrmConnectionType.TCP;
                global.TrmPSDK_TS.Host = "127.0.0.1";
                global.TrmPSDK_TS.PortIP = 5018;
                global.ts7_manu = tsmanufacturer.BRIMETO;
                global.ts7_model = tsmodel.TTS5xx;
                global.savePenmapTrmTSDevice();
                global.Sensor_model = SensorModel.HT100;
                global.Sensor_RefLevel = 12.5;
                global.saveSensorDevice();

                // Clearing the in-memory values before earlyload shows that the asserted values
                // came from the file.
                global.ts7_model = tsmodel.NoTotalStation;
                global.TrmPSDK_TS = new BrimetoPrecisionSDKparams();
                global.Sensor_model = SensorModel.NONE;
                global.Sensor_RefLevel = 0;
                global.earlyload(true);

                Assert.Equal(tsmodel.TTS5xx, global.ts7_model);
                // The SDK connection reads back in the form "type host:port".
                Assert.Equal("TCP 127.0.0.1:5018", global.TrmPSDK_TS.ToString());
                Assert.Equal(SensorModel.HT100, global.Sensor_model);
                Assert.Equal(12.5, global.Sensor_RefLevel);
                Assert.True(global.Sensor_Use);
            }
            finally
            {
                if (backup == null) File.Delete(file); else File.WriteAllText(file, backup);
                // Reloading after the restore leaves the globals as the file on disk has them, for
                // the tests that follow.
                global.earlyload(true);
            }
        }
    }
}
