/*
 * Holds the shared state and layout of an owner-drawn button: pushed and latched state, sculpt
 * settings, display text, image or icon, and an optional arrow. Placements turns ContentAlign and
 * the presence of text or an image into placements for both. drawtext and PiccyRect then convert
 * these into pixel rectangles, using the same spacing rules so the image sits above the text.
 * Painting goes OnPaint to DrawButton to DrawButtonQuick, and that hook is empty here, as are
 * RefreshQuick and ResizeProcessing. The constructor does not wire the click timer;
 * ParentCommonInit sets the Tag, copies the interval and attaches the Tick handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalsaNor
{
    [DesignTimeVisibleAttribute(false)]
    public partial class ROOT_Button : Control
    {
        protected enum textplace
        {
            left,
            centre,
            centrebottom,
            right,
            none
        }
        protected enum imageplace
        {
            left,
            centre,
            centretop,
            right,
            none
        }

        /// <summary>
        /// -1 until a caller assigns an ID through ButtonID.
        /// </summary>
        protected int buttonID = -1;
        protected int buttonfunc;   //tool identification
        protected object butt_tag; //for linking to data if needed

        public int ButtonID
        {
            get { return buttonID; }
            set { buttonID = value; }
        }

        protected Color cutout = Color.FromArgb(4, 4, 4);
        
        protected Image buttImage;
        protected Icon buttIcon;
        
        /// <summary>
        /// One-shot timer that releases the pushed state; its Tick handler is attached only in
        /// ParentCommonInit.
        /// </summary>
        protected Timer clicktimer = new Timer();
        /// <summary>
        /// Set through imageMaskColor, which always stores it fully opaque.
        /// </summary>
        protected Color clearcolour = new Color();

        protected bool pushed = false;
        protected bool sculpted = false;
        protected bool sculptbold = false;
        protected int sculptlen = 0;
        protected bool needsupdate = false;
        protected bool showfocus = false;

        protected bool respondgroupchange = true;

        protected bool lastwasrightbutton = false;
        /// <summary>
        /// While true, pushed is held true: the Pushed setter forces it, and mouse-up and the timer
        /// tick leave it alone.
        /// </summary>
        protected bool latched = false;

        protected HorizontalAlignment contentalign = HorizontalAlignment.Center;
        /// <summary>
        /// Pixel gap kept between the content and the button edges, and between an image and the
        /// text.
        /// </summary>
        protected byte contentmargin = 3;
        protected bool textcentre = false;
        
        /// <summary>
        /// These defaults match centred content with both image and text; Placements recomputes
        /// both.
        /// </summary>
        protected textplace text_placement = textplace.centrebottom;
        protected imageplace image_placement = imageplace.centretop;
        
        /// <summary>
        /// What is actually drawn: Text cut at the first "#*~" marker.
        /// </summary>
        protected string displaytext = "";

        protected SOL_arrowpos arrowpos = SOL_arrowpos.none;

        protected bool clicksuppress = false;

        /// <summary>
        /// Milliseconds, as used by Timer.Interval; it reaches the timer only through the
        /// ClickInterval setter or ParentCommonInit.
        /// </summary>
        private int clickinterval = 200;

        public int ClickInterval
        {
            get { return clickinterval; }
            set
            {
                clickinterval=value;
                clicktimer.Interval=value;
            }
        }
        public bool ClickSuppress
        {
            set
            {
                clicksuppress = value;
            }
        }
        public object butTag
        {
            get { return butt_tag; }
            set { butt_tag = value; }
        }
        /// <summary>
        /// The full value, marker included, stays in base.Text, while displaytext gets only the
        /// part before the marker. For example, "Save#*~x" gives lp = 4 and displays "Save". A
        /// marker at index 0 gives lp = 0, which fails the &gt; 0 test, so the whole string is
        /// displayed.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                AATools.Report(AATools.GetReportName(this) + "$@" + value + "%%");
                base.Text = value;
                int lp = value.IndexOf("#*~");
                
                if (lp > 0)
                {
                    displaytext = value.Substring(0, lp);
                    return;
                }
                displaytext = value;
            }
        }


        public int ButtonFunction
        {
            get { return buttonfunc; }
            set { buttonfunc = value; }
        }

        /// <summary>
        /// Stored as SOL_arrowpos, and redrawn through RefreshQuick only when the value actually
        /// changes.
        /// </summary>
        public int Arrow
        {
            get { return (int)arrowpos; }
            set
            {
                bool lv = (value != (int)arrowpos);
                arrowpos = (SOL_arrowpos)value;
                if (lv) RefreshQuick();
            }
        }

        public bool ShowFocus
        {
            get { return showfocus; }
            set
            {
                showfocus = value;
            }
        }
        public bool RespondGroupChange
        {
            get { return respondgroupchange; }
            set
            {
                respondgroupchange = value;
            }
        }
        /// <summary>
        /// Color.FromArgb with only R, G and B yields alpha 255, so any transparency in the
        /// assigned colour is dropped.
        /// </summary>
        public Color imageMaskColor
        {
            get { return clearcolour; }
            set
            {
                clearcolour = Color.FromArgb(value.R, value.G, value.B);
            }
        }

        /// <summary>
        /// This hides Control.Enabled rather than overriding it, so the extra Refresh happens only
        /// when the property is set through a ROOT_Button-typed reference.
        /// </summary>
        public bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                Refresh();
            }
        }
        /// <summary>
        /// Assigning false while latched still leaves the button pushed; Latch(false) is the way to
        /// release it.
        /// </summary>
        public bool Pushed
        {
            get { return pushed; }
            set
            {
                if (!latched)
                {
                    pushed = value;
                }
                else
                {
                    pushed = true;
                }
                Refresh();
            }
        }
        public bool Sculpted
        {
            get { return sculpted; }
            set
            {
                sculpted = value;
                Refresh();
            }
        }
        public bool SculptBold
        {
            get { return sculptbold; }
            set
            {
                sculptbold = value;
                Refresh();
            }
        }
        public int SculptLength
        {
            get { return sculptlen; }
            set
            {
                sculptlen = value;
                Refresh();
            }
        }
        /// <summary>
        /// Unlike the sculpt and alignment setters, image and icon do not repaint.
        /// </summary>
        public Image image
        {
            get { return buttImage; }
            set { buttImage = value; }
        }
        public Icon icon
        {
            get { return buttIcon; }
            set
            {
                buttIcon = value;
            }
        }
        public HorizontalAlignment ContentAlign
        {
            get { return contentalign; }
            set
            {
                contentalign = value;
                Refresh();
            }
        }
        public byte ContentMargin
        {
            get { return contentmargin; }
            set
            {
                contentmargin = value;
            }
        }
        public bool TextCentre
        {
            get { return textcentre; }
            set
            {
                textcentre = value;
            }
        }
        /// <summary>
        /// Walks up the whole parent chain and returns the first ancestor tagged "SOL_MAINPANEL",
        /// or null if none is found. The click and key checks look only at the immediate parent.
        /// </summary>
        public SOL_MainPanel BaseDrawPanel
        {
            get
            {
                Control pLook = this;
                while (pLook.Parent != null)
                {
                    if ((string)pLook.Parent.Tag == "SOL_MAINPANEL")
                    {
                        return (SOL_MainPanel)pLook.Parent;
                    }
                    pLook = pLook.Parent;
                }
                return null;
            }
        }
        internal bool NeedsUpdate
        {
            get { return needsupdate; }
            set { needsupdate = value; }
        }
        public bool Latched
        {
            get { return latched; }
        }

        public ROOT_Button()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tags the control as a button and prepares the click timer; the constructor does not call
        /// this.
        /// </summary>
        protected virtual void ParentCommonInit()
        {
            Tag = "SOL_BUTTON";
            clicktimer.Enabled = false;
            clicktimer.Interval = ClickInterval;
            clicktimer.Tick += this.clicktimer_Tick;
        }

        public virtual bool SkipAutoTranslate { get { return false; } }

        // common visual attributes
        public virtual void SetBaseVisualParams(bool sculpt, bool bold, int scultplength, int opacity)
        {
            sculpted = sculpt;
            sculptbold = bold;
            sculptlen = scultplength;
            Refresh();
            return;
        }

        /// <summary>
        /// Hides the button when there is neither an image nor a function number of 1 or more. For
        /// example, (null, 0) hides it and (null, 3) shows it. Exceptions are swallowed and Refresh
        /// still runs.
        /// </summary>
        public void SetImageAndFunction(Bitmap piccy, int function)
        {
            try
            {
                image = piccy;
                ButtonFunction = function;
                if (image == null && function < 1)      // nothing for the user to work with
                {
                    Visible = false;
                    Hide();                     // ensure its OK
                }
                else
                {
                    Visible = true;
                    Show();                     // ensure its OK
                }
            }
            catch
            {
            }
            Refresh();
        }

        public virtual void RefreshQuick()
        {

        }

        /// <summary>
        /// pushed mirrors the latch, so latching draws the button down and unlatching releases it.
        /// </summary>
        public void Latch(bool latch)
        {
            latched = latch;
            pushed = latched;
            Refresh();
        }
        /// <summary>
        /// Same state change as Latch without repainting; the caller must refresh afterwards.
        /// </summary>
        public void LatchNoRefresh(bool latch)
        {
            latched = latch;
            pushed = latched;
        }
        /// <summary>
        /// Picks image and text placement from ContentAlign. Left puts the image at the left with
        /// text to its right, and Right mirrors that. Center stacks the image over the text, or
        /// centres whichever one exists. Without an image, text follows the alignment, and missing
        /// text gets none. These placements must be current before drawtext or PiccyRect runs.
        /// </summary>
        protected virtual void Placements()
        {
            bool onsombody = (image != null || icon != null);
            bool haswords = (displaytext.Length > 0);
            switch (contentalign)
            {
                case HorizontalAlignment.Left:
                    {
                        if (onsombody)
                        {
                            image_placement = imageplace.left;
                            text_placement = haswords ? textplace.right : textplace.none;
                        }
                        else
                        {
                            image_placement = imageplace.none;
                            text_placement = haswords ? textplace.left : textplace.none;
                        }
                        break;
                    }
                case HorizontalAlignment.Right:
                    {
                        if (onsombody)
                        {
                            image_placement = imageplace.right;
                            text_placement = haswords ? textplace.left : textplace.none;
                        }
                        else
                        {
                            image_placement = imageplace.none;
                            text_placement = haswords ? textplace.right : textplace.none;
                        }
                        break;
                    }
                case HorizontalAlignment.Center:
                    {
                        if (onsombody)
                        {
                            if (haswords)
                            {
                                text_placement = textplace.centrebottom;
                                image_placement = imageplace.centretop;
                            }
                            else
                            {
                                text_placement = textplace.none;
                                image_placement = imageplace.centre;
                            }
                        }
                        else
                        {
                            image_placement = imageplace.none;
                            text_placement = haswords ? textplace.centre : textplace.none;
                        }
                        break;
                    }
            }
        }

        protected virtual void drawtext(Graphics g, SizeF textsize, bool clearbutton)
        {
            if (text_placement == textplace.none || displaytext.Length < 1) return;

            float posx = 1;
            float posy = 1;
            float tsizx = 2;
            float tsizy = 2;
            // Text width is first capped to the inside of both margins.
            float maxtextwid = Width - contentmargin - contentmargin;
            tsizx = textsize.Width;
            if (tsizx > maxtextwid) tsizx = maxtextwid;
            tsizy = textsize.Height;
            // The image width takes priority over the icon width when both exist.
            int imagewidth = image != null ? image.Width : (icon != null ? icon.Width : 0);

            switch (image_placement)
            {
                case imageplace.left:
                {
                    // With the image on the left, text starts after margin, image and another
                    // margin and runs to the right margin. With Width 100, margin 3 and image 16,
                    // posx = 22 and tsizx = 75.
                    posx = contentmargin + contentmargin + imagewidth;
                    posy = (Height - tsizy) / 2;
                    tsizx = Width - contentmargin - posx;

                    if (textcentre)
                    {
                        // Centring is allowed only if the text fits with room for an image width
                        // on both sides. With the numbers above, checkwid = 62, so text 40 wide is
                        // centred at posx = 30.
                        float checkwid = Width - contentmargin - contentmargin - imagewidth-imagewidth;
                        if (checkwid >= textsize.Width)
                        {
                            posx = (Width - textsize.Width) / 2f;
                            tsizx = textsize.Width;
                        }
                    }
                    break;
                }
                case imageplace.right:
                {
                    posx = contentmargin;
                    posy = (Height - tsizy) / 2;
                    // Text starts at the left margin and stops one margin before the image. With
                    // Width 100, margin 3 and image 16, this gives 75.
                    tsizx = Width - contentmargin - contentmargin - contentmargin-imagewidth;

                    if (textcentre)
                    {
                        float checkwid = Width - contentmargin - contentmargin - imagewidth - imagewidth;
                        if (checkwid >= textsize.Width)
                        {
                            posx = (Width - textsize.Width) / 2f;
                            tsizx = textsize.Width;
                        }
                    }
                    break;
                }
                case imageplace.centretop:
                {
                    // The taller of the image and the icon sets the space reserved above the text.
                    int ih = 0;
                    if (buttImage != null) ih = buttImage.Height;
                    if (buttIcon != null && buttIcon.Height > ih) ih = buttIcon.Height;
                    
                    posx = (Width - tsizx) / 2f;
                    
                    // space is the height left over after the image and the rounded text height.
                    // With no spare room, the text is pinned to the bottom edge.
                    int needed = (int)(ih + Math.Round(textsize.Height));
                    int space = Height - needed;
                    if (space < 1)
                    {
                        posy=(int)(Height-Math.Round(textsize.Height));
                        break;
                    }
                    // Tight fits of 1 to 5 spare pixels lift the text 0, 1, 1, 2 or 2 px off the
                    // bottom. These values mirror the image offsets in PiccyRect, so the two do
                    // not overlap.
                    switch (space)
                    {
                        case 1:
                            posy = (int)(Height - Math.Round(textsize.Height)); break;
                        case 2:
                            posy=(int)(Height-1-Math.Round(textsize.Height)); break;
                        case 3:
                            posy = (int)(Height - 1 - Math.Round(textsize.Height)); break;
                        case 4:
                            posy=(int)(Height-2-Math.Round(textsize.Height)); break;
                        case 5:
                            posy = (int)(Height - 2 - Math.Round(textsize.Height)); break;
                        default:
                        {
                            // The spare room is split with the odd pixel above the text. With
                            // Height 40, ih 16 and text 13, space = 11 and posy = 5 + 16 + 1 = 22,
                            // just under an image placed at y = 5 by PiccyRect.
                            int sby2 = space / 2;
                            int rest = space % 2;
                            posy = sby2 + ih + rest;
                            break;
                        }
                    }
                    break;
                }
                // Reached when there is no image; a centred image without text has already
                // returned at the top.
                default:
                {
                    switch (text_placement)
                    {
                        case textplace.left:
                        {
                            posx = contentmargin;
                            posy = (Height - tsizy) / 2;
                            break;
                        }
                        case textplace.right:
                        {
                            posx = Width - tsizx - contentmargin;
                            posy = (Height - tsizy) / 2;
                            break;
                        }
                        case textplace.centrebottom:
                        {
                            posx = (Width - tsizx) / 2;
                            posy = Height - tsizy - contentmargin;
                            break;
                        }
                        default:
                        {
                            posx = (Width - tsizx) / 2f;
                            posy = (Height-tsizy) / 2f;
                            break;
                        }
                    }
                    break;
                }
            }
            SolidBrush textbrush = null;
            RectangleF r1 = new RectangleF(posx, posy, tsizx, tsizy);
            // Disabled buttons draw grey text unless clearbutton is passed; the brush is disposed
            // right after drawing.
            if (!clearbutton && !Enabled) textbrush = new SolidBrush(Color.Gray);
            else textbrush = new SolidBrush(ForeColor);
            g.DrawString(displaytext, Font, textbrush, r1);
            textbrush.Dispose();
            return;
        }

        /// <summary>
        /// Places an image of the caller-given size pw by ph according to image_placement. Left and
        /// right images are vertically centred one margin in from their edge. A centred image sits
        /// in the middle of the button. For centretop, the same spare-space rule as drawtext
        /// decides how far down the image starts. With no image placement it returns a 2 by 2
        /// rectangle at the origin.
        /// </summary>
        protected Rectangle PiccyRect(int pw, int ph, SizeF textsize)
        {
            switch (image_placement)
            {
                case imageplace.left:
                    {
                        return new Rectangle(contentmargin, (Height - ph) / 2, pw, ph);
                    }
                case imageplace.right:
                    {
                        return new Rectangle(Width - pw - contentmargin, (Height - ph) / 2, pw, ph);
                    }
                case imageplace.centre:
                    {
                        return new Rectangle((Width - pw) / 2, (Height - ph) / 2, pw, ph);
                    }
                case imageplace.centretop:
                    {
                        // The text height here is truncated when cast to int, while drawtext
                        // rounds it.
                        int needed = (int)(ph + textsize.Height);
                        int space = Height - needed;
                        if (space < 1)
                        {
                            return new Rectangle((Width - pw) / 2, 0, pw, ph);
                        }
                        switch (space)
                        {
                            case 1:
                                return new Rectangle((Width - pw) / 2, 1, pw, ph);
                            case 2:
                                return new Rectangle((Width - pw) / 2, 1, pw, ph);
                            case 3:
                                return new Rectangle((Width - pw) / 2, 1, pw, ph);
                            case 4:
                                return new Rectangle((Width - pw) / 2, 2, pw, ph);
                            case 5:
                                return new Rectangle((Width - pw) / 2, 2, pw, ph);
                            default:
                            {
                                int sby2 = space / 2;
                                return new Rectangle((Width - pw) / 2, sby2, pw, ph);
                            }
                        }
                    }
                default:
                    {
                        return new Rectangle(0, 0, 2, 2);
                    }
            }
        }

        /// <summary>
        /// Draws one triangle in the upper band of the button, scaled to tenths of its height. With
        /// Height 30, step is 3 and the triangle spans y 3 to 9 with its tip at y 6. Undo and redo
        /// are long arrows (tip to base 3 steps) at the left and right edges. left and right are
        /// short ones (1 step). xleft and xright sit a step in from the opposite edge and point
        /// back toward it.
        /// </summary>
        private void DrawOneArrow(Graphics g, SOL_arrowpos atype, ref Pen pen1, ref Pen pen2, ref Brush brush)
        {
            int step = Height / 10;

            int stepx2 = step + step;
            int stepx3 = step + stepx2;
            int stepx4 = stepx2 + stepx2;
            int ystart = step;
            int ymid = stepx2;
            int yend = stepx3;
            int xstart = 0;
            int xend = 0;

            Point[] p = new Point[4];
            switch (atype)
            {
                case SOL_arrowpos.undo:
                    xstart = step;
                    xend = stepx4;
                    break;
                case SOL_arrowpos.redo:
                    xstart = Width - step;
                    xend = Width - stepx4;
                    break;
                case SOL_arrowpos.left:
                    xstart = step;
                    xend = stepx2;
                    break;
                case SOL_arrowpos.right:
                    xstart = Width - step;
                    xend = Width - stepx2;
                    break;
                case SOL_arrowpos.xleft:
                    xstart = Width - stepx2;
                    xend = Width - step;
                    break;
                case SOL_arrowpos.xright:
                    xstart = stepx2;
                    xend = step;
                    break;
            }

            // Tip, top of base, bottom of base, then the tip again, which closes the triangle.
            p[0].X = xstart;
            p[0].Y = ymid;
            p[1].X = xend;
            p[1].Y = ystart;
            p[2].X = xend;
            p[2].Y = yend;
            p[3].X = xstart;
            p[3].Y = ymid;
            
            // The wide first pen goes under the narrower second pen so a rim of the first shows,
            // then the fill covers the inside.
            g.DrawPolygon(pen1, p);
            g.DrawPolygon(pen2, p);
            g.FillPolygon(brush, p);
        }
        protected virtual void DrawScrollArrow(Graphics g)
        {
            if (arrowpos == SOL_arrowpos.none) return;
            
            // Buttons smaller than 20 px either way get no arrow, because step would be under 2
            // px.
            if (Height < 20 || Width < 20)
            {
                return;
            }
            Brush brush;
            Pen pen1;
            Pen pen2;
            switch (arrowpos)
            {
                case SOL_arrowpos.undo:
                case SOL_arrowpos.redo:
                    pen1=new Pen(Color.PaleGreen, 3);
                    pen2=new Pen(Color.White, 2);
                    brush = new SolidBrush(Color.DarkGreen);
                    DrawOneArrow(g, arrowpos, ref pen1, ref pen2, ref brush);
                    break;
                // undoredo draws both green arrows with one shared set of pens and brush.
                case SOL_arrowpos.undoredo:
                    pen1 = new Pen(Color.PaleGreen, 3);
                    pen2 = new Pen(Color.White, 2);
                    brush = new SolidBrush(Color.DarkGreen);
                    DrawOneArrow(g, SOL_arrowpos.undo, ref pen1, ref pen2, ref brush);
                    DrawOneArrow(g, SOL_arrowpos.redo, ref pen1, ref pen2, ref brush);
                    break;
                default:
                    pen1 = new Pen(Color.LightGray, 3);
                    pen2 = new Pen(Color.White, 2);
                    brush = new SolidBrush(Color.Black);
                    DrawOneArrow(g, arrowpos, ref pen1, ref pen2, ref brush);
                    break;
            }
            // The pens and brush are created per call and disposed here on every branch.
            brush.Dispose();
            pen2.Dispose();
            pen1.Dispose();
        }
        protected virtual void DrawButtonQuick(Graphics g)
        {
        }
        /// <summary>
        /// Base painting path; derived buttons draw by overriding DrawButtonQuick or this method.
        /// </summary>
        protected virtual void DrawButton(object sender, PaintEventArgs pe)
        {
            DrawButtonQuick(pe.Graphics);
        }
        protected virtual void ResizeProcessing(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Same disposed and shutdown guard as the resize handler, so nothing draws while the
        /// program is closing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (IsDisposed || SOL_global.InShutdown) return;
            DrawButton(this, pe);
            return;
        }
        /// <summary>
        /// The base background paint is never called, so no erase happens before drawing, and the
        /// drawing hooks must cover the whole control.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (IsDisposed) return;
            if (SOL_global.InShutdown) return;
        }
    }
}
