using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using PEFolders;

namespace penmapcore.net
{
    /// <summary>
    /// The instrument settings: the GNSS receiver (gps7_*), the total station (ts7_*), the
    /// secondary instrument (tsrf7_*) and the sensor (Sensor_*). They are kept in the settings
    /// folder's devices.txt, one "key=value" a line: the make and model in use, and the port,
    /// vendor-SDK and Bluetooth settings of every make and model that had some, so that choosing a
    /// model again brings its settings back.
    /// </summary>
    public static partial class global
    {
        // GNSS receiver; None/unclassified is a receiver not configured yet.
        public static gpsmanufacturer gps7_manu = gpsmanufacturer.None;
        public static gpsmodel gps7_model = gpsmodel.unclassified;
        public static string gps7_portname = "";
        public static bool gps7_portBT;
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
        /// Offers the simulated receiver in the receiver dialog; set while the program runs.
        /// </summary>
        public static bool gps7_allowSimulButt;
        public static BrimetoPrecisionSDKparams TrmPSDK_GNSS = new BrimetoPrecisionSDKparams();

        // Total station; unknown/unknown is an instrument not configured yet.
        public static tsmanufacturer ts7_manu = tsmanufacturer.unknown;
        public static tsmodel ts7_model = tsmodel.unknown;
        public static string ts7_portname = "";
        public static bool ts7_portBT;
        public static baudratemodes ts7_baud = baudratemodes._9600;
        public static databitmodes ts7_data = databitmodes.bit8;
        public static paritymodes ts7_parity = paritymodes.none;
        public static stopbitmodes ts7_stop = stopbitmodes._1;
        public static handshakemodes ts7_flow = handshakemodes.none;
        public static string ts7_BTdevicename = "";
        public static string ts7_BTdevicebond = "";
        public static BrimetoPrecisionSDKparams TrmPSDK_TS = new BrimetoPrecisionSDKparams();

        // Secondary instrument.
        public static tsmanufacturer tsrf7_manu = tsmanufacturer.unknown;
        public static tsmodel tsrf7_model = tsmodel.unknown;
        public static string tsrf7_portname = "";
        public static bool tsrf7_portBT;
        public static baudratemodes tsrf7_baud = baudratemodes._9600;
        public static databitmodes tsrf7_data = databitmodes.bit8;
        public static paritymodes tsrf7_parity = paritymodes.none;
        public static stopbitmodes tsrf7_stop = stopbitmodes._1;
        public static handshakemodes tsrf7_flow = handshakemodes.none;
        public static string tsrf7_BTdevicename = "";
        public static string tsrf7_BTdevicebond = "";

        // Sensor: the depth is added to (Sensor_Add) or taken from the height, measured from the
        // GNSS height or from a fixed reference level (Sensor_UseRef, Sensor_RefLevel).
        public static SensorModel Sensor_model = SensorModel.NONE;
        public static bool Sensor_Add;
        public static bool Sensor_UseRef;
        public static double Sensor_RefLevel;
        public static string Sensor_portname = "";
        public static bool Sensor_portBT;
        public static baudratemodes Sensor_baud = baudratemodes._9600;
        public static databitmodes Sensor_data = databitmodes.bit8;
        public static paritymodes Sensor_parity = paritymodes.none;
        public static stopbitmodes Sensor_stop = stopbitmodes._1;
        public static handshakemodes Sensor_flow = handshakemodes.none;

        /// <summary>
        /// True when a sensor is chosen.
        /// </summary>
        public static bool Sensor_Use
        {
            get { return Sensor_model != SensorModel.NONE; }
        }

        // The make and model whose Bluetooth names were loaded last; saving stores them there.
        static string gps7_BTkey, ts7_BTkey, tsrf7_BTkey;

        /// <summary>
        /// Loads the settings of every instrument: the devices in use and their settings.
        /// </summary>
        public static void loadDeviceSettings()
        {
            loadPenmap7gpsDevice();
            loadPenmap7tsDevice();
            loadPenmap7tsrfDevice();
            loadSensorDevice();
        }

        // ---- GNSS receiver

        public static void loadPenmap7gpsDevice()
        {
            Dictionary<string, string> d = ReadDeviceSettings();
            GetEnum(d, "gps7.manu", ref gps7_manu);
            GetEnum(d, "gps7.model", ref gps7_model);
            loadPenmap7gpsCOM(gps7_manu, gps7_model);
            loadPenmapTrmGNSSDevice(gps7_manu, gps7_model);
            LoadPenmap7BTconfig(gps7_manu, gps7_model);
        }

