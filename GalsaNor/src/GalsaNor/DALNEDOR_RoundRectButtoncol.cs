using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	///  DALNEDOR_RoundRectButtonCol
	///
	///  Button using rounded corners rectangular polygons with a settable border colour.
	///
	///  Note: Transparent to anything beneath including Background of containing panel.
	///
	///  Public properties:
	///
	///	BorderColour : Color     : Colour of the button outline
	/// </summary>
	[DesignTimeVisible(true)]
	public class DALNEDOR_RoundRectButtonCol : DALNEDOR_RoundRectButton
	{
		private System.ComponentModel.IContainer components;

		protected Color bordercolour = Color.Gray;

		public DALNEDOR_RoundRectButtonCol()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Changing the colour does not repaint the control; it shows on the next paint.
		/// </summary>
		public Color BorderColour
		{
			get { return bordercolour; }
			set { bordercolour = value; }
		}

		protected override void DoBorders(System.Drawing.Graphics gbd, System.Drawing.Graphics gmask, System.Drawing.Rectangle r)
		{
			// Only the pen colour differs from the base class; the mask and focus steps are the
			// same.
			Pen borderpen = new Pen(bordercolour);

			gbd.DrawPolygon(borderpen, borderpoly);

			Brush cbrush = new SolidBrush(cutout);
			gmask.FillPolygon(cbrush, borderpoly);

			// After this the pen holds the cutout colour, so the focus outline uses cutout, not
			// BorderColour.
			borderpen.Color = cutout;
			gmask.DrawPolygon(borderpen, borderpoly);

			if (showfocus && Focused)
				gbd.DrawPolygon(borderpen, focuspoly);

			cbrush.Dispose();
			borderpen.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
