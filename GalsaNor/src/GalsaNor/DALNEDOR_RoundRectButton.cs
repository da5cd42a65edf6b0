/*
 * Draws a button outlined by a rounded rectangle, built as a 17-point polygon with chamfered
 * corners. The outline and a focus polygon inset by one pixel are computed from the current Width
 * and Height. They are built first in the constructor, after InitializeComponent sets an 8 x 8
 * size, and again after every base resize handling. DoBorders draws the outline in dim gray and
 * fills and outlines the same polygon in the cutout colour on the mask graphics. It adds the focus
 * polygon when showfocus is set and the control has focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	///  DALNEDOR_RoundRectButton
	///
	///  Button using rounded corners rectangular polygons.
	///
	///  Note: Transparent to anything beneath including Background of containing panel.
	/// </summary>
	[DesignTimeVisible(true)]
	public class DALNEDOR_RoundRectButton : ROOT_ClearButton
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Both arrays hold 17 points: four corners of four points each, plus a final point that
		/// repeats the first to close the shape.
		/// </summary>
		protected Point[] borderpoly = new Point[17];
		protected Point[] focuspoly = new Point[17];

		public DALNEDOR_RoundRectButton()
		{
			// This call is required by the Windows.Forms Designer.
			needsmask = true;
			InitializeComponent();

			MakeOutlinePoly();
			MakeFocusPoly();

			ParentCommonInit();
		}

		protected void MakeOutlinePoly()
		{
			// c is the corner size: 7 from a height of 15 up, otherwise Height / 3, so a 12-high
			// button gets 4. It depends on Height only, even for the horizontal offsets.
			int c = 7;
			int w = Width - 1;
			int h = Height - 1;

			if (Height < 15)
				c = Height / 3;

			// Each corner steps in 3 pixels over two intermediate points. For a 40 x 20 button (w
			// 39, h 19, c 7) the top-left runs (0,7), (1,4), (4,1), (7,0) and the top edge ends at
			// (32,0).
			borderpoly[0].X = 0;
			borderpoly[0].Y = c;

			borderpoly[1].X = 1;
			borderpoly[1].Y = c - 3;

			borderpoly[2].X = c - 3;
			borderpoly[2].Y = 1;

			borderpoly[3].X = c;
			borderpoly[3].Y = 0;

			borderpoly[4].X = w - c;
			borderpoly[4].Y = 0;

			borderpoly[5].X = w - c + 3;
			borderpoly[5].Y = 1;

			borderpoly[6].X = w - 1;
			borderpoly[6].Y = c - 3;

			borderpoly[7].X = w;
			borderpoly[7].Y = c;

			borderpoly[8].X = w;
			borderpoly[8].Y = h - c;

			borderpoly[9].X = w - 1;
			borderpoly[9].Y = h - c + 3;

			borderpoly[10].X = w - c + 3;
			borderpoly[10].Y = h - 1;

			borderpoly[11].X = w - c;
			borderpoly[11].Y = h;

			borderpoly[12].X = c;
			borderpoly[12].Y = h;

			borderpoly[13].X = c - 3;
			borderpoly[13].Y = h - 1;

			borderpoly[14].X = 1;
			borderpoly[14].Y = h - c + 3;

			borderpoly[15].X = 0;
			borderpoly[15].Y = h - c;

			borderpoly[16].X = 0;
			borderpoly[16].Y = c;
		}

		protected void MakeFocusPoly()
		{
			int c = 7;
			int w = Width - 1;
			int h = Height - 1;

			if (Height < 15)
				c = Height / 3;

			// This follows the same walk as MakeOutlinePoly, moved one pixel inward on every edge
			// so it sits just inside the border.
			focuspoly[0].X = 1;
			focuspoly[0].Y = c;

			focuspoly[1].X = 2;
			focuspoly[1].Y = c - 3;

			focuspoly[2].X = c - 3;
			focuspoly[2].Y = 2;

			focuspoly[3].X = c;
			focuspoly[3].Y = 1;

			focuspoly[4].X = w - c;
			focuspoly[4].Y = 1;

			focuspoly[5].X = w - c + 3;
			focuspoly[5].Y = 2;

			focuspoly[6].X = w - 2;
			focuspoly[6].Y = c - 3;

			focuspoly[7].X = w - 1;
			focuspoly[7].Y = c;

			focuspoly[8].X = w - 1;
			focuspoly[8].Y = h - c;

			focuspoly[9].X = w - 2;
			focuspoly[9].Y = h - c + 3;

			focuspoly[10].X = w - c + 3;
			focuspoly[10].Y = h - 2;

			focuspoly[11].X = w - c;
			focuspoly[11].Y = h - 1;

			focuspoly[12].X = c;
			focuspoly[12].Y = h - 1;

			focuspoly[13].X = c - 3;
			focuspoly[13].Y = h - 2;

			focuspoly[14].X = 2;
			focuspoly[14].Y = h - c + 3;

			focuspoly[15].X = 1;
			focuspoly[15].Y = h - c;

			focuspoly[16].X = 1;
			focuspoly[16].Y = c;
		}

		protected override void DoBorders(System.Drawing.Graphics gbd, System.Drawing.Graphics gmask, System.Drawing.Rectangle r)
		{
			Pen borderpen = new Pen(Color.DimGray);

			gbd.DrawPolygon(borderpen, borderpoly);

			Brush cbrush = new SolidBrush(cutout);
			gmask.FillPolygon(cbrush, borderpoly);

			borderpen.Color = cutout;
			gmask.DrawPolygon(borderpen, borderpoly);

			if (showfocus && Focused)
				gbd.DrawPolygon(borderpen, focuspoly);

			cbrush.Dispose();
			borderpen.Dispose();
		}


		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DALNEDOR_RoundRectButton
			// 

			this.Size = new System.Drawing.Size(8, 8);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Base resize handling runs first so the polygons are rebuilt from the new size; any
		/// exception here is reported with a beep instead of propagating.
		/// </summary>
		protected override void ResizeProcessing(object sender, EventArgs e)
		{
			try
			{
				base.ResizeProcessing(sender, e);
				MakeOutlinePoly();
				MakeFocusPoly();
			}
			catch
			{
				Sounds.BeepNoise();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}

}
