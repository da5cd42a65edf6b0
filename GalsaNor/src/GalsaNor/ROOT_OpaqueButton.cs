#region using

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

#endregion

namespace GalsaNor
{
	/// <summary>
	/// A common method of presentation is called a sculpted button, which is a button that
	/// is contained in a rectangle which has a shade. The shade is in a range from dark to
	/// light and the bullk of the button is a single color. The shade gives a treee-dimentional
	/// appearance to th ebutton with out the problems that outlining and coloring individual
	/// slices.
	/// </summary>
	[DesignTimeVisible(false)]
	public class ROOT_OpaqueButton : ROOT_Button
	{
		/// <summary>
		/// Designer components container
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Our one and only consgtructor
		/// </summary>
		public ROOT_OpaqueButton()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Perform common intializations for OpaqeButton and SepiaButton
		/// </summary>
		protected override void ParentCommonInit()
		{
			Tag = "SOL_OBUTTON";
			clicktimer.Enabled = false;
			// The timer starts disabled. Its period is taken from ClickInterval only here, so a
			// later change to ClickInterval does not reach the timer.
			clicktimer.Interval = ClickInterval;
			clicktimer.Tick += new EventHandler(clicktimer_Tick);
		}

		/// <summary>
		/// Quickly redraw the button
		/// </summary>
		public override void RefreshQuick()
		{
			// Skipped once disposed or while shutting down, and a hidden button is not redrawn.
			if (IsDisposed || SOL_global.InShutdown)
				return;
			if (Visible)
				Refresh();
		}

		/// <summary>
		/// Do the background shading if there is to be any
		/// Called from DrawButtonQuick
		/// </summary>
		/// <param name="g">Our graphics environment</param>
		private void DoBackShading(Graphics g)
		{
			if (Enabled && sculpted)
			{
				// A pushed button uses the reversed ramp so its face looks pressed in.
				if (pushed == true)
				{
					ShadeRampRev(g, BackColor, sculptlen, sculptbold);
				}
				else
				{
					ShadeRamp(g, BackColor, sculptlen, sculptbold);
				}
			}//END of if we are Enabled
		}// END of DoBackShading

		/// <summary>
		/// Do the specific button types, not universal to all button types
		/// </summary>
		/// <param name="g">Our drawing environment</param>
		/// <param name="r">the enclosing button rectangle</param>
		private void DoSpecificContent(Graphics g, Rectangle r)
		{
			try
			{
				SizeF fullsize = g.MeasureString(displaytext, Font);
				if (null != buttImage)
				{
					Rectangle piccyspot = PiccyRect(buttImage.Width, buttImage.Height, fullsize);
					ImageAttributes imageattributes = new ImageAttributes();
					if (Enabled)
					{
						imageattributes.SetColorKey(clearcolour, clearcolour);
						g.DrawImage(buttImage, piccyspot, 0, 0, buttImage.Width, buttImage.Height,
							GraphicsUnit.Pixel, imageattributes);
					}
					else
					{
						// The disabled image is drawn from a greyed copy, so buttImage itself is
						// never changed. Both the copy and its Graphics are disposed at the end of
						// this branch.
						Bitmap tempbit = new Bitmap(buttImage);
						Graphics gtemp = Graphics.FromImage(tempbit);
						int halfway = 0;
						// Average of 255 and the mean channel of clearcolour, as a grey. For
						// clearcolour (0,0,255) the mean is 85, so halfway is (255+85)/2 = 170 and
						// transcol is (170,170,170). This grey, not clearcolour, becomes the
						// colour key once the copy is greyed.
						halfway = (255 + (clearcolour.R + clearcolour.G + clearcolour.B) / 3) / 2;
						Color transcol = Color.FromArgb(halfway, halfway, halfway);
						gtemp.DrawImage(buttImage, 0, 0);
						TRIK_bitmap b = new TRIK_bitmap(tempbit);
						b.TurnToGrey();
						imageattributes.SetColorKey(transcol, transcol);
						g.DrawImage(tempbit, piccyspot, 0, 0, buttImage.Width, buttImage.Height,
							GraphicsUnit.Pixel, imageattributes);
						gtemp.Dispose();
						tempbit.Dispose();
					}
				}
				if (null != buttIcon)
				{
					Rectangle piccyspot = PiccyRect(buttIcon.Width, buttIcon.Height, fullsize);
					// The icon is drawn centred on the control, not at piccyspot.
					g.DrawIcon(buttIcon, (Width - buttIcon.Width) / 2, (Height - buttIcon.Height) / 2);
				}
				// specific to the OpaqueButton class
				drawtext(g, fullsize, false);
			}
			catch
			{
			}
			return;
		}

		/// <summary>
		/// For the OpaqueButton there are no borders
		/// </summary>
		/// <param name="gbd">Our graphcs enviroment</param>
		/// <param name="r">Our button rectangle</param>
		protected virtual void DoBorders(Graphics gbd, Rectangle r)
		{
			//none for OpaqueButtion, override in child class
		}

