using System.Drawing;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	/// Rectangular opaque button: the same filled, sculpted button as SOL_O_RoundRectButton with
	/// square corners, and edge lines in the border colour where Edges_Horiz (top and bottom) and
	/// Edges_Vert (left and right) ask for them.
	/// </summary>
	[DesignTimeVisible(true)]
	public class SOL_O_RectButton : ROOT_OpaqueButton
	{
		protected bool edges_horiz = false;
		protected bool edges_vert = false;

		public SOL_O_RectButton()
		{
			Size = new Size(8, 8);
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

		protected virtual Color ColourForBorder()
		{
			return (ForeColor);
		}

		protected override void DoBorders(Graphics gbd, Rectangle r)
		{
			Pen p = new Pen(ColourForBorder());
			if (edges_horiz)
			{
				gbd.DrawLine(p, 0, 0, Width - 1, 0);
				gbd.DrawLine(p, 0, Height - 1, Width - 1, Height - 1);
			}
			if (edges_vert)
			{
				gbd.DrawLine(p, 0, 0, 0, Height - 1);
				gbd.DrawLine(p, Width - 1, 0, Width - 1, Height - 1);
			}
			// The focus ring is drawn only when showfocus is set and the button has focus.
			if (showfocus && Focused)
			{
				p.Color = cutout;
				gbd.DrawRectangle(p, 1, 1, Width - 3, Height - 3);
			}
			p.Dispose();
		}
	}
}
