using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The GNSS receiver (intaface.gpsunit) of a make and model. This class is the receiver with
    /// no driver connected: it never runs, start calls answer "not connected", and its display
    /// clients are shown the no-receiver state. The drivers of the receivers derive from it.
    /// </summary>
    public class GPS_DeviceParent
    {
        public delegate void GPSprogressEventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void GNSSBubbleEventHandler(object sender, TSBubbleEventArgs e);

        /// <summary>
        /// Progress and status of a sensor calibration (SetupSensor).
        /// </summary>
        public event GPSprogressEventHandler GPSprogressEvent;
        /// <summary>
        /// Tilt readings of the receiver's tilt sensor.
        /// </summary>
        public event GNSSBubbleEventHandler GNSSBubbleEvent;

        /// <summary>
        /// What SetupSensor asks of the receiver's tilt sensor and magnetometer.
        /// </summary>
        public enum SensorConfigType
        {
            TiltSensorCalibrationStatus,
            MagnetometerCalibrationStatus,
            StopSensor,
            CalibrateTiltSensor,
            CalibrateMagnetometer,
            AlignMagnetometer,
            Config_tilt,
        }

        protected intaface intface;
        protected gpsmanufacturer manufacturer;
        protected gpsmodel model;
        protected bool running;
        protected bool rover = true;
        protected bool connectedcorr;

        /// <summary>
        /// The fix quality the receiver puts out; unknown while there is no fix.
        /// </summary>
        public gpsquality outqual = gpsquality.unknown;

        /// <summary>
        /// The correction service in use and its settings.
        /// </summary>
        public GPS_CorrCombined_params CorrParams = new GPS_CorrCombined_params("", gpscorrmode.none);

        CollectionMode mode = ModeOf(global.gpscoll_mode);

        /// <summary>
        /// The collection mode; it is also the GPS button's mode (global.gpscoll_mode: 0 single,
        /// 1 averaging, 2 continuous by time, 3 continuous by distance).
        /// </summary>
        public CollectionMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                switch (value)
                {
                    case CollectionMode.averaging: global.gpscoll_mode = 1; break;
                    case CollectionMode.continuous: global.gpscoll_mode = 2; break;
                    case CollectionMode.timedist: global.gpscoll_mode = 3; break;
                    default: global.gpscoll_mode = 0; break;
                }
            }
        }

        static CollectionMode ModeOf(int collmode)
        {
            switch (collmode)
            {
                case 1: return CollectionMode.averaging;
                case 2: return CollectionMode.continuous;
                case 3: return CollectionMode.timedist;
            }
            return CollectionMode.single;
        }
        /// <summary>Degrees.</summary>
        public double elevmask;
        public bool ShowOnMap;
        public bool RTCMOnlineTransformationEnabled;

        gpscorrmode lastmode = gpscorrmode.INVALID;
        CorrectionXList corrxlist;

        readonly List<GPS_DisplayParent> displayclients = new List<GPS_DisplayParent>();

        public GPS_DeviceParent(intaface parent)
            : this(parent, gpsmanufacturer.None, gpsmodel.unclassified)
        {
        }

        public GPS_DeviceParent(intaface parent, gpsmanufacturer manu, gpsmodel model)
        {
            intface = parent;
            manufacturer = manu;
            this.model = model;
        }

        public gpsmanufacturer GPS_manufacturer()
        {
            return manufacturer;
        }

        public gpsmodel GPS_model()
        {
            return model;
        }

        /// <summary>
        /// True while the receiver is connected and sends data.
        /// </summary>
        public virtual bool Running
        {
            get { return running; }
        }

        /// <summary>
        /// True while a correction stream comes in.
        /// </summary>
        public virtual bool ConnectedCorr
        {
            get { return connectedcorr; }
        }

        // What the receiver offers; a receiver with no driver offers nothing.
        public virtual bool BrimetoPrecisionSDK { get { return false; } }
        public virtual bool BluetoothDirect { get { return false; } }
        public virtual bool supportsGSM { get { return false; } }
        public virtual bool supportsGSMExternal { get { return false; } }
        public virtual bool supportsGPRS { get { return false; } }
        public virtual bool supportsGPRSExternal { get { return false; } }
        public virtual bool supportsRADIO { get { return false; } }
        public virtual bool supportsSBAS { get { return false; } }
        public virtual bool supportsRTX { get { return false; } }
        public virtual bool supportsRaw { get { return false; } }
        public virtual bool supportsBubble { get { return false; } }
        public virtual bool supportsMagnetometer { get { return false; } }
        public virtual bool gives2Drms { get { return false; } }

        /// <summary>
        /// Battery charge in percent; -1 when unknown.
        /// </summary>
        public virtual int Battery1Percent { get { return -1; } }
        public virtual int Battery2Percent { get { return -1; } }

        /// <summary>
        /// Registers a display client: it is fed by this receiver from now on and is shown the
        /// receiver's present state at once.
        /// </summary>
        public void AddDisplayClient(GPS_DisplayParent client)
        {
            if (client == null) return;
            lock (displayclients)
            {
                if (!displayclients.Contains(client)) displayclients.Add(client);
            }
            client.device = this;
            ShowState(client);
        }

        public void RemoveDisplayClient(GPS_DisplayParent client)
        {
            lock (displayclients)
            {
                displayclients.Remove(client);
            }
        }

        /// <summary>
        /// The registered display clients, for a driver to feed.
        /// </summary>
        protected internal GPS_DisplayParent[] DisplayClients
        {
            get
            {
                lock (displayclients)
                {
                    return displayclients.ToArray();
                }
            }
        }

        /// <summary>
        /// Shows a client the fix, satellite and correction state: with no receiver running that
        /// is no fix, data of no age and no correction link.
        /// </summary>
        protected virtual void ShowState(GPS_DisplayParent client)
        {
            client.show_FixType(outqual, 0);
            client.show_SatStatus(outqual, int.MaxValue);
            client.show_CorrStatus(ConnectedCorr, 0, CorrParams.mode);
        }

        /// <summary>
        /// Connects to the receiver and starts it; false when it could not be started. With no
        /// driver there is no receiver to connect to: the display clients are shown that state.
        /// </summary>
        public virtual bool StartGPS()
        {
            outqual = gpsquality.unknown;
            foreach (GPS_DisplayParent client in DisplayClients) ShowState(client);
            return false;
        }

        /// <summary>
        /// Stops the receiver; false when it was not running.
        /// </summary>
        public virtual bool StopGPS()
        {
            return false;
        }

        /// <summary>
        /// Starts the correction stream of CorrParams; nothing starts without a receiver.
        /// </summary>
        public virtual void StartCorrections()
        {
        }

        public virtual void StopCorrections()
        {
        }

        /// <summary>
        /// Sets the receiver up as rover (true) or as base station (false).
        /// </summary>
        public virtual void SwitchToBaseOrRover(bool rover)
        {
            this.rover = rover;
        }

        /// <summary>
        /// True when the receiver has a position fix.
        /// </summary>
        public virtual bool HasValidPosition()
        {
            return false;
        }

        /// <summary>
        /// The position of the last epoch as a point; null with no fix (always, with no driver).
        /// </summary>
        public virtual gpsnode CurrentNode
        {
            get { return null; }
        }

        /// <summary>
        /// True while the receiver collects a point and the GPS button must wait.
        /// </summary>
        public virtual bool Busy
        {
            get { return false; }
        }

        /// <summary>
        /// Averages epochs for one point in the given mode; needs a running receiver, so with no
        /// driver nothing starts.
        /// </summary>
        public virtual void StartAveraging(CollectionMode mode)
        {
        }

        public virtual void StopAveraging(string reason)
        {
            global.gpscoll_count = -1;
        }

        public virtual void StopAveragingUseData()
        {
            global.gpscoll_count = -1;
        }

        public virtual void StartContinuous(ContinuousMode mode)
        {
        }

        public virtual void StopContinuous()
        {
        }

        /// <summary>
        /// Fast position updates (true) while staking out a line, else the normal rate.
        /// </summary>
        public virtual void SetUpdateRate(bool fast)
        {
        }

        /// <summary>
        /// Sets the receiver up as base station at e's position; with no driver there is no
        /// receiver to set up.
        /// </summary>
        public virtual void StartBaseStation(BaseStartEventArgs e)
        {
            intface.messx_SimpleWarning(AATools.GetTrText("_NTRIP_ConnNOT"), AATools.GetTrText("_gl_Warning"));
        }

        /// <summary>
        /// Initialises the RTX correction at a known point of the survey; the reason when it
        /// cannot be, "" when sent. With no driver there is no receiver.
        /// </summary>
        public virtual string InitRTX(coord c)
        {
            return AATools.GetTrText("_NTRIP_ConnNOT");
        }

        /// <summary>
        /// Forgets the correction mode last set, so that ChangedRealTimeConfig sets it anew.
        /// </summary>
        public virtual void ClearLastMode()
        {
            lastmode = gpscorrmode.INVALID;
        }

        /// <summary>
        /// Takes the correction service chosen (number and name; a number below 0 is none) in
        /// place of oldmode's.
        /// </summary>
        public virtual void ChangedRealTimeConfig(int config, string name, gpscorrmode oldmode)
        {
            GPS_CorrCombined_params p = (config < 0) ? new GPS_CorrCombined_params(name, gpscorrmode.none) : LoadService(name);
            if (p.mode == lastmode && name == CorrParams.Name) return;
            if (p.mode != oldmode || name != CorrParams.Name) StopCorrections();
            CorrParams.CopyFrom(p);
            lastmode = p.mode;
            // the corrections list opens on it next time, also after a restart
            global.gps_lastconfig = config;
            penmapcore.net.config.UpdateEntry("gps_lastconfig", config);
        }

        /// <summary>
        /// Builds CorrXlist, the correction services stored (numbered in list order). The
        /// services are kept in config under GPSunitRTPrefix, slot (0 to 7) and "_name", "_mode"
        /// and the settings of their kind; with none stored, None, SBAS, NTRIP and RTX (those the
        /// receiver can use) are stored first.
        /// </summary>
        public virtual void CreateCorrectionXList()
        {
            corrxlist = new CorrectionXList();
            if (ServiceNames().Count == 0)
            {
                SaveService(new GPS_CorrCombined_params("None", gpscorrmode.none));
                if (supportsSBAS) SaveService(new GPS_CorrCombined_params("SBAS", gpscorrmode.sbas));
                SaveService(new GPS_CorrCombined_params("NTRIP", gpscorrmode.NTRIP));
                if (supportsRTX) SaveService(new GPS_CorrCombined_params("RTX", gpscorrmode.RTX));
            }
            foreach (string name in ServiceNames()) corrxlist.Add(corrxlist.Count, name);
        }

        string SlotKey(int slot)
        {
            return intface.GPSunitRTPrefix + slot.ToString() + "_";
        }

        List<string> ServiceNames()
        {
            List<string> names = new List<string>();
            for (int i = 0; i < 8; i++)
            {
                string n = "";
                if (config.FindEntry(SlotKey(i) + "name", ref n)) names.Add(n);
            }
            return names;
        }

        int ServiceSlot(string name)
        {
            for (int i = 0; i < 8; i++)
            {
                string n = "";
                if (config.FindEntry(SlotKey(i) + "name", ref n) && n == name) return i;
            }
            return -1;
        }

        /// <summary>
        /// The stored service of that name; a service of no kind when there is none.
        /// </summary>
        public GPS_CorrCombined_params LoadService(string name)
        {
            GPS_CorrCombined_params p = new GPS_CorrCombined_params(name, gpscorrmode.none);
            int slot = ServiceSlot(name);
            if (slot < 0) return p;
            string k = SlotKey(slot);
            int m = 0, baud = (int)p.GSM.COMpar.baud, stream = (int)p.RADIO.stream;
            config.FindEntry(k + "mode", ref m);
            p.mode = (gpscorrmode)m;
            config.FindEntry(k + "internal", ref p.UseInternal);
            config.FindEntry(k + "caster", ref p.NTRIP.Caster);
            config.FindEntry(k + "port", ref p.NTRIP.Port);
            config.FindEntry(k + "mount", ref p.NTRIP.MountPoint);
            config.FindEntry(k + "user", ref p.NTRIP.User);
            config.FindEntry(k + "password", ref p.NTRIP.Password);
            config.FindEntry(k + "number", ref p.GSM.Number);
            config.FindEntry(k + "pin", ref p.GSM.PIN);
            config.FindEntry(k + "init1", ref p.GSM.Init1);
            config.FindEntry(k + "init2", ref p.GSM.Init2);
            config.FindEntry(k + "dial", ref p.GSM.Dial);
            config.FindEntry(k + "hangup", ref p.GSM.Hangup);
            config.FindEntry(k + "gsmport", ref p.GSM.PortName);
            config.FindEntry(k + "gsmbaud", ref baud);
            config.FindEntry(k + "sendnmea", ref p.GSM.SendNMEA);
            config.FindEntry(k + "channel", ref p.RADIO.channel);
            config.FindEntry(k + "stream", ref stream);
            config.FindEntry(k + "radioport", ref p.RADIO.PortSettings.port);
            config.FindEntry(k + "radiobaud", ref p.RADIO.PortSettings.baudrate);
            p.GSM.COMpar.baud = (baudratemodes)baud;
            p.RADIO.stream = (streamtype)stream;
            p.NTRIP.UseInternal = p.GSM.UseInternal = p.RADIO.UseInternal = p.RTX.UseInternal = p.UseInternal;
            return p;
        }

        /// <summary>
        /// Stores the service under its name (in its slot, else the first free one).
        /// </summary>
        public void SaveService(GPS_CorrCombined_params p)
        {
            int slot = ServiceSlot(p.Name);
            for (int i = 0; i < 8 && slot < 0; i++)
            {
                string n = "";
                if (!config.FindEntry(SlotKey(i) + "name", ref n)) slot = i;
            }
            if (slot < 0) return;
            string k = SlotKey(slot);
            config.UpdateEntry(k + "name", p.Name);
            config.UpdateEntry(k + "mode", (int)p.mode);
            config.UpdateEntry(k + "internal", p.UseInternal);
            config.UpdateEntry(k + "caster", p.NTRIP.Caster);
            config.UpdateEntry(k + "port", p.NTRIP.Port);
            config.UpdateEntry(k + "mount", p.NTRIP.MountPoint);
            config.UpdateEntry(k + "user", p.NTRIP.User);
            config.UpdateEntry(k + "password", p.NTRIP.Password);
            config.UpdateEntry(k + "number", p.GSM.Number);
            config.UpdateEntry(k + "pin", p.GSM.PIN);
            config.UpdateEntry(k + "init1", p.GSM.Init1);
            config.UpdateEntry(k + "init2", p.GSM.Init2);
            config.UpdateEntry(k + "dial", p.GSM.Dial);
            config.UpdateEntry(k + "hangup", p.GSM.Hangup);
            config.UpdateEntry(k + "gsmport", p.GSM.PortName);
            config.UpdateEntry(k + "gsmbaud", (int)p.GSM.COMpar.baud);
            config.UpdateEntry(k + "sendnmea", p.GSM.SendNMEA);
            config.UpdateEntry(k + "channel", p.RADIO.channel);
            config.UpdateEntry(k + "stream", (int)p.RADIO.stream);
            config.UpdateEntry(k + "radioport", p.RADIO.PortSettings.port);
            config.UpdateEntry(k + "radiobaud", p.RADIO.PortSettings.baudrate);
        }

        public virtual CorrectionXList CorrXlist
        {
            get
            {
                if (corrxlist == null) CreateCorrectionXList();
                return corrxlist;
            }
        }

        /// <summary>
        /// The names of the correction configurations of CorrXlist, in its order.
        /// </summary>
        public virtual List<string> CorrectionServices()
        {
            List<string> names = new List<string>();
            for (int i = 0; i < CorrXlist.Count; i++) names.Add(CorrXlist.GetConfigName(i));
            return names;
        }

        /// <summary>
        /// Edits the correction service "from" in the dialog of the given kind (of from's kind for
        /// CORRMODE_UNKNOWN, a copy) and stores the answer as "to".
        /// </summary>
        public virtual void ShowRTKConfig(GPS_CorrectionMode mode, string from, string to)
        {
            GPS_CorrCombined_params p = LoadService(from);
            p.Name = to;
            switch (mode)
            {
                case GPS_CorrectionMode.CORRMODE_NTRIP: p.mode = gpscorrmode.GSM; break;
                case GPS_CorrectionMode.CORRMODE_NAPTAR: p.mode = gpscorrmode.NTRIP; break;
                case GPS_CorrectionMode.CORRMODE_RADIOTX: p.mode = gpscorrmode.RADIO; break;
                case GPS_CorrectionMode.CORRMODE_INTERNAL_LBAND: p.mode = gpscorrmode.sbas; break;
                case GPS_CorrectionMode.CORRMODE_RTX: p.mode = gpscorrmode.RTX; break;
            }
            AskService(p, delegate (GPS_CorrCombined_params answer)
            {
                answer.Name = to;
                SaveService(answer);
                if (CorrParams.Name == to) CorrParams.CopyFrom(answer);
            });
        }

        /// <summary>
        /// Asks the window for the settings of p's kind (the dialog of the kind; none for a
        /// service of no kind); the answer goes to done.
        /// </summary>
        protected void AskService(GPS_CorrCombined_params p, Action<GPS_CorrCombined_params> done)
        {
            switch (p.mode)
            {
                case gpscorrmode.NTRIP:
                    WantNTRIPstreamEventArgs n = new WantNTRIPstreamEventArgs();
                    n.parameters = p;
                    n.desthandler = delegate (object sender, WantNTRIPstreamEventArgs a) { done(a.parameters); };
                    intface.SendNTRIPstreamWanted(n);
                    break;
                case gpscorrmode.GSM:
                    WantGSMParameterEventArgs g = new WantGSMParameterEventArgs();
                    g.parameters = p;
                    g.supportsMobileAtController = true;
                    g.desthandler = delegate (object sender, WantGSMParameterEventArgs a) { done(a.parameters); };
                    intface.SendGSMParameterWanted(g);
                    break;
                case gpscorrmode.RADIO:
                    WantRADIOchannelstreamEventArgs r = new WantRADIOchannelstreamEventArgs();
                    r.parameters = p;
                    r.portlist.AddRange(SerialLink.PortNames());
                    r.channelmin = 1;
                    r.channelmax = 8;
                    r.desthandler = delegate (object sender, WantRADIOchannelstreamEventArgs a) { done(a.parameters); };
                    intface.SendRADIOchannelstreamWanted(r);
                    break;
                case gpscorrmode.sbas:
                    WantSBASParameterEventArgs b = new WantSBASParameterEventArgs();
                    b.parameters = p;
                    b.desthandler = delegate (object sender, WantSBASParameterEventArgs a) { done(a.parameters); };
                    intface.SendSBASParameterWanted(b);
                    break;
                case gpscorrmode.RTX:
                case gpscorrmode.RTXMODE:
                    WantRTXParameterEventArgs x = new WantRTXParameterEventArgs();
                    x.parameters = p;
                    x.desthandler = delegate (object sender, WantRTXParameterEventArgs a) { done(a.parameters); };
                    intface.SendRTXParameterWanted(x);
                    break;
                default:
                    done(p);
                    break;
            }
        }

        /// <summary>
        /// No receiver here holds a correction subscription: the code is refused.
        /// </summary>
        public virtual bool SendSubscriptionUnlockCode(string code, out DateTime subscription)
        {
            subscription = DateTime.MinValue;
            return false;
        }

        /// <summary>
        /// Tilt sensor and magnetometer: status, calibration (data is the calling form, data2 the
        /// hours a calibration holds) and configuration (Config_tilt with the response byte).
        /// </summary>
        public virtual void SetupSensor(SensorConfigType type, object data, object data2)
        {
            // no tilt sensor: a calibration asked for fails at once
            if (type == SensorConfigType.CalibrateTiltSensor || type == SensorConfigType.CalibrateMagnetometer || type == SensorConfigType.AlignMagnetometer)
            {
                RaiseProgress(new MultiPurposeEventArgs(false, 254, AATools.GetTrText("$_calib_failed")));
            }
        }

        /// <summary>
        /// The device value of a tilt response setting; 0xff when the setting has none.
        /// Response 0 keeps the receiver's own; 1 to 9 are sent as they are.
        /// </summary>
        public static byte MapTrmR10Smoothness(int tiltresponse)
        {
            return (tiltresponse >= 1 && tiltresponse <= 9) ? (byte)tiltresponse : (byte)0xff;
        }

        public virtual void ShowConfig(Form owner)
        {
        }

        public virtual void ShowTestConfig()
        {
        }

        /// <summary>
        /// With no driver the receiver tells nothing of itself but its make and model.
        /// </summary>
        public virtual DeviceInfo GetInfo()
        {
            DeviceInfo di = new DeviceInfo();
            di.Manufacturer = manufacturer.ToString();
            di.DeviceName = model.ToString();
            return di;
        }

        /// <summary>
        /// The port the vendor SDK connects through, as the receiver dialog shows it.
        /// </summary>
        public virtual string GetPFSDKcomport()
        {
            return "";
        }

        public virtual void ForceBTunpair()
        {
        }

        protected void RaiseProgress(MultiPurposeEventArgs e)
        {
            GPSprogressEventHandler h = GPSprogressEvent;
            if (h != null) h(this, e);
        }

        protected void RaiseBubble(TSBubbleEventArgs e)
        {
            GNSSBubbleEventHandler h = GNSSBubbleEvent;
            if (h != null) h(this, e);
        }
    }

    /// <summary>
    /// The correction configurations a receiver can use: their numbers (as stored in
    /// global.gps_lastconfig) and names, in list order.
    /// </summary>
    public class CorrectionXList
    {
        readonly List<int> numbers = new List<int>();
        readonly List<string> names = new List<string>();

        public void Add(int number, string name)
        {
            numbers.Add(number);
            names.Add(name);
        }

        public int Count
        {
            get { return numbers.Count; }
        }

        /// <summary>
        /// Index of the configuration of that name; -1 if none.
        /// </summary>
        public int GetIndex(string name)
        {
            return names.IndexOf(name);
        }

        /// <summary>
        /// Index of the configuration of that number; -1 if none.
        /// </summary>
        public int GetIndex(int number)
        {
            return numbers.IndexOf(number);
        }

        /// <summary>
        /// Name at the index; "" for an index out of the list.
        /// </summary>
        public string GetConfigName(int index)
        {
            return (index >= 0 && index < names.Count) ? names[index] : "";
        }

        /// <summary>
        /// Number at the index; -1 for an index out of the list.
        /// </summary>
        public int GetConfigNumber(int index)
        {
            return (index >= 0 && index < numbers.Count) ? numbers[index] : -1;
        }
    }
}
