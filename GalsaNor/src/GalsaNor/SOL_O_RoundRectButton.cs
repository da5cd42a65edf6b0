/*
 * Draws a button as a rectangle with clipped corners. Two 17-point polygons trace the outline and
 * a focus ring one pixel inside it, rebuilt from Width and Height at construction and on every
 * resize. The corner cut-off is 7 pixels, or a third of the height for buttons under 15 pixels
 * high. DoBorders paints the area outside the corners in the parent's background colour, draws the
 * outline in ColourForBorder, and draws the inner ring in cutout when showfocus is set and the
 * control has focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace GalsaNor
{

  [DesignTimeVisible(true)]
  public class SOL_O_RoundRectButton : ROOT_OpaqueButton
  {
    /// <summary>
    /// The 17th point repeats the first, so the path returns to its start.
    /// </summary>
    protected System.Drawing.Point[] borderpoly = new System.Drawing.Point[17];
    protected System.Drawing.Point[] focuspoly = new System.Drawing.Point[17];

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// ButtonFunction value of a button with no special function.
    /// </summary>
    public static class FuncType
    {
      public const int NONE = 0;
    }

    public SOL_O_RoundRectButton()
    {
      InitializeComponent();
      // InitializeComponent has just set the size to 8x8, so the first polygons fit 8x8 until a
      // resize rebuilds them.
      MakeOutlinePoly();
      MakeFocusPoly();
      ParentCommonInit();
    }

    protected void MakeOutlinePoly()
    {
      // With the default cut-off of 7 the top-left corner runs (0,7), (1,4), (4,1), (7,0). A
      // 12-pixel-high button uses 12/3 = 4 instead.
      int x = 7;   // cutoff
      // The last pixel column and row are Width - 1 and Height - 1, so the outline touches the
      // control's edges.
      int rx = Width - 1;
      int by = Height - 1;

      if (Height < 15)
      {
        x = Height / 3;
      }
      // Start in the top left corner and make our way around
      // clockwise, back to the start point
      borderpoly[0].X = 0;
      borderpoly[0].Y = x;

      borderpoly[1].X = 1;
      borderpoly[1].Y = x - 3;

      borderpoly[2].X = x - 3;
      borderpoly[2].Y = 1;

      borderpoly[3].X = x;
      borderpoly[3].Y = 0;

      // Example: Width 100 gives rx 99, so the top edge runs from (7,0) to (92,0).
      borderpoly[4].X = rx - x;
      borderpoly[4].Y = 0;

      borderpoly[5].X = rx - x + 3;
      borderpoly[5].Y = 1;

      borderpoly[6].X = rx - 1;
      borderpoly[6].Y = x - 3;

      borderpoly[7].X = rx;
      borderpoly[7].Y = x;

      borderpoly[8].X = rx;
      borderpoly[8].Y = by - x;

      borderpoly[9].X = rx - 1;
      borderpoly[9].Y = by - x + 3;

      borderpoly[10].X = rx - x + 3;
      borderpoly[10].Y = by - 1;

      borderpoly[11].X = rx - x;
      borderpoly[11].Y = by;

      borderpoly[12].X = (int)x;
      borderpoly[12].Y = by;

      borderpoly[13].X = x - 3;
      borderpoly[13].Y = by - 1;

      borderpoly[14].X = 1;
      borderpoly[14].Y = by - x + 3;

      borderpoly[15].X = 0;
      borderpoly[15].Y = by - x;

      borderpoly[16].X = 0;
      borderpoly[16].Y = x;
    }

    /// <summary>
    /// Same shape as the outline, moved one pixel inward on every side so the ring sits just inside
    /// it.
    /// </summary>
    protected void MakeFocusPoly()
    {
      int x = 7;   // cutoff
      int rx = Width - 1;
      int by = Height - 1;

      if (Height < 15)
      {
        x = Height / 3;
      }
      focuspoly[0].X = 1;
      focuspoly[0].Y = x;

      focuspoly[1].X = 2;
      focuspoly[1].Y = x - 3;

      focuspoly[2].X = x - 3;
      focuspoly[2].Y = 2;

      focuspoly[3].X = x;
      focuspoly[3].Y = 1;

      focuspoly[4].X = rx - x;
      focuspoly[4].Y = 1;

      focuspoly[5].X = rx - x + 3;
      focuspoly[5].Y = 2;

      focuspoly[6].X = rx - 2;
      focuspoly[6].Y = x - 3;

      focuspoly[7].X = rx - 1;
      focuspoly[7].Y = x;

      focuspoly[8].X = rx - 1;
      focuspoly[8].Y = by - x;

      focuspoly[9].X = rx - 2;
      focuspoly[9].Y = by - x + 3;

      focuspoly[10].X = rx - x + 3;
      focuspoly[10].Y = by - 2;

      focuspoly[11].X = rx - x;
      focuspoly[11].Y = by - 1;

      focuspoly[12].X = (int)x;
      focuspoly[12].Y = by - 1;

      focuspoly[13].X = x - 3;
      focuspoly[13].Y = by - 2;

      focuspoly[14].X = 2;
      focuspoly[14].Y = by - x + 3;

      focuspoly[15].X = 1;
      focuspoly[15].Y = by - x;

      focuspoly[16].X = 1;
      focuspoly[16].Y = x;
    }

    /// <summary>
    /// Virtual so subclasses can choose the outline colour. By default it follows ForeColor.
    /// </summary>
    protected virtual Color ColourForBorder()
    {
      return (ForeColor);
    }

    protected override void DoBorders(System.Drawing.Graphics gbd, System.Drawing.Rectangle r)
    {
      System.Drawing.Rectangle rm = new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1);
      Pen p = new Pen(Parent.BackColor);
      gbd.DrawRectangle(p, rm);  // Draw four outer lines, one in
      // These three short lines per corner fill the area outside the clipped corner. At top left
      // they cover x 0–4 on row 1, 0–3 on row 2 and 0–2 on row 3.
      gbd.DrawLine(p, 4, 1, 0, 1);
      gbd.DrawLine(p, 3, 2, 0, 2);
      gbd.DrawLine(p, 2, 3, 0, 3);
      gbd.DrawLine(p, rm.Right - 4, 1, rm.Right, 1);
      gbd.DrawLine(p, rm.Right - 3, 2, rm.Right, 2);
      gbd.DrawLine(p, rm.Right - 2, 3, rm.Right, 3);
      gbd.DrawLine(p, 4, rm.Bottom - 1, 0, rm.Bottom - 1);
      gbd.DrawLine(p, 3, rm.Bottom - 2, 0, rm.Bottom - 2);
      gbd.DrawLine(p, 2, rm.Bottom - 3, 0, rm.Bottom - 3);
      gbd.DrawLine(p, rm.Right - 4, rm.Bottom - 1, rm.Right, rm.Bottom - 1);
      gbd.DrawLine(p, rm.Right - 3, rm.Bottom - 2, rm.Right, rm.Bottom - 2);
      gbd.DrawLine(p, rm.Right - 2, rm.Bottom - 3, rm.Right, rm.Bottom - 3);
      p.Color = ColourForBorder();
      gbd.DrawPolygon(p, borderpoly);
      // One pen serves both outlines. Only its colour changes before the focus ring is drawn.
      p.Color = cutout;
      if (showfocus && (Focused == true))
      {
        gbd.DrawPolygon(p, focuspoly);
      }
      p.Dispose();
    }
    /// <summary>
    /// Rebuild the outline and focus polygons in the event of resize
    /// </summary>
    protected override void ResizeProcessing(object sender, EventArgs e)
    {
      // Any exception from the base resize or from rebuilding is replaced by a beep. The polygons
      // then keep whatever state they had reached.
      try
      {
        base.ResizeProcessing(sender, e);
        MakeOutlinePoly();
        MakeFocusPoly();
      }
      catch
      { Sounds.BeepNoise(); }
    }
    #region Component Designer generated code
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // SOL_O_RoundRectButton
      Size = new Size(8, 8);
      ResumeLayout(false);
    }
    #endregion
  }
}
