using System;

namespace penmapcore.net
{
    /// <summary>
    /// A total station (intaface.TSunit) or the secondary instrument, e.g. a rangefinder
    /// (intaface.TSRFunit), of a make and model. This class is the instrument with no driver
    /// connected: it never runs and start calls answer "not connected". The drivers of the
    /// instruments derive from it.
    /// </summary>
    public class TS_DeviceParent
    {
        public delegate void TSBubbleEventHandler(object sender, TSBubbleEventArgs e);

        /// <summary>
        /// Compensator readings while the compensator display is on (CompensatorControl).
        /// </summary>
        public event TSBubbleEventHandler TSBubbleEvent;

        /// <summary>
        /// How a hidden point is measured: off, or over a cross prism or foresight prisms.
        /// </summary>
        public class HiddenPointParams
        {
            public HiddenPointMode Mode = HiddenPointMode.none;
        }

        /// <summary>
        /// What the instrument model offers beyond the basic measurement.
        /// </summary>
        public class TSdeviceInfo
        {
            public bool SupportsRobotic;
            public bool SupportsSpecialSearch;
            public bool SupportsT5600WeakSignal;
        }

        protected intaface intface;
        protected tsmanufacturer manufacturer;
        protected tsmodel model;
        protected bool running;

        public TS_ReadMode ReadMode = TS_ReadMode.single;
        public TS_MeasureModeWF MeasureModeWF = TS_MeasureModeWF.ANGLES_ONLY;
        public bool FastMeasurementMode;
        /// <summary>
        /// Index of the station setup (resection) in use; -1 for none.
        /// </summary>
        public int ResectionIndex = -1;
        /// <summary>
        /// Prism height in metres as last sent to the instrument.
        /// </summary>
        public double PrismHeightStored;
        public bool RemoteEnabled;
        public TS_RoboticSettings RoboticSettings = new TS_RoboticSettings();
        public HiddenPointParams HiddenPointSettings = new HiddenPointParams();
        public TSdeviceInfo deviceInfo = new TSdeviceInfo();
        public CompensatorReading CompensatorValues = new CompensatorReading();

        public TS_DeviceParent(intaface parent)
            : this(parent, tsmanufacturer.unknown, tsmodel.unknown)
        {
        }

        public TS_DeviceParent(intaface parent, tsmanufacturer manu, tsmodel model)
        {
            intface = parent;
            manufacturer = manu;
            this.model = model;
        }

        public tsmanufacturer TS_manufacturer
        {
            get { return manufacturer; }
        }

        public tsmodel TS_model
        {
            get { return model; }
        }

        /// <summary>
        /// True while the instrument is connected and answers.
        /// </summary>
        public virtual bool Running
        {
            get { return running; }
        }

        // The state and offers of the instrument; an instrument with no driver has none.
        public virtual TS_EDMmode Mode { get { return TS_EDMmode.PrismMode; } }
        public virtual bool BrimetoPrecisionSDK { get { return false; } }
        public virtual bool BluetoothDirect { get { return false; } }
        public virtual bool SupportsRemote { get { return false; } }
        public virtual bool SupportsRobotic { get { return false; } }
        public virtual bool SupportsJoystick { get { return false; } }
        public virtual bool SupportsLaserOnOff { get { return false; } }
        public virtual bool SupportsTrackingAnglesAlways { get { return false; } }
        public virtual bool LockToTargetEnabled { get { return false; } }
        public virtual bool LockedToTarget { get { return false; } }
        public virtual bool PrismSignal { get { return false; } }
        public virtual bool LaserIsOn { get { return false; } }
        public virtual bool CompensatorIsOn { get { return false; } }
        public virtual bool IsTracking { get { return false; } }
        public virtual bool InResection { get { return false; } }
        public virtual HiddenPointState HiddenPointState { get { return HiddenPointState.CROSS; } }

        /// <summary>
        /// Battery charge in percent; -1 when unknown.
        /// </summary>
        public virtual int GetBattery { get { return -1; } }

        /// <summary>
        /// Horizontal angle of the telescope in degrees.
        /// </summary>
        public virtual double CurrentHangle { get { return 0; } }

        /// <summary>
        /// Connects to the instrument and starts it; Running tells whether it started. With no
        /// driver there is no instrument to connect to.
        /// </summary>
        public virtual void StartTS()
        {
        }

        public virtual void StopTS()
        {
            running = false;
        }

        /// <summary>
        /// Follows the prism; nothing to follow without an instrument.
        /// </summary>
        public virtual void StartTracking()
        {
        }

        public virtual void StopTracking(bool wait)
        {
        }

        public virtual void RestartTracking()
        {
        }

        /// <summary>
        /// The function of the total-station button: connect while the instrument is not
        /// connected.
        /// </summary>
        public virtual M_buttonbarfunc GetTSbuttonfunc(bool connected)
        {
            return M_buttonbarfunc.totstn_connect;
        }

        public virtual void ShowConfig()
        {
            throw new NotImplementedException();
        }

        public virtual DeviceInfo GetInfo()
        {
            throw new NotImplementedException();
        }

        public virtual void ForceBTunpair()
        {
            throw new NotImplementedException();
        }

        public virtual void LockControl(bool on)
        {
            throw new NotImplementedException();
        }

        public virtual void LaserControl(bool on)
        {
            throw new NotImplementedException();
        }

        public virtual void SearchControl()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Switches the compensator display (first) and the compensator itself (second).
        /// </summary>
        public virtual void CompensatorControl(bool display, bool on)
        {
            throw new NotImplementedException();
        }

        public virtual void SpecialFunction(SpecialFunctions function, int param1, int param2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Joystick turning: speeds for start, none for the other commands.
        /// </summary>
        public virtual void JoystickControl(JoystickCommand command, double? horizontalSpeed, double? verticalSpeed)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Turns the telescope to the angles (radians), relative or absolute.
        /// </summary>
        public virtual void TurnControl(double hangle, double vangle, bool relative)
        {
            throw new NotImplementedException();
        }

        public virtual void AcceptHiddenPoint(bool accept, bool fromuser)
        {
            throw new NotImplementedException();
        }

        protected void RaiseBubble(TSBubbleEventArgs e)
        {
            TSBubbleEventHandler h = TSBubbleEvent;
            if (h != null) h(this, e);
        }
    }

    /// <summary>
    /// The robotic settings of form_TScontrol; Special 1 asks for the levelling display.
    /// </summary>
    public class TS_RoboticSettings
    {
        public int Special;

        public TS_RoboticSettings()
        {
        }

        public TS_RoboticSettings(TS_RoboticSettings s)
        {
            Special = s.Special;
        }
    }
}
