using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using galnevex;
using penmapcore.net;
using PEFolders;
using static Tests.Reflect;

namespace Tests.Editing
{
    /// <summary>
    /// The main window as StartUp.Main makes it, on a scratch My Penmap folder (and a lang.txt as
    /// a finished first-use wizard leaves, removed again when the test made it); picker choices go
    /// to the window's handlers, map taps to its canvas, and modal dialogs are answered by
    /// Answer's queue from a timer.
    /// </summary>
    internal class EditingRig : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "pmedit" + Guid.NewGuid().ToString("N"));
        public MainWindow Window;
        readonly string lang = PE_folders.Folder_Settings + "\\lang.txt";
        readonly bool madelang;
        readonly Timer answerer = new Timer();
        readonly List<Func<Form, bool>> answers = new List<Func<Form, bool>>();

        public EditingRig()
        {
            PE_folders.Folder_MyPenmap = Dir;
            Directory.CreateDirectory(PE_folders.Folder_Import);
            Directory.CreateDirectory(PE_folders.Folder_Settings);
            if (!File.Exists(lang))
            {
                File.WriteAllText(lang, "english.txt\r\n");
                madelang = true;
            }
            using (new FirstUse())
            {
                Window = new MainWindow(new string[0]);
            }
            Window.Show();
            // a fresh survey, whatever the last test left named
            global.intface.ClearSurvey("", false);
            foreach (Control c in All(Window))
            {
                Picker_StartUp p = c as Picker_StartUp;
                if (p != null && p.Visible)
                {
                    p.Hide();
                    p.Finish();
                }
            }
            Pump(300);
            answerer.Interval = 100;
            answerer.Tick += delegate
            {
                if (answers.Count == 0) return;
                foreach (Form f in Application.OpenForms)
                {
                    if (!f.Visible || f == Window) continue;
                    if (answers[0](f))
                    {
                        answers.RemoveAt(0);
                        break;
                    }
                }
            };
            answerer.Start();
        }

        public intaface Core
        {
            get { return global.intface; }
        }

        /// <summary>
        /// The next modal dialog that answer takes (returns true for) is answered by it.
        /// </summary>
        public void Answer(Func<Form, bool> answer)
        {
            answers.Add(answer);
        }

        /// <summary>
        /// Picks the line of a file or list chooser that contains text.
        /// </summary>
        public void AnswerList(string text)
        {
            Answer(delegate(Form f)
            {
                Form_GeneralChoose g = f as Form_GeneralChoose;
                if (g == null) return false;
                ListBox lb = Find<ListBox>(g);
                for (int i = 0; i < lb.Items.Count; i++)
                {
                    if (!lb.Items[i].ToString().Contains(text)) continue;
                    lb.SelectedIndex = i;
                    g.selection = i;
                    g.DialogResult = DialogResult.OK;
                    return true;
                }
                g.DialogResult = DialogResult.Cancel;
                return true;
            });
        }

        /// <summary>
        /// Reads the lines of the next list shown, then closes it.
        /// </summary>
        public void ReadList(List<string> into)
        {
            Answer(delegate(Form f)
            {
                Form_GeneralChoose g = f as Form_GeneralChoose;
                if (g == null) return false;
                ListBox lb = Find<ListBox>(g);
                foreach (object o in lb.Items) into.Add(o.ToString());
                g.DialogResult = DialogResult.Cancel;
                return true;
            });
        }

        public void Type(string text)
        {
            Answer(delegate(Form f)
            {
                if (!(f is form_popkeyboard)) return false;
                Find<TextBox>(f).Text = text;
                f.DialogResult = DialogResult.OK;
                return true;
            });
        }

        /// <summary>
        /// A picker's choice, as the picker hands it to the window's handler.
        /// </summary>
        public void Pick(string handler, int choice)
        {
            Call(Window, handler, null, new MultiPurposeEventArgs(true, choice));
            Pump(100);
        }

        /// <summary>
        /// A tap on the map at a survey coordinate, through the canvas's mouse handlers.
        /// </summary>
        public void Tap(double x, double y)
        {
            Point p = global.t.UserToPixelXY(x, y);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            Call(Window, "CanvasPanel_MouseDown", null, e);
            Call(Window, "CanvasPanel_MouseUp", null, e);
            Pump(100);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control kk in All(k)) yield return kk;
            }
        }

        public static T Find<T>(Control c) where T : Control
        {
            foreach (Control k in All(c))
            {
                if (k is T) return (T)k;
            }
            return null;
        }

        public void Dispose()
        {
            answerer.Stop();
            answerer.Dispose();
            EditToolsReset();
            Window.Dispose();
            StartUp.mainWindow = null;
            if (madelang) File.Delete(lang);
            PE_folders.Folder_MyPenmap = "";
            undelete.clear();
            if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
        }

        void EditToolsReset()
        {
            if (global.intface != null) global.intface.EndTool();
            global.ReplaceSectionPending = false;
            global.SplitPending = false;
        }
    }
}
