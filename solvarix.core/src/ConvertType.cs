using System;
using System.Globalization;
using System.Xml;

namespace solvarix.core
{
  /// <summary>
  /// Conversion of a string value into an int, bool, DateTime or Double.
  /// Values in string representation should be in the American ("en-us") format.
  /// </summary>
  public class ConvertType
  {
    /// <summary>
    /// Saves the first value of a given node or, if no node is given, an empty string.
    /// </summary>
    static public string SaveValue(XmlNode node)
    {
      // A missing node yields an empty string, which the callers treat as "no value" and use to
      // pick their default.
      if (node == null)
      {
        return "";
      }
      return node.Value;
    }
    /// <summary>
    /// Converts a given string into a double using the given default value if the conversion fails.
    /// </summary>
    static public double ToDouble(XmlNode node, double Default)
    {
      string s = SaveValue(node);
      if (s == "")
      {
        return Default;
      }
      // A comma is turned into a point, so "1,5" parses as 1.5; a comma meant as a thousands
      // separator is lost the same way.
      s = s.Replace(",", ".");
      try
        {
          // Invariant culture keeps parsing independent of the machine's regional settings.
          return Double.Parse(s, CultureInfo.InvariantCulture);
        }
      catch
      {
        return Default;
      }
    }
    /// <summary>
    /// Converts a given string into a double.
    /// </summary>
    static public double ToDouble(string In)
    {
      // Throws on a null string, because Replace is called before any check.
      In = In.Replace(",", ".");
      if (In == "")
      {
        // An empty string returns this fixed sentinel, not an exception and not zero.
        return 999999000000;
      }
      return Double.Parse(In, CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Converts a given string into a double using the given default value if the conversion fails.
    /// </summary>
    static public double ToDouble(string In, double Default)
    {
      // An empty string returns the sentinel, not Default; only a failed parse returns Default.
      if (In == "")
      {
        return 999999000000;
      }
      In = In.Replace(",", ".");
      try
        {
          return Double.Parse(In, CultureInfo.InvariantCulture);
        }
      catch
      {
        return Default;
      }
    }
    /// <summary>
    /// Converts a given string into a double.
    /// If an excpetion occurs, the function will return 0 or throw the exception if UseExceptions
    /// is true.
    /// </summary>
    static public double ToDouble(string In, bool UseExceptions)
    {
      // The empty check comes after Replace, so a null string throws here whatever UseExceptions
      // says.
      In = In.Replace(",", ".");
      if (In == "")
      {
        return 999999000000;
      }
      try
        {
          return Double.Parse(In, CultureInfo.InvariantCulture);
        }
      catch (Exception ex)
        {
          // Rethrowing with "throw ex" resets the stack trace to this method.
          if (UseExceptions) throw ex;
          // With UseExceptions false a bad value reads as 0.0, which looks the same as a real
          // zero.
          return 0.0;
        }
    }
    /// <summary>
    /// Converts a double into a string with the given number of digits after the decimal point(Precision).
    /// </summary>
    static public string FromDouble(double In, int Precision)
    {
      // The culture is fixed, so the output always uses a point as the decimal separator.
      CultureInfo Culture = new CultureInfo("en-us");
      string Con = "F";
      // A negative Precision gives plain "F", which uses the culture's default number of decimals.
      if (Precision >= 0)
      {
        Con += Precision.ToString();
      }
      return In.ToString(Con, Culture);
    }
    /// <summary>
    /// Converts the first value of a node into an integer.
    /// If there is no value or the conversion fails, the function will return the given default value instead.
    /// </summary>
    static public int ToInteger(XmlNode node, int Default)
    {
      string s = SaveValue(node);
      if (s == "")
      {
        return Default;
      }
      try
      {
          return Int32.Parse(s, CultureInfo.InvariantCulture);
      }
      catch
      {
        return Default;
      }
    }
    /// <summary>
    /// Converts a given string into an integer.
    /// </summary>
    static public int ToInteger(string In)
    {
      // An empty string returns Int32.MinValue as a sentinel.
      if (In == "")
      {
        return System.Int32.MinValue;
      }
      // This parse uses the current culture, unlike the node-based overload; it throws on invalid
      // or overflowing input.
      return Int32.Parse(In);
    }
    /// <summary>
    /// Converts a given string into an integer using the given default value if the conversion fails.
    /// </summary>
    static public int ToInteger(string In, int Default)
    {
      // An empty string returns Int32.MinValue, not Default.
      if (In == "")
      {
        return System.Int32.MinValue;
      }
      try
        {
          return Int32.Parse(In);
        }
      catch
      {
        return Default;
      }
    }
    /// <summary>
    /// Converts a given string into an integer.
    /// If an exception occurs, the function will return 0 or throw the exception if UseExceptions
    /// is true.
    /// </summary>
    static public int ToInteger(string In, bool UseExceptions)
    {
      // An empty string returns Int32.MinValue without going through UseExceptions.
      if (In == "")
      {
        return System.Int32.MinValue;
      }
      try
        {
          return Int32.Parse(In);
        }
      catch (Exception ex)
        {
          if (UseExceptions) throw ex;
          return 0;
        }
    }
    /// <summary>
    /// Converts an integer into a string with the given number of digits (Precision).
    /// </summary>
    static public string FromInteger(int In, int Precision)
    {
      // "D" pads with leading zeros; for example 7 with Precision 3 gives "007".
      string Con = "D";
      if (Precision >= 0)
      {
        Con += Precision.ToString();
      }
      return In.ToString(Con);
    }
    /// <summary>
    /// Converts a given string into a bool.
    /// If the given string (In) is "false" the function will return false otherwise true.
    /// </summary>
    static public bool ToBool(string In)
    {
      // The comparison is exact and case-sensitive, so "False", "0" or an empty string all give
      // true.
      if (In == "false")
      {
        return false;
      }
      return true;
    }
    static public string FromBool(bool In)
    {
      if (In == false)
      {
        return "false";
      }
      else return "true";
    }
    /// <summary>
    /// Converts a given string into a bool using the given default value (In).
    /// If the given string (In) is "false" the function will return false,
    /// if it is "true", it will return true otherwise Default.
    /// </summary>
    static public bool ToBool(string In, bool Default)
    {
      // Only lowercase "false" and "true" are recognised; any other text gives Default.
      if (In == "false")
      {
        return false;
      }
      if (In == "true")
      {
        return true;
      }
      return Default;
    }
    /// <summary>
    /// Converts a given string into a DateTime.
    /// </summary>
    static public System.DateTime ToDateTime(string In)
    {
      // XML schema date format, converted to local time; throws on invalid input.
      return XmlConvert.ToDateTime(In,XmlDateTimeSerializationMode.Local);
    }
    /// <summary>
    /// Converts a given string into a DateTime. If the conversion fails, the function will
    /// return the given default value.
    /// </summary>
    static public System.DateTime ToDateTime(string In, System.DateTime Default)
    {
      try
        {
          return XmlConvert.ToDateTime(In, XmlDateTimeSerializationMode.Local);
        }
      catch
      {
        return Default;
      }
    }
    /// <summary>
    /// Converts a given string into a DateTime. If an exception occurs, the function will
    /// return the current time of day of the system or throw the exception if UseExceptions
    /// is true.
    /// </summary>
    static public System.DateTime ToDateTime(string In, bool UseExceptions)
    {
      try
        {
          return XmlConvert.ToDateTime(In, XmlDateTimeSerializationMode.Local);
        }
      catch (Exception ex)
        {
          if (UseExceptions) throw ex;
          // On failure the result is the current time, which cannot be told apart from a real
          // value.
          return System.DateTime.Now;
        }
    }
    /// <summary>
    /// Converts a given string into a DateTime.
    /// </summary>
    static public System.DateTime ToDate(string In)
    {
      System.DateTime t = System.DateTime.Now;
      try
        {
          // DateTime.Parse uses the current culture, not the en-us format the class summary
          // describes.
          t = System.DateTime.Parse(In);
          return t;
        }
      catch
      {
        return System.DateTime.Now;
      }
    }
    /// <summary>
    /// Converts a given string into a DateTime.
    /// </summary>
    static public System.DateTime ToTime(string In)
    {
      System.DateTime t = System.DateTime.Now;
      try
        {
          t = System.DateTime.Parse(In);
          return t;
        }
      catch
      {
        return System.DateTime.Now;
      }
    }
  }
}
