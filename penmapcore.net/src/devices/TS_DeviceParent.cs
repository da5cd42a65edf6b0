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
            /// <summary>Dual-prism pole: distance between the prism centres, from the lower
            /// prism to the pole tip, and the allowed misfit of the measured separation.</summary>
            public double PrismSeparation = 0.5;
            public double TipDistance = 1.3;
            public double Tolerance = 0.02;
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
        /// <summary>
        /// The first (upper) prism of a dual-prism hidden point, until the second is measured;
        /// the hidden point waiting for the user's word.
        /// </summary>
        public coord HiddenPointFirst;
        public coord HiddenPointPending;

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

        /// <summary>
        /// The instrument's own settings; an instrument with no driver has none to show.
        /// </summary>
        public virtual void ShowConfig()
        {
            intface.messx_Simple(intface.TSmodelName(model), intface.TSmanuName(manufacturer));
        }

        /// <summary>
        /// What the instrument says about itself; with no driver only its make and model.
        /// </summary>
        public virtual DeviceInfo GetInfo()
        {
            DeviceInfo di = new DeviceInfo();
            di.Manufacturer = intface.TSmanuName(manufacturer);
            di.DeviceName = intface.TSmodelName(model);
            return di;
        }

        /// <summary>
        /// Forgets a Bluetooth pairing; a serial instrument has none.
        /// </summary>
        public virtual void ForceBTunpair()
        {
        }

        /// <summary>
        /// One measurement: Hz, V and, with distance, SD; null when the instrument does not
        /// answer or finds no prism.
        /// </summary>
        public virtual totstnnode Measure(bool distance)
        {
            return null;
        }

        // The controls of a robotic instrument; an instrument with no driver has nothing to move.
        public virtual void LockControl(bool on)
        {
        }

        public virtual void LaserControl(bool on)
        {
        }

        public virtual void SearchControl()
        {
        }

        /// <summary>
        /// Switches the compensator display (first) and the compensator itself (second).
        /// </summary>
        public virtual void CompensatorControl(bool display, bool on)
        {
        }

        public virtual void SpecialFunction(SpecialFunctions function, int param1, int param2)
        {
        }

        /// <summary>
        /// Joystick turning: speeds for start, none for the other commands.
        /// </summary>
        public virtual void JoystickControl(JoystickCommand command, double? horizontalSpeed, double? verticalSpeed)
        {
        }

        /// <summary>
        /// Turns the telescope to the angles (radians), relative or absolute.
        /// </summary>
        public virtual void TurnControl(double hangle, double vangle, bool relative)
        {
        }

        /// <summary>
        /// The hidden point waiting for the user's word (its prisms were out of tolerance) is
        /// stored or dropped.
        /// </summary>
        public virtual void AcceptHiddenPoint(bool accept, bool fromuser)
        {
            coord c = HiddenPointPending;
            HiddenPointPending = null;
            if (accept && c != null) intface.TSstorePoint(c);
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
