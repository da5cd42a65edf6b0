using System;
using System.Globalization;
using System.IO.Ports;
using System.Threading;

namespace penmapcore.net
{
    /// <summary>
    /// A total station (or the secondary "RF" instrument) on a serial port, speaking plain text
    /// lines ended by CR LF. The commands and their answers (angles in decimal degrees, Hz
    /// clockwise, V the zenith angle, distances in metres):
    ///   INFO            -> INFO,maker,model,firmware,serial,battery%
    ///   MEAS            -> MEAS,hz,v,sd      (ERR,text when no prism answers)
    ///   ANGLES          -> ANGLES,hz,v
    ///   LASER,1|0  TRACK,1|0  LOCK,1|0  COMP,1|0  TURN,hz,v  JOG,h,v  JOG,STOP  -> OK
    ///   SEARCH          -> SEARCH,hz,v       (ERR,text when nothing is found)
    ///   TILT            -> TILT,sighting,cross,on   (degrees; on 1 when the compensator is on)
    /// The port, speed and framing come from the settings the instrument form saved.
    /// </summary>
    public class TS_PlainSerial : TS_DeviceParent
    {
        SerialLink port;
        string portname;
        comparams cp = new comparams();
        readonly object portlock = new object();
        bool laser;
        bool locked;
        bool tracking;
        bool compensator = true;
        int battery = -1;
        double lasthz;
        Timer bubbletimer;

        /// <summary>Milliseconds to wait for an answer.</summary>
        public int AnswerTimeout = 3000;

        public TS_PlainSerial(intaface parent, tsmanufacturer manu, tsmodel model, string portname, comparams cp)
            : base(parent, manu, model)
        {
            this.portname = portname;
            if (cp != null) this.cp.CopyFrom(cp);
            deviceInfo.SupportsRobotic = true;
        }

        public string PortName
        {
            get { return portname; }
        }

        public override bool SupportsRobotic { get { return true; } }
        public override bool SupportsJoystick { get { return true; } }
        public override bool SupportsLaserOnOff { get { return true; } }
        public override bool SupportsTrackingAnglesAlways { get { return true; } }
        public override bool LockToTargetEnabled { get { return locked; } }
        public override bool LockedToTarget { get { return locked; } }
        public override bool LaserIsOn { get { return laser; } }
        public override bool CompensatorIsOn { get { return compensator; } }
        public override bool IsTracking { get { return tracking; } }
        public override bool PrismSignal { get { return running; } }
        public override int GetBattery { get { return battery; } }
        public override bool InResection { get { return intface.InTSresection; } }

        public override double CurrentHangle
        {
            get { return lasthz; }
        }

        /// <summary>
        /// Measure while connected, connect while not.
        /// </summary>
        public override M_buttonbarfunc GetTSbuttonfunc(bool connected)
        {
            return connected ? M_buttonbarfunc.totstn_fetchstore : M_buttonbarfunc.totstn_connect;
        }

        bool OpenPort()
        {
            if (port != null && port.IsOpen) return true;
            port = SerialLink.Open(portname, cp.BaudRate, Parity.None, 8, StopBits.One, Handshake.None);
            return port != null;
        }

        void ClosePort()
        {
            if (port != null) port.Close();
            port = null;
        }

        /// <summary>
        /// Sends one command and returns the fields of its answer; null when there is none.
        /// </summary>
        public string[] Ask(string command)
        {
            lock (portlock)
            {
                if (!OpenPort()) return null;
                return port.Ask(command, AnswerTimeout);
            }
        }

        bool AskOK(string command)
        {
            string[] a = Ask(command);
            return a != null && a[0] == "OK";
        }

