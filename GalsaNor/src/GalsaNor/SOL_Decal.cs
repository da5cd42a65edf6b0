/*
 * Paints a small control that shows an optional centred image or icon over a copy of whatever lies
 * behind it, greys out when disabled and tracks a pushed state while pressed. Painting goes
 * OnPaint → DrawButton → DrawButtonQuick: a scratch bitmap is chosen, filled by MakeBackdrop,
 * given its content by DoSpecificContent and copied to the target Graphics. The scratch bitmap is
 * the control's own buffer when UseBuffer is set, the enclosing SOL_MainPanel's shared buffer when
 * it is big enough, or otherwise a new bitmap that is disposed after use. Parent kinds are told
 * apart by their Tag strings, and clicks, double clicks and key presses are dropped while a
 * SOL_MainPanel parent is Suspended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Timers;
using System.Security;
using System.Windows.Forms;

namespace GalsaNor
{
	[DesignTimeVisible(true)]
	public class SOL_Decal : System.Windows.Forms.Control 
	{
		// components.
		private System.ComponentModel.IContainer components;

		// various bits and pieces.
		protected System.Drawing.Image buttImage = null;
		protected System.Drawing.Icon buttIcon = null;
		protected System.Drawing.Color cutout = Color.FromArgb(4,4,4);
		/// <summary>
		/// Single-shot timer: mouse down starts it unless click suppression is on, and its tick
		/// clears the pushed state.
		/// </summary>
		protected System.Windows.Forms.Timer clicktimer = new System.Windows.Forms.Timer();

		// acting as read-only from outside...
		protected bool pushed  = false;
		protected bool enabled = true;
		protected bool usebuffer = false;
		/// <summary>
		/// Created only while usebuffer is true. It is disposed on resize or when buffering is
		/// switched off, so the next paint rebuilds it at the current size.
		/// </summary>
		protected Bitmap bufferbitmap = null;
		/// <summary>
		/// Starts as an empty Color; imageMaskColor always stores an opaque version of it.
		/// </summary>
		protected System.Drawing.Color clearcolour = new Color();

        private bool needsupdate = false;
		protected bool clicksuppress;

		public SOL_Decal()
			:base()
		{
			InitializeComponent();
			// Other code and this class recognise controls by comparing the Tag string, so this
			// value must not change.
			this.Tag = "SOL_DECAL";
			clicktimer.Enabled     = false;
			// A press with no matching mouse-up still un-pushes after 700 ms.
			clicktimer.Interval    = 700;
			clicktimer.Tick        += new System.EventHandler(this.clicktimer_Tick);
		}

		public bool ClickSuppress
		{
			set {clicksuppress = value;}
		}
		
		public System.Drawing.Color imageMaskColor
		{
			get { return this.clearcolour;}
			// FromArgb(R,G,B) forces alpha to 255, so a half-transparent (128,255,0,0) is stored
			// as opaque (255,255,0,0) and the colour key matches opaque pixels.
			set {this.clearcolour = Color.FromArgb(value.R,value.G,value.B);}
		}

		public bool UseBuffer
		{
			get { return usebuffer;}
			set 
			{
				usebuffer = value;
				// Dropping the bitmap means turning buffering back on later gets a fresh one from
				// GetBufferBitmap.
				if(!usebuffer && bufferbitmap != null)
				{
					bufferbitmap.Dispose();
					bufferbitmap = null;
				}
			}
		}

		#region Framework Clones...

		public bool Enabled
		{
			set
			{
				base.Enabled = value; 
				// Refresh repaints at once, so the greyed or normal look shows immediately.
				this.Refresh();
			}
			get
			{
				return base.Enabled;
			}
		}

		#endregion 

		#region external controls...

		public bool Pushed
		{
			set
			{
				pushed = value; 
				// Refresh repaints synchronously, so the pushed look appears before the setter
				// returns.
				this.Refresh();	
			}
			get
			{
				return pushed;
			}
		}

		public System.Drawing.Image image
		{
			set
			{
				this.buttImage = value; 
			}
			get
			{
				return buttImage;
			}
		}


		public System.Drawing.Icon icon
		{
			set
			{
				this.buttIcon = value; 
			}
			get
			{
				return buttIcon;
			}
		}

		public SOL_MainPanel BaseDrawPanel
		{
			get 
			{ 
				// Walks up the parent chain and returns the nearest ancestor tagged
				// "SOL_MAINPANEL", or null when none is found. A non-string Tag on any ancestor
				// makes the cast throw.
				for(Control c = this; c.Parent != null; c = c.Parent)
				{
					if((string)c.Parent.Tag == "SOL_MAINPANEL")
						return (SOL_MainPanel)c.Parent;
				}
				return null;
			}
		}

		internal bool NeedsUpdate 
		{
			get { return needsupdate;}
			set {needsupdate = value;}
		}
		#endregion


		#region external access...

		/// <summary>
		/// Draws straight onto the control's device context instead of waiting for a paint message.
		/// The Graphics is disposed before the DC is released, and that order must be kept.
		/// </summary>
		public void RefreshQuick()
		{
            Tools GDI = new Tools();
            IntPtr ph = GDI.GetControlDC(this);
			var graphics = Graphics.FromHdc( ph ) ;

            
            DrawButtonQuick(graphics);
            graphics.Dispose();
            GDI.ReleaseControlDC(this, ph);
        }
        #endregion


        #region Drawing Methods


        /// <summary>
        /// Gives the control a see-through look. Under a SOL_MainPanel it copies the panel bitmap
        /// beneath the control, falling back to the panel's BackColor if that copy throws. Under
        /// selector parents it uses the parent colour, and otherwise its own BackColor. The outer
        /// catch swallows every failure, a null Parent included.
        /// </summary>
        private void MakeBackdrop(Graphics BackDrop, Graphics Mask)
        {

            try
            {
                if ((string)Parent.Tag == "SOL_MAINPANEL")
                {
                    SOL_MainPanel mp = (SOL_MainPanel)Parent;
                    int tx = this.Left;
                    int ty = this.Top;
                    Rectangle r = new Rectangle(tx, ty, Width, Height);
                    try
                    {
                        // A control at Left=20, Top=30 and 8x8 in size copies panel pixels
                        // (20,30)–(27,37) to the buffer origin.
                        BackDrop.DrawImage(mp.bitmap, 0, 0, r, GraphicsUnit.Pixel);
                        if(Mask != null)
                            Mask.DrawImage(mp.bitmap, 0, 0, r, GraphicsUnit.Pixel);
                    }
                    catch
                    {
                        BackDrop.Clear(mp.BackColor);
                        if (Mask != null)
                            Mask.Clear(mp.BackColor);
                    }
                }
                else
                {
                    if ((string)Parent.Tag == "SOL_USERSEL" || (string)Parent.Tag == "SOL_AUTOSEL")
                    {
                        BackDrop.Clear(Parent.BackColor);
                        if (Mask != null)
                            Mask.Clear(Parent.BackColor);

                    }
                    else
                    {
                        BackDrop.Clear(BackColor);
                        if (Mask != null)
                            Mask.Clear(BackColor);
                    }
                }
            }
            catch
            {
            }
        }

        private void DoBackShading(TRIK_bitmap TB)
		{
		}

		private void DoSpecificContent(TRIK_bitmap TB, Graphics gbd, Graphics g, Bitmap final_image, Rectangle r)
		{
		
			if(buttImage != null)
			{
				// The image is centred at its own size: a 16-pixel-wide image in an 8-wide control
				// gets x=(8-16)/2=-4 and is cropped on both sides.
				Rectangle dr = new Rectangle((this.Width-buttImage.Width)/2,(this.Height-buttImage.Height)/2,buttImage.Width,buttImage.Height); 
				ImageAttributes imageAttributes = new ImageAttributes();

				// Equal low and high keys make only pixels exactly equal to clearcolour
				// transparent.
				imageAttributes.SetColorKey(clearcolour, clearcolour);

				gbd.DrawImage(buttImage,dr,0,0,buttImage.Width, buttImage.Height, GraphicsUnit.Pixel,imageAttributes);
			}
	
			if(buttIcon != null)
			{
				Rectangle dr = new Rectangle((this.Width-buttIcon.Width)/2,(this.Height-buttIcon.Height)/2,buttIcon.Width,buttIcon.Height); 
				// Icons are drawn centred at their own size, with no colour key.
				gbd.DrawIcon(buttIcon,(this.Width-buttIcon.Width)/2,(this.Height-buttIcon.Height)/2);
			}

			// Greyout 

			if(!Enabled) TB.TurnToGrey();

			// The copy to the target comes last, after any grey conversion, so it shows the buffer
			// in its final state. Only the control-sized rectangle r is copied, even when the
			// buffer is larger.
			g.DrawImage(final_image,0,0,r,GraphicsUnit.Pixel);
		}

		private void DoMask(Graphics g, Bitmap buttmask, Rectangle r)
		{
			if(buttmask != null)
			{
				ImageAttributes imageAttributes = new ImageAttributes();
			    imageAttributes.SetColorKey(cutout, cutout);

				g.DrawImage(buttmask,r,0,0,this.Width, this.Height, GraphicsUnit.Pixel, imageAttributes);
			}
		}

		/// <summary>
		/// Checks the own buffer first, then the panel's shared buffer, then makes a new bitmap.
		/// The own buffer is not resized here; ResizeProcessing must drop it. A 40x20 request
		/// against a 64x64 shared buffer returns the shared one.
		/// </summary>
		private Bitmap GetBufferBitmap(int width, int height)
		{
            
			if(usebuffer)
			{
                // the control maintains its own backbuffer bitmap...

				if (bufferbitmap == null)
					bufferbitmap = new System.Drawing.Bitmap(width, height);

				return bufferbitmap;
            }

            // lets see if we are big enough to use our shared one.

            SOL_MainPanel vp = BaseDrawPanel;

            if((vp != null) && (width <= vp.WideSmallBuffer.Width) && (height <= vp.WideSmallBuffer.Height))
            {
                return vp.WideSmallBuffer;
            }

            return new System.Drawing.Bitmap(width, height);
        }

        
        protected virtual void DrawButtonQuick(System.Drawing.Graphics g)
        {
            Rectangle destination = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
            Bitmap final_image = GetBufferBitmap(this.Width, this.Height);
            Graphics gbd = Graphics.FromImage(final_image);       // backdrop buffer 
            // A null mask tells MakeBackdrop to fill only the backdrop buffer.
            MakeBackdrop(gbd, null);            // and mask buffer.
            TRIK_bitmap TB = new TRIK_bitmap(final_image, this.Width, this.Height);

            DoSpecificContent(TB, gbd, g, final_image, destination);
            gbd.Dispose();
            SOL_MainPanel vp = BaseDrawPanel;
            // Only a bitmap made just for this paint is disposed; the own buffer and the panel's
            // shared buffer stay alive for later paints.
            if (final_image != bufferbitmap && (vp == null || final_image != vp.WideSmallBuffer))
                final_image.Dispose();
        }

        // getting painting rights...

		protected virtual void DrawButton(object sender, PaintEventArgs pe)
		{
            DrawButtonQuick(pe.Graphics);
        }
		#endregion

		#region Resizing Suport

		protected virtual void ResizeProcessing(object sender, System.EventArgs e)
		{
			// Skipped once disposed or during global shutdown, matching the paint paths.
			if((IsDisposed == true) || (SOL_global.InShutdown == true))
				return;
			
            try
            {
                if (bufferbitmap != null)
                {
                    bufferbitmap.Dispose();
                    bufferbitmap = null;
                }
            }
            catch(Exception)
            {
                // A failed dispose gives an audible beep instead of letting the exception escape
                // the Resize event.
                GalsaNor.Sounds.BeepNoise();
            }
        }
		#endregion 

		#region  Mouse , clicking and selecting

		private void SOL_Decal_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(Enabled)
			{
				// With click suppression on, the timer stays off and pushed lasts until mouse-up.
				clicktimer.Enabled = !clicksuppress;
				pushed = true;
				Refresh();
			}
		}

		private void SOL_Decal_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clears the pushed state even when disabled, so a press made before disabling cannot
			// stay stuck.
			pushed = false;
			Refresh();
		}

		protected void clicktimer_Tick (object sender, System.EventArgs e)
		{
			try
			{
				// Stopping the timer first makes it fire only once per press.
				clicktimer.Enabled = false;
				pushed          = false;
				Refresh();
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region overrides


        protected override void OnPaint(PaintEventArgs pe)
        {
            if ((IsDisposed == true) || (SOL_global.InShutdown == true))
                return;

            this.DrawButton(this, pe);
        }

        /// <summary>
        /// No background is erased here because DrawButtonQuick covers the whole client area
        /// itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if ((IsDisposed == true) || (SOL_global.InShutdown == true))
                return;
        }
        private void SOL_Decal_Paint(object sender, PaintEventArgs e)
		{
			if((IsDisposed == true) || (SOL_global.InShutdown == true))
                return;

            DrawButton(sender, e);
		}

		private void SOL_Decal_Resize(object sender, System.EventArgs e)
		{
			ResizeProcessing(sender, e);
		}

		protected  override void OnClick(EventArgs e)
		{
			// Under a suspended SOL_MainPanel the click is swallowed; other parents always pass it
			// on.
			if((string)(Parent.Tag) == "SOL_MAINPANEL")
			{
				SOL_MainPanel dp = (SOL_MainPanel)(Parent);
				if(!dp.Suspended)
					base.OnClick(e);
			}
			else
				base.OnClick(e);
		}

		protected override void OnDoubleClick(System.EventArgs e)
		{
			if((string)(Parent.Tag) == "SOL_MAINPANEL")
			{
				SOL_MainPanel dp = (SOL_MainPanel)(Parent);
				if(!dp.Suspended)
					base.OnDoubleClick(e);
			}
			else
				base.OnDoubleClick(e);
		}

		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			if((string)(Parent.Tag) == "SOL_MAINPANEL")
			{
				SOL_MainPanel dp = (SOL_MainPanel)(Parent);
				if(!dp.Suspended)
					base.OnKeyPress(e);
			}
			else
				base.OnKeyPress(e);
		}

		#region dispose

		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released, and only when called from Dispose(), not
			// from finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}

		#endregion Dispose
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Sets the default 8x8 white look and wires Resize directly to ResizeProcessing.
		/// </summary>
		private void InitializeComponent() 
		{
            this.SuspendLayout();
            // 
            // SOL_Decal
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ForeColor = System.Drawing.Color.Black;
            this.Size = new System.Drawing.Size(8, 8);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SOL_Decal_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SOL_Decal_MouseDown);
            this.Resize += new System.EventHandler(this.ResizeProcessing);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SOL_Decal_MouseUp);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
