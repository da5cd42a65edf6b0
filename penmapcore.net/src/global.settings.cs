/*
 * Holds the program-wide settings as static fields with their defaults, and moves them to and from
 * the entries kept by config. Reading goes through small helpers that start from a default and let
 * config.FindEntry replace it; writing goes through put and putall. The instrument port, Bluetooth
 * and SDK groups are written twice: under a current prefix such as "GPS7_" and under one carrying
 * the make and model numbers. loadsettings reads only the current prefixes, while the load*COM and
 * Load*config methods read the make-and-model ones. Because a save writes both copies together,
 * the current group and the group of the current make and model match right after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace penmapcore.net
{
    /// <summary>
    /// The persisted program-wide settings, with their defaults. earlyload reads them from the
    /// settings file (config); each save* call writes its group back. The instrument port groups
    /// are kept twice: as the current device, and per make and model, so that choosing another
    /// make or model in a setup dialog brings back what was last used with it (load*COM,
    /// load*BT*config, loadPenmapTrm*Device).
    /// </summary>
    public static partial class global
    {
        #region GNSS receiver
        public static gpsmanufacturer gps7_manu = gpsmanufacturer.none;
        public static gpsmodel gps7_model = gpsmodel.NoGPS;
        public static string gps7_portname = "";
        public static bool gps7_portBT = false;
        public static baudratemodes gps7_baud = baudratemodes._9600;
        public static databitmodes gps7_data = databitmodes.bit8;
        public static paritymodes gps7_parity = paritymodes.none;
        public static stopbitmodes gps7_stop = stopbitmodes._1;
        public static handshakemodes gps7_flow = handshakemodes.none;
        public static string gps7_BTdevicename = "";
        public static string gps7_BTdevicenameRef = "";
        public static string gps7_BTdevicebond = "";
        public static string gps7_BTdevicebondRef = "";
        /// <summary>
        /// Replaced whole by loadtrm, not updated field by field, so a reference kept elsewhere
        /// still points to the old object after a reload.
        /// </summary>
        public static BrimetoPrecisionSDKparams TrmPSDK_GNSS = new BrimetoPrecisionSDKparams();

        // quality
        public static double gpselevmask = 10.0;
        public static double gpsmaxrms_green = 0.05;
        public static double gpsmaxrms_amber = 0.5;
        public static int gpscursor_fixmode = 0;

        // collection
        public static int gpscoll_mode = 0;
        public static double gpscoll_ave_epochs = 0;
        public static double gpscoll_cont_interval = 0;
        public static double gpscoll_dist_interval = 0;
        public static int gpscoll_tilt_mode = 0;
        public static double gpscoll_tiltTolerance = 0.02;
        public static int gpscoll_tiltresponse = 0;
        public static bool gpscoll_storeraw = false;
        public static double RoverPoleHeight = 2.0;
        #endregion

        #region total station and its remote (RF) unit
        public static tsmanufacturer ts7_manu = tsmanufacturer.None;
        public static tsmodel ts7_model = tsmodel.NoTotalStation;
        public static string ts7_portname = "";
        public static bool ts7_portBT = false;
        public static baudratemodes ts7_baud = baudratemodes._9600;
        public static databitmodes ts7_data = databitmodes.bit8;
        public static paritymodes ts7_parity = paritymodes.none;
        public static stopbitmodes ts7_stop = stopbitmodes._1;
        public static handshakemodes ts7_flow = handshakemodes.none;
        public static string ts7_BTdevicename = "";
        public static string ts7_BTdevicebond = "";
        public static BrimetoPrecisionSDKparams TrmPSDK_TS = new BrimetoPrecisionSDKparams();

        public static tsmanufacturer tsrf7_manu = tsmanufacturer.None;
        public static tsmodel tsrf7_model = tsmodel.NoTotalStation;
        public static string tsrf7_portname = "";
        public static bool tsrf7_portBT = false;
        public static baudratemodes tsrf7_baud = baudratemodes._9600;
        public static databitmodes tsrf7_data = databitmodes.bit8;
        public static paritymodes tsrf7_parity = paritymodes.none;
        public static stopbitmodes tsrf7_stop = stopbitmodes._1;
        public static handshakemodes tsrf7_flow = handshakemodes.none;
        public static string tsrf7_BTdevicename = "";
        public static string tsrf7_BTdevicebond = "";

        public static rangefindermode polarmode = rangefindermode.normal;
        public static rangefindermode bilaterationmode = rangefindermode.normal;
        #endregion

        #region rangefinder and sensor
        public static int ins2type = 0;
        public static double RFdeclination = 0;
        public static double RFconvergence = 0;
        public static double RFgma = 0;
        public static double RFpoleht = 0;

        public static SensorModel Sensor_model = SensorModel.NONE;
        public static bool Sensor_Use = false;
        public static bool Sensor_Add = false;
        public static bool Sensor_UseRef = false;
        public static double Sensor_RefLevel = 0;
        public static string Sensor_portname = "";
        public static bool Sensor_portBT = false;
        public static baudratemodes Sensor_baud = baudratemodes._9600;
        public static databitmodes Sensor_data = databitmodes.bit8;
        public static paritymodes Sensor_parity = paritymodes.none;
        public static stopbitmodes Sensor_stop = stopbitmodes._1;
        public static handshakemodes Sensor_flow = handshakemodes.none;
        #endregion

        #region survey, display and program
        public static angleunittype angleunit = angleunittype.dms;
        public static int pnformat = 0;
        public static bool useTableManager = false;
        // Set while a licence key gives a licensed model: the first-use wizard then stops after
        // the language page, and the receiver and the total station may start ("aa_KeyNVal"
        // otherwise). Without a key the program runs in viewer mode.
        public static bool texthint = false;
        public static string ExportTemplateName = "";
        public static List<string> recentlist = new List<string>();
        /// <summary>
        /// Both the length of the recent list and the number of recent0 to recent9 keys.
        /// </summary>
        const int recentmax = 10;

        public static double stakeout_Hlimit = 0.05;
        public static double stakeout_Vlimit = 0.05;
        public static double stakeoutWaypointTolerance = 1.0;
        public static double verify_Hlimit = 0.05;
        public static double verify_Vlimit = 0.05;

        public static bool searchStylusUsed = true;
        public static double searchRadiusStylus = 100;   // thousandths of an inch
        public static double searchRadiusTouch = 250;

        public static bool allowautosave = true;
        public static bool allowExitWithoutSave = true;
        public static bool HibernateOnExit = false;
        public static bool PDA_popUseStandard = false;
        public static bool gps_mapscroll_collectmode = true;
        public static int thumbnailmode = 1;
        public static bool nodeonlywholenumber = false;
        #endregion

        #region helpers
        /// <summary>
        /// The readers below share one shape: the default is put in v, and config.FindEntry, given
        /// v by reference, replaces it when the entry is found.
        /// </summary>
        static string txt(string key, string dflt)
        {
            string v = dflt;
            config.FindEntry(key, ref v);
            return v;
        }

        static double dbl(string key, double dflt)
        {
            double v = dflt;
            config.FindEntry(key, ref v);
            return v;
        }

        static int num(string key, int dflt)
        {
            int v = dflt;
            config.FindEntry(key, ref v);
            return v;
        }

        static bool flag(string key, bool dflt)
        {
            bool v = dflt;
            config.FindEntry(key, ref v);
            return v;
        }

        /// <summary>
        /// Enums go through their integer value. The default is converted to int, read as a number
        /// and turned back with Enum.ToObject, which also accepts a stored number that names no
        /// member. T must be an enum type, or Enum.ToObject throws.
        /// </summary>
        static T enm<T>(string key, T dflt)
        {
            int v = Convert.ToInt32(dflt, CultureInfo.InvariantCulture);
            config.FindEntry(key, ref v);
            return (T)Enum.ToObject(typeof(T), v);
        }

        /// <summary>
        /// Dispatches on the runtime type of the value. A boxed enum is not an int, so it reaches
        /// the Enum branch; any other type, including null, writes nothing.
        /// </summary>
        static void put(string key, object value)
        {
            if (value is string) config.UpdateEntry(key, (string)value);
            else if (value is bool) config.UpdateEntry(key, (bool)value);
            else if (value is int) config.UpdateEntry(key, (int)value);
            else if (value is double) config.UpdateEntry(key, (double)value);
            else if (value is Enum) config.UpdateEntry(key, (Enum)value);
        }

        /// <summary>
        /// Writes a group of entries to the file once, keeping a caller's own inhibit.
        /// </summary>
        static void putall(params object[] keyvalues)
        {
            bool old = config.inhibitsave;
            config.inhibitsave = true;
            // Arguments alternate key and value, and a trailing key without a value is ignored.
            // Example: five arguments write the pairs (0,1) and (2,3) and skip the fifth.
            for (int i = 0; i + 1 < keyvalues.Length; i += 2) put((string)keyvalues[i], keyvalues[i + 1]);
            config.inhibitsave = old;
        }

        /// <summary>
        /// Joins the make and model numbers with an underscore: make 3 and model 12 give "3_12", so
        /// a key such as "GPS7_3_12_port". The keys depend on the numeric enum values, so
        /// renumbering a member leaves its saved groups unread.
        /// </summary>
        static string makemodel(object manu, object model)
        {
            return Convert.ToInt32(manu, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + "_" + Convert.ToInt32(model, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region load and save
        /// <summary>
        /// Reads every persisted setting from the settings file; what the file lacks gets its
        /// default.
        /// </summary>
        public static void loadsettings()
        {
            // The instrument groups come from the current prefixes (GPS7_, TS7_, TSRF7_, TrmGNSS_,
            // TrmTS_), never from the make-and-model copies.
            loadPenmap7gpsDevice();
            loadPenmap7gpsQuality();
            loadPenmap7gpsCollect();
            gps_lastconfig = num("gps_lastconfig", -1);
            loadPenmap7tsDevice();
            loadPenmap7tsrfDevice();
            loadSensorDevice();
            // Each SDK object is replaced by a new one loaded from its current prefix.
            TrmPSDK_GNSS = loadtrm("TrmGNSS_");
            TrmPSDK_TS = loadtrm("TrmTS_");
            // The Bluetooth names are likewise read from the current prefix, the one that
            // SavePenmap7BTconfig and its total station counterparts also write.
            gps7_BTdevicename = txt("GPS7_BTname", "");
            gps7_BTdevicenameRef = txt("GPS7_BTnameRef", "");
            gps7_BTdevicebond = txt("GPS7_BTbond", "");
            gps7_BTdevicebondRef = txt("GPS7_BTbondRef", "");
            ts7_BTdevicename = txt("TS7_BTname", "");
            ts7_BTdevicebond = txt("TS7_BTbond", "");
            tsrf7_BTdevicename = txt("TSRF7_BTname", "");
            tsrf7_BTdevicebond = txt("TSRF7_BTbond", "");

            polarmode = enm("polarmode", rangefindermode.normal);
            bilaterationmode = enm("bilaterationmode", rangefindermode.normal);
            // ins2type must be read before inst2 is derived from it.
            ins2type = num("Instrument2Key", 0);
            inst2 = primitives.getrangefinderinst(ins2type);
            RFdeclination = dbl("RF_declination", 0);
            RFconvergence = dbl("RF_convergence", 0);
            RFgma = dbl("RF_gma", 0);
            RFpoleht = dbl("RF_poleht", 0);

            distanceunit = enm("distanceunit", distunittype.metric);
            angleunit = enm("angleunit", angleunittype.dms);
            pnformat = num("pnformat", 0);
            // Read from TM_visible, the key the preferences dialog writes.
            useTableManager = flag("TM_visible", false);
            texthint = intaface.currentmodel != intaface.model.UNKNOWN;
            ExportTemplateName = txt("ExportTemplateName", "");
            stakeout_Hlimit = dbl("stakeout_Hlimit", 0.05);
            stakeout_Vlimit = dbl("stakeout_Vlimit", 0.05);
            stakeoutWaypointTolerance = dbl("stakeout_WaypointTolerance", 1.0);
            verify_Hlimit = dbl("verify_Hlimit", 0.05);
            verify_Vlimit = dbl("verify_Vlimit", 0.05);
            searchStylusUsed = flag("search_stylus", true);
            searchRadiusStylus = dbl("search_radius_stylus", 100);
            searchRadiusTouch = dbl("search_radius_touch", 250);
            allowautosave = flag("allowautosave", true);
            allowExitWithoutSave = flag("allowExitWithoutSave", true);
            HibernateOnExit = flag("HibernateOnExit", false);
            PDA_popUseStandard = flag("PDA_popUseStandard", false);
            gps_mapscroll_collectmode = flag("gps_mapscroll_collectmode", true);
            thumbnailmode = num("thumbnailmode", 1);
            nodeonlywholenumber = flag("nodeonlywholenumber", false);

            // The recent entries are read from recent0 to recent9. Empty ones are skipped, so gaps
            // close up: recent0 "a", recent1 "" and recent2 "b" give the list a, b.
            recentlist.Clear();
            for (int i = 0; i < recentmax; i++)
            {
                string name = txt("recent" + i.ToString(CultureInfo.InvariantCulture), "");
                if (name.Length > 0) recentlist.Add(name);
            }
        }

        /// <summary>
        /// Puts the survey at the top of the recent list (once, at most ten) and saves the list.
        /// </summary>
        public static void addrecent(string filename)
        {
            // An earlier copy of the same file is removed first, compared ignoring case and slash
            // direction, so "C:\Jobs\a" and "c:/jobs/A" count as one.
            recentlist.RemoveAll(delegate(string s) { return string.Compare(s.Replace('\\', '/'), filename.Replace('\\', '/'), true, CultureInfo.InvariantCulture) == 0; });
            recentlist.Insert(0, filename);
            // An eleventh entry after the insert is cut off, dropping the oldest.
            if (recentlist.Count > recentmax) recentlist.RemoveRange(recentmax, recentlist.Count - recentmax);
            List<object> kv = new List<object>();
            // All ten keys are written, with "" for slots past the end of the list, so an entry
            // that fell off does not stay in the file; loadsettings skips those empty slots.
            for (int i = 0; i < recentmax; i++)
            {
                kv.Add("recent" + i.ToString(CultureInfo.InvariantCulture));
                kv.Add(i < recentlist.Count ? recentlist[i] : "");
            }
            putall(kv.ToArray());
        }

        public static void loadPenmap7gpsDevice()
        {
            gps7_manu = enm("GPS7_manu", gpsmanufacturer.none);
            gps7_model = enm("GPS7_model", gpsmodel.NoGPS);
            loadgpscom("GPS7_");
        }

        public static void savePenmap7gpsDevice()
        {
            // Prefix of this make and model's own copy of the port group.
            string mm = "GPS7_" + makemodel(gps7_manu, gps7_model) + "_";
            putall("GPS7_manu", gps7_manu, "GPS7_model", gps7_model);
            // The same port group goes under both prefixes, so the current group and this make's
            // copy match after a save.
            foreach (string p in new string[] { "GPS7_", mm })
            {
                putall(p + "port", gps7_portname, p + "portBT", gps7_portBT, p + "baud", gps7_baud, p + "data", gps7_data,
                    p + "parity", gps7_parity, p + "stop", gps7_stop, p + "flow", gps7_flow);
            }
        }

        /// <summary>
        /// The port settings last saved with that receiver; what was never saved for it keeps the
        /// current values.
        /// </summary>
        public static void loadPenmap7gpsCOM(gpsmanufacturer manu, gpsmodel model)
        {
            loadgpscom("GPS7_" + makemodel(manu, model) + "_");
        }

        /// <summary>
        /// The current field values serve as the defaults, so each entry missing under the prefix
        /// keeps what the field holds now; for a make-and-model prefix, that is the port in use.
        /// </summary>
        static void loadgpscom(string p)
        {
            gps7_portname = txt(p + "port", gps7_portname);
            gps7_portBT = flag(p + "portBT", gps7_portBT);
            gps7_baud = enm(p + "baud", gps7_baud);
            gps7_data = enm(p + "data", gps7_data);
            gps7_parity = enm(p + "parity", gps7_parity);
            gps7_stop = enm(p + "stop", gps7_stop);
            gps7_flow = enm(p + "flow", gps7_flow);
        }

        public static void loadPenmap7gpsQuality()
        {
            // The defaults repeat the field initializers, so a missing entry and a fresh start
            // agree.
            gpselevmask = dbl("GPS7_elevmask", 10.0);
            gpsmaxrms_green = dbl("GPS7_maxrms_green", 0.05);
            gpsmaxrms_amber = dbl("GPS7_maxrms_amber", 0.5);
            gpscursor_fixmode = num("GPS7_fixmode", 0);
        }

        public static void savePenmap7gpsQuality()
        {
            // One putall, so the four quality entries are written as one group.
            putall("GPS7_elevmask", gpselevmask, "GPS7_maxrms_green", gpsmaxrms_green, "GPS7_maxrms_amber", gpsmaxrms_amber,
                "GPS7_fixmode", gpscursor_fixmode);
        }

        public static void loadPenmap7gpsCollect()
        {
            gpscoll_mode = num("GPS7_coll_mode", 0);
            gpscoll_ave_epochs = dbl("GPS7_coll_ave_epochs", 0);
            gpscoll_cont_interval = dbl("GPS7_coll_cont_interval", 0);
            gpscoll_dist_interval = dbl("GPS7_coll_dist_interval", 0);
            gpscoll_tilt_mode = num("GPS7_coll_tilt_mode", 0);
            gpscoll_tiltTolerance = dbl("GPS7_coll_tiltTolerance", 0.02);
            gpscoll_tiltresponse = num("GPS7_coll_tiltresponse", 0);
            gpscoll_storeraw = flag("GPS7_coll_storeraw", false);
            RoverPoleHeight = dbl("GPS7_roverpoleht", 2.0);
        }

        public static void savePenmap7gpsCollect()
        {
            putall("GPS7_coll_mode", gpscoll_mode, "GPS7_coll_ave_epochs", gpscoll_ave_epochs,
                "GPS7_coll_cont_interval", gpscoll_cont_interval, "GPS7_coll_dist_interval", gpscoll_dist_interval,
                "GPS7_coll_tilt_mode", gpscoll_tilt_mode, "GPS7_coll_tiltTolerance", gpscoll_tiltTolerance,
                "GPS7_coll_tiltresponse", gpscoll_tiltresponse, "GPS7_coll_storeraw", gpscoll_storeraw,
                "GPS7_roverpoleht", RoverPoleHeight);
        }

        static BrimetoPrecisionSDKparams loadtrm(string p)
        {
            // Unlike the port groups, each load starts from a new object, so a missing entry gets
            // the constructor's value rather than the current one; a make and model never saved
            // gets the default connection.
            BrimetoPrecisionSDKparams trm = new BrimetoPrecisionSDKparams();
            trm.Connection = enm(p + "Connection", trm.Connection);
            trm.Port = num(p + "Port", trm.Port);
            trm.Channel = num(p + "Channel", trm.Channel);
            trm.NetworkID = num(p + "NetworkID", trm.NetworkID);
            trm.Host = txt(p + "Host", trm.Host);
            trm.PortIP = num(p + "PortIP", trm.PortIP);
            trm.BTName = txt(p + "BTName", trm.BTName);
            trm.BTAdress = txt(p + "BTAdress", trm.BTAdress);
            return trm;
        }

        /// <summary>
        /// Writes the eight SDK entries under one prefix; each caller calls it once per prefix.
        /// </summary>
        static void savetrm(string p, BrimetoPrecisionSDKparams trm)
        {
            putall(p + "Connection", trm.Connection, p + "Port", trm.Port, p + "Channel", trm.Channel,
                p + "NetworkID", trm.NetworkID, p + "Host", trm.Host, p + "PortIP", trm.PortIP,
                p + "BTName", trm.BTName, p + "BTAdress", trm.BTAdress);
        }

        public static void savePenmapTrmGNSSDevice()
        {
            // The make and model are saved with the SDK group, and the group goes under both the
            // current and the make-and-model prefix.
            putall("GPS7_manu", gps7_manu, "GPS7_model", gps7_model);
            savetrm("TrmGNSS_", TrmPSDK_GNSS);
            savetrm("TrmGNSS_" + makemodel(gps7_manu, gps7_model) + "_", TrmPSDK_GNSS);
        }

        public static void loadPenmapTrmGNSSDevice(gpsmanufacturer manu, gpsmodel model)
        {
            // Replaces the whole SDK object with the copy for the make and model passed in, which
            // need not be the current ones.
            TrmPSDK_GNSS = loadtrm("TrmGNSS_" + makemodel(manu, model) + "_");
        }

        public static void savePenmapTrmTSDevice()
        {
            putall("TS7_manu", ts7_manu, "TS7_model", ts7_model);
            savetrm("TrmTS_", TrmPSDK_TS);
            savetrm("TrmTS_" + makemodel(ts7_manu, ts7_model) + "_", TrmPSDK_TS);
        }

        public static void loadPenmapTrmTSDevice(tsmanufacturer manu, tsmodel model)
        {
            TrmPSDK_TS = loadtrm("TrmTS_" + makemodel(manu, model) + "_");
        }

        /// <summary>
        /// Writes the four Bluetooth names under both prefixes; the make and model themselves are
        /// not written here.
        /// </summary>
        public static void SavePenmap7BTconfig()
        {
            string mm = "GPS7_" + makemodel(gps7_manu, gps7_model) + "_";
            foreach (string p in new string[] { "GPS7_", mm })
            {
                putall(p + "BTname", gps7_BTdevicename, p + "BTnameRef", gps7_BTdevicenameRef,
                    p + "BTbond", gps7_BTdevicebond, p + "BTbondRef", gps7_BTdevicebondRef);
            }
        }

        /// <summary>
        /// Missing entries become empty strings, not the current names, so a make and model never
        /// saved clears all four.
        /// </summary>
        public static void LoadPenmap7BTconfig(gpsmanufacturer manu, gpsmodel model)
        {
            string p = "GPS7_" + makemodel(manu, model) + "_";
            gps7_BTdevicename = txt(p + "BTname", "");
            gps7_BTdevicenameRef = txt(p + "BTnameRef", "");
            gps7_BTdevicebond = txt(p + "BTbond", "");
            gps7_BTdevicebondRef = txt(p + "BTbondRef", "");
        }

        public static void loadPenmap7tsDevice()
        {
            ts7_manu = enm("TS7_manu", tsmanufacturer.None);
            ts7_model = enm("TS7_model", tsmodel.NoTotalStation);
            loadtscom("TS7_");
        }

        /// <summary>
        /// Same scheme as the receiver: the make and model, then the port group under both
        /// prefixes.
        /// </summary>
        public static void savePenmap7tsDevice()
        {
            putall("TS7_manu", ts7_manu, "TS7_model", ts7_model);
            foreach (string p in new string[] { "TS7_", "TS7_" + makemodel(ts7_manu, ts7_model) + "_" })
            {
                putall(p + "port", ts7_portname, p + "portBT", ts7_portBT, p + "baud", ts7_baud, p + "data", ts7_data,
                    p + "parity", ts7_parity, p + "stop", ts7_stop, p + "flow", ts7_flow);
            }
        }

        /// <summary>
        /// As for the receiver, each value never saved for this make and model keeps the current
        /// one.
        /// </summary>
        public static void loadPenmap7tsCOM(tsmanufacturer manu, tsmodel model)
        {
            loadtscom("TS7_" + makemodel(manu, model) + "_");
        }

        /// <summary>
        /// As in loadgpscom, the current fields are the defaults.
        /// </summary>
        static void loadtscom(string p)
        {
            ts7_portname = txt(p + "port", ts7_portname);
            ts7_portBT = flag(p + "portBT", ts7_portBT);
            ts7_baud = enm(p + "baud", ts7_baud);
            ts7_data = enm(p + "data", ts7_data);
            ts7_parity = enm(p + "parity", ts7_parity);
            ts7_stop = enm(p + "stop", ts7_stop);
            ts7_flow = enm(p + "flow", ts7_flow);
        }

        public static void loadPenmap7tsrfDevice()
        {
            tsrf7_manu = enm("TSRF7_manu", tsmanufacturer.None);
            tsrf7_model = enm("TSRF7_model", tsmodel.NoTotalStation);
            loadtsrfcom("TSRF7_");
        }

        /// <summary>
        /// The remote unit keeps its own TSRF7_ groups, apart from the total station's TS7_ ones,
        /// though both are keyed by tsmanufacturer and tsmodel numbers.
        /// </summary>
        public static void savePenmap7tsrfDevice()
        {
            putall("TSRF7_manu", tsrf7_manu, "TSRF7_model", tsrf7_model);
            foreach (string p in new string[] { "TSRF7_", "TSRF7_" + makemodel(tsrf7_manu, tsrf7_model) + "_" })
            {
                putall(p + "port", tsrf7_portname, p + "portBT", tsrf7_portBT, p + "baud", tsrf7_baud, p + "data", tsrf7_data,
                    p + "parity", tsrf7_parity, p + "stop", tsrf7_stop, p + "flow", tsrf7_flow);
            }
        }

        public static void loadPenmap7tsrfCOM(tsmanufacturer manu, tsmodel model)
        {
            loadtsrfcom("TSRF7_" + makemodel(manu, model) + "_");
        }

        static void loadtsrfcom(string p)
        {
            tsrf7_portname = txt(p + "port", tsrf7_portname);
            tsrf7_portBT = flag(p + "portBT", tsrf7_portBT);
            tsrf7_baud = enm(p + "baud", tsrf7_baud);
            tsrf7_data = enm(p + "data", tsrf7_data);
            tsrf7_parity = enm(p + "parity", tsrf7_parity);
            tsrf7_stop = enm(p + "stop", tsrf7_stop);
            tsrf7_flow = enm(p + "flow", tsrf7_flow);
        }

        public static void SavePenmap7BT_TSconfig()
        {
            // Written under both TS7 prefixes; the make and model are not written here.
            foreach (string p in new string[] { "TS7_", "TS7_" + makemodel(ts7_manu, ts7_model) + "_" })
            {
                putall(p + "BTname", ts7_BTdevicename, p + "BTbond", ts7_BTdevicebond);
            }
        }

        /// <summary>
        /// Empty strings for a make and model never saved, as for the receiver.
        /// </summary>
        public static void LoadPenmap7BT_TSconfig(tsmanufacturer manu, tsmodel model)
        {
            string p = "TS7_" + makemodel(manu, model) + "_";
            ts7_BTdevicename = txt(p + "BTname", "");
            ts7_BTdevicebond = txt(p + "BTbond", "");
        }

        public static void SavePenmap7BT_TSRFconfig()
        {
            foreach (string p in new string[] { "TSRF7_", "TSRF7_" + makemodel(tsrf7_manu, tsrf7_model) + "_" })
            {
                putall(p + "BTname", tsrf7_BTdevicename, p + "BTbond", tsrf7_BTdevicebond);
            }
        }

        public static void LoadPenmap7BT_TSRFconfig(tsmanufacturer manu, tsmodel model)
        {
            string p = "TSRF7_" + makemodel(manu, model) + "_";
            tsrf7_BTdevicename = txt(p + "BTname", "");
            tsrf7_BTdevicebond = txt(p + "BTbond", "");
        }

        /// <summary>
        /// The sensor has only one group, under fixed Sensor_ keys, with no make-and-model copy.
        /// </summary>
        static void loadSensorDevice()
        {
            Sensor_model = enm("Sensor_model", SensorModel.NONE);
            // Sensor_Use is not stored; it follows from the model and is true for any model but
            // NONE.
            Sensor_Use = Sensor_model != SensorModel.NONE;
            Sensor_Add = flag("Sensor_add", false);
            Sensor_UseRef = flag("Sensor_useref", false);
            Sensor_RefLevel = dbl("Sensor_reflevel", 0);
            Sensor_portname = txt("Sensor_port", "");
            Sensor_portBT = flag("Sensor_portBT", false);
            Sensor_baud = enm("Sensor_baud", baudratemodes._9600);
            Sensor_data = enm("Sensor_data", databitmodes.bit8);
            Sensor_parity = enm("Sensor_parity", paritymodes.none);
            Sensor_stop = enm("Sensor_stop", stopbitmodes._1);
            Sensor_flow = enm("Sensor_flow", handshakemodes.none);
        }

        public static void saveSensorDevice()
        {
            // Recomputed from the model before writing, so a Sensor_Use set directly without a
            // model is undone.
            Sensor_Use = Sensor_model != SensorModel.NONE;
            putall("Sensor_model", Sensor_model, "Sensor_add", Sensor_Add, "Sensor_useref", Sensor_UseRef,
                "Sensor_reflevel", Sensor_RefLevel, "Sensor_port", Sensor_portname, "Sensor_portBT", Sensor_portBT,
                "Sensor_baud", Sensor_baud, "Sensor_data", Sensor_data, "Sensor_parity", Sensor_parity,
                "Sensor_stop", Sensor_stop, "Sensor_flow", Sensor_flow);
        }

        public static void savePolar()
        {
            // A single entry written through put, outside the inhibit that putall raises; the next
            // three save methods do the same.
            put("polarmode", polarmode);
        }

        public static void saveBilateration()
        {
            put("bilaterationmode", bilaterationmode);
        }

        public static void saveRFadjust()
        {
            putall("RF_declination", RFdeclination, "RF_convergence", RFconvergence, "RF_gma", RFgma, "RF_poleht", RFpoleht);
        }

        public static void saveExportTemplateName()
        {
            put("ExportTemplateName", ExportTemplateName);
        }

        public static void savePNformat()
        {
            put("pnformat", pnformat);
        }
        #endregion
    }
}