		/// <summary>
		/// Perform a fast redraw of the button
		/// </summary>
		/// <param name="g">Our graphics environment</param>
		protected override void DrawButtonQuick(Graphics g)
		{
			if (IsDisposed || SOL_global.InShutdown)
				return;
			if (Visible)
			{
				Rectangle r = new Rectangle(0, 0, Width, Height);
				Color fillcolor = BackColor;
				// A disabled button is always filled with silver, whatever its BackColor.
				if (!Enabled)
					fillcolor = Color.Silver;
				Brush erase = new SolidBrush(fillcolor);
				g.FillRectangle(erase, r);
				erase.Dispose();

				// get our sizing and other common sort of things to do to separate the characters
				Placements();
				// Do the background shading if sculpted
				DoBackShading(g);
				// do the borders
				DoBorders(g, r);
				// do the image, icon and text
				DoSpecificContent(g, r);
				// do scroller arrow if anything needs to be done
				DrawScrollArrow(g);
			}
		}

		/// <summary>
		/// Perform the ramping on the shade rectangle, making it look concave, this version moves
		/// from highlight to grey to darker grey.
		/// </summary>
		/// <param name="g">The environment we draw upon</param>
		/// <param name="shade_color">The color of the shading rectangle</param>
		/// <param name="ramplength">Length of the ramp in pixels</param>
		/// <param name="bold">If true ramping will hit levels more quickly</param>
		private void ShadeRamp(Graphics g, Color shade_color, int ramplength, bool bold)
		{
			// Below 4 pixels high no shading is drawn at all.
			if (Height < 4)
				return;
			// Caps the ramp at half the height so the top and bottom bands never overlap. Height
			// 15 with sculptlen 10 gives a ramp of 7 rows.
			if ((2 * ramplength) > Height)
				ramplength = Height / 2;

			int ramp_to_pixel = ramplength,					// pixel count to shade to whitte
				shade_back_from_pixel = Height - ramplength,// Pixel to begin shading back to near black
				pixel_count = Height;						// pixelcount
			// The steps are scaled against twice the ramp length unless bold, so a normal ramp
			// moves half as far per step as a bold one.
			int boldness = 2;
			if (bold == true)
				boldness = 1;

			int steps = ramplength;
			Pen p = new Pen(shade_color);

			for (int i = 0; i < ramp_to_pixel; ++i)
			{
				// steps counts down from ramplength, so the top row gets the largest step toward
				// white and later rows get less.
				p.Color = CommonColor.GetStepToWhite(shade_color, steps, ramplength * boldness);
				--steps;
				g.DrawLine(p, 0, i, Width, i);
			}
			// The bottom band counts up from zero, so the first row below shade_back_from_pixel is
			// the plain colour and each later row moves further toward half.
			steps = 0;
			for (int i = shade_back_from_pixel; i < pixel_count; ++i)
			{
				p.Color = CommonColor.GetStepToHalf(shade_color, steps, ramplength * boldness);
				++steps;
				g.DrawLine(p, 0, i, Width, i);
			}

			p.Dispose();
		}

		/// <summary>
		/// Perform reversed ramping on the shade rectangle, making it look convex, this version moves
		/// from highlight to grey to darker grey.
		/// </summary>
		/// <param name="g">The environment we draw upon</param>
		/// <param name="shade_color">The color of the shading rectangle</param>
		/// <param name="ramplength">Length of the ramp in pixels</param>
		private void ShadeRampRev(Graphics g, Color shade_color, int ramplength, bool bold)
		{
			if (Height < 4)
				return;
			if ((2 * ramplength) > Height)
				ramplength = Height / 2;

			int ramp_to_pixel = ramplength,					// pixel count to shade to whitte
				shade_back_from_pixel = Height - ramplength,// Pixel to begin shading back to near black
				pixel_count = Height;						// pixelcount

			int boldness = 2;
			if (bold)
				boldness = 1;

			int steps = ramplength;
			Pen p = new Pen(shade_color);

			for (int i = 0; i < ramp_to_pixel; ++i)
			{
				// Mirror of ShadeRamp: the top band steps toward half and the bottom band toward
				// white, which makes the pressed face look sunk.
				p.Color = CommonColor.GetStepToHalf(shade_color, steps, ramplength * boldness);
				--steps;
				g.DrawLine(p, 0, i, Width, i);
			}
			steps = 0;
			for (int i = shade_back_from_pixel; i < pixel_count; ++i)
			{
				p.Color = CommonColor.GetStepToWhite(shade_color, steps, ramplength * boldness);
				++steps;
				g.DrawLine(p, 0, i, Width, i);
			}
			p.Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup of the control
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			Size = new Size(10, 10);
			ResumeLayout(false);
		}
	}
}
