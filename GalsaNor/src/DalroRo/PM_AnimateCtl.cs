using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace DalroRo
{
    /// <summary>
    /// Plays a horizontal sprite strip: frames sit side by side, each frWidth pixels wide and the
    /// full bitmap height.
    /// </summary>
    public class PM_AnimateCtl : Control 
    {
        Bitmap bitmap;
        //bitmap is the image, which has the animation frames in sequence


        Int32 frameCount;
        //framecount is the total number of frames in the image / animation.

        Int32 frameWidth;
        //this is the width of each frame in the image.If there are total 64 frames of width 56 pixels each,
        //the image width is 56X64 pixels.

        Int32 frameHeight;
        //this is the height of each frame in the image.

        Graphics graphics;
        //this is the GDI+ graphics object used to draw the image.

        Int32 currentFrame;
        //this is the current frame of the displayed animation.

        Int32 loopCount;
        //this is the number of time the animation will loop. A value of -1 means that the animation will
        //run forever.

        Int32 loopCounter;
        //this counter is internal to the code. It will count the number of animation loops already played.

        System.Windows.Forms.Timer fTimer;
        //the timer to display the animation frames in a sequence. Each tick draws the next frame
        //inside the DrawFrame function.

        protected static AutoResetEvent waitEvent = new AutoResetEvent(false);
        //for multi threading sync purposes

        public Bitmap Bitmap
        {
            get { return bitmap; }
            set { bitmap = value; }
        }
 
        public PM_AnimateCtl()
        {
            // One Graphics is created here and reused by Draw, so frames are drawn straight to the
            // control outside OnPaint.
            graphics = CreateGraphics();
            fTimer = new System.Windows.Forms.Timer();
            fTimer.Tick += new EventHandler(timer1_Tick);
        }

        /// <summary>
        /// loopCount -1 runs forever; otherwise the timer stops once loopCounter, which rises each
        /// time DrawFrame wraps to frame 0, equals loopCount.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (loopCount == -1)
            {
                DrawFrame();

            }

            else if (loopCount == loopCounter)
            {
                fTimer.Enabled = false;
            }
            else
            {
                DrawFrame();
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Bitmap must be set first. A frWidth of 0 throws DivideByZeroException. currentFrame is
        /// not reset, so a restart continues from the last frame shown.
        /// </summary>
        public void StartAnimation(int frWidth, int DelayInterval, int LoopCount)
        {
            frameWidth = frWidth;

            loopCount = LoopCount;


            loopCounter = 0;

            // Leftover pixels past the last whole frame are ignored, e.g. 3600 / 56 = 64 frames.
            frameCount = bitmap.Width / frameWidth;

            frameHeight = bitmap.Height;

            fTimer.Interval = DelayInterval;

            fTimer.Enabled = true;

            // Blocks the calling thread for up to 100 ms on the shared static event before
            // returning.
            waitEvent.WaitOne(100, false);
        }

        public void StopAnimation()
        {
            fTimer.Enabled = false;
        }

        public void DrawFrame()
        {
            if (currentFrame < frameCount - 1)
            {
                currentFrame += 1;
            }
            else
            {
                loopCounter += 1;
                currentFrame = 0;
            }

            Draw(currentFrame);
        }

        private void Draw(Int32 iframe)
        {
            // Source x is frame index times frame width, e.g. frame 3 of width 56 starts at 168;
            // the frame is stretched to the control size.
            Int32 xPos = iframe * frameWidth;
            Rectangle rect = new Rectangle(xPos, 0, frameWidth, frameHeight);
            Rectangle dest = new Rectangle(0, 0, Width, Height);
            graphics.DrawImage(bitmap, dest, rect, GraphicsUnit.Pixel);

        }
    }
}
