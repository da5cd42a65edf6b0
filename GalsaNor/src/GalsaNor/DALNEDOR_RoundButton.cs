/*
 * Draws an elliptical button whose shape comes from DoBorders. A dim gray ellipse goes onto the
 * visible graphics, and the same ellipse is filled and outlined in the cutout colour on the mask
 * graphics. needsmask is set in the constructor before InitializeComponent and ParentCommonInit
 * run.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	///  DALNEDOR_RoundButton
	///
	///  Button using an elliptical outline.
	///
	///  Note: Transparent to anything beneath including Background of containing panel.
	/// </summary>
	[DesignTimeVisible(true)]
	public class DALNEDOR_RoundButton : ROOT_ClearButton
	{
		private System.ComponentModel.IContainer components;

		public DALNEDOR_RoundButton()
		{
			// This call is required by the Windows.Forms Designer.
			needsmask = true;
			InitializeComponent();

			ParentCommonInit();
		}

		protected override void DoBorders(System.Drawing.Graphics gbd, System.Drawing.Graphics gmask, System.Drawing.Rectangle r)
		{
			// Shrinking by one keeps DrawEllipse inside r, since it covers x through x + Width; an
			// 8 x 8 control gives a 0,0,7,7 box.
			Rectangle cr = new Rectangle(0, 0, r.Width-1, r.Height-1);
			Pen borderpen = new Pen(Color.DimGray);

			gbd.DrawEllipse(borderpen, cr);

			Brush cbrush = new SolidBrush(cutout);
			gmask.FillEllipse(cbrush, cr);

			borderpen.Color = cutout;
			gmask.DrawEllipse(borderpen, cr);

			// The focus ellipse is inset one pixel, so 8 x 8 gives 1,1,5,5. It is drawn with the
			// pen already recoloured to the cutout colour.
			if (showfocus && Focused)
			{
				Rectangle fr = new Rectangle(1, 1, r.Width - 3, r.Height - 3);
				gbd.DrawEllipse(borderpen, fr);
			}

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
			this.SuspendLayout();
			// 
			// DALNEDOR_RoundButton
			// 

			this.Size = new System.Drawing.Size(8, 8);
			this.ResumeLayout(false);
		}
	}
}
