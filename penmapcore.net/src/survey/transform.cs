using System;
using System.Drawing;

namespace penmapcore.net
{
    /// <summary>
    /// The map view: the survey coordinate at the centre of a canvas of width x height pixels and
    /// the scale (pixels per survey unit); converts between survey and canvas.
    /// </summary>
    public class transform
    {
        public class viewscale
        {
            public double scalefactor = 1.0;
        }

        public viewscale scale = new viewscale();
        public coord centre = new coord(0.0, 0.0, 0.0);
        public int width;
        public int height;

        public transform()
        {
        }

        public transform(transform t)
        {
            scale.scalefactor = t.scale.scalefactor;
            centre = new coord(t.centre);
            width = t.width;
            height = t.height;
        }

        public PointF UserToPixelF(double x, double y)
        {
            return new PointF((float)(width / 2.0 + (x - centre.x) * scale.scalefactor),
                              (float)(height / 2.0 - (y - centre.y) * scale.scalefactor));
        }

        public Point UserToPixelXY(double x, double y)
        {
            PointF p = UserToPixelF(x, y);
            return new Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        public coord PixelToUser(int px, int py)
        {
            return new coord(centre.x + (px - width / 2.0) / scale.scalefactor,
                             centre.y - (py - height / 2.0) / scale.scalefactor, 0.0);
        }

        /// <summary>
        /// A length in pixels as survey units.
        /// </summary>
        public double ScaleToUser(double pixels)
        {
            return pixels / scale.scalefactor;
        }

        public double getpixelsperinch(Graphics g)
        {
            return g.DpiX;
        }

        /// <summary>
        /// Centres the view on box and scales it so that box fills a canvas of rect's size.
        /// </summary>
        public void FitBox(Rectangle rect, rboxrec box)
        {
            width = rect.Width;
            height = rect.Height;
            centre = new coord((box.mincoord.x + box.maxcoord.x) / 2.0, (box.mincoord.y + box.maxcoord.y) / 2.0, 0.0);
            double w = Math.Max(box.maxcoord.x - box.mincoord.x, 0.001);
            double h = Math.Max(box.maxcoord.y - box.mincoord.y, 0.001);
            if (rect.Width > 0 && rect.Height > 0)
            {
                scale.scalefactor = Math.Min(rect.Width / w, rect.Height / h);
            }
        }
    }
}