        /// <summary>
        /// Stores the receiver in use and its port settings.
        /// </summary>
        public static void savePenmap7gpsDevice()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["gps7.manu"] = gps7_manu.ToString();
            d["gps7.model"] = gps7_model.ToString();
            PutCOM(d, DeviceKey("gps7.COM", gps7_manu, gps7_model), gps7_portname, gps7_portBT, gps7_baud, gps7_data, gps7_parity, gps7_stop, gps7_flow);
            WriteDeviceSettings(d);
        }

        /// <summary>
        /// The port settings stored for that receiver; the defaults if it has none.
        /// </summary>
        public static void loadPenmap7gpsCOM(gpsmanufacturer manu, gpsmodel model)
        {
            GetCOM(ReadDeviceSettings(), DeviceKey("gps7.COM", manu, model), ref gps7_portname, ref gps7_portBT, ref gps7_baud, ref gps7_data, ref gps7_parity, ref gps7_stop, ref gps7_flow);
        }

        /// <summary>
        /// Stores the receiver in use and its vendor-SDK connection.
        /// </summary>
        public static void savePenmapTrmGNSSDevice()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["gps7.manu"] = gps7_manu.ToString();
            d["gps7.model"] = gps7_model.ToString();
            PutTrm(d, DeviceKey("gps7.TRM", gps7_manu, gps7_model), TrmPSDK_GNSS);
            WriteDeviceSettings(d);
        }

        public static void loadPenmapTrmGNSSDevice(gpsmanufacturer manu, gpsmodel model)
        {
            GetTrm(ReadDeviceSettings(), DeviceKey("gps7.TRM", manu, model), TrmPSDK_GNSS);
        }

        /// <summary>
        /// The Bluetooth names of rover and reference stored for that receiver; empty if none.
        /// </summary>
        public static void LoadPenmap7BTconfig(gpsmanufacturer manu, gpsmodel model)
        {
            Dictionary<string, string> d = ReadDeviceSettings();
            gps7_BTkey = DeviceKey("gps7.BT", manu, model);
            gps7_BTdevicename = GetString(d, gps7_BTkey + ".devicename");
            gps7_BTdevicenameRef = GetString(d, gps7_BTkey + ".devicenameRef");
            gps7_BTdevicebond = GetString(d, gps7_BTkey + ".devicebond");
            gps7_BTdevicebondRef = GetString(d, gps7_BTkey + ".devicebondRef");
        }

        public static void SavePenmap7BTconfig()
        {
            string key = gps7_BTkey ?? DeviceKey("gps7.BT", gps7_manu, gps7_model);
            Dictionary<string, string> d = new Dictionary<string, string>();
            d[key + ".devicename"] = gps7_BTdevicename;
            d[key + ".devicenameRef"] = gps7_BTdevicenameRef;
            d[key + ".devicebond"] = gps7_BTdevicebond;
            d[key + ".devicebondRef"] = gps7_BTdevicebondRef;
            WriteDeviceSettings(d);
        }

        // ---- Total station

        public static void loadPenmap7tsDevice()
        {
            Dictionary<string, string> d = ReadDeviceSettings();
            GetEnum(d, "ts7.manu", ref ts7_manu);
            GetEnum(d, "ts7.model", ref ts7_model);
            loadPenmap7tsCOM(ts7_manu, ts7_model);
            loadPenmapTrmTSDevice(ts7_manu, ts7_model);
            LoadPenmap7BT_TSconfig(ts7_manu, ts7_model);
        }

        public static void savePenmap7tsDevice()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["ts7.manu"] = ts7_manu.ToString();
            d["ts7.model"] = ts7_model.ToString();
            PutCOM(d, DeviceKey("ts7.COM", ts7_manu, ts7_model), ts7_portname, ts7_portBT, ts7_baud, ts7_data, ts7_parity, ts7_stop, ts7_flow);
            WriteDeviceSettings(d);
        }

        public static void loadPenmap7tsCOM(tsmanufacturer manu, tsmodel model)
        {
            GetCOM(ReadDeviceSettings(), DeviceKey("ts7.COM", manu, model), ref ts7_portname, ref ts7_portBT, ref ts7_baud, ref ts7_data, ref ts7_parity, ref ts7_stop, ref ts7_flow);
        }

        public static void savePenmapTrmTSDevice()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["ts7.manu"] = ts7_manu.ToString();
            d["ts7.model"] = ts7_model.ToString();
            PutTrm(d, DeviceKey("ts7.TRM", ts7_manu, ts7_model), TrmPSDK_TS);
            WriteDeviceSettings(d);
        }

        public static void loadPenmapTrmTSDevice(tsmanufacturer manu, tsmodel model)
        {
            GetTrm(ReadDeviceSettings(), DeviceKey("ts7.TRM", manu, model), TrmPSDK_TS);
        }

        public static void LoadPenmap7BT_TSconfig(tsmanufacturer manu, tsmodel model)
        {
            Dictionary<string, string> d = ReadDeviceSettings();
            ts7_BTkey = DeviceKey("ts7.BT", manu, model);
            ts7_BTdevicename = GetString(d, ts7_BTkey + ".devicename");
            ts7_BTdevicebond = GetString(d, ts7_BTkey + ".devicebond");
        }

        public static void SavePenmap7BT_TSconfig()
        {
            string key = ts7_BTkey ?? DeviceKey("ts7.BT", ts7_manu, ts7_model);
            Dictionary<string, string> d = new Dictionary<string, string>();
            d[key + ".devicename"] = ts7_BTdevicename;
            d[key + ".devicebond"] = ts7_BTdevicebond;
            WriteDeviceSettings(d);
        }

        // ---- Secondary instrument

        public static void loadPenmap7tsrfDevice()
        {
            Dictionary<string, string> d = ReadDeviceSettings();
            GetEnum(d, "tsrf7.manu", ref tsrf7_manu);
            GetEnum(d, "tsrf7.model", ref tsrf7_model);
            loadPenmap7tsrfCOM(tsrf7_manu, tsrf7_model);
            LoadPenmap7BT_TSRFconfig(tsrf7_manu, tsrf7_model);
        }

        public static void savePenmap7tsrfDevice()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["tsrf7.manu"] = tsrf7_manu.ToString();
            d["tsrf7.model"] = tsrf7_model.ToString();
            PutCOM(d, DeviceKey("tsrf7.COM", tsrf7_manu, tsrf7_model), tsrf7_portname, tsrf7_portBT, tsrf7_baud, tsrf7_data, tsrf7_parity, tsrf7_stop, tsrf7_flow);
            WriteDeviceSettings(d);
        }

        public static void loadPenmap7tsrfCOM(tsmanufacturer manu, tsmodel model)
        {
            GetCOM(ReadDeviceSettings(), DeviceKey("tsrf7.COM", manu, model), ref tsrf7_portname, ref tsrf7_portBT, ref tsrf7_baud, ref tsrf7_data, ref tsrf7_parity, ref tsrf7_stop, ref tsrf7_flow);
        }

        public static void LoadPenmap7BT_TSRFconfig(tsmanufacturer manu, tsmodel model)
        {
            Dictionary<string, string> d = ReadDeviceSettings();
            tsrf7_BTkey = DeviceKey("tsrf7.BT", manu, model);
            tsrf7_BTdevicename = GetString(d, tsrf7_BTkey + ".devicename");
            tsrf7_BTdevicebond = GetString(d, tsrf7_BTkey + ".devicebond");
        }

        public static void SavePenmap7BT_TSRFconfig()
        {
            string key = tsrf7_BTkey ?? DeviceKey("tsrf7.BT", tsrf7_manu, tsrf7_model);
            Dictionary<string, string> d = new Dictionary<string, string>();
            d[key + ".devicename"] = tsrf7_BTdevicename;
            d[key + ".devicebond"] = tsrf7_BTdevicebond;
            WriteDeviceSettings(d);
        }

        // ---- Sensor

        public static void loadSensorDevice()
        {
            Dictionary<string, string> d = ReadDeviceSettings();
            GetEnum(d, "Sensor.model", ref Sensor_model);
            Sensor_Add = GetString(d, "Sensor.Add") == bool.TrueString;
            Sensor_UseRef = GetString(d, "Sensor.UseRef") == bool.TrueString;
            double.TryParse(GetString(d, "Sensor.RefLevel"), NumberStyles.Float, CultureInfo.InvariantCulture, out Sensor_RefLevel);
            GetCOM(d, "Sensor.COM", ref Sensor_portname, ref Sensor_portBT, ref Sensor_baud, ref Sensor_data, ref Sensor_parity, ref Sensor_stop, ref Sensor_flow);
        }

        public static void saveSensorDevice()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["Sensor.model"] = Sensor_model.ToString();
            d["Sensor.Add"] = Sensor_Add.ToString();
            d["Sensor.UseRef"] = Sensor_UseRef.ToString();
            d["Sensor.RefLevel"] = Sensor_RefLevel.ToString("R", CultureInfo.InvariantCulture);
            PutCOM(d, "Sensor.COM", Sensor_portname, Sensor_portBT, Sensor_baud, Sensor_data, Sensor_parity, Sensor_stop, Sensor_flow);
            WriteDeviceSettings(d);
        }

        // ---- The file

        static string DeviceSettingsFile
        {
            get { return PE_folders.Folder_Settings + "\\devices.txt"; }
        }

        static string DeviceKey(string prefix, object manu, object model)
        {
            return prefix + "." + manu + "." + model;
        }

        static Dictionary<string, string> ReadDeviceSettings()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (!File.Exists(DeviceSettingsFile)) return d;
            foreach (string line in File.ReadAllLines(DeviceSettingsFile))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) d[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
            return d;
        }

        /// <summary>
        /// Sets the entries in the file, keeping the others.
        /// </summary>
        static void WriteDeviceSettings(Dictionary<string, string> entries)
        {
            Dictionary<string, string> d = ReadDeviceSettings();
            foreach (KeyValuePair<string, string> e in entries) d[e.Key] = (e.Value ?? "").Replace('\r', ' ').Replace('\n', ' ');
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> e in d) lines.Add(e.Key + "=" + e.Value);
            Directory.CreateDirectory(PE_folders.Folder_Settings);
            File.WriteAllLines(DeviceSettingsFile, lines.ToArray());
        }

        static string GetString(Dictionary<string, string> d, string key)
        {
            string s;
            return d.TryGetValue(key, out s) ? s : "";
        }

        static int GetInt(Dictionary<string, string> d, string key, int def)
        {
            int v;
            return int.TryParse(GetString(d, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
        }

        /// <summary>
        /// The stored value of an enum; value is left as it is if none is stored or it is no name
        /// of the enum.
        /// </summary>
        static void GetEnum<T>(Dictionary<string, string> d, string key, ref T value) where T : struct
        {
            T v;
            string s = GetString(d, key);
            if (s.Length > 0 && Enum.TryParse<T>(s, out v) && Enum.IsDefined(typeof(T), v)) value = v;
        }

        static void PutCOM(Dictionary<string, string> d, string key, string portname, bool bt, baudratemodes baud, databitmodes data, paritymodes parity, stopbitmodes stop, handshakemodes flow)
        {
            d[key + ".portname"] = portname;
            d[key + ".portBT"] = bt.ToString();
            d[key + ".baud"] = baud.ToString();
            d[key + ".data"] = data.ToString();
            d[key + ".parity"] = parity.ToString();
            d[key + ".stop"] = stop.ToString();
            d[key + ".flow"] = flow.ToString();
        }

        /// <summary>
        /// The port settings stored under key; the defaults where none are.
        /// </summary>
        static void GetCOM(Dictionary<string, string> d, string key, ref string portname, ref bool bt, ref baudratemodes baud, ref databitmodes data, ref paritymodes parity, ref stopbitmodes stop, ref handshakemodes flow)
        {
            comparams def = new comparams();
            portname = GetString(d, key + ".portname");
            bt = GetString(d, key + ".portBT") == bool.TrueString;
            baud = def.baud;
            data = def.data;
            parity = def.parity;
            stop = def.stop;
            flow = def.flow;
            GetEnum(d, key + ".baud", ref baud);
            GetEnum(d, key + ".data", ref data);
            GetEnum(d, key + ".parity", ref parity);
            GetEnum(d, key + ".stop", ref stop);
            GetEnum(d, key + ".flow", ref flow);
        }

        static void PutTrm(Dictionary<string, string> d, string key, BrimetoPrecisionSDKparams p)
        {
            d[key + ".Connection"] = p.Connection.ToString();
            d[key + ".Port"] = p.Port.ToString(CultureInfo.InvariantCulture);
            d[key + ".Channel"] = p.Channel.ToString(CultureInfo.InvariantCulture);
            d[key + ".NetworkID"] = p.NetworkID.ToString(CultureInfo.InvariantCulture);
            d[key + ".Host"] = p.Host;
            d[key + ".PortIP"] = p.PortIP.ToString(CultureInfo.InvariantCulture);
            d[key + ".BTName"] = p.BTName;
            d[key + ".BTAdress"] = p.BTAdress;
        }

        /// <summary>
        /// The vendor-SDK connection stored under key; the defaults where none is.
        /// </summary>
        static void GetTrm(Dictionary<string, string> d, string key, BrimetoPrecisionSDKparams p)
        {
            BrimetoPrecisionSDKparams def = new BrimetoPrecisionSDKparams();
            GetEnum(d, key + ".Connection", ref def.Connection);
            def.Port = GetInt(d, key + ".Port", def.Port);
            def.Channel = GetInt(d, key + ".Channel", def.Channel);
            def.NetworkID = GetInt(d, key + ".NetworkID", def.NetworkID);
            def.PortIP = GetInt(d, key + ".PortIP", def.PortIP);
            def.Host = GetString(d, key + ".Host");
            def.BTName = GetString(d, key + ".BTName");
            def.BTAdress = GetString(d, key + ".BTAdress");
            p.CopyFrom(def);
        }
    }
}
