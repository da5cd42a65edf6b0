using System;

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

        public virtual SensorModel Model
        {
            get { return SensorModel.NONE; }
        }

        /// <summary>
        /// Opens the sensor's own configuration dialog.
        /// </summary>
        public virtual void ShowConfigForm()
        {
            throw new NotImplementedException();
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
    /// The HT100 height sensor.
    /// </summary>
    public class Sensor_HT100 : Sensor
    {
        public Sensor_HT100(intaface parent)
            : base(parent)
        {
        }

        public override SensorModel Model
        {
            get { return SensorModel.HT100; }
        }
    }

    /// <summary>
    /// A simulated sensor, for trying the sensor functions without one.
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
    }
}
