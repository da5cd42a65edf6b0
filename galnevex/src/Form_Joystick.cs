using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// Steers a robotic total station: the form lies over the map (screen rectangle given, the map
	/// grabbed as its background). Pressing on it initialises the joystick; dragging sends the
	/// horizontal and vertical speeds, -1 to 1, from the offset of the stylus to the centre
	/// (right and up positive); lifting stops. The buttons release the brake, ask for a
	/// horizontal sight and close the form.
	/// </summary>
	public class Form_Joystick : Form
	{
		public delegate void JoystickSpeedHandler(double horizontalSpeed, double verticalSpeed);

		public event EventHandler JoystickInitialiseRequested;
		public event EventHandler JoystickReleaseRequested;
		public event JoystickSpeedHandler JoystickStartRequested;
		public event EventHandler JoystickStopRequested;
		public event EventHandler HorizontalSightRequested;

		private bool steering = false;

		public Form_Joystick(Rectangle screenRect)
		{
			Name = "Form_Joystick";
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			Bounds = screenRect;
			BackgroundImageLayout = ImageLayout.None;
			DoubleBuffered = true;

			int w = (screenRect.Width - 16) / 3;
			int y = screenRect.Height - 38;
			FormParts.AddButton(this, "BN_Release", AATools.GetTrText("Form_Joystick.BN_Release", "Release"), DialogResult.None, new Rectangle(4, y, w, 34))
				.Click += delegate { if (JoystickReleaseRequested != null) JoystickReleaseRequested(this, EventArgs.Empty); };
			FormParts.AddButton(this, "BN_Horizontal", AATools.GetTrText("Form_Joystick.BN_Horizontal", "Horizontal"), DialogResult.None, new Rectangle(8 + w, y, w, 34))
				.Click += delegate { if (HorizontalSightRequested != null) HorizontalSightRequested(this, EventArgs.Empty); };
			CancelButton = FormParts.AddButton(this, "BN_Close", AATools.GetTrText("_gl_Close", "Close"), DialogResult.OK, new Rectangle(12 + 2 * w, y, w, 34));
		}

		/// <summary>
		/// The speed of one axis from the stylus offset: the offset over half the size, held
		/// between -1 and 1.
		/// </summary>
		static double Speed(int offset, int size)
		{
			if (size <= 0) return 0;
			return Math.Max(-1.0, Math.Min(1.0, offset / (size / 2.0)));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			steering = true;
			if (JoystickInitialiseRequested != null) JoystickInitialiseRequested(this, EventArgs.Empty);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!steering) return;
			double h = Speed(e.X - ClientSize.Width / 2, ClientSize.Width);
			double v = Speed(ClientSize.Height / 2 - e.Y, ClientSize.Height);
			if (JoystickStartRequested != null) JoystickStartRequested(h, v);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!steering) return;
			steering = false;
			if (JoystickStopRequested != null) JoystickStopRequested(this, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int cx = ClientSize.Width / 2, cy = ClientSize.Height / 2;
			using (Pen p = new Pen(Color.Red, 2))
			{
				e.Graphics.DrawLine(p, cx - 20, cy, cx + 20, cy);
				e.Graphics.DrawLine(p, cx, cy - 20, cx, cy + 20);
			}
		}
	}
}
