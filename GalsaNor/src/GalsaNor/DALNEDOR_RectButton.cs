using System;
using System.Drawing;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	///  DALNEDOR_RectButton
	///
	///  Rectangular button of the map's button bars: the same see-through button as
	///  DALNEDOR_RoundRectButton, with straight edges and no corner mask.
	///
	///  Public properties:
	///
	///	Edges_Horiz : bool : draw the top and bottom edge lines
	///	Edges_Vert  : bool : draw the left and right edge lines
	/// </summary>
	[DesignTimeVisible(true)]
	public class DALNEDOR_RectButton : ROOT_ClearButton
	{
		protected bool edges_horiz = false;
		protected bool edges_vert = false;

		public DALNEDOR_RectButton()
		{
			needsmask = false;
			this.Size = new System.Drawing.Size(8, 8);
			ParentCommonInit();
		}

		public bool Edges_Horiz
		{
			get { return edges_horiz; }
			set { edges_horiz = value; }
		}

		public bool Edges_Vert
		{
			get { return edges_vert; }
			set { edges_vert = value; }
		}

		protected override void DoBorders(Graphics gbd, Graphics gmask, Rectangle r)
		{
			Pen borderpen = new Pen(Color.DimGray);
			// The right and bottom lines sit on Width - 1 and Height - 1, the last pixels.
			if (edges_horiz)
			{
				gbd.DrawLine(borderpen, 0, 0, Width - 1, 0);
				gbd.DrawLine(borderpen, 0, Height - 1, Width - 1, Height - 1);
			}
			if (edges_vert)
			{
				gbd.DrawLine(borderpen, 0, 0, 0, Height - 1);
				gbd.DrawLine(borderpen, Width - 1, 0, Width - 1, Height - 1);
			}
			// As on the round buttons, the focus outline is drawn in the cutout colour.
			if (showfocus && Focused)
			{
				borderpen.Color = cutout;
				gbd.DrawRectangle(borderpen, 1, 1, Width - 3, Height - 3);
			}
			borderpen.Dispose();
		}
	}
}
