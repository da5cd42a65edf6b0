/*
 * Status panel for an RTK correction link, shown modally through the SOL_ModalSelector base.
 * Outside code pushes values in through the Update methods. Each one formats its argument and
 * writes it into one value label, and ignores any exception, so a failed update just leaves the
 * old text. Clicking OK raises RTKplot_ButtonEvent, which leaves it to the subscriber to close or
 * reuse the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace galnevex
{
  [DesignTimeVisible(false)]
  public class RTKplot : GalsaNor.SOL_ModalSelector
  {
    /// <summary>
    /// Backing delegate for RTKplot_ButtonEvent; it is null while nobody is subscribed.
    /// </summary>
    private RTKplot.RTKplot_ButtonEventHandler buttonEventHandler;
    private System.ComponentModel.IContainer components;
    private GalsaNor.AALabel LL_title;
    private GalsaNor.AALabel LL_Corrections;
    private GalsaNor.SOL_O_RoundRectButtonCol BN_close;
    private GalsaNor.AALabel LL_Receiver;
    private GalsaNor.AALabel LL_GGAsent;
    private GalsaNor.AALabel LL_CasterIn;
    private GalsaNor.AALabel LL_ToGPS;
    private GalsaNor.AALabel LL_Socket;
    private GalsaNor.AALabel LL_RTKage;
    private GalsaNor.AALabel LL_FixType;
    private Panel panel1;
    private Panel panel2;
    private GalsaNor.AALabel LL_1d;
    private GalsaNor.AALabel LL_2d;
    private GalsaNor.AALabel LL_GGAsentValue;
    private GalsaNor.AALabel LL_CasterInValue;
    private GalsaNor.AALabel LL_ToGPSValue;
    private GalsaNor.AALabel LL_FixTypeValue;
    private GalsaNor.AALabel LL_RTKageValue;
    private GalsaNor.AALabel LL_SocketValue;
    private GalsaNor.AALabel LL_2dValue;
    private GalsaNor.AALabel LL_1dValue;

    public virtual event RTKplot.RTKplot_ButtonEventHandler RTKplot_ButtonEvent
    {
      // Synchronized accessors lock on this instance, so adds and removes from different threads
      // do not lose each other's subscriptions.
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        buttonEventHandler += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        buttonEventHandler -= value;
      }
    }

    public RTKplot()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Subscribes desthandler at once and stores the two reference values in the inherited topref
    /// and bottomref fields; the parameterless constructor does not touch them.
    /// </summary>
    public RTKplot(RTKplot.RTKplot_ButtonEventHandler desthandler, int topRef, int bottomRef)
    {
      this.InitializeComponent();
      this.buttonEventHandler += new RTKplot.RTKplot_ButtonEventHandler(desthandler.Invoke);
      this.topref = topRef;
      this.bottomref = bottomRef;
    }

    public override void Present(GalsaNor.SOL_MainPanel MainPanel, Control Creator)
    {
      this.PresentGeneral(MainPanel, Creator);
    }

    /// <summary>
    /// Raises the event with empty arguments; with no subscriber a click has no effect.
    /// </summary>
    public virtual void Send_RTKplot_ButtonEvent()
    {
      EventArgs e = new EventArgs();
      if (this.buttonEventHandler == null)
        return;
      this.buttonEventHandler(this, e);
    }

    private void but_close_Click(object sender, EventArgs e)
    {
      this.Send_RTKplot_ButtonEvent();
    }

    public void UpdateConnection(bool connected)
    {
      try
      {
        this.LL_SocketValue.Text = connected ? GalsaNor.AATools.GetTrText("_NTRIP_ConnOK") : GalsaNor.AATools.GetTrText("_NTRIP_ConnNOT");
      }
      catch
      {
      }
    }

    public void UpdateStats(int ggaout, int ntripin, int ntripout)
    {
      try
      {
        this.LL_GGAsentValue.Text = ggaout.ToString();
        this.LL_CasterInValue.Text = ntripin.ToString();
        this.LL_ToGPSValue.Text = ntripout.ToString();
      }
      catch
      {
      }
    }

    public void UpdateAge(double newage)
    {
      try
      {
        // Two decimals in the invariant culture, so 1.5 shows as 1.50 with a dot whatever the
        // device's locale.
        this.LL_RTKageValue.Text = newage.ToString("F2", NumberFormatInfo.InvariantInfo);
      }
      catch
      {
      }
    }

    public void Update1DRMS(double RMS1d)
    {
      try
      {
        string dist;
        // DisplayDistance turns the value into text in the globally selected distance unit, and
        // the unit's short name is appended after a space.
        penmapcore.net.primitives.DisplayDistance(RMS1d, out dist, penmapcore.net.global.distanceunit);
        this.LL_1dValue.Text = dist + " " + penmapcore.net.primitives.getunitsShort(penmapcore.net.global.distanceunit);
      }
      catch
      {
      }
    }

    public void Update2DRMS(double RMS2d)
    {
      try
      {
        string dist;
        penmapcore.net.primitives.DisplayDistance(RMS2d, out dist, penmapcore.net.global.distanceunit);
        this.LL_2dValue.Text = dist + " " + penmapcore.net.primitives.getunitsShort(penmapcore.net.global.distanceunit);
      }
      catch
      {
      }
    }

    /// <summary>
    /// fixtype is appended as a number followed by D, so gpsquality.dif with a fixtype of 3 shows
    /// the translated dif text followed by 3D. A quality with no case keeps the translated unknown
    /// text.
    /// </summary>
    public void UpdateSolution(penmapcore.net.gpsquality fixqual, int fixtype)
    {
      try
      {
        string str1 = GalsaNor.AATools.GetTrText("_gl_Unknown");
        switch (fixqual)
        {
          case penmapcore.net.gpsquality.ngalocalslow:
            str1 = GalsaNor.AATools.GetTrText("_gpsqual_9");
            break;
          case penmapcore.net.gpsquality.manual:
            str1 = GalsaNor.AATools.GetTrText("_gpsqual_13");
            break;
          case penmapcore.net.gpsquality.simulation:
            str1 = GalsaNor.AATools.GetTrText("_gpsqual_12");
            break;
          case penmapcore.net.gpsquality.real:
            str1 = GalsaNor.AATools.GetTrText("_gpsqual_11");
            break;
          case penmapcore.net.gpsquality.waas:
            // These two qualities show fixed names that are not translated.
            str1 = "RTX";
            break;
          case penmapcore.net.gpsquality.dif:
            str1 = GalsaNor.AATools.GetTrText("_gpsqual_10");
            break;
          case penmapcore.net.gpsquality.sbas:
            str1 = "SBAS";
            break;
        }
        this.LL_FixTypeValue.Text = str1 + " " + fixtype.ToString() + "D";
      }
      catch
      {
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Captions sit at x 3 and their values at x 82 in the same row. Two 3-pixel
    /// Gainsboro panels separate the corrections, receiver and accuracy groups, and BN_close is the
    /// only control wired to an event.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.LL_title = new GalsaNor.AALabel(this.components);
      this.LL_Corrections = new GalsaNor.AALabel(this.components);
      this.BN_close = new GalsaNor.SOL_O_RoundRectButtonCol();
      this.LL_Receiver = new GalsaNor.AALabel(this.components);
      this.LL_GGAsent = new GalsaNor.AALabel(this.components);
      this.LL_CasterIn = new GalsaNor.AALabel(this.components);
      this.LL_ToGPS = new GalsaNor.AALabel(this.components);
      this.LL_Socket = new GalsaNor.AALabel(this.components);
      this.LL_RTKage = new GalsaNor.AALabel(this.components);
      this.LL_FixType = new GalsaNor.AALabel(this.components);
      this.panel1 = new Panel();
      this.panel2 = new Panel();
      this.LL_1d = new GalsaNor.AALabel(this.components);
      this.LL_2d = new GalsaNor.AALabel(this.components);
      this.LL_GGAsentValue = new GalsaNor.AALabel(this.components);
      this.LL_CasterInValue = new GalsaNor.AALabel(this.components);
      this.LL_ToGPSValue = new GalsaNor.AALabel(this.components);
      this.LL_FixTypeValue = new GalsaNor.AALabel(this.components);
      this.LL_RTKageValue = new GalsaNor.AALabel(this.components);
      this.LL_SocketValue = new GalsaNor.AALabel(this.components);
      this.LL_2dValue = new GalsaNor.AALabel(this.components);
      this.LL_1dValue = new GalsaNor.AALabel(this.components);
      this.SuspendLayout();
      this.LL_title.Font = new Font("Tahoma", 9f, FontStyle.Bold);
      this.LL_title.ForeColor = Color.White;
      this.LL_title.Location = new Point(3, 3);
      this.LL_title.Name = "LL_title";
      this.LL_title.Size = new Size(224, 18);
      this.LL_title.Text = "RTK Status";
      this.LL_title.TextAlign = ContentAlignment.TopCenter;
      this.LL_Corrections.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_Corrections.Font = new Font("Tahoma", 7f, FontStyle.Regular);
      this.LL_Corrections.ForeColor = Color.White;
      this.LL_Corrections.Location = new Point(3, 23);
      this.LL_Corrections.Name = "LL_Corrections";
      this.LL_Corrections.Size = new Size(224, 13);
      this.LL_Corrections.Text = "Corrections";
      this.LL_Corrections.TextAlign = ContentAlignment.TopCenter;
      this.BN_close.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.BN_close.BackColor = Color.FromArgb(61, 61, 61);
      this.BN_close.BorderColour = Color.White;
      this.BN_close.ForeColor = Color.White;
      this.BN_close.Location = new Point(179, 177);
      this.BN_close.Name = "BN_close";
      this.BN_close.Size = new Size(48, 36);
      this.BN_close.TabIndex = 21;
      this.BN_close.Text = "OK";
      this.BN_close.Click += new EventHandler(this.but_close_Click);
      this.LL_Receiver.Font = new Font("Tahoma", 7f, FontStyle.Regular);
      this.LL_Receiver.ForeColor = Color.White;
      this.LL_Receiver.Location = new Point(3, 117);
      this.LL_Receiver.Name = "LL_Receiver";
      this.LL_Receiver.Size = new Size(224, 13);
      this.LL_Receiver.Text = "--Receiver--";
      this.LL_Receiver.TextAlign = ContentAlignment.TopCenter;
      this.LL_GGAsent.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_GGAsent.ForeColor = Color.White;
      this.LL_GGAsent.Location = new Point(3, 36);
      this.LL_GGAsent.Name = "LL_GGAsent";
      this.LL_GGAsent.Size = new Size(73, 19);
      this.LL_GGAsent.Text = "GGA out:";
      this.LL_CasterIn.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_CasterIn.ForeColor = Color.White;
      this.LL_CasterIn.Location = new Point(3, 55);
      this.LL_CasterIn.Name = "LL_CasterIn";
      this.LL_CasterIn.Size = new Size(73, 19);
      this.LL_CasterIn.Text = "Bytes in:";
      this.LL_ToGPS.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_ToGPS.ForeColor = Color.White;
      this.LL_ToGPS.Location = new Point(3, 74);
      this.LL_ToGPS.Name = "LL_ToGPS";
      this.LL_ToGPS.Size = new Size(73, 19);
      this.LL_ToGPS.Text = "To GPS:";
      this.LL_Socket.ForeColor = Color.White;
      this.LL_Socket.Location = new Point(3, 93);
      this.LL_Socket.Name = "LL_Socket";
      this.LL_Socket.Size = new Size(73, 19);
      this.LL_Socket.Text = "Socket:";
      this.LL_RTKage.ForeColor = Color.White;
      this.LL_RTKage.Location = new Point(3, 149);
      this.LL_RTKage.Name = "LL_RTKage";
      this.LL_RTKage.Size = new Size(73, 19);
      this.LL_RTKage.Text = "RTK age:";
      this.LL_FixType.ForeColor = Color.White;
      this.LL_FixType.Location = new Point(3, 130);
      this.LL_FixType.Name = "LL_FixType";
      this.LL_FixType.Size = new Size(73, 19);
      this.LL_FixType.Text = "Solution:";
      this.panel1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.panel1.BackColor = Color.Gainsboro;
      this.panel1.Location = new Point(3, 169);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(224, 3);
      this.panel2.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.panel2.BackColor = Color.Gainsboro;
      this.panel2.Location = new Point(3, 113);
      this.panel2.Name = "panel2";
      this.panel2.Size = new Size(224, 3);
      this.LL_1d.ForeColor = Color.White;
      this.LL_1d.Location = new Point(3, 194);
      this.LL_1d.Name = "LL_1d";
      this.LL_1d.Size = new Size(73, 19);
      this.LL_1d.Text = "Vertical:";
      this.LL_2d.ForeColor = Color.White;
      this.LL_2d.Location = new Point(3, 175);
      this.LL_2d.Name = "LL_2d";
      this.LL_2d.Size = new Size(73, 19);
      this.LL_2d.Text = "Horizontal:";
      this.LL_GGAsentValue.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_GGAsentValue.ForeColor = Color.White;
      this.LL_GGAsentValue.Location = new Point(82, 36);
      this.LL_GGAsentValue.Name = "LL_GGAsentValue";
      this.LL_GGAsentValue.Size = new Size(145, 19);
      this.LL_CasterInValue.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_CasterInValue.ForeColor = Color.White;
      this.LL_CasterInValue.Location = new Point(82, 55);
      this.LL_CasterInValue.Name = "LL_CasterInValue";
      this.LL_CasterInValue.Size = new Size(145, 19);
      this.LL_ToGPSValue.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_ToGPSValue.ForeColor = Color.White;
      this.LL_ToGPSValue.Location = new Point(82, 74);
      this.LL_ToGPSValue.Name = "LL_ToGPSValue";
      this.LL_ToGPSValue.Size = new Size(145, 19);
      this.LL_FixTypeValue.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_FixTypeValue.ForeColor = Color.White;
      this.LL_FixTypeValue.Location = new Point(82, 130);
      this.LL_FixTypeValue.Name = "LL_FixTypeValue";
      this.LL_FixTypeValue.Size = new Size(145, 19);
      this.LL_RTKageValue.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_RTKageValue.ForeColor = Color.White;
      this.LL_RTKageValue.Location = new Point(82, 149);
      this.LL_RTKageValue.Name = "LL_RTKageValue";
      this.LL_RTKageValue.Size = new Size(145, 19);
      this.LL_SocketValue.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_SocketValue.ForeColor = Color.White;
      this.LL_SocketValue.Location = new Point(82, 93);
      this.LL_SocketValue.Name = "LL_SocketValue";
      this.LL_SocketValue.Size = new Size(145, 19);
      this.LL_2dValue.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_2dValue.ForeColor = Color.White;
      this.LL_2dValue.Location = new Point(82, 175);
      this.LL_2dValue.Name = "LL_2dValue";
      this.LL_2dValue.Size = new Size(91, 19);
      this.LL_1dValue.BackColor = Color.FromArgb(61, 61, 61);
      this.LL_1dValue.ForeColor = Color.White;
      this.LL_1dValue.Location = new Point(82, 194);
      this.LL_1dValue.Name = "LL_1dValue";
      this.LL_1dValue.Size = new Size(91, 19);
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = Color.FromArgb(61, 61, 61);
      this.Controls.Add(this.LL_SocketValue);
      this.Controls.Add(this.LL_1dValue);
      this.Controls.Add(this.LL_Socket);
      this.Controls.Add(this.LL_2dValue);
      this.Controls.Add(this.LL_RTKageValue);
      this.Controls.Add(this.LL_FixTypeValue);
      this.Controls.Add(this.LL_ToGPSValue);
      this.Controls.Add(this.LL_CasterInValue);
      this.Controls.Add(this.LL_GGAsentValue);
      this.Controls.Add(this.LL_1d);
      this.Controls.Add(this.LL_2d);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.LL_RTKage);
      this.Controls.Add(this.LL_FixType);
      this.Controls.Add(this.LL_ToGPS);
      this.Controls.Add(this.LL_CasterIn);
      this.Controls.Add(this.LL_GGAsent);
      this.Controls.Add(this.LL_Receiver);
      this.Controls.Add(this.BN_close);
      this.Controls.Add(this.LL_Corrections);
      this.Controls.Add(this.LL_title);
      this.Name = "RTKplot";
      this.Size = new Size(230, 216);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Signature of RTKplot_ButtonEvent; the sender is the panel itself.
    /// </summary>
    public delegate void RTKplot_ButtonEventHandler(object sender, EventArgs e);
  }
}
