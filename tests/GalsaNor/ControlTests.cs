/*
 * Tests GalsaNor and DalroRo controls on a small form that is really shown, driving them in two
 * ways. Raise and Tap call Control's protected On* methods through reflection, while XTap sends a
 * real pointer click through xdotool and then pumps messages until the expected effect appears.
 * Each test then checks the events raised, the layout, the pixels in the panel's buffer, or what
 * is read back from a file. Some tests touch state that outlives them: the static spinner box, the
 * translation table, and the tags file in the settings folder, which is restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalroRo;
using DalroRo.TagCloud;
using GalsaNor;
using Xunit;

namespace Tests.GalsaNorParts
{
    /// <summary>
    /// The jobs of GalsaNor, through its controls shown on a form under Xvfb.
    /// </summary>
    public class ControlTests
    {
        private static Form ShowForm()
        {
            // Manual placement makes the form use the given Location; tests that turn client
            // points into screen points rely on it being fixed.
            Form f = new Form();
            f.StartPosition = FormStartPosition.Manual;
            f.Location = new Point(20, 20);
            f.ClientSize = new Size(240, 200);
            f.Show();
            // Showing creates the window handle, and one pass of the message loop lets the form
            // finish showing before a test adds controls.
            Application.DoEvents();
            return f;
        }

        private static void Raise(Control c, string method, EventArgs e)
        {
            // Finds the non-public instance method of Control by its exact name and invokes it on
            // c with e, as the control's own message handling would.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        /// <summary>A stylus tap as the control gets it: press, release, click.</summary>
        private static void Tap(Control c)
        {
            // A left press at (2, 2), which is inside every control these tests tap, with a click
            // count of one.
            MouseEventArgs m = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);
            Raise(c, "OnMouseDown", m);
            Raise(c, "OnMouseUp", m);
            Raise(c, "OnClick", m);
        }

        [Fact]
        public void Buttons_of_each_family_raise_Click_with_their_function_unless_the_panel_is_suspended()
        {
            using (Form f = ShowForm())
            {
                // The panel covers rows 0 to 100 of the form.
                SOL_MainPanel panel = new SOL_MainPanel();
                panel.Bounds = new Rectangle(0, 0, 240, 100);
                f.Controls.Add(panel);
                List<int> functions = new List<int>();
                EventHandler record = delegate (object s, EventArgs e) { functions.Add(((ROOT_Button)s).ButtonFunction); };
                ROOT_Button clear = new DALNEDOR_RectButton();
                clear.Bounds = new Rectangle(10, 10, 60, 30);
                clear.ButtonFunction = 7;
                clear.Click += record;
                panel.Controls.Add(clear);
                // Placed at y 120, below the panel's 100 rows, and added to the form itself, so
                // this button is not a child of the panel.
                ROOT_Button opaque = new SOL_O_PlainButton();
                opaque.Bounds = new Rectangle(10, 120, 60, 30);
                opaque.ButtonFunction = 9;
                opaque.Click += record;
                f.Controls.Add(opaque);
                Application.DoEvents();

                Tap(clear);
                Tap(opaque);
                // Only the button inside the panel is tapped after suspension, and it adds
                // nothing, so the list ends as 7 then 9.
                panel.Suspended = true;
                Tap(clear);
                Assert.Equal(new List<int> { 7, 9 }, functions);
            }
        }

        [Fact]
        public void MainPanel_draws_batch_lines_and_xor_lines_into_its_buffer()
        {
            using (Form f = ShowForm())
            {
                SOL_MainPanel panel = new SOL_MainPanel();
                panel.BackColor = Color.White;
                panel.Bounds = new Rectangle(0, 0, 200, 120);
                f.Controls.Add(panel);
                Application.DoEvents();
                // Clears the buffer before drawing, so every pixel the lines miss reads as the
                // white back colour.
                panel.Clear(false);
                int white = Color.White.ToArgb();

                Assert.True(panel.StartBatchDraw());
                panel.BatchLine(Color.Red, 10, 20, 60, 20);
                panel.BatchLine(Color.Red, 10, 30, 60, 80);
                // A steep line: one column across and ten rows up.
                panel.BatchLine(Color.Red, 100, 40, 101, 30);
                panel.EndBatchDraw();
                Assert.Equal(Color.Red.ToArgb(), panel.bitmap.GetPixel(10, 20).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), panel.bitmap.GetPixel(60, 20).ToArgb());
                // Lines include both end points and stop there: x 60 is red and x 61 is still
                // white.
                Assert.Equal(white, panel.bitmap.GetPixel(61, 20).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), panel.bitmap.GetPixel(60, 80).ToArgb());
                // a steep line rising to the right ends on its end points, not a column past them
                Assert.Equal(Color.Red.ToArgb(), panel.bitmap.GetPixel(100, 40).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), panel.bitmap.GetPixel(101, 30).ToArgb());
                Assert.Equal(white, panel.bitmap.GetPixel(99, 40).ToArgb());

                // The rubber band is XORed with the inverse of its colour (black gives white: white turns
                // black) and leaves no trace.
                panel.StartXorLine(100, 100, 150, 50, Color.Black, true);
                // (125, 75) is the midpoint of (100, 100)–(150, 50).
                Assert.Equal(Color.Black.ToArgb(), panel.bitmap.GetPixel(125, 75).ToArgb());
                // Moving the end to (150, 100) XORs the old line away, so its midpoint turns white
                // again. The new line is horizontal at y 100 with its midpoint at (125, 100).
                panel.UpdateXorLine(150, 100);
                Assert.Equal(white, panel.bitmap.GetPixel(125, 75).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), panel.bitmap.GetPixel(125, 100).ToArgb());
                // Ending the band removes it just as a move does, leaving the buffer white there.
                panel.EndXorLine(150, 100);
                Assert.Equal(white, panel.bitmap.GetPixel(125, 100).ToArgb());
            }
        }

        /// <summary>
        /// A modal selector whose topref and bottomref fields are set from its constructor. At 100
        /// by 40 its centring is easy to check.
        /// </summary>
        private class BandSelector : SOL_ModalSelector
        {
            public BandSelector(int top, int bottom)
            {
                topref = top;
                bottomref = bottom;
                Size = new Size(100, 40);
            }

            public override void Present(SOL_MainPanel MainPanel, Control Creator)
            {
                PresentGeneral(MainPanel, Creator);
            }
        }

        [Fact]
        public void Modal_selector_presents_centred_in_its_band_and_finishes()
        {
            using (Form f = ShowForm())
            {
                SOL_MainPanel panel = new SOL_MainPanel();
                panel.Bounds = new Rectangle(0, 0, 200, 120);
                f.Controls.Add(panel);
                BandSelector inband = new BandSelector(0, 60);
                inband.Present(panel, panel);
                BandSelector noband = new BandSelector(-1, 0);
                noband.Present(panel, panel);
                // Centred horizontally (200 − 100) / 2 = 50, and vertically in the band 0 to 60:
                // (60 − 40) / 2 = 10.
                Assert.Equal(new Point(50, 10), inband.Location);
                // With a top of −1 it is centred in the whole panel instead: (120 − 40) / 2 = 40.
                Assert.Equal(new Point(50, 40), noband.Location);
                // The selector presented last sits at index 0 of the panel's controls.
                Assert.Same(noband, panel.Controls[0]);
                Assert.True(inband.Visible);

                // Finishing both removes the selector from the panel and disposes it.
                inband.Finish();
                Assert.False(panel.Controls.Contains(inband));
                Assert.True(inband.IsDisposed);
            }
        }

        /// <summary>A real stylus tap through X (xdotool) at point p of c; pumps until done() or 5 s.</summary>
        private static void XTap(Control c, Point p, Func<bool> done)
        {
            // xdotool works in screen coordinates. --sync waits until the pointer has arrived, and
            // "click 1" is a left press and release.
            Point s = c.PointToScreen(p);
            using (Process x = Process.Start(new ProcessStartInfo("xdotool", "mousemove --sync " + s.X + " " + s.Y + " click 1") { UseShellExecute = false }))
            {
                x.WaitForExit(5000);
            }
            // The click reaches the form as an X event, so the loop keeps pumping until done()
            // holds or 5 s pass. The caller's assertion then reports a miss.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private class OkPicker : BandSelector
        {
            public SOL_O_PlainButton ok = new SOL_O_PlainButton();

            /// <summary>
            /// No band (−1, −1), so the picker is centred in the panel, with its button at (20, 10)
            /// sized 80 by 30.
            /// </summary>
            public OkPicker() : base(-1, -1)
            {
                Size = new Size(120, 60);
                ok.Bounds = new Rectangle(20, 10, 80, 30);
                Controls.Add(ok);
            }
        }

        [Fact]
        public void Picker_shown_by_the_program_hands_the_first_real_tap_to_its_button()
        {
            using (Form f = ShowForm())
            {
                SOL_MainPanel panel = new SOL_MainPanel();
                panel.Bounds = new Rectangle(0, 0, 240, 200);
                f.Controls.Add(panel);
                // Shown by the program (not by a tap), the picker holds the stylus.
                OkPicker picker = new OkPicker();
                int oks = 0;
                picker.ok.Click += delegate { oks++; };
                picker.Present(panel, panel);
                // (40, 15) is the centre of the 80 by 30 button.
                XTap(picker.ok, new Point(40, 15), delegate { return oks > 0; });
                // Exactly one Click: the tap is not lost, and it is not counted twice.
                Assert.Equal(1, oks);
            }
        }

        [Fact]
        public void List_opened_by_a_real_tap_takes_the_tap_on_an_item()
        {
            using (Form f = ShowForm())
            {
                SOL_MainPanel panel = new SOL_MainPanel();
                panel.Bounds = new Rectangle(0, 0, 240, 200);
                f.Controls.Add(panel);
                SOL_ListButton button = new SOL_ListButton();
                button.Bounds = new Rectangle(10, 10, 100, 30);
                button.Items.AddRange(new string[] { "alpha", "beta", "gamma" });
                panel.Controls.Add(button);
                string chosen = null;
                button.SelectedIndexChanged += delegate (object s, Sol_ListButtonEventArgs e) { chosen = e.NewIndex + " " + e.NewText; };
                SOL_List list = null;
                // Waits until the panel's first control is the list that the tap opened.
                XTap(button, new Point(50, 15), delegate { list = panel.Controls.Count > 0 ? panel.Controls[0] as SOL_List : null; return list != null; });
                Assert.NotNull(list);
                // The list's third child is the row for index 2, "gamma".
                Control gamma = list.Controls[2];
                XTap(gamma, new Point(gamma.Width / 2, gamma.Height / 2), delegate { return chosen != null; });
                // The event carries the new index and its text, joined here as "2 gamma".
                Assert.Equal("2 gamma", chosen);
            }
        }

        [Fact]
        public void List_button_takes_its_own_items_back_and_a_list_with_two_slots_pages_to_its_end()
        {
            SOL_ListButton button = new SOL_ListButton();
            button.Bounds = new Rectangle(10, 10, 100, 30);
            button.Items.AddRange(new string[] { "alpha", "beta" });
            // The list from the getter is extended and then assigned back. The assertion checks
            // that the button then holds all three items.
            List<string> items = button.Items;
            items.Add("gamma");
            button.Items = items;
            Assert.Equal(new[] { "alpha", "beta", "gamma" }, button.Items);

            // An owner as high as two items of 40: the list pages one item at a time.
            Panel owner = new Panel();
            owner.Size = new Size(240, 100);
            SOL_List list = null;
            // Built on a background thread and joined for at most 10 s, so a paging loop that
            // never ends fails the test instead of hanging it. The owner is 100 high and each item
            // is 40, so 100 / 40 gives 2 visible buttons.
            Thread t = new Thread(() => list = new SOL_List(new string[] { "a", "b", "c", "d" }, -1, owner, button, delegate { }, 0, 0, 320, 24, 8f, Color.Black, 40));
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(10000), "the list's paging did not end");
            Assert.Equal(2, Reflect.Field<int>(list, "visbuttons"));
            // Four items with two visible give page starts 0, 1, 2 and 3.
            Assert.Equal(new[] { 0, 1, 2, 3 }, Reflect.Field<List<int>>(list, "pagestarts"));
        }

        [Fact]
        public void Smooth_list_adds_from_any_thread_lays_out_and_reports_taps()
        {
            using (Form f = ShowForm())
            {
                PM_SmoothListbox list = new PM_SmoothListbox();
                list.Bounds = new Rectangle(0, 0, 200, 100);
                f.Controls.Add(list);
                HeaderItem header = new HeaderItem("Projects");
                SimpleItem a = new SimpleItem("a", "first");
                SimpleItem b = new SimpleItem("b", "second");
                list.AddItem(header);
                // b is added before a, so the insert at index 1 below must put a between the
                // header and b.
                list.AddItem(b);
                Thread worker = new Thread(delegate () { list.AddItem(a, 1); });
                worker.Start();
                while (!worker.Join(10)) Application.DoEvents();
                list.LayoutItems();

                Assert.Equal(new Control[] { header, a, b }, new Control[] { list.Items[0], list.Items[1], list.Items[2] });
                // Items are stacked top to bottom with no gaps, and each one is stretched to the
                // list's width of 200.
                Assert.Equal(header.Height, a.Top);
                Assert.Equal(header.Height + a.Height, b.Top);
                Assert.Equal(200, b.Width);

                List<string> taps = new List<string>();
                list.ListItemClicked += delegate (PM_SmoothListbox s, Control item, bool selected) { taps.Add(item.Text + "=" + selected); };
                // Each tap reports the item and whether it is now selected.
                Tap(a);
                Assert.Equal(1, list.SelectedIndex);
                Tap(b);
                Tap(b);
                // A second tap on the selected item deselects it and reports False, which leaves
                // SelectedIndex at −1.
                Assert.Equal(new List<string> { "a=True", "b=True", "b=False" }, taps);
                Assert.Equal(-1, list.SelectedIndex);
            }
        }

        private static PM_SpinnerBox ShownSpinner()
        {
            // Returns the first visible spinner box among the open forms, or null when none is
            // shown.
            foreach (Form f in Application.OpenForms)
            {
                if (f is PM_SpinnerBox && f.Visible) return (PM_SpinnerBox)f;
            }
            return null;
        }

        [Fact]
        public void Spinner_box_starts_updates_and_stops()
        {
            PM_SpinnerBox.Start("Loading", "projects", PM_SpinnerBox.SpinnerType.lightblue);
            PM_SpinnerBox first = ShownSpinner();
            Assert.NotNull(first);
            // A second start replaces the box.
            PM_SpinnerBox.Start("Syncing", "cloud", PM_SpinnerBox.SpinnerType.fixedmessage);
            PM_SpinnerBox second = ShownSpinner();
            // The second Start disposed the first box instead of stacking a second one on top of
            // it.
            Assert.True(first.IsDisposed);
            PM_SpinnerBox.UpdateBoxEx("Syncing 2", "cloud");
            PM_SpinnerBox.UpdateBox();
            // After the two update calls, the new text is on the shown box's title.
            Assert.Equal("Syncing 2", second.Text);
            PM_SpinnerBox.Stop();
            Assert.Null(ShownSpinner());
            Assert.True(second.IsDisposed);
        }

        [Fact]
        public void Translation_reads_a_table_file_and_falls_back_to_the_key()
        {
            string file = Path.Combine(Path.GetTempPath(), "ce013_lang.txt");
            // Each line is split at its first '='. The second line keeps "= auf" in its value, and
            // "no entry" has no '=' at all.
            File.WriteAllLines(file, new string[] { "Form_T.label1=Hallo", "_gl_Open=\u00d6ffnen = auf", "_list=Aus|3", "no entry" });
            try
            {
                AATools.ReadTRListFromFile(file);
                Assert.Equal("\u00d6ffnen = auf", AATools.GetTrText("_gl_Open"));
                // A key missing from the table comes back as itself, or as the default when one is
                // given.
                Assert.Equal("_gl_Close", AATools.GetTrText("_gl_Close"));
                Assert.Equal("Close", AATools.GetTrText("_gl_Close", "Close"));
                // The "_list" entry is split on '|' into two parts, which replace a list of the
                // same count. Asked for three, the given list comes back unchanged.
                Assert.Equal(new List<string> { "Aus", "3" }, AATools.GetTrText(new List<string> { "Off", "3" }, "_list", 2));
                Assert.Equal(new List<string> { "Off", "3", "5" }, AATools.GetTrText(new List<string> { "Off", "3", "5" }, "_list", 3));

                using (AAForm form = new AAForm())
                {
                    form.Name = "Form_T";
                    AALabel label1 = new AALabel();
                    label1.Name = "label1";
                    label1.Text = "Hello";
                    AALabel label2 = new AALabel();
                    label2.Name = "label2";
                    label2.Text = "Stays";
                    form.Controls.Add(label1);
                    form.Controls.Add(label2);
                    form.Show();
                    // Showing the form translates each control found under FormName.ControlName.
                    // label2 has no entry, so it keeps its text.
                    Assert.Equal("Hallo", label1.Text);
                    Assert.Equal("Stays", label2.Text);
                }
            }
            finally
            {
                // In finally, so the table is read again and the file removed even when an
                // assertion fails.
                AATools.ReadTRListFromFile(file + ".none");
                File.Delete(file);
            }
        }

        [Fact]
        public void Tag_cloud_writes_its_tags_and_reads_them_back()
        {
            string file = PEFolders.PE_folders.Folder_Settings + "\\tags.txt";
            // The settings folder's tags file is shared, so its bytes are kept here and written
            // back, or the file deleted, in finally.
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                TagCloudControl cloud = new TagCloudControl();
                cloud.ReadTagFile();
                // "ce013road" is added twice and "ce013tree" once, so after the round trip the
                // road tag should be drawn larger.
                cloud.AddItem("ce013road");
                cloud.AddItem("ce013road");
                cloud.AddItem("ce013tree");
                cloud.WriteTagFile();

                TagCloudControl again = new TagCloudControl();
                again.ReadTagFile();
                Dictionary<string, Label> words = new Dictionary<string, Label>();
                // The tag labels are the children of the cloud's first control, collected by their
                // text.
                foreach (Control c in again.Controls[0].Controls) words[c.Text] = (Label)c;
                Assert.True(words.ContainsKey("ce013tree"));
                Assert.True(words["ce013road"].Font.Size > words["ce013tree"].Font.Size);

                string clicked = null;
                again.clickHandler += delegate (string text, double occurrence) { clicked = text + "*" + occurrence; };
                Raise(words["ce013road"], "OnClick", EventArgs.Empty);
                // The click hands over the tag and its occurrence count, 2 from the two adds.
                Assert.Equal("ce013road*2", clicked);
            }
            finally
            {
                if (before != null) File.WriteAllBytes(file, before);
                else File.Delete(file);
            }
        }
    }
}
