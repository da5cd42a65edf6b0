/*
 * A Windows Forms panel that keeps its picture in an off-screen bitmap and copies that bitmap
 * straight to the control's device context. It then has child controls tagged SOL_CBUTTON
 * (ROOT_ClearButton) or SOL_DECAL (SOL_Decal) redraw themselves on top. Drawing reaches the bitmap
 * through bitmapgraphics, the xor rubber-band line methods or the batch methods, and a refresh
 * call pushes it to the screen. When external handlers are registered, painting hands off to them
 * instead of copying the bitmap. Resizing reallocates and clears the bitmap only when the size
 * changes. Many of the other methods send settings, images, visibility or enable state to the
 * tagged children, found by tag or by name.
 */
using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaNor
{
	public class SOL_MainPanel : System.Windows.Forms.Panel
	{
		public delegate void SOL_MainPanel_PaintEventHandler (object sender, PaintEventArgs e);
	    public delegate void SOL_MainPanel_PaintBackEventHandler (object sender, PaintEventArgs e);
	    public delegate void SOL_MainPanel_ResizeEndEventHandler (object sender, EventArgs e);
	    /// <summary>
	    /// Backing delegates for the three events below; add and remove lock on the panel instance,
	    /// and the paint overrides read these fields.
	    /// </summary>
	    private SOL_MainPanel_PaintEventHandler paintHandlers;
	    private SOL_MainPanel_PaintBackEventHandler paintBackHandlers;
	    private SOL_MainPanel_ResizeEndEventHandler resizeEndHandlers;
	    /// <summary>
	    /// Set by SetExternalDrawHandlers when it is given a handler, and never reset here; they
	    /// decide whether painting uses the external handlers.
	    /// </summary>
	    private bool hasexternalfore = false;
	    private bool hasexternalback = false;
		/// <summary>
		/// img is the off-screen picture and bmg draws into it; mpg is a Graphics for the panel
		/// window, made at init and again on each resize.
		/// </summary>
		Bitmap img;
		Graphics bmg;
		Graphics mpg;
		bool suspended = false;
		
		/// <summary>
		/// Set by RefreshAll or the Modified setter; the next paint then refreshes every tagged
		/// child once and clears it.
		/// </summary>
		bool modified = false;
		
		/// <summary>
		/// State of the xor rubber-band line: anchor, current end, stored colour, whether a line is
		/// on the bitmap, and which refresh path steps use. The ends are -1 when no line is shown.
		/// </summary>
		int bresline_anchorx=-1;
		int bresline_anchory=-1;
		int bresline_lastx=-1;
		int bresline_lasty=-1;
		Color bresline_colour=Color.White;
		bool bresline_started=false;
		bool bresline_refresh=false;
		
		bool BatchActive=false;
		TRIK_bitmap BatchTB=null;
		
		Tools tools=new Tools();
		
		/// <summary>
		/// Size of img as last allocated; Resize compares against it so that a same-size resize
		/// keeps the picture.
		/// </summary>
		int memwidth=-1;
		int memheight=-1;
		
		/// <summary>
		/// Shared buffer and mask exposed as WideSmallBuffer and WideSmallMask; ResizeBuffers only
		/// ever grows them.
		/// </summary>
		Bitmap widebutimg;
		Bitmap widebutmask;
		
		/// <summary>
		/// While either flag is true, resize, background paint and paint all return at once.
		/// </summary>
		bool renderinhibit_process=false;
		bool renderinhibit_formparent=false;
		
		/// <summary>
		/// When a derived class sets this, DrawBresLine draws nothing.
		/// </summary>
		protected bool bresbusy=false;
		
		private IContainer components;
		
		public virtual event SOL_MainPanel_PaintEventHandler SOL_MainPanel_PaintEvent{
			add{
				lock(this){
					paintHandlers+=value;}
				}
				remove{
					lock(this){
						paintHandlers-=value;}}
				}
	    public virtual event SOL_MainPanel_PaintBackEventHandler SOL_MainPanel_PaintBackEvent{
			add{
				lock(this){
					paintBackHandlers+=value;}
				}
				remove{
					lock(this){
						paintBackHandlers-=value;}}
				}
	    public virtual event SOL_MainPanel_ResizeEndEventHandler SOL_MainPanel_ResizeEndEvent{
			add{
				lock(this){
					resizeEndHandlers+=value;}
				}
				remove{
					lock(this){
						resizeEndHandlers-=value;}}
				}
		/// <summary>
		/// Runs after InitializeComponent has set the size to 8x8, so the first buffer is 8x8 and
		/// cleared to the white back colour until a resize replaces it.
		/// </summary>
		private void CommonInit()
		{
			this.Tag="SOL_MAINPANEL";
			img=new Bitmap(this.Width,this.Height);
			bmg = Graphics.FromImage(img);
			bmg.Clear(this.BackColor);
			memwidth=this.Width;
			memheight=this.Height;
			mpg=this.CreateGraphics();
			widebutimg=new Bitmap(8,8);
			widebutmask=new Bitmap(8,8);

		}
		
	    /// <summary>
	    /// Null arguments are skipped. A non-null fore or back handler also turns on the flag that
	    /// makes painting call the handlers. Calling this again adds handlers rather than replacing
	    /// them.
	    /// </summary>
	    public void SetExternalDrawHandlers( SOL_MainPanel_PaintEventHandler destforehandler, SOL_MainPanel_PaintBackEventHandler destbackhandler,
	        SOL_MainPanel_ResizeEndEventHandler resendhandler )
	    {
		    if(destforehandler!=null)
	    	{
	    		hasexternalfore=true;
	        	SOL_MainPanel_PaintEvent += destforehandler;
	    	}
    		if(destbackhandler!=null)
    		{
    			hasexternalback=true;
	        	SOL_MainPanel_PaintBackEvent += destbackhandler;
    		}
	        if(resendhandler!=null) SOL_MainPanel_ResizeEndEvent += resendhandler;
	    }
		
	    public SOL_MainPanel()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			
			CommonInit();
		}
		
		/// <summary>
		/// Initialization 
		/// </summary>
		/// <param name="container"></param>
		public SOL_MainPanel(IContainer container)
		{
		   ///
		   /// Required for Windows.Forms Class Composition Designer support
		   ///
		   container.Add(this);
		   InitializeComponent();
		   
			CommonInit();
		}
		
		//-----------------------------------------------------------------------------
		
		
        public void Clear(bool withrefresh)
        {
	    	// Clears only the buffer; the screen changes when the buffer is copied, which happens
	    	// at once (children included) with withrefresh true, or at the next refresh otherwise.
	    	bmg.Clear(this.BackColor);
	    	if(withrefresh) RefreshQuick(true);
	    }
	    
	    
		public void StartXorLine(int xanchor, int yanchor,int x, int y, Color c, bool refresh)
		{
			// true makes each step copy the buffer and refresh only the children near the line;
			// false copies the buffer without touching children. UpdateXorLine keeps whichever was
			// chosen here.
			bresline_refresh=refresh;
			// A line already shown is drawn again with its old arguments first, which in xor mode
			// takes it off before the new one goes on.
			if(bresline_started)
			{
				DrawBresLine(bresline_anchorx,bresline_anchory,bresline_lastx,bresline_lasty,bresline_colour,true);
			}
			bresline_anchorx=xanchor;
			bresline_anchory=yanchor;
			bresline_lastx=x;
			bresline_lasty=y;
			// Each RGB channel is subtracted from 255, with full alpha; for example (200,100,0)
			// gives (55,155,255).
			bresline_colour=Color.FromArgb(255-c.R,255-c.G,255-c.B);
			DrawBresLine(bresline_anchorx,bresline_anchory,bresline_lastx,bresline_lasty,bresline_colour,true);
			bresline_started=true;
			if(bresline_refresh) RefreshXorLine(bresline_anchorx,bresline_anchory,bresline_lastx,bresline_lasty);
			else RefreshQuick(false);
		}

		
		/// <summary>
		/// Moves only the free end; anchor, colour and refresh mode stay as StartXorLine left them.
		/// Without a prior StartXorLine, the anchor is (-1,-1) and the colour is white.
		/// </summary>
		public void UpdateXorLine(int x, int y)
		{
			if(bresline_started)
			{
				DrawBresLine(bresline_anchorx,bresline_anchory,bresline_lastx,bresline_lasty,bresline_colour,true);
			}
			bresline_lastx=x;
			bresline_lasty=y;
			DrawBresLine(bresline_anchorx,bresline_anchory,bresline_lastx,bresline_lasty,bresline_colour,true);
			bresline_started=true;
			if(bresline_refresh) RefreshXorLine(bresline_anchorx,bresline_anchory,bresline_lastx,bresline_lasty);
			else RefreshQuick(false);
		}
		
		public void EndXorLine(int x, int y)
		{
			if(bresline_started)
			{
				DrawBresLine(bresline_anchorx,bresline_anchory,bresline_lastx,bresline_lasty,bresline_colour,true);
			}
			bresline_lastx=-1;
			bresline_lasty=-1;
			bresline_started=false;
			// Refreshes the whole buffer and all tagged children, whatever refresh mode the line
			// used.
			RefreshQuick(true);
		}
		
		
		
		
		
	    /// <summary>
	    /// Wraps img in a new TRIK_bitmap for each call and draws through it. Nothing is drawn when
	    /// bresbusy is set or bmg is null.
	    /// </summary>
	    protected void DrawBresLine(int x0, int y0, int x1, int y1, Color c, bool xor)
	    {
	    	if(bresbusy) return;
	    	if(bmg!=null)
    		{
	    		TRIK_bitmap tb=new TRIK_bitmap(bitmap);
	    		tb.BresenhamLine(x0, y0, x1, y1, c, xor);
	    		tb=null;
    		}
	    }

		/// <summary>
		/// modified is set before the disposed check. Refresh then makes Windows Forms repaint at
		/// once, and the paint handler refreshes the children because modified is set.
		/// </summary>
		public void RefreshAll()
		{
		    this.modified=true;
		    if(this.IsDisposed || SOL_global.InShutdown) return;
		    this.Refresh();
		}

		/// <summary>
		/// Copies the whole buffer to the window, then refreshes children only where needed. First
		/// come those flagged by the previous call, which are unflagged. Then come those under the
		/// new line, which are flagged so the next call refreshes them once more after the line has
		/// moved away.
		/// </summary>
		private void RefreshXorLine(int x0, int y0, int x1, int y1)
		{
	   		Graphics dc;
			IntPtr hDc;
	    	hDc=tools.GetControlDC(this);
	    	dc=Graphics.FromHdc(hDc);
	    	dc.DrawImage(img,0,0);
	    	dc.Dispose();
	    	tools.ReleaseControlDC(this,hDc);

			foreach(Control c in this.Controls)
			{
				if((string)c.Tag=="SOL_CBUTTON")
				{
					ROOT_ClearButton b=(ROOT_ClearButton)c;
					if(b.NeedsUpdate)
					{
						b.NeedsUpdate=false;
						b.RefreshQuick();
					}
				}
				if((string)c.Tag=="SOL_DECAL")
				{
					SOL_Decal d=(SOL_Decal)c;
					if(d.NeedsUpdate)
					{
						d.NeedsUpdate=false;
						d.RefreshQuick();
					}
				}
			}
		    // For a long line, the bounding box is covered by two half-size rectangles along the
		    // diagonal the line runs on. For example, a line from (0,0) to (100,40) gives
		    // r1=(0,0,51,21) and r2=(50,20,51,21), and one from (0,40) to (100,0) gives
		    // r1=(0,20,51,21) and r2=(50,0,51,21), so children near the other corners are not touched.
		    int minx, maxx, miny, maxy;
			minx=x0<x1?x0:x1;
			maxx=x0<x1?x1:x0;
			miny=y0<y1?y0:y1;
			maxy=y0<y1?y1:y0;
			int deltax=maxx-minx;
			int deltay=maxy-miny;
			int halfx=deltax/2;
			int halfy=deltay/2;
			// A negative product of the signed differences means one coordinate rises while the
			// other falls. Horizontal or vertical lines give zero and take the other layout; for
			// example (0,5) to (100,5) gives r1=(0,5,51,1) and r2=(50,5,51,1).
			bool antidiagonal=(x1-x0)*(y1-y0)<0;
			// Lines no more than 3 pixels across in both directions use one rectangle, the whole
			// box.
			if(deltax>3 || deltay>3)
			{
				Rectangle r1=new Rectangle(minx,antidiagonal?miny+halfy:miny,halfx+1,halfy+1);
				Rectangle r2=new Rectangle(minx+halfx,antidiagonal?miny:miny+halfy,halfx+1,halfy+1);
				foreach(Control c in this.Controls)
				{
					if((string)c.Tag=="SOL_CBUTTON")
					{
						ROOT_ClearButton b=(ROOT_ClearButton)c;
						if(r1.IntersectsWith(b.Bounds) || r2.IntersectsWith(b.Bounds))
						{
							b.NeedsUpdate=true;
							b.RefreshQuick();
						}
					}
					if((string)c.Tag=="SOL_DECAL")
					{
						SOL_Decal d=(SOL_Decal)c;
						if(r1.IntersectsWith(d.Bounds) || r2.IntersectsWith(d.Bounds))
						{
							d.NeedsUpdate=true;
							d.RefreshQuick();
						}
					}
				}
			}
			else
			{
				// Sizes get +1 because both end pixels lie inside the box; for example (3,3) to
				// (5,4) gives (3,3,3,2).
				Rectangle r=new Rectangle(minx,miny,deltax+1,deltay+1);
				foreach(Control c in this.Controls)
				{
					if((string)c.Tag=="SOL_CBUTTON")
					{
						ROOT_ClearButton b=(ROOT_ClearButton)c;
						if(r.IntersectsWith(b.Bounds))
						{
							b.NeedsUpdate=true;
							b.RefreshQuick();
						}
					}
					if((string)c.Tag=="SOL_DECAL")
					{
						SOL_Decal d=(SOL_Decal)c;
						if(r.IntersectsWith(d.Bounds))
						{
							d.NeedsUpdate=true;
							d.RefreshQuick();
						}
					}					
				}
			}
		}

	    /// <summary>
	    /// Returns a Graphics on the panel's window DC and passes the DC back through hDc. Both
	    /// must go to ReleaseGraphics, which disposes the Graphics before releasing the DC.
	    /// </summary>
	    public Graphics GetGraphics( ref IntPtr hDc)
	    {
	        hDc=tools.GetControlDC(this);
	    	return Graphics.FromHdc(hDc);
	    }
	    
	    public void ReleaseGraphics(Graphics gg,ref IntPtr hDc)
	    {
	        gg.Dispose();
	    	tools.ReleaseControlDC(this,hDc);
	    }
		
		
		///
		/// the magic button-refresh
		///
		public void RefreshQuick(bool update_children)
		{
		    // Copies the buffer at (0,0) straight to the window DC without waiting for a paint
		    // message, then optionally has every tagged child redraw itself on top. Nothing
		    // happens on a disposed panel or during shutdown. Any exception is swallowed, so a
		    // failed copy leaves the screen as it was.
		    if(this.IsDisposed || SOL_global.InShutdown) return;
		    try
		    {
	   			Graphics g;
				IntPtr hDc;
	    		hDc=tools.GetControlDC(this);
	    		g=Graphics.FromHdc(hDc);
	    		g.DrawImage(img,0,0);
	    		g.Dispose();
	    		tools.ReleaseControlDC(this,hDc);
		        if(update_children)
		        {
			    	foreach(Control c in this.Controls)
					{
						if((string)c.Tag=="SOL_CBUTTON")
						{
							ROOT_ClearButton b=(ROOT_ClearButton)c;
							b.RefreshQuick();
						}
						if((string)c.Tag=="SOL_DECAL")
						{
							SOL_Decal d=(SOL_Decal)c;
							d.RefreshQuick();
						}				
					}
		        }
		    }
		    catch
		    {
		    }
		}
		
		
		///
		/// the flash-refresh
		///
		public void RefreshQuickFlash()
		{
		    // The same copy as RefreshQuick, with no child redraw.
		    if(this.IsDisposed || SOL_global.InShutdown) return;		    
		    try
		    {
	   			Graphics g;
				IntPtr hDc;
	    		hDc=tools.GetControlDC(this);
	    		g=Graphics.FromHdc(hDc);
	    		g.DrawImage(img,0,0);
	    		g.Dispose();
	    		tools.ReleaseControlDC(this,hDc);
			}
	        catch
	        {
	        }
		}		

		///
		/// the flash-refresh
		///
		public void RefreshKidsFlash()
		{
		    // Redraws only the tagged children; the panel surface is left as it is.
		    if(this.IsDisposed || SOL_global.InShutdown) return;
		    try
		    {
		    	foreach(Control c in this.Controls)
				{
					if((string)c.Tag=="SOL_CBUTTON")
					{
						ROOT_ClearButton b=(ROOT_ClearButton)c;
						b.RefreshQuick();
					}
					if((string)c.Tag=="SOL_DECAL")
					{
						SOL_Decal d=(SOL_Decal)c;
						d.RefreshQuick();
					}				
				}
			}
	        catch
	        {
	        }
		}		
		
		


		/// <summary>
		/// Like RefreshQuick, but the buffer is drawn shifted by (offx,offy). With (10,-5), for
		/// example, buffer pixel (0,5) lands at window (10,0), and the strip the shift uncovers
		/// keeps what was on screen. There is no disposed or shutdown check here, though errors are
		/// still swallowed.
		/// </summary>
		public void ZAP(bool update_children, int offx, int offy)
		{
		    try
		    {
	   			Graphics g;
				IntPtr hDc;
	    		hDc=tools.GetControlDC(this);
	    		g=Graphics.FromHdc(hDc);
	    		g.DrawImage(img,offx,offy);
	    		g.Dispose();
	    		tools.ReleaseControlDC(this,hDc);
		        if(update_children)
		        {
			    	foreach(Control c in this.Controls)
					{
						if((string)c.Tag=="SOL_CBUTTON")
						{
							ROOT_ClearButton b=(ROOT_ClearButton)c;
							b.RefreshQuick();
						}
						if((string)c.Tag=="SOL_DECAL")
						{
							SOL_Decal d=(SOL_Decal)c;
							d.RefreshQuick();
						}				
					}
		        }
		    }
		    catch
		    {
		    }
		}
		
	    public void SetChildrenBaseVisualParams(bool sculpt, bool bold, int scultplength, int opaqueness)
	    {
	    	// Only ROOT_ClearButton children whose RespondGroupChange is true are changed, as in
	    	// the SetChildren methods below; decals are left alone.
	    	foreach(Control c in this.Controls)
		    {
		    	if((string)c.Tag=="SOL_CBUTTON")
		    	{
					ROOT_ClearButton b=(ROOT_ClearButton)c;
					if(b.RespondGroupChange) b.SetBaseVisualParams(sculpt,bold,scultplength,opaqueness);
		    	}
		    }
	    }
	    
		public void SetChildrenBackColor(Color backcolor)
	    {
    		foreach(Control c in this.Controls)
		    {
		    	if((string)c.Tag=="SOL_CBUTTON")
		    	{
					ROOT_ClearButton b=(ROOT_ClearButton)c;
					if(b.RespondGroupChange) b.BackColor=backcolor;
		    	}
		    }
	    }
   
		public void SetChildrenDilution(int dval)
	    {
		     foreach(Control c in this.Controls)
		     {
		     	if((string)c.Tag=="SOL_CBUTTON")
		     	{
		     		ROOT_ClearButton b=(ROOT_ClearButton)c;
		     		if(b.RespondGroupChange) b.Dilution=dval;
		     	}
		     }
	    }
   
		public void SetChildrenSculpt(bool use_sculpting)
	    {
		     foreach(Control c in this.Controls)
		     {
		     	if((string)c.Tag=="SOL_CBUTTON")
		     	{
		     		ROOT_ClearButton b=(ROOT_ClearButton)c;
		     		if(b.RespondGroupChange) b.Sculpted=use_sculpting;
		     	}
		     }
	    }
   
		public void SetChildrenSculptBold(bool use_bold)
	    {
		     foreach(Control c in this.Controls)
		     {
		     	if((string)c.Tag=="SOL_CBUTTON")
		     	{
		     		ROOT_ClearButton b=(ROOT_ClearButton)c;
		     		if(b.RespondGroupChange) b.SculptBold=use_bold;
		     	}
		     }
	    }

		/// <summary>
		/// A length over half a button's height is cut to half that height. For example, 30 on a
		/// 40-high button becomes 20. The cut applies to that button only.
		/// </summary>
		public void SetChildrenSculptLen(int len)
	    {
		     foreach(Control c in this.Controls)
		     {
		     	if((string)c.Tag=="SOL_CBUTTON")
		     	{
		     		ROOT_ClearButton b=(ROOT_ClearButton)c;
		     		if(b.RespondGroupChange)
		     		{
		     			int blen=len;
		     			// An odd height rounds down: 21 on a 41-high button gives 42>41, so 20 is
		     			// used.
		     			if(blen+blen>b.Height)
		     			{
		     				blen=b.Height/2;
		     			}
		     			b.SculptLength= blen;
		     		}
		     	}
		     }
	    }
   
   
	    public void SetChildImage(string buttonname,Bitmap piccy)
	    {
			// Children are matched by Name, not tag. A child with that name that is not a
			// ROOT_ClearButton fails the cast; the error is swallowed and the search goes on. Only
			// the first match that casts is changed, and it is not redrawn here.
			foreach(Control c in this.Controls)
		    	if((string)c.Name==buttonname)
		    {
				try
				{
		    		ROOT_ClearButton b=(ROOT_ClearButton)c;
		    		b.image=piccy;
		    		return;
		    	}
		    	catch{}
		    }
	    }

	    

	    /// <summary>
	    /// Returns the updated button, redrawn once, or null when no child with that name casts to
	    /// ROOT_ClearButton.
	    /// </summary>
	    public ROOT_ClearButton SetChildImageAndFunction(string buttonname,Bitmap piccy,int function)
	    {
			foreach(Control c in this.Controls)
		    	if(c.Name==buttonname)
		    {
				try
				{
		    		ROOT_ClearButton b=(ROOT_ClearButton)c;
		    		b.SetImageAndFunction(piccy,function);
		    		b.RefreshQuick();
		    		return b;
		    	}
		    	catch{}
		    }
		    return null;
	    }
	    public ROOT_ClearButton SetChildImageAndFunction(string buttonname,Bitmap piccy,int function,bool islatched)
	    {
			foreach(Control c in this.Controls)
		    	if(c.Name==buttonname)
		    {
				try
				{
		    		ROOT_ClearButton b=(ROOT_ClearButton)c;
		    		// The latch is set without a refresh, so the single RefreshQuick after the
		    		// image and function change shows every change at once.
		    		b.LatchNoRefresh(islatched);
		    		b.SetImageAndFunction(piccy,function);
		    		b.RefreshQuick();
		    		return b;
		    	}
		    	catch{}
		    }
		    return null;
	    }

	    public ROOT_ClearButton SetChildImageAndFunction(string buttonname,Bitmap piccy,string Text,int function,bool islatched)
	    {
			foreach(Control c in this.Controls)
		    	if(c.Name==buttonname)
		    {
				try
				{
		    		ROOT_ClearButton b=(ROOT_ClearButton)c;
		    		b.LatchNoRefresh(islatched);
		    		b.SetImageAndFunction(piccy,function);
		    		// Text is set after the function and before the one redraw.
		    		b.Text=Text;
		    		b.RefreshQuick();
		    		return b;
		    	}
		    	catch{}
		    }
		    return null;
	    }

	    /// <summary>
	    /// Same search as SetChildImage, but the children are cast to ROOT_Button.
	    /// </summary>
	    public void SetOChildImage(string buttonname,Bitmap piccy)
	    {
			foreach(Control c in this.Controls)
		    	if((string)c.Name==buttonname)
		    {
				try
				{
		    		ROOT_Button b=(ROOT_Button)c;
		    		b.image=piccy;
		    		return;
		    	}
		    	catch{}
		    }
	    }

	    public ROOT_Button SetOChildImageAndFunction(string buttonname,Bitmap piccy,int function)
	    {
			foreach(Control c in this.Controls)
		    	if(c.Name==buttonname)
		    {
				try
				{
		    		ROOT_Button b=(ROOT_Button)c;
		    		b.SetImageAndFunction(piccy,function);
		    		b.RefreshQuick();
		    		return b;
		    	}
		    	catch{}
		    }
		    return null;
	    }
	    public ROOT_Button SetOChildImageAndFunction(string buttonname,Bitmap piccy,int function,bool islatched)
	    {
			foreach(Control c in this.Controls)
		    	if(c.Name==buttonname)
		    {
				try
				{
		    		ROOT_Button b=(ROOT_Button)c;
		    		b.LatchNoRefresh(islatched);
		    		b.SetImageAndFunction(piccy,function);
		    		b.RefreshQuick();
		    		return b;
		    	}
		    	catch{}
		    }
		    return null;
	    }

	    public ROOT_Button SetOChildImageAndFunction(string buttonname,Bitmap piccy,string Text,int function,bool islatched)
	    {
			foreach(Control c in this.Controls)
		    	if(c.Name==buttonname)
		    {
				try
				{
		    		ROOT_Button b=(ROOT_Button)c;
		    		b.LatchNoRefresh(islatched);
		    		b.SetImageAndFunction(piccy,function);
		    		b.Text=Text;
		    		b.RefreshQuick();
		    		return b;
		    	}
		    	catch{}
		    }
		    return null;
	    }

		public bool Suspended
	    {
	    	get{return suspended;}
	    	set{suspended=value;}
	    }
	    
	    
	    
	    /// <summary>
	    /// Acts on both button and decal children by tag; other children keep their visibility.
	    /// </summary>
	    public void ShowChildren()
		{
		    foreach(Control c in this.Controls)
		    {
		        if((string)c.Tag=="SOL_CBUTTON" || (string)c.Tag=="SOL_DECAL")
		        {
		            c.Show();
		        }
		    }
		}
	    
	    
	    public void HideChildren()
		{
		    foreach(Control c in this.Controls)
		    {
		        if((string)c.Tag=="SOL_CBUTTON" || (string)c.Tag=="SOL_DECAL")
		        {
		            c.Hide();
		        }
		    }
		}
	    
	    
	    public void EnableChildren(bool enable)
		{
		    foreach(Control c in this.Controls)
		    {
		    	if( (string)c.Tag=="SOL_CBUTTON")
		    	{
		    		ROOT_ClearButton b=(ROOT_ClearButton)c;
		    		b.Enabled=enable;
		    	}
		    	
		    	if( (string)c.Tag=="SOL_DECAL")
		    	{
		    		SOL_Decal d=(SOL_Decal)c;
		    		d.Enabled=enable;
		    	}	        
		    }		    
		}
	    

	    /// <summary>
	    /// Every visible button that shows a special icon loses it and is redrawn. Then each
	    /// visible button whose bounds meet the icon's rectangle gets the icon at a position
	    /// relative to itself. For example, an icon at (120,50) over a button at (100,40) gets
	    /// SpecialX=20 and SpecialY=10.
	    /// </summary>
	    public void SpecialIcon(Icon icon,int xc,int yc)
	    {
	    	Rectangle r=new Rectangle(xc,yc,icon.Width,icon.Height);

			ROOT_ClearButton b;
			foreach(Control c in this.Controls)
			{
		        if(c.Visible &&(string)c.Tag=="SOL_CBUTTON")
		        {
					b=(ROOT_ClearButton)c;
		        	if(b.HasSpecial)
		        	{
		        		b.HasSpecial=false;
		        		b.RefreshQuick();
		        	}
		        	if(r.IntersectsWith(b.Bounds))
		        	{
		        		b.SpecialIcon=icon;
		        		b.SpecialX=xc-b.Bounds.X;
		        		b.SpecialY=yc-b.Bounds.Y;
		        		b.HasSpecial=true;
		        		b.RefreshQuick();
		        	}
		        }
			}
		}  
		
		/// <summary>
		/// Each side becomes the larger of the current and requested size, so the buffers never
		/// shrink. For example, 300x40 asked for 240x80 becomes 300x80, while 240x80 asked for
		/// 120x40 is kept. Replacing the buffers drops their contents.
		/// </summary>
		public void ResizeBuffers(int newwidth, int newheight)
		{
			int tnewwidth=newwidth;
			int tnewheight=newheight;
			if(widebutimg.Width>tnewwidth) tnewwidth=widebutimg.Width;
			if(widebutimg.Height>tnewheight) tnewheight=widebutimg.Height;
			if(widebutimg.Width<newwidth || widebutimg.Height<newheight)
			{
				widebutimg.Dispose();
				widebutimg=null;
				widebutmask.Dispose();
				widebutmask=null;
				widebutimg=new Bitmap(tnewwidth,tnewheight);
				widebutmask=new Bitmap(tnewwidth,tnewheight);
			}
		}
		
	    /// <summary>
	    /// Wraps img in a TRIK_bitmap and locks it for BatchLine calls. When bmg is null nothing is
	    /// locked and BatchActive is returned unchanged.
	    /// </summary>
	    public bool StartBatchDraw()
	    {
	    	if(bmg!=null)
	    	{
				BatchActive=true;
				BatchTB=new TRIK_bitmap(bitmap);
				BatchTB.LockImage();
	    	}
	    	return this.BatchActive;
	    }
	    
	    
	    public void EndBatchDraw()
	    {
	    	if(BatchTB!=null)
	    	{
	    		// Unlocks before the refresh, so RefreshQuick copies the finished lines. Without a
	    		// prior start, this only clears the flag and refreshes.
	    		BatchTB.UnlockImage();
	    		BatchTB=null;
	    	}
	    	BatchActive=false;
	    	RefreshQuick(true);
	    }
	    
	    
	    public void BatchLine(Color c, int x0, int y0, int x1, int y1)
	    {
	    	// Needs an active batch: BatchTB is null outside a StartBatchDraw and EndBatchDraw
	    	// pair.
	    	BatchTB.BatchLine(c,x0,y0,x1,y1);
	    }
	    
	    
	    
	    /// <summary>
	    /// Resize disposes img and makes a new img and bmg, so references taken from these getters
	    /// go stale after a size change and must be fetched again.
	    /// </summary>
	    public Bitmap bitmap{get{return this.img;}}
	    public Graphics bitmapgraphics{get{return this.bmg;}}
	    public Graphics panelgraphics{get{return this.mpg;}}
	    
		/// <summary>
		/// Write-only; setting it true makes the next paint refresh all tagged children.
		/// </summary>
		public bool Modified{set{modified=value;}}
	    
		public Bitmap WideSmallBuffer{get{return this.widebutimg;}}
		public Bitmap WideSmallMask{get{return this.widebutmask;}}
		
		public bool RenderInhibit_Process{get{return this.renderinhibit_process;}set{this.renderinhibit_process=value;}}
		public bool RenderInhibit_FormParent{get{return this.renderinhibit_formparent;}set{this.renderinhibit_formparent=value;}}

		private void SOL_MainPanel_Resize(object sender, System.EventArgs e)
		{
			// On these early returns memwidth and memheight keep the old size, so a later resize
			// to the new size still reallocates.
			if(renderinhibit_process || renderinhibit_formparent)return;

			if(this.IsDisposed || SOL_global.InShutdown) return;
			if(this.Width<1 || this.Height<1) return;

			mpg = this.CreateGraphics();

			// Panels wider than 100 get wide buffers of at least 120x40 when the primary screen
			// has a 240-pixel side, and at least 240x80 otherwise.
			if(this.Width>100 && this.widebutimg!=null)
			{
				Rectangle prb=Screen.PrimaryScreen.Bounds;
				if(prb.Width==240 || Screen.PrimaryScreen.Bounds.Height==240)
				{
					this.ResizeBuffers(120,40);
				}
				else
				{
					this.ResizeBuffers(240,80);
				}
			}
			
			// Same size as the buffer: its picture is kept. Otherwise the buffer is replaced and
			// cleared to BackColor below, and callers must redraw their content.
			if(memwidth==this.Width && memheight==this.Height) return;
			
			if(img!=null) img.Dispose();
			
			img = new Bitmap(this.Width, this.Height);

			if(img==null)
			{
				memwidth=-1;
				memheight=-1;
				GC.Collect();
				GC.WaitForPendingFinalizers();	
				GC.Collect();
				GC.WaitForPendingFinalizers();
				img = new Bitmap(this.Width, this.Height);
				if(img==null)
				{
					img=new Bitmap(16,16);
					memwidth=16;
					memheight=16;
				}
				else
				{
					memwidth=this.Width;
					memheight=this.Height;				
				}
			}
			else
			{
				memwidth=this.Width;
				memheight=this.Height;
			}
			
			bmg = Graphics.FromImage(img);
			bmg.Clear(this.BackColor);
		}


		protected override void OnPaintBackground(PaintEventArgs e)
		{
		    // Background is painted only by an external back handler. base is not called, so the
		    // default BackColor fill does not happen. The delegate is copied to a local so that a
		    // removal between the check and the call cannot leave it null.
		    if(renderinhibit_process || renderinhibit_formparent)return;

		    if(this.IsDisposed || SOL_global.InShutdown) return;

		    if(hasexternalback)
		    {
			    SOL_MainPanel_PaintBackEventHandler h=paintBackHandlers;
			    if(h!=null) h(this, e);
			}
		    
		}   	


		protected override void OnPaint(PaintEventArgs e)
		{
		    if(renderinhibit_process || renderinhibit_formparent)return;

		    if(this.IsDisposed || SOL_global.InShutdown) return;
			// base.OnPaint is not called, so the Paint event wired in InitializeComponent is not
			// raised from here; calling the handler directly runs it once per paint.
			SOL_MainPanel_Paint(this, e);
		}


		/// <summary>
		/// External fore handlers paint instead of the buffer being copied; otherwise the buffer is
		/// drawn through the paint Graphics. Either way, a set modified flag refreshes the tagged
		/// children once. Exceptions are swallowed, and modified is cleared at the end even after
		/// one, so a failed paint does not repeat the child refresh.
		/// </summary>
		private void SOL_MainPanel_Paint(object sender, PaintEventArgs e)
		{
		    if(renderinhibit_process || renderinhibit_formparent)return;

		    if(this.IsDisposed || SOL_global.InShutdown) return;
			try
			{
			    if(hasexternalfore)
			    {
				    paintHandlers(sender, e);
				    if(modified)
				    {
				    	modified=false;
						foreach(Control c in this.Controls)
						{
							if((string)c.Tag=="SOL_CBUTTON" || (string)c.Tag=="SOL_DECAL")
							{
								c.Refresh();
							}
						}
				    }
				}
				else
				{
					e.Graphics.DrawImage(img,0,0);
					if(modified)
				    {
				    	modified=false;
						foreach(Control c in this.Controls)
						{
							if((string)c.Tag=="SOL_CBUTTON" || (string)c.Tag=="SOL_DECAL")
							{
								c.Refresh();
							}
						}
				    }
				}
			}
        	catch
        	{
			}
			modified=false;
		}


	    private void SOL_MainPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	    {
	    }

	    private void SOL_MainPanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	    {
	    }
	    
	    protected override void OnMouseDown(MouseEventArgs e)
	    {
	    	base.OnMouseDown (e);
	    }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
		    if( disposing && components != null )
		        components.Dispose();
		    base.Dispose( disposing );
		}	    
	    
		/// <summary>
		/// Size is set before the Resize handler is attached, so that size change never reaches
		/// SOL_MainPanel_Resize; CommonInit builds the first buffer instead.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.BackColor=Color.White;
			this.Name="WhiteBoard";
			this.Size=new System.Drawing.Size(8,8);
			this.Paint+=new PaintEventHandler(SOL_MainPanel_Paint);
			this.MouseDown+=new MouseEventHandler(SOL_MainPanel_MouseDown);
			this.MouseUp+=new MouseEventHandler(SOL_MainPanel_MouseUp);
			this.Resize+=new EventHandler(SOL_MainPanel_Resize);
			this.ResumeLayout(false);
		}
		
		
	}
}
