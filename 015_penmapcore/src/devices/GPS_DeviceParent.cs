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
        /// Takes the correction configuration chosen (number and name) in place of oldmode's.
        /// </summary>
        public virtual void ChangedRealTimeConfig(int config, string name, gpscorrmode oldmode)
        {
            gpscorrmode newmode = (config < 0) ? gpscorrmode.none : (gpscorrmode)config;
            if (newmode == lastmode && name == CorrParams.Name) return;
            if (newmode != oldmode || name != CorrParams.Name) StopCorrections();
            CorrParams.mode = newmode;
            CorrParams.Name = name;
            lastmode = newmode;
        }

        /// <summary>
        /// Builds CorrXlist, the correction configurations this receiver can use.
        /// </summary>
        public virtual void CreateCorrectionXList()
        {
            corrxlist = new CorrectionXList();
            corrxlist.Add((int)gpscorrmode.none, "None");
            if (supportsSBAS) corrxlist.Add((int)gpscorrmode.sbas, "SBAS");
            corrxlist.Add((int)gpscorrmode.NTRIP, "NTRIP");
            if (supportsRADIO) corrxlist.Add((int)gpscorrmode.RADIO, "Radio");
            if (supportsGSM || supportsGSMExternal) corrxlist.Add((int)gpscorrmode.GSM, "GSM");
            if (supportsRTX) corrxlist.Add((int)gpscorrmode.RTX, "RTX");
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
        /// Edits the correction configuration "from" of the given mode, stored as "to".
        /// </summary>
        public virtual void ShowRTKConfig(GPS_CorrectionMode mode, string from, string to)
        {
            if (mode != GPS_CorrectionMode.CORRMODE_NTRIP) return;
            WantNTRIPstreamEventArgs e = new WantNTRIPstreamEventArgs();
            e.parameters = new GPS_CorrCombined_params(to, gpscorrmode.NTRIP);
            if (CorrParams.Name == from) e.parameters.NTRIP.CopyFrom(CorrParams.NTRIP);
            e.desthandler = delegate (object sender, WantNTRIPstreamEventArgs answer)
            {
                CorrParams.CopyFrom(answer.parameters);
                CorrParams.Name = to;
            };
            intface.SendNTRIPstreamWanted(e);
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
