using System;
using GalsaNor;

namespace penmapcore.net
{
  /// <summary>
  /// The older way to the program's translation table: its keys are those of
  /// AATools.GetTrText without the "$_" prefix ("aa_Unset" is "$_aa_Unset"). A key that the
  /// table lacks shows as the key itself.
  /// </summary>
  public static class international
  {
    public static string GetString(string key)
    {
      return AATools.GetTrText("$_" + key, key);
    }
  }
}