        static double num(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        static string num(double d)
        {
            return d.ToString("0.######", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Opens the port and asks the instrument who it is; Running tells whether it answered.
        /// </summary>
        public override void StartTS()
        {
            string[] a = Ask("INFO");
            running = a != null && a[0] == "INFO";
            if (running && a.Length > 5) int.TryParse(a[5], out battery);
            if (!running) ClosePort();
            intface.SendTSrunningEvent(running);
        }

        public override void StopTS()
        {
            StopBubble();
            lock (portlock)
            {
                ClosePort();
            }
            running = false;
            tracking = false;
            intface.SendTSrunningEvent(false);
        }

        public override DeviceInfo GetInfo()
        {
            DeviceInfo di = base.GetInfo();
            string[] a = Ask("INFO");
            if (a == null || a[0] != "INFO" || a.Length < 5)
            {
                di.Service = "no answer on " + portname;
                return di;
            }
            di.Manufacturer = a[1];
            di.DeviceName = a[2];
            di.Firmware = a[3];
            di.Serial = a[4];
            if (a.Length > 5)
            {
                int.TryParse(a[5], out battery);
                di.Service = "battery " + a[5] + "%";
            }
            if (!running) ClosePort();
            return di;
        }

        public override totstnnode Measure(bool distance)
        {
            string[] a = Ask(distance ? "MEAS" : "ANGLES");
            if (a == null || a.Length < 3 || (a[0] != "MEAS" && a[0] != "ANGLES")) return null;
            totstnnode t = new totstnnode();
            t.hz = primitives.DegreesToRadians(num(a[1]));
            t.v = primitives.DegreesToRadians(num(a[2]));
            if (a.Length > 3) t.sd = num(a[3]);
            lasthz = primitives.RadiansToDegrees(t.hz);
            return t;
        }

        public override void LaserControl(bool on)
        {
            if (AskOK("LASER," + (on ? "1" : "0"))) laser = on;
        }

        public override void LockControl(bool on)
        {
            if (AskOK("LOCK," + (on ? "1" : "0"))) locked = on;
        }

        public override void StartTracking()
        {
            if (AskOK("TRACK,1")) tracking = true;
        }

        public override void StopTracking(bool wait)
        {
            if (AskOK("TRACK,0")) tracking = false;
        }

        public override void RestartTracking()
        {
            if (tracking) StartTracking();
        }

        /// <summary>
        /// Turns to the nearest prism; the telescope's angles are those it answers.
        /// </summary>
        public override void SearchControl()
        {
            string[] a = Ask("SEARCH");
            if (a != null && a[0] == "SEARCH" && a.Length > 1) lasthz = num(a[1]);
        }

        public override void TurnControl(double hangle, double vangle, bool relative)
        {
            double h = primitives.RadiansToDegrees(hangle);
            double v = primitives.RadiansToDegrees(vangle);
            if (relative) h += lasthz;
            if (AskOK("TURN," + num(h) + "," + num(v))) lasthz = h;
        }

        public override void JoystickControl(JoystickCommand command, double? horizontalSpeed, double? verticalSpeed)
        {
            if (command == JoystickCommand.start)
            {
                AskOK("JOG," + num(horizontalSpeed ?? 0) + "," + num(verticalSpeed ?? 0));
            }
            else if (command == JoystickCommand.stop)
            {
                AskOK("JOG,STOP");
            }
        }

        /// <summary>
        /// The tilt of the instrument: radians across the line of sight and along it, and its
        /// status against the compensator's range; null without an answer.
        /// </summary>
        public TSBubbleEventArgs ReadTilt()
        {
            string[] a = Ask("TILT");
            if (a == null || a[0] != "TILT" || a.Length < 3) return null;
            TSBubbleEventArgs e = new TSBubbleEventArgs();
            e.InclinationLength = primitives.DegreesToRadians(num(a[1]));
            e.InclinationCross = primitives.DegreesToRadians(num(a[2]));
            if (a.Length > 3) compensator = a[3] == "1";
            e.Status = CompensatorValues.OutOfRange(primitives.RadiansToDegrees(e.InclinationCross), primitives.RadiansToDegrees(e.InclinationLength))
                ? (int)BubbleStatusValue.OutOfRange : (int)BubbleStatusValue.OK;
            return e;
        }

        /// <summary>
        /// display: send the tilt to the bubble display (TSBubbleEvent) twice a second, or stop;
        /// on: the compensator itself.
        /// </summary>
        public override void CompensatorControl(bool display, bool on)
        {
            if (AskOK("COMP," + (on ? "1" : "0"))) compensator = on;
            if (display)
            {
                StopBubble();
                bubbletimer = new Timer(delegate(object o)
                {
                    TSBubbleEventArgs e = ReadTilt();
                    if (e != null) RaiseBubble(e);
                }, null, 0, 500);
            }
            else
            {
                StopBubble();
            }
        }

        void StopBubble()
        {
            Timer t = bubbletimer;
            bubbletimer = null;
            if (t != null) t.Dispose();
        }
    }
}
