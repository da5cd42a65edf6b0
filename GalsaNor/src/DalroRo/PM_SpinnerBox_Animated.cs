/*
 * Shows a borderless, draggable progress box with a message, a submessage and an animated picture,
 * kept as one static instance. Start closes any open box, builds a new one styled by SpinnerType,
 * makes it 90% of the primary screen's width, centres it and starts the animation. UpdateBox and
 * UpdateBoxEx pump messages and call DrawFrame, and UpdateBoxEx changes the texts first. Stop ends
 * the animation and closes the box. When a box exists and the caller is on another thread, each of
 * the four public methods re-posts itself to the box's thread with BeginInvoke and returns at
 * once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
//
namespace DalroRo
{
  public partial class PM_SpinnerBox : Form
  {
    const int CS_DROPSHADOW = 0x00020000;
    /// <summary>
    /// fixedmessage has no case of its own in the constructor, so it gets the darkyellow look.
    /// </summary>
    public enum SpinnerType { lightblue, darkyellow, fixedmessage };

    /// <summary>
    /// The single live box: set by Start, cleared by Stop, and null when none is shown.
    /// </summary>
    private static PM_SpinnerBox _spinnerBox;

    private bool dragging;
    private Point lastClick = new Point(0, 0);

    private void PM_SpinnerBox_MouseDown(object sender, MouseEventArgs e)
    {
      // Any mouse button starts a drag, but only a left-button drag moves the form.
      dragging = true;
      lastClick = new Point(e.X, e.Y);
      Trace.WriteLine("PM_SpinnerBox last click at: " + lastClick.ToString());
    }
    private void PM_SpinnerBox_MouseUp(object sender, MouseEventArgs e)
    {
      dragging = false;
    }

    private void PM_SpinnerBox_MouseMove(object sender, MouseEventArgs e)
    {
      if (dragging)
      {
        if (e.Button == MouseButtons.Left)
        {
          // Example: a press at (10,5) and the mouse now at (14,9) move the form 4 right and 4
          // down. lastClick stays unchanged because the form moves with the cursor, so the offset
          // inside the form holds.
          Left = Left + (e.X - lastClick.X);
          Top = Top + (e.Y - lastClick.Y);
          // Repaints at once so the form follows the mouse smoothly.
          Update();
          Trace.WriteLine("PM_SpinnerBox move to: " + Location.ToString());
        }
      }
    }

    public PM_SpinnerBox()
    {
      InitializeComponent();

      this.FormBorderStyle = FormBorderStyle.None;
    }

    private PM_SpinnerBox(string message, string submessage, SpinnerType type)
    {
      Trace.WriteLine("PM_SpinnerBox(" + message + "," + submessage + "," + type.ToString() + ")");

      InitializeComponent();

      Trace.WriteLine("PM_SpinnerBox InitializeComponent");

      this.FormBorderStyle = FormBorderStyle.None;

      this.Text = message;
      this.labelMessage.Text = message;
      this.labelSubMessage.Text = submessage;

      // lightblue sets the labels to black because the designer makes them white. darkyellow keeps
      // the designer's white labels.
      switch (type)
      {
        case SpinnerType.lightblue:
          pictureBox1.Bitmap = Properties.Resources.Progress_LightBlue_bmp_64;
          this.BackColor = Color.White;
          this.ForeColor = Color.Black;
          this.labelMessage.ForeColor = Color.Black;
          this.labelSubMessage.ForeColor = Color.Black;
          break;
        case SpinnerType.darkyellow:
        default:
          pictureBox1.Bitmap = Properties.Resources.Progress_DarkYellow_bmp_64;
          this.BackColor = Color.FromArgb(61, 61, 61);
          this.ForeColor = Color.White;
          break;
      }
      Trace.WriteLine("PM_SpinnerBox OK");
    }

    private string Message
    {
      // Changes the form caption and the message label together.
      set
      {
        this.Text = value;
        this.labelMessage.Text = value;
      }
    }

    private string SubMessage
    {
      set
      {
        this.labelSubMessage.Text = value;
      }
    }

    private delegate void Start2_Delegate();
    /// <summary>
    /// Shows the current box and runs a message loop for it on the calling thread. The loop blocks
    /// until the form closes.
    /// </summary>
    protected static void Start2()
    {
      Trace.WriteLine("PM_SpinnerBox Start2 1");
      if (_spinnerBox == null)
      {
        return; // Nothing we can do, sorry
      }
      Trace.WriteLine("PM_SpinnerBox Start2 2");
      if (_spinnerBox.InvokeRequired)
      {
        Trace.WriteLine("PM_SpinnerBox Start2 2-1");
        try
        {
          _spinnerBox.BeginInvoke((Start2_Delegate)Start2);
        }
        catch (Exception ex)
        {
          String s = ex.Message;
        }
        Trace.WriteLine("PM_SpinnerBox Start2 2-2");
        return;
      }

      Trace.WriteLine("PM_SpinnerBox Start2 3");
      _spinnerBox.Show();
      Application.Run(_spinnerBox);
      Trace.WriteLine("PM_SpinnerBox Start2 4");
    }


    private delegate void Start_Delegate(string message, string submessage, SpinnerType type);
    public static void Start(string message, string submessage, SpinnerType type)
    {
      Trace.WriteLine("PM_SpinnerBox Start 1");
      if (_spinnerBox != null)
      {
        // Re-posting happens only when a box exists. With none, a call from any thread builds the
        // new box on that thread.
        if (_spinnerBox.InvokeRequired)
        {
          _spinnerBox.BeginInvoke(new Start_Delegate(Start), new object[] { message, submessage, type });
          return;
        }
      }
      if (_spinnerBox != null)
      {
        // Closes the previous box first, so at most one exists.
        Stop();
      }
      _spinnerBox = new PM_SpinnerBox(message, submessage, type);
      Trace.WriteLine("PM_SpinnerBox Start 2");

      // Example: a 1920-pixel-wide screen gives a 1728-wide box at x = 96, leaving 96 pixels on
      // each side. The height stays as the designer set it.
      _spinnerBox.Size = new Size(Screen.PrimaryScreen.Bounds.Width * 9 / 10, _spinnerBox.Height);
      _spinnerBox.Location = new Point(Screen.PrimaryScreen.Bounds.Width / 20,
                                        (Screen.PrimaryScreen.Bounds.Height - _spinnerBox.Height) / 2);


      _spinnerBox.BringToFront();
      _spinnerBox.pictureBox1.Location = new Point(8, 8);
      // Makes the picture a square with an 8-pixel margin. An 80-pixel-high box gives 64x64 at
      // (8,8).
      _spinnerBox.pictureBox1.Size = new Size(_spinnerBox.Height - 16, _spinnerBox.Height - 16);
      _spinnerBox.pictureBox1.Refresh();

      _spinnerBox.pictureBox1.StartAnimation(_spinnerBox.pictureBox1.Bitmap.Height, 100, 9999);
      _spinnerBox.Show();
      // Pumps pending messages so the box paints now, not when the caller's thread next reaches
      // its message loop.
      Application.DoEvents();
      Trace.WriteLine("PM_SpinnerBox Start 3");
    }

    private delegate void Stop_Delegate();
    public static void Stop()
    {
      Trace.WriteLine("PM_SpinnerBox Stop 1");
      if (_spinnerBox == null)
      {
        return;
      }

      Trace.WriteLine("PM_SpinnerBox Stop 2");
      if (_spinnerBox.InvokeRequired)
      {
        _spinnerBox.BeginInvoke(new Stop_Delegate(Stop));
        return;
      }

      Trace.WriteLine("PM_SpinnerBox Stop 3");
      // Stops the animation before closing. Clearing the field lets the next Start build a fresh
      // box and turns later Stop and Update calls into no-ops.
      _spinnerBox.pictureBox1.StopAnimation();
      _spinnerBox.Hide();
      _spinnerBox.Close();
      _spinnerBox = null;
      Trace.WriteLine("PM_SpinnerBox Stop 4");
    }

    private delegate void Update1_Delegate();
    /// <summary>
    /// Intended to be called repeatedly during long work on the box's thread. DoEvents handles
    /// pending input and painting, then DrawFrame is called on the picture.
    /// </summary>
    public static void UpdateBox()
    {
      if (_spinnerBox == null)
      {
        return;
      }

      if (_spinnerBox.InvokeRequired)
      {
        _spinnerBox.BeginInvoke(new Update1_Delegate(UpdateBox));
        return;
      }
      Application.DoEvents();
      _spinnerBox.pictureBox1.DrawFrame();
    }
    private delegate void UpdateEx_Delegate(string message, string submessage);
    public static void UpdateBoxEx(string message, string submessage)
    {
      if (_spinnerBox == null)
      {
        return;
      }

      if (_spinnerBox.InvokeRequired)
      {
        _spinnerBox.BeginInvoke(new UpdateEx_Delegate(UpdateBoxEx), new object[] { message, submessage });
        return;
      }
      // Sets both texts before drawing, so the new messages and frame appear in one pass.
      _spinnerBox.Message = message;
      _spinnerBox.SubMessage = submessage;
      Application.DoEvents();
      _spinnerBox.pictureBox1.DrawFrame();
    }
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Graphics ggg = e.Graphics;
      // DrawRectangle covers one pixel beyond its width and height, so Width - 1 and Height - 1
      // keep the border on the form's last column and row.
      Rectangle rm = new Rectangle(0, 0, Width - 1, Height - 1);
      Pen mp = new Pen(Color.FromArgb(0, 151, 251));
      ggg.DrawRectangle(mp, rm);
    }
  }
}
