/*
 * Checks that settings written through global and config survive a reload, that a batch of config
 * updates reaches the file only once saving is allowed again, that no key file gives no licensed
 * model, and that a share account round-trips through its own file. The constructor keeps the text
 * of config.FileName and SHAREconfig.FileName, with null for a file that is absent. It then
 * deletes both files and reloads config, so each test starts from defaults. Dispose writes the
 * kept text back, or deletes a file that did not exist before, and reloads config again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using penmapcore.net;
using PEFolders;
using PMWDwrap;
using Xunit;

namespace Tests.CoreGlobal
{
    /// <summary>
    /// The program's settings file, licence model and share account. The settings files of the
    /// machine are kept aside and put back after each test.
    /// </summary>
    public class CoreGlobalTests : IDisposable
    {
        /// <summary>
        /// Maps each file path to its earlier contents. A null value marks a file that was absent,
        /// so Dispose deletes that file rather than writing it back.
        /// </summary>
        readonly Dictionary<string, string> kept = new Dictionary<string, string>();

        public CoreGlobalTests()
        {
            foreach (string file in new string[] { config.FileName, SHAREconfig.FileName })
            {
                kept[file] = File.Exists(file) ? File.ReadAllText(file) : null;
                if (File.Exists(file)) File.Delete(file);
            }
            // Reloading after the delete leaves config holding defaults, so the first asserts of
            // each test see nothing left over from the machine's own settings.
            config.Load();
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, string> k in kept)
            {
                if (k.Value == null) File.Delete(k.Key);
                else File.WriteAllText(k.Key, k.Value);
            }
            // Reloads so that the in-memory settings match the restored files for whatever runs
            // next.
            config.Load();
        }

        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            // Defaults before anything is saved, the collect bar's included.
            global.earlyload(true);
            Assert.Equal(gpsmanufacturer.none, global.gps7_manu);
            int but = 0;
            // FindEntry fills but through ref and returns whether the key exists. C_but2 is
            // already present, holding prepolar, before anything is saved.
            Assert.True(config.FindEntry("C_but2", ref but));
            Assert.Equal(M_buttonbarfunc.prepolar, (M_buttonbarfunc)but);

            global.gps7_manu = gpsmanufacturer.GENERIC_NMEA;
            global.gps7_model = gpsmodel.GenericNMEA;
            global.gps7_portname = "COM4";
            global.gps7_baud = baudratemodes._115200;
            // The device and collect groups are saved by separate calls. The pole height set after
            // the device save needs savePenmap7gpsCollect to reach the file.
            global.savePenmap7gpsDevice();
            global.RoverPoleHeight = 1.85;
            global.savePenmap7gpsCollect();
            config.UpdateEntry("C_but2", (int)M_buttonbarfunc.blank);

            // A batch is written when the inhibit is cleared, not before.
            config.inhibitsave = true;
            // While inhibitsave is true, UpdateEntry changes memory only, so the file text does
            // not yet hold Instrument2Key.
            config.UpdateEntry("Instrument2Key", 1);
            Assert.DoesNotContain("Instrument2Key", File.ReadAllText(config.FileName));
            // Clearing the flag flushes the pending entry, which is written in key=value form.
            config.inhibitsave = false;
            Assert.Contains("Instrument2Key=1", File.ReadAllText(config.FileName));

            // Another receiver is chosen and saved; the first one's port comes back with it.
            global.gps7_manu = gpsmanufacturer.None;
            global.gps7_model = gpsmodel.unclassified;
            global.gps7_portname = "COM7";
            global.gps7_baud = baudratemodes._9600;
            global.savePenmap7gpsDevice();
            // Port and baud are looked up by manufacturer and model. Asking for the first pair
            // brings back COM4 at 115200, although COM7 was saved last.
            global.loadPenmap7gpsCOM(gpsmanufacturer.GENERIC_NMEA, gpsmodel.GenericNMEA);
            Assert.Equal("COM4", global.gps7_portname);
            Assert.Equal(baudratemodes._115200, global.gps7_baud);

            // The pole height is zeroed before earlyload, so the 1.85 asserted below can only come
            // from the file.
            global.RoverPoleHeight = 0;
            global.earlyload(true);
            Assert.Equal(gpsmanufacturer.None, global.gps7_manu);
            Assert.Equal("COM7", global.gps7_portname);
            Assert.Equal(1.85, global.RoverPoleHeight);
            // The Instrument2Key value written in the batch loads back as ins2type.
            Assert.Equal(1, global.ins2type);
            Assert.True(config.FindEntry("C_but2", ref but));
            Assert.Equal(M_buttonbarfunc.blank, (M_buttonbarfunc)but);

            // Back to the defaults.
            config.selectDefault();
            // selectDefault resets the values in memory: the manufacturer goes back to none and
            // ins2type to 0.
            Assert.Equal(gpsmanufacturer.none, global.gps7_manu);
            Assert.Equal(0, global.ins2type);
        }

        [Fact]
        public void NoKeyFileGivesNoLicensedModel()
        {
            // KeyFileName is not among the files the constructor clears, so this test holds only
            // where no key file exists.
            Assert.False(File.Exists(config.KeyFileName));
            List<string> cud = new List<string> { "left over" };
            // With no key file, getyek returns UNKNOWN and empties the list it was given, dropping
            // the seeded entry.
            Assert.Equal(intaface.model.UNKNOWN, config.getyek(false, false, false, false, false, cud));
            Assert.Empty(cud);
        }

        [Fact]
        public void ShareAccountIsSavedAndLoaded()
        {
            SHAREconfig none = new SHAREconfig();
            // Loading with no share file leaves UseCloud false.
            none.Load();
            Assert.False(none.UseCloud);

            List<SHAREservice> services = SHAREconfig.GetDefinedServices();
            // The first WebDAV service found becomes the template for the account that is saved
            // below.
            SHAREservice webdav = services.Find(delegate(SHAREservice s) { return s.Mode == CloudMode.WebDAV; });
            Assert.StartsWith("http://127.0.0.1:", webdav.URL);
            Assert.Contains(services, delegate(SHAREservice s) { return s.Mode == CloudMode.BrimetoMobile; });
            Assert.Contains(services, delegate(SHAREservice s) { return s.Mode == CloudMode.FTP && s.URL.StartsWith("ftp://127.0.0.1:"); });

            SHAREconfig sc = new SHAREconfig();
            sc.Name = webdav.Name;
            sc.URL = webdav.URL;
            sc.Mode = webdav.Mode;
            sc.UserID = "surveyor";
            // A password that holds '=' and a folder name that holds a space show that values come
            // back whole.
            sc.Password = "p=w";
            sc.Folder = "site 1";
            sc.UseCloud = true;
            sc.Save();

            // A fresh instance reads only what Save wrote, so nothing is carried over in memory.
            SHAREconfig back = new SHAREconfig();
            back.Load();
            Assert.Equal(webdav.Name, back.Name);
            Assert.Equal(webdav.URL, back.URL);
            Assert.Equal(CloudMode.WebDAV, back.Mode);
            Assert.Equal("surveyor", back.UserID);
            Assert.Equal("p=w", back.Password);
            Assert.Equal("site 1", back.Folder);
            Assert.True(back.UseCloud);
        }
    }
}
