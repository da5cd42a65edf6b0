/*
 * Shows a small borderless, always-on-top window with a tilt "bubble" level driven by GNSS
 * inclination readings. The constructor stores the interface and compensator settings, places the
 * window at the right edge under the top strip, sizes the bubble from the panel and subscribes to
 * the receiver's bubble event. Each event stores the along (sighting) and cross (trunnion)
 * inclinations and the tilt state, sets the status label and invalidates the panel, whose paint
 * handler redraws crosshair, rings and bubble. The close button and the Closing handler both
 * unsubscribe, and the close button also signals the interface that the picker has ended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

using penmapcore.net;

namespace galnevex
{
	public partial class Picker_eBubble : Form
	{
		public delegate void eBubblePicker_EventHandler(object sender, eBubblePicker_EventArgs e);
		private eBubblePicker_EventHandler eBubblePicker_EventDelegate;

		private intaface intface;

		/// <summary>
		/// Add and remove are synchronized on the instance, so callers on different threads do not
		/// interleave changes to the delegate.
		/// </summary>
		public virtual event eBubblePicker_EventHandler eBubblePicker_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				eBubblePicker_EventDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				eBubblePicker_EventDelegate -= value;
			}
		}
		
		private CompensatorReading Settings = new CompensatorReading();

		private Point lastClick = new Point( 0, 0 );

		private double sighting = 0;
		private double trunnion = 0;
		private int status = 0;

		private double scale = 1.0;
		private int bubblesize = 10;
		
		
		public Picker_eBubble()
		{
			InitializeComponent();
		}
		
		public Picker_eBubble( eBubblePicker_EventHandler Desthandler, intaface iface, CompensatorReading data )
		{
			intface = iface;
			Settings = data;
			
			InitializeComponent();
			eBubblePicker_Event += new eBubblePicker_EventHandler( Desthandler );
			
			SetButtons( true );
			// yy becomes the horizontal coordinate and xx the vertical one, so the window's right
			// edge lines up with the right of shellmain.
			int xx = intface.shelltopstrip.Bottom + intface.escodesize.Height;
			int yy   = (int)intface.shellmain.Right - (int)this.Width;
			
			this.Location = new Point( yy, xx );
			
			this.BringToFront();
			
			Rectangle rrr = panel_Bubble.ClientRectangle;
			int pp = rrr.Height - 2;
			if ( rrr.Width < rrr.Height )
			{
				pp = rrr.Width - 2;
			}
			// For a 74 by 74 panel, pp is 72 and bubblesize is 72 / 2 - 10 = 26.
			bubblesize = pp / 2 - 10;
			
			// (pp - bubblesize) / 2 is integer division, giving 23 in that example, so an
			// inclination equal to MaxInclination puts the bubble centre about 23 pixels from the
			// panel centre.
			scale = ( pp - bubblesize ) / 2 / Settings.MaxInclination;

			if ( intface.gpsunit != null )
			{
				penmapcore.net.@global.intface.gpsunit.GNSSBubbleEvent += new penmapcore.net.GPS_DeviceParent.GNSSBubbleEventHandler( gpsunit_GNSSBubbleEvent );
			}
			
			this.Refresh();
		}
		
		public void gpsunit_GNSSBubbleEvent( object sender, TSBubbleEventArgs fe )
		{
			if ( this.IsDisposed )
			{
				return;
			}
			
			sighting = fe.InclinationLength;
			trunnion = fe.InclinationCross;
			status = fe.Status;

			DoTestOptions();

			Trace.WriteLine( "gpsunit_GNSSBubbleEvent received: " + sighting.ToString( "F4" ) + " " + trunnion.ToString( "F4" ) );

			// Several failure states collapse into NotLevelled or NeedsCalibration, and any other
			// state counts as fully levelled, which DrawBubble uses to choose green over grey.
			switch ( fe.Status )
			{
				case (int)TiltState.SolutionNotAvailable:
				case (int)TiltState.IncompatibleWithGNSS:
				case (int)TiltState.NotLevelled:
					status = (int)TiltState.NotLevelled;
					label_Status.Text = GalsaNor.AATools.GetTrText( "_tilt_not_calibrated" );
					break;
				case (int)TiltState.NoOffsets:
				case (int)TiltState.NeedsCalibration:
					status = (int)TiltState.NeedsCalibration;
					label_Status.Text = GalsaNor.AATools.GetTrText( "_tilt_calibration_expired" );
					break;
				default:
					status = (int)TiltState.FullyLevelled;
					// The label is cleared only when it has text, so a repeated levelled reading
					// does not reset it again.
					if ( label_Status.Text != "" )
					{
						label_Status.Text = "";
					}
					break;
			}
			
			panel_Bubble.Invalidate();
		}

		protected void SetButtons( bool enabled )
		{
			SetOneButton( But_Close, "", "#PK_CLOSE", GNSSfunc.none, true );
		}

		protected void SetOneButton( GalsaNor.SOL_O_PlainButton btn, string Text, string iconame, GNSSfunc func, bool enabled )
		{
			btn.Text = GalsaNor.AATools.GetTrText( GalsaNor.AATools.GetFullName( btn ), Text );
			btn.ButtonFunction = (int)func;
			if ( iconame != "" )
			{
				btn.image = penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable( iconame );
			}
			btn.Enabled = enabled;
			
		}

		private void Button_Click( Object sender, EventArgs e )
		{
			if ( intface.gpsunit != null )
			{
				penmapcore.net.@global.intface.gpsunit.GNSSBubbleEvent -= new penmapcore.net.GPS_DeviceParent.GNSSBubbleEventHandler( gpsunit_GNSSBubbleEvent );
			}
			
			intface.SendGeneralSignal( this, GeneralSignal.BubblePicker_end );
		}
		
		private void LL_Title_MouseDown( object sender, MouseEventArgs e )
		{
			// Stores the press point in the sender's client coordinates; MouseMove shifts the form
			// by the offset from it.
			lastClick = new Point( e.X, e.Y );
			Trace.WriteLine( "Picker_eBubble last click at: " + lastClick.ToString() );
		}
		
		private void LL_Title_MouseMove( object sender, MouseEventArgs e )
		{
			//This could be made to work on CF but it uses Control positions rather than screen, and therefore is a bit jumpy.
			if ( e.Button == MouseButtons.Left )
			{
				this.Left += ( e.X - lastClick.X );
				this.Top += ( e.Y - lastClick.Y );
				
				Trace.WriteLine( "Picker_eBubble move to: " + this.Location.ToString() );
			}
		}
				
		private void panel_Bubble_Paint( object sender, PaintEventArgs e )
		{
			if ( this.IsDisposed || GalsaNor.SOL_global.InShutdown )
			{
				return;
			}
			
			DrawLevelling( e.Graphics );
		}

		protected void DrawBubble( Graphics gggg, ref Rectangle bubbleRect, int xc, int yc, int ll )
		{
			Brush brr = null;
			
			// The cross tilt moves the bubble right and the along tilt moves it up, because screen
			// y grows downward.
			double xx = xc + trunnion * scale;
			double yy = yc - sighting * scale;
			
			bubbleRect.X = (int)xx - bubblesize / 2;
			bubbleRect.Y = (int)yy - bubblesize / 2;
						
			// An out-of-range reading is rescaled so its larger component equals MaxInclination,
			// pinning a half-size red dot on the outer limit in the tilt's direction; e.g.
			// trunnion 2, sighting 1, MaxInclination 1 gives a factor of 0.5, drawn at (1, 0.5)
			// times scale.
			if ( Settings.OutOfRange( trunnion, sighting ) )
			{
				if ( trunnion != 0 || sighting != 0 )
				{
					double yymult = 1;
					double xrep = 0;
					double yrep = 0;
					if ( System.Math.Abs( trunnion ) > System.Math.Abs( sighting ) )
					{
						yymult = Settings.MaxInclination / System.Math.Abs( trunnion );
					}
					else
					{
						yymult = Settings.MaxInclination / System.Math.Abs( sighting );
					}
					
					xrep = xc + trunnion * yymult * scale;
					yrep = yc - sighting * yymult * scale;
					
					bubbleRect.X = (int)xrep - bubblesize / 4;
					bubbleRect.Y = (int)yrep - bubblesize / 4;
					bubbleRect.Width = bubblesize / 2;
					bubbleRect.Height = bubblesize / 2;
					brr = new SolidBrush( Color.FromArgb( 255, 0, 0 ) );
					primitives.SafeFillEllipse( gggg, brr, bubbleRect );
				}
				else
				{
					// With both inclinations zero there is no direction to show, nothing is drawn
					// and no brush was created, so it returns before the dispose.
					return;
				}
			}
			else if ( Settings.OutOfValid( trunnion, sighting ) )
			{
				brr = new SolidBrush( Color.FromArgb( 255, 0, 0 ) );
				primitives.SafeFillEllipse( gggg, brr, bubbleRect );
			}
			else
			{
				if ( this.status == (int)TiltState.FullyLevelled )
				{
					brr = new SolidBrush( Color.FromArgb( 0, 204, 0 ) );
				}
				else
				{
					brr = new SolidBrush( Color.FromArgb( 128, 128, 128 ) );
				}
				primitives.SafeFillEllipse( gggg, brr, bubbleRect );
			}
			
			brr.Dispose();
		}
		
		protected void DrawLevelling( System.Drawing.Graphics gggg )
		{
			try
			{
				if ( gggg != null )
				{
					Rectangle rrr = panel_Bubble.ClientRectangle;
					gggg.Clear( panel_Bubble.BackColor );
					
					int xc = ( rrr.Left + rrr.Right ) / 2;
					int yc = ( rrr.Top + rrr.Bottom ) / 2;
					// ll ends as half the smaller panel side less 2, 36 for a 74 pixel panel; the
					// rings drawn below have diameters ll and 2 * ll.
					int ll = rrr.Height - 2;
					int ll1 = 0;
					int ll2 = 0;
					
					if ( rrr.Width < rrr.Height )
					{
						ll = rrr.Width - 2;
					}
					
					ll /= 2;
					
					double db = 0;

					Pen pp = new Pen( Color.LightGray, 2 );
					Pen pp2 = new Pen( Color.DarkGray, 3 );
					Rectangle bubbleRect = new Rectangle();
					bubbleRect.Width = bubblesize;
					bubbleRect.Height = bubblesize;
					// The bubble is drawn before the crosshair so the crosshair stays visible over
					// it.
					DrawBubble( gggg, ref bubbleRect, xc, yc, ll );

					// The crosshair arms run from 4 pixels to bubblesize / 2 - 2 pixels from
					// centre, leaving a gap in the middle.
					int bbs = bubblesize / 2 - 2;
					gggg.DrawLine( pp, xc, yc + 4, xc, yc + bbs );
					gggg.DrawLine( pp, xc, yc - 4, xc, yc - bbs );
					
					gggg.DrawLine( pp, xc + 4, yc, xc + bbs, yc );
					gggg.DrawLine( pp, xc - 4, yc, xc - bbs, yc );
					
					db = 2 * ll * 0.5;
					ll1 = (int)db;
					ll2 = (int)( db / 2 );
					primitives.SafeDrawEllipse( gggg, pp, xc - ll2, yc - ll2, ll1, ll1 );
					
					db = 2 * ll * 1;
					ll1 = (int)db;
					ll2 = (int)( db / 2 );
					primitives.SafeDrawEllipse( gggg, pp2, xc - ll2, yc - ll2, ll1, ll1 );
					
					pp.Dispose();
					pp2.Dispose();
					
				}
			}
			catch
			{
			}

		}
		
		private void Picker_eBubble_Closing( object sender, CancelEventArgs e )
		{
			if ( intface.gpsunit != null )
			{
				penmapcore.net.@global.intface.gpsunit.GNSSBubbleEvent -= new penmapcore.net.GPS_DeviceParent.GNSSBubbleEventHandler( gpsunit_GNSSBubbleEvent );
			}
		}
		
		private void DoTestOptions()
		{
		}

		/// <summary>
		/// Stops itself once the form is disposed; otherwise it logs the TopMost flag and brings
		/// the window to the front again.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (this.IsDisposed)
			{
				timer1.Enabled = false;
			}
			else
			{
				Trace.WriteLine("eBubble TopMost=" + TopMost.ToString());
				this.BringToFront();
			}
		}
	}

	/// <summary>
	/// Carries a GNSSfunc selection for eBubblePicker_Event handlers, none by default.
	/// </summary>
	public class eBubblePicker_EventArgs : System.EventArgs
	{
		public GNSSfunc gnsssel = GNSSfunc.none;

		public eBubblePicker_EventArgs( GNSSfunc sel )
		{
			gnsssel = sel;
		}
	}

}
