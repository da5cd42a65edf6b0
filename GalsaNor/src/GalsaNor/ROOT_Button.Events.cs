/*
 * Forwards this control's paint, resize, mouse, click, key and focus input to the shared button
 * state and virtual drawing hooks. Mouse presses set pushed and start the click timer, and
 * mouse-up or the timer tick clears pushed again unless the button is latched. Click, double-click
 * and key-press events are passed on only when the immediate parent panel is not suspended. Paint
 * and resize work is skipped once the control is disposed or the program is shutting down.
 */
using System;
using System.Windows.Forms;

namespace GalsaNor
{
    public partial class ROOT_Button : Control
    {
        private void ROOT_Button_Paint(object sender, PaintEventArgs e)
        {
            if (IsDisposed || SOL_global.InShutdown) return;
            DrawButton(sender, e);
        }

        private void ROOT_Button_Resize(object sender, EventArgs e)
        {
            if (IsDisposed || SOL_global.InShutdown) return;
            ResizeProcessing(sender, e);
        }
        /// <summary>
        /// The MouseDown event comes from base.OnMouseDown, which the override below calls only for
        /// the left button, so this handler runs on left presses only.
        /// </summary>
        private void ROOT_Button_MouseDown(object sender, MouseEventArgs e)
        {
            lastwasrightbutton = e.Button == MouseButtons.Right;
            if (!Enabled) return;
            // The timer is one-shot and is not started when ClickSuppress is set, so pushed then
            // lasts until mouse-up.
            clicktimer.Enabled = !clicksuppress;
            pushed = true;
            Refresh();
        }

        /// <summary>
        /// A latched button stays drawn as pushed after release; otherwise it pops back out here.
        /// </summary>
        private void ROOT_Button_MouseUp(object sender, MouseEventArgs e)
        {
            if (!latched)
            {
                pushed = false;
            }
            Refresh();
        }

        /// <summary>
        /// Fires once per press after ClickInterval ms and releases the pushed look even if the
        /// mouse is still held down.
        /// </summary>
        protected void clicktimer_Tick(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // The timer stops itself first so it acts as a one-shot.
                    clicktimer.Enabled = false;
                    if (!latched)
                    {
                        pushed = false;
                    }
                    Refresh();
                }
                catch (Exception exc)
                {
                    // The outer catch swallows any failure from building or showing this report.
                    if (SOL_global.Reporting) MessageBox.Show(AATools.GetTrText("_gl_Exception") + exc.Message);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The right-button flag is recorded before filtering, so OnClick can still tell that a
        /// right press caused the click.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            lastwasrightbutton = (e.Button == MouseButtons.Right);
            if (e.Button == MouseButtons.Left) base.OnMouseDown(e);
            return;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) base.OnMouseUp(e);
        }

        /// <summary>
        /// Clicks while disabled, hidden or after a right-button press are dropped before focus is
        /// taken.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!Enabled) return;
            if(!Visible) return;
            if (lastwasrightbutton) return;     // ignore right click
            Focus();

            // if this button is displayed in a program that's locked, don't respond
            if ((string)Parent.Tag == "SOL_MAINPANEL")
            {
                // A parent tagged "SOL_MAINPANEL" is treated as a SOL_MainPanel, and its Suspended
                // flag gates the Click event.
                SOL_MainPanel pc = (SOL_MainPanel)Parent;
                if (!pc.Suspended) base.OnClick(e);
                return;
            }
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // if this button is displayed in a program that's locked, don't respond
            if ((string)Parent.Tag == "SOL_MAINPANEL")
            {
                SOL_MainPanel pc = (SOL_MainPanel)Parent;
                if (!pc.Suspended) base.OnDoubleClick(e);
                return;
            }
            base.OnDoubleClick(e);
        }
        /// <summary>
        /// Enter on a focused button is turned into a click, which passes through all of OnClick's
        /// checks, and the key press itself is then passed on under the same suspended-panel rule.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (Focused && e.KeyChar == '\r')
            {
                OnClick((EventArgs)e);
            }

            // if this button is displayed in a program that's locked, don't respond
            if ((string)Parent.Tag == "SOL_MAINPANEL")
            {
                SOL_MainPanel pc = (SOL_MainPanel)Parent;
                if (!pc.Suspended) base.OnKeyPress(e);
                return;
            }
            base.OnKeyPress(e);
        }
        /// <summary>
        /// A focus change is redrawn only when ShowFocus is set, so the focus mark is drawn or
        /// removed.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (Visible && ShowFocus)
                RefreshQuick();
            base.OnGotFocus(e);

        }
        protected override void OnLostFocus(EventArgs e)
        {
            if (Visible && ShowFocus)
                RefreshQuick();
            base.OnLostFocus(e);
        }
    }
}
