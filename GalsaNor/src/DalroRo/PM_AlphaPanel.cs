/*
 * A control that composes itself in an off-screen bitmap and copies that bitmap to the screen in
 * one DrawImage call. The bitmap gets a one-pixel white border and the Text centred in white. When
 * the parent implements IControlBackground and has a BackgroundImage, that image is also blended
 * in using Opacity and the control's Location.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalroRo
{
    public class PM_AlphaPanel : Control 
    {
        /// <summary>
        /// Blend level passed to AlphaBlend, a byte from 0 to 255, starting at 70.
        /// </summary>
        byte opacity = 70;
        public byte Opacity
        {
            get{return opacity;}
            set { opacity = value; }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap renderBits = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(renderBits))
                {
                    Rectangle fillRect = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height / 2);
                    Rectangle fillRect2 = new Rectangle(0, fillRect.Height, ClientSize.Width, ClientSize.Height / 2);

                    using (Pen bp = new Pen(Color.White))
                    {
                        // Width and Height minus one keep the right and bottom edges inside the
                        // bitmap, since DrawRectangle covers one pixel past the given size.
                        g.DrawRectangle(bp, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                    }
                    if (!string.IsNullOrEmpty(Text))
                    {
                        // Centring example: with a client 100 wide and text 40 wide, x = (100 -
                        // 40) / 2 = 30.
                        SizeF textTooltipSize = g.MeasureString(Text, this.Font);
                        using (SolidBrush sbrushTT = new SolidBrush(Color.White))
                        {
                            g.DrawString(
                                Text
                                , this.Font
                                , sbrushTT
                                , (ClientSize.Width - textTooltipSize.Width) / 2
                                , (ClientSize.Height - textTooltipSize.Height) / 2);
                        }
                    }
                    try
                    {
                        // When the parent lacks the interface or has no image, the blend is
                        // skipped and only the border and text are drawn.
                        IControlBackground backgroundProviderControl = Parent as IControlBackground;
                        if (backgroundProviderControl != null && backgroundProviderControl.BackgroundImage != null)
                        {
                            g.AlphaBlend(
                                  backgroundProviderControl.BackgroundImage
                                , opacity
                                , this.Location);
                        }
                    }
                    catch (MissingMethodException mmex)
                    {
                        // A missing AlphaBlend entry point shows up as MissingMethodException and
                        // is rethrown with the original as the inner exception.
                        throw new PlatformNotSupportedException("AlphaBlend is not a supported GDI feature on this device", mmex);
                    }

                }

                e.Graphics.DrawImage(renderBits, 0, 0);
            }

        }
        /// <summary>
        /// Left empty so no background erase runs before OnPaint; everything on screen comes from
        /// the bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }
}
