using System;

namespace penmapcore.net
{
  /// <summary>
  /// A serial instrument terminal: its port settings and link.
  /// </summary>
  public class BaseTerm
  {
    public CommPortSettings settings = new CommPortSettings();

    public bool IsOnLine()
    {
      throw new NotImplementedException();
    }

    public void Close()
    {
      throw new NotImplementedException();
    }

    public void SaveSettings()
    {
      throw new NotImplementedException();
    }

    public void DefaultSettings(instparameters pars)
    {
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// A second instrument (a rangefinder) beside the main ones (global.inst2).
  /// </summary>
  public class instrum : BaseTerm
  {
  }
}
