using System;
using System.Collections;
using System.Drawing;

namespace penmapcore.net
{
  /// <summary>
  /// The start password, coordinate entry, the second instrument (rangefinder) list and the
  /// link circle of the GIS editor.
  /// </summary>
  public static partial class primitives
  {
    /// <summary>
    /// The second instruments the program knows, by their key (global.ins2type).
    /// </summary>
    public enum Instruments
    {
      NONE = 0,
      RECEIVER = 1,
      LASER = 2,
    }

    /// <summary>
    /// The second instruments by key: the name shown, whether it is a rangefinder, and its line
    /// settings.
    /// </summary>
    static instparameters[] instrumentlist = new instparameters[] {
      new instparameters { name = "None", rangefinder = false },
      new instparameters { name = "GNSS receiver laser", rangefinder = true, baud = 38400 },
      new instparameters { name = "Laser rangefinder", rangefinder = true, baud = 9600 },
    };

    /// <summary>
    /// True when no start password is set (settings entry "password"); otherwise the user is
    /// asked for it and true only for the right one.
    /// </summary>
    public static bool VerifyPassword(intaface iface)
    {
      string password = "";
      config.FindEntry("password", ref password);
      if (password.Length == 0) return true;
      return askpassword(iface, password);
    }

    /// <summary>
    /// One try: the password typed (hidden) must equal the one set; Cancel is a failed try.
    /// </summary>
    static bool askpassword(intaface iface, string password)
    {
      form_popkeyboard f = new form_popkeyboard("", "password");
      f.Text = GalsaNor.AATools.GetTrText("_gl_Password", "Password");
      foreach (System.Windows.Forms.Control c in f.Controls)
      {
        System.Windows.Forms.TextBox t = c as System.Windows.Forms.TextBox;
        if (t != null) t.PasswordChar = '*';
      }
      if (global.Show_Dialog(f) != System.Windows.Forms.DialogResult.OK) return false;
      return f.backstring == password;
    }

    /// <summary>
    /// A coordinate typed: easting, northing and, with askheight, level (else 0). result is 1
    /// for a coordinate taken, 0 when cancelled (the coordinate is then invalid).
    /// </summary>
    /// <param name="projected">kept for the callers; no effect on this screen</param>
    public static coord EnterENL(intaface iface, bool askheight, bool projected, ref int result)
    {
      result = 0;
      form_enterENL f = new form_enterENL(askheight);
      if (global.Show_Dialog(f) != System.Windows.Forms.DialogResult.OK) return coord.Invalid;
      result = 1;
      return f.value;
    }

    /// <summary>
    /// The second instrument of the key with its saved port settings; null for a key the list
    /// lacks. NONE gives one too (the methods take no reading from it): the pickers open the
    /// rangefinder setup, where the type is chosen, only with a second instrument, and the setup
    /// takes a null one as a type it can't have.
    /// </summary>
    public static instrum getrangefinderinst(int key)
    {
      if (key < (int)Instruments.NONE || key >= instrumentlist.Length) return null;
      instrum inst = new instrum();
      inst.LoadSettings(instrumentlist[key]);
      return inst;
    }

    public static string GetInstrumentName(int key)
    {
      if (key < 0 || key >= instrumentlist.Length) return "";
      return instrumentlist[key].name;
    }

    /// <summary>
    /// The key of the instrument of that name; NONE for a name it doesn't know.
    /// </summary>
    public static int GetInstrumentKey(string name)
    {
      for (int i = 0; i < instrumentlist.Length; i++)
      {
        if (instrumentlist[i].name == name) return i;
      }
      return (int)Instruments.NONE;
    }

    public static bool GetInstrumentParameterList(ref ArrayList list)
    {
      list = GetInstrumentParameterList();
      return list.Count > 0;
    }

    public static ArrayList GetInstrumentParameterList()
    {
      ArrayList list = new ArrayList();
      foreach (instparameters p in instrumentlist)
      {
        list.Add(GetInstrumentParameters(p.name));
      }
      return list;
    }

    /// <summary>
    /// A copy of the parameters of the instrument of that name; null for a name it doesn't know.
    /// </summary>
    public static instparameters GetInstrumentParameters(string name)
    {
      foreach (instparameters p in instrumentlist)
      {
        if (p.name != name) continue;
        return new instparameters { name = p.name, rangefinder = p.rangefinder, baud = p.baud, data_bits = p.data_bits, stop_bits = p.stop_bits, parity = p.parity };
      }
      return null;
    }

    /// <summary>
    /// A ring of the radius (pixels) round the survey point x, y, in the colour and pen width;
    /// filled adds a light fill of the colour inside.
    /// </summary>
    public static void PaintLinkCircle(Graphics g, double x, double y, double radius, transform t, Color colour, float width, bool filled)
    {
      Point p = t.UserToPixelXY(x, y);
      int r = (int)Math.Round(radius);
      Rectangle rect = new Rectangle(p.X - r, p.Y - r, 2 * r, 2 * r);
      if (filled)
      {
        using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, colour))) g.FillEllipse(brush, rect);
      }
      using (Pen pen = new Pen(colour, width)) g.DrawEllipse(pen, rect);
    }
  }
}
