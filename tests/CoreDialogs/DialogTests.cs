/*
 * Opens the core's message boxes, progress box and keypads under a real X display and answers them
 * by clicking their buttons, as a user would. A modal dialog blocks the test thread in its own
 * message loop, so each test arranges its clicks beforehand. A WinForms timer on the test thread,
 * from WhenOpen or the test's own, ticks inside that loop, finds the dialog by its type name and
 * acts on it. When a worker thread asks for the dialog, the test thread instead pumps with
 * PumpUntil until the worker ends, which lets the box be shown and clicked on the owner's thread.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using penmapcore.net;
using Xunit;

namespace Tests.CoreDialogs
{
    /// <summary>
    /// The core's message boxes and keypads, answered through their buttons under Xvfb.
    /// </summary>
    public class DialogTests
    {
        private static Form ShowOwner()
        {
            Form f = new Form();
            f.StartPosition = FormStartPosition.Manual;
            f.Location = new Point(10, 10);
            f.ClientSize = new Size(240, 200);
            f.Show();
            // The owner's messages are handled once after Show, so the form has its window handle
            // before the interface and its boxes are created on it.
            Application.DoEvents();
            return f;
        }

        private static Form FindOpen(string typename)
        {
            foreach (Form f in Application.OpenForms)
            {
                // Only visible forms count, so a box that is closed or hidden reads as gone, and
                // the first match wins.
                if (f.GetType().Name == typename && f.Visible) return f;
            }
            return null;
        }

        private static Control FindChild(Control parent, Func<Control, bool> match)
        {
            // Only direct children are searched, so a control inside a panel of the dialog would
            // not be found.
            foreach (Control c in parent.Controls)
            {
                if (match(c)) return c;
            }
            return null;
        }

        /// <summary>A started timer of this thread that, once a form of that type is open, stops and hands it to act.</summary>
        private static System.Windows.Forms.Timer WhenOpen(string typename, Action<Form> act)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 20;
            // The tick runs on the thread that started the timer, and only while that thread
            // handles messages, whether in a dialog's modal loop or in DoEvents.
            t.Tick += delegate
            {
                Form f = FindOpen(typename);
                if (f == null) return;
                // Stopping before act keeps a later tick from acting a second time on a form that
                // is still open while act's click is handled.
                t.Stop();
                act(f);
            };
            t.Start();
            // The timer is returned so the caller can stop it if the form never opened.
            return t;
        }

        /// <summary>Pumps the UI thread until the condition holds or 10 s pass.</summary>
        private static bool PumpUntil(Func<bool> done)
        {
            // The 10 s limit turns a dialog that never appears or never closes into a failed
            // assert rather than a hung test.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        [Fact]
        public void A_choice_asked_from_a_worker_thread_is_shown_on_the_owner_thread_and_returns_the_pressed_button()
        {
            using (Form owner = ShowOwner())
            {
                intaface iface = new intaface(owner);
                // -2 is no button's answer, so the assert shows that the call really returned a
                // choice.
                int answer = -2;
                bool onownerthread = false;
                // The box runs its modal loop on this (the owner's) thread, so a timer of this
                // thread presses its button.
                System.Windows.Forms.Timer t = WhenOpen("form_messx", delegate(Form box)
                {
                    // InvokeRequired is false only on the thread that created the box's handle,
                    // here the test thread.
                    onownerthread = !box.InvokeRequired;
                    ((Button)FindChild(box, c => c is Button && c.Text == "Delete")).PerformClick();
                });
                Thread worker = new Thread(delegate ()
                {
                    // Delete is the second of the three choices, and the assert expects 1 for it.
                    answer = iface.messx_3Choice(owner, "Open", "Delete", "Cancel", "Project");
                });
                worker.Start();
                // Pumping here lets the worker's request reach this thread, where the box runs its
                // modal loop and the timer clicks it.
                Assert.True(PumpUntil(() => !worker.IsAlive));
                t.Stop();
                Assert.True(onownerthread);
                Assert.Equal(1, answer);
                Assert.Null(FindOpen("form_messx"));
            }
        }

        [Fact]
        public void The_progress_box_opens_updates_cancels_and_closes_from_a_worker_thread()
        {
            using (Form owner = ShowOwner())
            {
                intaface iface = new intaface(owner);
                ManualResetEvent updated = new ManualResetEvent(false);
                ManualResetEvent pressed = new ManualResetEvent(false);
                bool cancelledseen = false;
                Thread worker = new Thread(delegate ()
                {
                    // The worker opens the box at 0, moves it to 50 with the label job1, and waits
                    // for the test's click before it sends the closing update, the one whose last
                    // argument is true.
                    iface.messx_Progress(owner, "Sync", "Uploading", "0 / 2", 0);
                    iface.SendMessBoxProgressCommand("job1", "Uploading", "1 / 2", 50, false);
                    updated.Set();
                    // The 10 s cap keeps the worker from hanging if the click never comes.
                    pressed.WaitOne(10000);
                    cancelledseen = iface.MessXCancelled;
                    iface.SendMessBoxProgressCommand("Done", "Uploading", "1 / 2", 100, true);
                });
                worker.Start();
                // WaitOne(0) only tests the event, so the test thread keeps pumping while the
                // worker sets up the box.
                Assert.True(PumpUntil(() => updated.WaitOne(0)));
                Form box = FindOpen("form_messxprogress");
                Assert.NotNull(box);
                Assert.False(iface.MessXCancelled);
                Assert.Equal(50, ((ProgressBar)FindChild(box, c => c is ProgressBar)).Value);
                Assert.NotNull(FindChild(box, c => c is Label && c.Text == "job1"));
                ((Button)FindChild(box, c => c is Button)).PerformClick();
                // The first button found, clicked above, acts as cancel. Once it has been clicked,
                // the worker may read MessXCancelled.
                pressed.Set();
                Assert.True(PumpUntil(() => !worker.IsAlive));
                Assert.True(cancelledseen);
                // The final update, with its last argument true, closes and disposes the box.
                Assert.True(box.IsDisposed);
                Assert.Null(FindOpen("form_messxprogress"));
            }
        }

        [Fact]
        public void The_angle_keypad_returns_the_typed_dms_value_in_degrees_and_stays_open_on_bad_input()
        {
            using (form_keypad7angle pad = new form_keypad7angle("Rotation", "0.0000", angleunittype.dms, true))
            {
                // The first seven presses type 12.70 and then OK. 70 minutes is not a valid dms
                // value, so the pad must stay open. The remaining presses clear it and type
                // 12.3015, that is 12° 30' 15", which is 12 + 30/60 + 15/3600 = 12.5041667
                // degrees.
                string[] presses = { "C", "1", "2", ".", "7", "0", "OK", "C", "1", "2", ".", "3", "0", "1", "5", "OK" };
                int next = 0;
                bool openafterbad = false;
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                t.Interval = 20;
                t.Tick += delegate
                {
                    // next is 7 on the tick after the first OK, so this checks the pad just after
                    // the bad entry was refused.
                    if (next == 7) openafterbad = pad.Visible && pad.DialogResult == DialogResult.None;
                    if (next >= presses.Length) { t.Stop(); return; }
                    string k = presses[next++];
                    ((Button)FindChild(pad, c => c is Button && c.Text == k)).PerformClick();
                };
                t.Start();
                // Show_Dialog runs the modal loop in which the timer's ticks press the keys.
                DialogResult r = global.Show_Dialog(pad);
                t.Stop();
                Assert.True(openafterbad);
                Assert.Equal(DialogResult.OK, r);
                Assert.Equal("12.3015", pad.outputstring);
                // The degrees are compared to 6 decimals because 15/3600 does not end.
                Assert.Equal(12.5041667, pad.outputindegrees, 6);
            }
        }

        [Fact]
        public void Tapping_a_TextBoxPop_pops_its_keyboard_and_takes_the_text_typed_there()
        {
            using (Form host = ShowOwner())
            {
                TextBoxPop box = new TextBoxPop();
                box.poptitle = "Project name";
                box.Text = "old";
                host.Controls.Add(box);
                string shown = null, title = null;
                System.Windows.Forms.Timer t = WhenOpen("form_popkeyboard", delegate(Form pop)
                {
                    title = pop.Text;
                    TextBox typed = (TextBox)FindChild(pop, c => c is TextBox);
                    shown = typed.Text;
                    typed.Text = "new job";
                    ((Button)FindChild(pop, c => c is Button && c.Text == "OK")).PerformClick();
                });
                // OnClick is protected, so it is called through reflection. It returns only after
                // the pop keyboard has closed, by then with the new text typed in and OK pressed.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                t.Stop();
                Assert.Equal("Project name", title);
                // The keyboard opens with poptitle as its title and the box's current text.
                Assert.Equal("old", shown);
                Assert.Equal("new job", box.Text);
            }
        }

        [Fact]
        public void A_long_message_is_shown_whole_wrapped_above_the_buttons()
        {
            using (Form owner = ShowOwner())
            {
                string text = "Eight correction services at most: delete one first.";
                Rectangle shown = Rectangle.Empty, button = Rectangle.Empty;
                int needed = 0;
                WhenOpen("form_messx", delegate(Form box)
                {
                    Control lab = FindChild(box, c => c.Text == text);
                    shown = lab.Bounds;
                    // This is the height the text needs when wrapped at the label's width, which
                    // the label must reach to show the text whole.
                    needed = TextRenderer.MeasureText(text, lab.Font, new Size(lab.Width, 0), TextFormatFlags.WordBreak).Height;
                    button = FindChild(box, c => c is Button).Bounds;
                    // Closing the box ends the modal messx_Simple call below.
                    box.Close();
                });
                new intaface(owner).messx_Simple(owner, text, "Blocked");
                // The label must be tall enough for the wrapped text, end above the button and not
                // reach past the button's right edge.
                Assert.True(shown.Height >= needed && shown.Bottom <= button.Top && shown.Right <= button.Right, shown + " needs " + needed);
            }
        }
    }
}
