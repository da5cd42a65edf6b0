using System;
using System.Globalization;
using System.IO.Ports;

namespace penmapcore.net
{
  /// <summary>
  /// A serial instrument terminal: its port settings and link.
  /// </summary>
  public class BaseTerm
  {
    public CommPortSettings settings = new CommPortSettings();
    protected SerialLink port;
    /// <summary>The key of the settings entries ("Instrument2_" for the second instrument).</summary>
    protected string key = "Instrument_";

    /// <summary>Milliseconds to wait for an answer.</summary>
    public int AnswerTimeout = 3000;

    public bool IsOnLine()
    {
      return port != null && port.IsOpen;
    }

    public void Close()
    {
      if (port != null) port.Close();
      port = null;
    }

    /// <summary>
    /// Opens the port of the settings; false when it can't be opened.
    /// </summary>
    public bool Open()
    {
      if (IsOnLine()) return true;
      port = SerialLink.Open(settings.port, settings.baudrate, settings.parity, settings.databits, settings.stopbits, settings.handshake);
      return port != null;
    }

    /// <summary>
    /// Sends a command line and returns the fields of the answer; null when there is none.
    /// </summary>
    public string[] Ask(string command)
    {
      if (!Open()) return null;
      return port.Ask(command, AnswerTimeout);
    }

    public void SaveSettings()
    {
      config.UpdateEntry(key + "port", settings.port);
      config.UpdateEntry(key + "baud", settings.baudrate);
      config.UpdateEntry(key + "data", settings.databits);
      config.UpdateEntry(key + "stop", settings.stopbits.ToString());
      config.UpdateEntry(key + "parity", settings.parity.ToString());
    }

    /// <summary>
    /// The settings saved for this instrument, or else those of its kind.
    /// </summary>
    public void LoadSettings(instparameters pars)
    {
      if (pars != null) DefaultSettings(pars);
      string s = "";
      if (config.FindEntry(key + "port", ref s)) settings.port = s;
      if (config.FindEntry(key + "baud", ref s)) int.TryParse(s, out settings.baudrate);
      if (config.FindEntry(key + "data", ref s)) int.TryParse(s, out settings.databits);
      if (config.FindEntry(key + "stop", ref s)) Enum.TryParse(s, out settings.stopbits);
      if (config.FindEntry(key + "parity", ref s)) Enum.TryParse(s, out settings.parity);
    }

    public void DefaultSettings(instparameters pars)
    {
      settings.baudrate = pars.baud;
      settings.databits = pars.data_bits;
      settings.stopbits = pars.stop_bits;
      settings.parity = pars.parity;
    }
  }

  /// <summary>
  /// One reading of a rangefinder: horizontal and slope distance (metres), inclination and
  /// magnetic azimuth (degrees).
  /// </summary>
  public class rangefinderreading
  {
    public double hd;
    public double sd;
    public double inclination;
    public double azimuth;
  }

  /// <summary>
  /// A second instrument (a rangefinder) beside the main ones (global.inst2), on a serial port
  /// speaking plain lines ended by CR LF: MEAS is answered MEAS,hd,sd,inclination,azimuth
  /// (ERR,text when it has no target).
  /// </summary>
  public class instrum : BaseTerm
  {
    public instrum()
    {
      key = "Instrument2_";
    }

    public rangefinderreading Measure()
    {
      string[] a = Ask("MEAS");
      if (a == null || a.Length < 5 || a[0] != "MEAS") return null;
      rangefinderreading r = new rangefinderreading();
      r.hd = double.Parse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture);
      r.sd = double.Parse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture);
      r.inclination = double.Parse(a[3], NumberStyles.Float, CultureInfo.InvariantCulture);
      r.azimuth = double.Parse(a[4], NumberStyles.Float, CultureInfo.InvariantCulture);
      return r;
    }
  }
}
