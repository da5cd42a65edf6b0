using System;

namespace penmapcore.net
{
  /// <summary>
  /// The program's sounds, as beeps through the desktop: a short high beep for the alerts and a
  /// low one for the errors; where the desktop has no beep, nothing.
  /// </summary>
  public static class Sounds
  {
    public static void PlayBeep(oursounds sound)
    {
      int freq;
      switch (sound)
      {
        case oursounds.Bad:
        case oursounds.Error:
        case oursounds.key_nonex:
          freq = 400;
          break;
        default:
          freq = 1000;
          break;
      }
      try
      {
        Console.Beep(freq, 150);
      }
      catch
      {
      }
    }
  }
}
