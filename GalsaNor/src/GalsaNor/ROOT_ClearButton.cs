using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalsaNor
{
	/// <summary>
	/// Draws over its parent's background: it copies the area beneath it from the main panel's
	/// bitmap, then tints and decorates that copy. If a backdrop is not drawn first, the button is
	/// not see-through.
	/// </summary>
	[DesignTimeVisible(false)]
	public class ROOT_ClearButton : ROOT_Button
	{
		/// <summary>
		/// Only subclasses set this. While it is false, no mask buffer is fetched and DoMask draws
		/// nothing.
		/// </summary>
		protected bool needsmask = false;
		protected int dilution = 0;
		protected bool usebuffer = false;
		protected Bitmap bufferbitmap = null;
		protected Bitmap buffermask = null;
		protected Bitmap emergencybutimg = null;
		protected Bitmap emergencymaskimg = null;
		protected bool hasspecial = false;
		protected Icon specialicon = null;
		protected int specialX = 0;
		protected int specialY = 0;

		#region " Base setup "

		private IContainer components = null;

		/// <summary>
		/// Basic constructor
		/// </summary>
		public ROOT_ClearButton()
		{
			InitializeComponent();
		}

		#endregion

		#region " Initialisation "
		///<summary>
		///All init to do with parent - to do with the AAUserControl, rather than the actual button
		///</summary>
		protected override void ParentCommonInit()
		{
			this.Tag = "SOL_CBUTTON";
			clicktimer.Enabled = false;
			clicktimer.Interval = ClickInterval;
			clicktimer.Tick +=new EventHandler(clicktimer_Tick);
		}

		#endregion

		#region " public properties "
		///<summary>
		///UseBuffer property determining whether buffers are shared with all other controls, or provided just to this one.
		///Using the buffer of the parent panel with its existing high capacity can be faster in operation, due to there being
		///fewer instances of resizing.  Less likely to crash too.
		///</summary>
		public bool UseBuffer
		{
			get{return usebuffer;}
			set
			{
				// Turning the buffer off frees this control's own bitmaps. Later draws then borrow
				// the panel's shared buffers instead.
				usebuffer = value;
				if(usebuffer == false)
				{
					if(bufferbitmap != null){bufferbitmap.Dispose(); bufferbitmap = null;}
					if(buffermask != null){buffermask.Dispose(); buffermask = null;}
				}
			}
		}
		///<summary>
		///Dilution property determining background transparency on clear button
		///</summary>
		public int Dilution
		{
			get{return dilution;}
			set
			{
				// The value is clamped to 0..100, so 150 becomes 100 and -5 becomes 0.
				dilution = value;
				if(dilution < 0)
				{dilution = 0;}
				if(dilution > 100)
				{dilution = 100;}
				Refresh();
			}
		}
		public bool HasSpecial
		{
			get{return hasspecial;}
			set{hasspecial = value;}
		}
		public Icon SpecialIcon
		{
			set{specialicon = value;}
		}
		public int SpecialX
		{
			set{specialX=value;}
		}
		public int SpecialY
		{
			set{specialY=value;}
		}

		public override void SetBaseVisualParams(bool sculpt, bool bold, int scultplength, int opacity)
		{
			sculpted = sculpt;
			sculptbold = bold;
			sculptlen = scultplength;
			// This writes the field directly, without the 0..100 clamp that Dilution applies, so
			// callers must pass a value in range.
			dilution = opacity;
			this.Refresh();
		}
		#endregion
		#region " draw and drawquick overriding "
		///<summary>
		///RefreshQuick overrides and collapses the base RefreshQuick method, which did a full refresh.
		///This now does all the drawing itself.
		///</summary>
		public override void RefreshQuick()
		{
			// Once the control is disposed or shutdown has begun, no device context is taken.
			if(base.IsDisposed  || SOL_global.InShutdown)
			{return;}
			if(this.Visible == true)
			{
				Tools tobj = new Tools();
				// Draws straight onto the control's device context, outside any Paint event. The
				// Graphics is disposed before the DC is released.
				IntPtr dc1 = tobj.GetControlDC(this);
				Graphics g = Graphics.FromHdc(dc1);
				DrawButtonQuick(g);
				g.Dispose();
				tobj.ReleaseControlDC(this, dc1);
			}
		}

		#endregion

		#region " drawing routines "

		private void MakeBackdrop(Graphics BackDrop, Graphics Mask)
		{
			try
			{
				if(this.Parent == null)
				{return;}
				// The parent's Tag decides where the background comes from. Only the main panel
				// supplies a bitmap to copy.
				if((string)this.Parent.Tag == "SOL_MAINPANEL")
				{
					SOL_MainPanel mypanel = (SOL_MainPanel)this.Parent;
					int xpos = this.Left;
					int ypos = this.Top;
					Rectangle rs = new Rectangle(xpos, ypos, this.Width, this.Height);
					try
					{
						// The source is the button's own bounds in parent coordinates, placed at
						// 0,0 in the buffer. For example, a button at (40,10) sized 80x20 copies
						// panel pixels 40..119, 10..29.
						BackDrop.DrawImage(mypanel.bitmap, 0, 0, rs, GraphicsUnit.Pixel);
						if(Mask != null)
						{
							Mask.DrawImage(mypanel.bitmap, 0, 0, rs, GraphicsUnit.Pixel);
						}
					}
					catch       // may be drawing before bitmap ready
					{
						BackDrop.Clear(mypanel.BackColor);
						if(Mask != null){Mask.Clear(mypanel.BackColor);}
					}
					// The icon goes onto the backdrop before shading, so it is tinted along with
					// the background.
					if(hasspecial == true)         // we just draw it pre-made, no room for all those other methods here
					{
						BackDrop.DrawIcon(specialicon, specialX, specialY);
					}
				}
				else if((string)this.Parent.Tag == "SOL_USERSEL" || (string)this.Parent.Tag == "SOL_AUTOSEL")
				{
					BackDrop.Clear(this.Parent.BackColor);
					if(Mask != null){Mask.Clear(this.Parent.BackColor);}
				}
				else      // most definitely to a panel
				{
					BackDrop.Clear(this.Parent.BackColor);
					if(Mask != null){Mask.Clear(this.Parent.BackColor);}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Manages all the backshading stuff
		/// </summary>
		private void DoBackShading(TRIK_bitmap TB)
		{
			if(sculpted == true)
			{
				if(pushed == true)
				{
					// When pushed, the ramp is reversed so the sculpted face looks sunk.
					TB.ShadeRampRev(this.BackColor, dilution, sculptlen, sculptbold);
				}
				else
				{
					TB.ShadeRamp(this.BackColor, dilution, sculptlen, sculptbold);
				}
			}
			else      // not sculpted
			{
				if(pushed == true)
				{
					// A flat pushed button is shaded with its back colour darkened by 25.
					TB.ShadeEven(CommonColor.Darken(this.BackColor, 25), dilution);
				}
				else
				{
					TB.ShadeEven(this.BackColor, dilution);
				}
			}
		}

		/// <summary>
		/// Placing the image on a panel
		/// </summary>
		protected virtual void DoSpecificContent(TRIK_bitmap TB, Graphics gbd, Graphics g, Bitmap final_image, Rectangle r)
		{
			try
			{
				SizeF z = g.MeasureString(this.displaytext, this.Font);
				if(buttImage != null)
				{
					Rectangle FinalRect = this.PiccyRect(buttImage.Width, buttImage.Height, z);
					System.Drawing.Imaging.ImageAttributes Attr = new System.Drawing.Imaging.ImageAttributes();
					// Pixels in clearcolour are skipped, so the backdrop shows through them.
					Attr.SetColorKey(clearcolour, clearcolour);
					gbd.DrawImage(buttImage, FinalRect, 0, 0, buttImage.Width, buttImage.Height, GraphicsUnit.Pixel, Attr);
				}
				if(this.buttIcon != null)
				{
					Rectangle Destrect = this.PiccyRect(buttIcon.Width, buttIcon.Height, z);
					gbd.DrawIcon(buttIcon, (this.Width-this.buttIcon.Width)/2, (this.Height-this.buttIcon.Height)/2);
				}
				this.drawtext(gbd, z, true);
				if(this.Enabled == false)
				{
					// Greying runs after the image and text are drawn, so they are greyed too. TB
					// wraps final_image, so this happens before the copy to screen.
					TB.TurnToGrey();
				}
				// Only the r region is copied, because a shared buffer can be larger than the
				// button.
				g.DrawImage(final_image, 0, 0, r, GraphicsUnit.Pixel);
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// Handles any mask control for the button
		/// </summary>
		private void DoMask(Graphics g, Bitmap buttmask, Rectangle r)
		{
			if(buttmask != null)
			{
				System.Drawing.Imaging.ImageAttributes Attr = new System.Drawing.Imaging.ImageAttributes();
				Attr.SetColorKey(cutout, cutout);
				g.DrawImage(buttmask, r, 0, 0, this.Width, this.Height, GraphicsUnit.Pixel, Attr);
			}
		}

		/// <summary>
		/// Buffers are tried in order: own buffer, the panel's shared buffer, then an emergency
		/// buffer. Shared and emergency buffers only ever grow. For example, an 80x20 button reuses
		/// a 200x50 panel buffer.
		/// </summary>
		private Bitmap GetBufferBitmap(int width, int height)
		{
			if(usebuffer == true)
			{
				if(bufferbitmap == null)
				{bufferbitmap = new Bitmap(width, height);}
				return bufferbitmap;
			}
			SOL_MainPanel mypanel = BaseDrawPanel;
			if(mypanel != null)
			{
				if((width <= mypanel.WideSmallBuffer.Width) && (height <= mypanel.WideSmallBuffer.Height))
				{
					return mypanel.WideSmallBuffer;
				}
				// The panel is asked to grow its buffers, and the size is then checked again
				// before they are used.
				mypanel.ResizeBuffers(width, height);
				if((width <= mypanel.WideSmallBuffer.Width) && (height <= mypanel.WideSmallBuffer.Height))
				{
					return mypanel.WideSmallBuffer;
				}
			}
			if(emergencybutimg == null)
			{emergencybutimg = new Bitmap(width, height);}
			else
			{
				if((width <= emergencybutimg.Width) && (height <= emergencybutimg.Height))
				{return emergencybutimg;}
				emergencybutimg.Dispose();
				emergencybutimg = null;
				emergencybutimg = new Bitmap(width, height);
			}
			return emergencybutimg;
		}

		private Bitmap GetBufferMask(int width, int height)
		{
			if(usebuffer == true)
			{
				if(buffermask == null)
				{buffermask = new Bitmap(width, height);}
				return buffermask;
			}
			SOL_MainPanel mypanel = BaseDrawPanel;
			if(mypanel != null)
			{
				// Unlike the bitmap path, the panel mask is never resized here. Too small a mask
				// falls through to the emergency mask.
				if((width <= mypanel.WideSmallMask.Width) && (height <= mypanel.WideSmallMask.Height))
				{
					return mypanel.WideSmallMask;
				}
			}
			if(emergencymaskimg == null)
			{emergencymaskimg = new Bitmap(width, height);}
			else
			{
				if((width <= emergencymaskimg.Width) && (height <= emergencymaskimg.Height))
				{return emergencymaskimg;}
				emergencymaskimg.Dispose();
				emergencymaskimg = null;
				emergencymaskimg = new Bitmap(width, height);
			}
			return emergencymaskimg;
		}

		/// <summary>
		/// Override to draw any specific borders
		/// </summary>
		protected virtual void DoBorders(Graphics gbd, Graphics gmask, Rectangle r)
		{}

		/// <summary>
		/// Base method for drawing button
		/// </summary>
		protected override void DrawButtonQuick(Graphics g)
		{
			if(this.Visible == true)
			{
				Rectangle r = new Rectangle(0,0,this.Width,this.Height);
				Bitmap buttbitmap = GetBufferBitmap(this.Width, this.Height);
				Graphics gbd = Graphics.FromImage(buttbitmap);

				Bitmap buttmask = null;
				Graphics gmask = null;
				if(needsmask == true)
				{
					buttmask = GetBufferMask(this.Width, this.Height);
					gmask = Graphics.FromImage(buttmask);
				}
				// Order matters: backdrop, shading, borders, then content to screen, with the mask
				// drawn last. Cutout pixels are skipped and do not cover the content.
				Placements();
				MakeBackdrop(gbd, gmask);
				TRIK_bitmap TB = new TRIK_bitmap(buttbitmap, this.Width, this.Height);
				DoBackShading(TB);
				DoBorders(gbd, gmask, r);
				DoSpecificContent(TB, gbd, g, buttbitmap, r);
				DoMask(g, buttmask, r);
				DrawScrollArrow(g);
				gbd.Dispose();
				if(gmask != null){gmask.Dispose();}
			}
		}
		#endregion

		#region " resize events "

		/// <summary>
		/// For clear button, resize has to dump buffers if they exist.
		/// They are recreated when needed
		/// </summary>
		protected override void ResizeProcessing(object sender, EventArgs e)
		{
			// The control's own buffers are never grown in place. Dropping them lets
			// GetBufferBitmap recreate them at the new size.
			try
			{
				if(bufferbitmap != null)
				{
					bufferbitmap.Dispose();
					bufferbitmap = null;
				}
				if(buffermask != null)
				{
					buffermask.Dispose();
					buffermask = null;
				}
			}
			catch
			{
				Sounds.BeepNoise();
			}
		}
		#endregion
		#region " Dispose, not really required but is default "

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// ROOT_ClearButton
			//
			this.Size = new System.Drawing.Size(10, 10);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
