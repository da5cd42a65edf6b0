using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The number pad the keypads share: the prompt, the text being typed (the starting value is
    /// selected, so the first key replaces it), the keys 0-9, '.', '-', back and clear, OK and
    /// Cancel. The physical keyboard types into the text as well. OK ends the dialog only when
    /// Accept takes the text.
    /// </summary>
    public class form_keypadparent : AAForm
    {
        protected Label LL_Prompt = new Label();
        protected TextBox TB_Value = new TextBox();
        protected Button but_point;
        protected bool distoenabled = false;

        /// <summary>
        /// The text as typed, when OK was pressed.
        /// </summary>
        public string outputstring = "";

        protected form_keypadparent(string name, string prompt, string init, bool decimals, Point at)
        {
            dlgparts.MakeDialog(this, name, prompt, at);
            LL_Prompt.Bounds = new Rectangle(8, 6, 184, 20);
            LL_Prompt.Text = prompt;
            TB_Value.Bounds = new Rectangle(8, 28, 184, 24);
            TB_Value.TextAlign = HorizontalAlignment.Right;
            TB_Value.Text = init;
            Controls.Add(LL_Prompt);
            Controls.Add(TB_Value);
            string[] keys = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "-", "0", "." };
            for (int i = 0; i < keys.Length; i++)
            {
                Button k = dlgparts.AddButton(this, "key_" + i, keys[i], DialogResult.None, new Rectangle(8 + 62 * (i % 3), 58 + 36 * (i / 3), 60, 34));
                k.Click += new EventHandler(key_Click);
                if (keys[i] == ".") but_point = k;
            }
            but_point.Enabled = decimals;
            Button back = dlgparts.AddButton(this, "key_back", "<-", DialogResult.None, new Rectangle(8, 202, 91, 34));
            back.Click += new EventHandler(back_Click);
            Button clear = dlgparts.AddButton(this, "key_clear", "C", DialogResult.None, new Rectangle(101, 202, 91, 34));
            clear.Click += new EventHandler(clear_Click);
            int bottom = dlgparts.AddOkCancel(this, 242, 200);
            ((Button)AcceptButton).DialogResult = DialogResult.None;
            ((Button)AcceptButton).Click += new EventHandler(ok_Click);
            ClientSize = new Size(200, bottom + 8);
            TB_Value.SelectAll();
        }

        /// <summary>
        /// A digit pad keeps a Disto button for a laser distance meter; none is connected here,
        /// so the setting is only kept.
        /// </summary>
        public void SetDistoEnabled(bool enable)
        {
            distoenabled = enable;
        }

        /// <summary>
        /// Takes the typed text into the outputs; false keeps the pad open.
        /// </summary>
        protected virtual bool Accept(string text)
        {
            return true;
        }

        void key_Click(object sender, EventArgs e)
        {
            TB_Value.SelectedText = ((Button)sender).Text;
            TB_Value.Focus();
        }

        void back_Click(object sender, EventArgs e)
        {
            if (TB_Value.SelectionLength == 0 && TB_Value.SelectionStart > 0)
            {
                TB_Value.SelectionStart--;
                TB_Value.SelectionLength = 1;
            }
            TB_Value.SelectedText = "";
            TB_Value.Focus();
        }

        void clear_Click(object sender, EventArgs e)
        {
            TB_Value.Text = "";
            TB_Value.Focus();
        }

        void ok_Click(object sender, EventArgs e)
        {
            string text = TB_Value.Text.Trim();
            if (!Accept(text))
            {
                TB_Value.SelectAll();
                TB_Value.Focus();
                return;
            }
            outputstring = text;
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The number pad for a plain value; the caller parses outputstring. Integer pads have no
    /// decimal point.
    /// </summary>
    public class form_keypad7 : form_keypadparent
    {
        /// <param name="prompt">shown above the value</param>
        /// <param name="init">the starting value</param>
        /// <param name="compact">kept for the callers; no effect on this screen</param>
        public form_keypad7(string prompt, string init, Keypadtype type, bool compact)
            : base("form_keypad7", prompt, init, HasDecimals(type), Point.Empty)
        {
        }

        /// <summary>
        /// The pad for the value shown on the owner control, placed below it.
        /// </summary>
        public form_keypad7(string init, Control owner, Keypadtype type, bool compact)
            : base("form_keypad7", "", init, HasDecimals(type), owner.PointToScreen(new Point(0, owner.Height)))
        {
        }

        static bool HasDecimals(Keypadtype type)
        {
            return type != Keypadtype.integer && type != Keypadtype.integerpad && type != Keypadtype.integer64pad;
        }
    }

    /// <summary>
    /// The number pad for a distance typed in the given unit: metres, feet, or feet and inches
    /// (as 4' 6" or as decimal feet). outputinmetres holds it in metres.
    /// </summary>
    public class form_keypad7distance : form_keypadparent
    {
        distunittype unit;
        public double outputinmetres = 0.0;

        /// <param name="compact">kept for the callers; no effect on this screen</param>
        /// <param name="spare">kept for the callers; no effect on this screen</param>
        public form_keypad7distance(string prompt, string init, distunittype unit, bool compact, bool spare)
            : base("form_keypad7distance", prompt + " (" + primitives.getunitsShort(unit) + ")", init, true, Point.Empty)
        {
            this.unit = unit;
        }

        protected override bool Accept(string text)
        {
            double value = 0.0;
            if (unit == distunittype.feet_inchAr && text.Contains("'"))
            {
                string[] parts = text.Split('\'');
                double inches = 0.0;
                if (!primitives.getdouble(parts[0], ref value)) return false;
                string inch = parts[1].Replace("\"", "").Trim();
                if (inch != "" && !primitives.getdouble(inch, ref inches)) return false;
                value = (value < 0 || parts[0].Trim().StartsWith("-")) ? value - inches / 12.0 : value + inches / 12.0;
            }
            else if (!primitives.getdouble(text, ref value))
            {
                return false;
            }
            outputinmetres = (unit == distunittype.feet || unit == distunittype.feet_inchAr) ? value * 0.3048 : value;
            return true;
        }
    }

    /// <summary>
    /// The number pad for an angle typed in the given unit: decimal degrees, gon, or degrees,
    /// minutes and seconds (as 12°30'15" or as 12.3015). outputindegrees holds it in degrees.
    /// </summary>
    public class form_keypad7angle : form_keypadparent
    {
        angleunittype unit;
        public double outputindegrees = 0.0;

        /// <param name="compact">kept for the callers; no effect on this screen</param>
        public form_keypad7angle(string prompt, string init, angleunittype unit, bool compact)
            : base("form_keypad7angle", prompt, init, true, Point.Empty)
        {
            this.unit = unit;
        }

        protected override bool Accept(string text)
        {
            double value = 0.0;
            if (unit == angleunittype.dms)
            {
                bool negative = text.StartsWith("-");
                string t = text.TrimStart('-');
                double d = 0.0, m = 0.0, s = 0.0;
                if (t.Contains("°"))
                {
                    string[] parts = t.Split(new char[] { '°', '\'', '"' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 1 || !primitives.getdouble(parts[0], ref d)) return false;
                    if (parts.Length > 1 && !primitives.getdouble(parts[1], ref m)) return false;
                    if (parts.Length > 2 && !primitives.getdouble(parts[2], ref s)) return false;
                }
                else
                {
                    // DDD.MMSS: the first two decimals are minutes, the rest seconds.
                    int dot = t.IndexOf('.');
                    string whole = (dot < 0) ? t : t.Substring(0, dot);
                    string frac = (dot < 0) ? "" : (t.Substring(dot + 1) + "0000").Substring(0, Math.Max(4, t.Length - dot - 1));
                    if (!primitives.getdouble(whole, ref d)) return false;
                    if (frac != "")
                    {
                        if (!primitives.getdouble(frac.Substring(0, 2), ref m)) return false;
                        if (!primitives.getdouble(frac.Substring(2, 2) + "." + frac.Substring(4) + "0", ref s)) return false;
                    }
                }
                if (m >= 60 || s >= 60) return false;
                value = d + m / 60.0 + s / 3600.0;
                if (negative) value = -value;
            }
            else
            {
                if (!primitives.getdouble(text, ref value)) return false;
                if (unit == angleunittype.MGON) value = value * 360.0 / 400.0;
            }
            outputindegrees = value;
            return true;
        }
    }
}
