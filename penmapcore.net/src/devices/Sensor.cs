using System;
using System.Globalization;
using System.IO.Ports;

namespace penmapcore.net
{
    /// <summary>
    /// The depth/height sensor (intaface.sensor) on the port of global.Sensor_*. This class is
    /// "no sensor" (SensorModel.NONE); the kinds derive from it.
    /// </summary>
    public class Sensor
    {
        protected intaface intface;

        public Sensor(intaface parent)
        {
            intface = parent;
        }

        /// <summary>
        /// The sensor of the model the settings name.
        /// </summary>
        public static Sensor Create(intaface parent, SensorModel model)
        {
            switch (model)
            {
                case SensorModel.HT100:
                    return new Sensor_HT100(parent);
                case SensorModel.SIMULATOR:
                    return new Sensor_Simul(parent);
            }
            return new Sensor(parent);
        }

        public virtual SensorModel Model
        {
            get { return SensorModel.NONE; }
        }

        /// <summary>
        /// One reading in metres; NaN when there is none.
        /// </summary>
        public virtual double GetValue()
        {
            return double.NaN;
        }

        /// <summary>
        /// Opens the sensor's own configuration dialog: here it shows a reading taken now.
        /// </summary>
        public virtual void ShowConfigForm()
        {
            double v = GetValue();
            intface.messx_Simple(double.IsNaN(v) ? "-" : v.ToString("F3", CultureInfo.InvariantCulture) + " m", Model.ToString());
        }

        /// <summary>
        /// Writes the sensor's configuration to the sensor when it is open; with none open there
        /// is nothing to write.
        /// </summary>
        public virtual void SaveConfig()
        {
        }
    }

    /// <summary>
    /// The HT100 height sensor on a serial port, speaking plain lines ended by CR LF: READ is
    /// answered READ,metres (ERR,text when it has no reading).
    /// </summary>
    public class Sensor_HT100 : Sensor
    {
        /// <summary>Milliseconds to wait for an answer.</summary>
        public int AnswerTimeout = 3000;

        public Sensor_HT100(intaface parent)
            : base(parent)
        {
        }

        public override SensorModel Model
        {
            get { return SensorModel.HT100; }
        }

        public override double GetValue()
        {
            comparams cp = new comparams(false, global.Sensor_baud, global.Sensor_parity, global.Sensor_data, global.Sensor_stop, global.Sensor_flow);
            SerialLink port = SerialLink.Open(global.Sensor_portname, cp.BaudRate, Parity.None, 8, StopBits.One, Handshake.None);
            if (port == null) return double.NaN;
            try
            {
                string[] a = port.Ask("READ", AnswerTimeout);
                double v;
                if (a == null || a.Length < 2 || a[0] != "READ") return double.NaN;
                return double.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : double.NaN;
            }
            finally
            {
                port.Close();
            }
        }
    }

    /// <summary>
    /// A simulated sensor, for trying the sensor functions without one: a water depth that
    /// swells slowly round 2 m (0.3 m either way over a minute), from the clock.
    /// </summary>
    public class Sensor_Simul : Sensor
    {
        public Sensor_Simul(intaface parent)
            : base(parent)
        {
        }

        public override SensorModel Model
        {
            get { return SensorModel.SIMULATOR; }
        }

        public override double GetValue()
        {
            return ValueAt(DateTime.Now);
        }

        public static double ValueAt(DateTime t)
        {
            double s = t.TimeOfDay.TotalSeconds;
            return Math.Round(2.0 + 0.3 * Math.Sin(2 * Math.PI * s / 60.0), 3);
        }
    }
}
