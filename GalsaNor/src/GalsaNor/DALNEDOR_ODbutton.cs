using System;
using System.Drawing;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	/// The stake-out height gauge on the map: a DALNEDOR_RectButton with a horizontal scale from
	/// -ErrorLimit (left) to +ErrorLimit (right) around a centre mark and a needle at Value, held
	/// at the ends when Value is beyond the limit. NaN shows no needle. In CutFillMode the bar
	/// between the centre and the needle is filled (red for cut, above zero; blue for fill).
	/// </summary>
	[DesignTimeVisible(true)]
	public class DALNEDOR_ODbutton : DALNEDOR_RectButton
	{
		private double value = double.NaN;
		private double errorlimit = 1.0;
		private bool cutfillmode = false;

		public double Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		public double ErrorLimit
		{
			get { return errorlimit; }
			set { errorlimit = value; }
		}

		public bool CutFillMode
		{
			get { return cutfillmode; }
			set { cutfillmode = value; }
		}

		/// <summary>
		/// The x of the needle, or -1 when there is none. For example Value 0.5 with ErrorLimit 1
		/// on a 90 pixel wide button is three quarters across, at 67.
		/// </summary>
		internal int NeedleX()
		{
			if (double.IsNaN(value) || errorlimit <= 0) return -1;
			double f = Math.Max(-1.0, Math.Min(1.0, value / errorlimit));
			int half = (Width - 1) / 2;
			return half + (int)Math.Round(f * half);
		}

		protected override void DoBorders(Graphics gbd, Graphics gmask, Rectangle r)
		{
			base.DoBorders(gbd, gmask, r);
			int half = (Width - 1) / 2;
			int y = Height - 6;
			Pen scale = new Pen(ForeColor);
			gbd.DrawLine(scale, 2, y, Width - 3, y);
			gbd.DrawLine(scale, half, y - 3, half, y + 3);
			int x = NeedleX();
			if (x >= 0)
			{
				if (cutfillmode && x != half)
				{
					Brush bar = new SolidBrush(value > 0 ? Color.Red : Color.Blue);
					gbd.FillRectangle(bar, Math.Min(x, half), y - 2, Math.Abs(x - half), 5);
					bar.Dispose();
				}
				Pen needle = new Pen(ForeColor, 3);
				gbd.DrawLine(needle, x, y - 5, x, y + 4);
				needle.Dispose();
			}
			scale.Dispose();
		}
	}
}
