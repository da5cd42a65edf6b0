using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace galnevex
{
	/// <summary>
	/// Pieces the plain forms and pickers of this part are built from: a fixed dialog, labelled
	/// rows, OK/Cancel and a column of picker buttons.
	/// </summary>
	internal static class FormParts
	{
		public const int Width = 240;

		/// <summary>
		/// A fixed dialog centred on the screen, with the translated title.
		/// </summary>
		public static void MakeDialog(Form f, string name, string titlekey, string title)
		{
			f.Name = name;
			f.Text = AATools.GetTrText(titlekey, title);
			f.FormBorderStyle = FormBorderStyle.FixedDialog;
			f.MinimizeBox = false;
			f.MaximizeBox = false;
			f.ShowInTaskbar = false;
			f.StartPosition = FormStartPosition.CenterScreen;
			f.BackColor = Color.FromArgb(128, 155, 188);
			f.Font = new Font("Tahoma", 9F, FontStyle.Regular);
		}

		/// <summary>
		/// A button that ends the form with the given result (None: the caller's handler decides).
		/// </summary>
		public static Button AddButton(Control parent, string name, string text, DialogResult result, Rectangle bounds)
		{
			Button b = new Button();
			b.Name = name;
			b.Text = text;
			b.DialogResult = result;
			b.Bounds = bounds;
			b.BackColor = Color.Gainsboro;
			parent.Controls.Add(b);
			return b;
		}

		/// <summary>
		/// A label across the form at y, as high as h; returns its bottom edge.
		/// </summary>
		public static int AddText(Control parent, string name, string text, int y, int h)
		{
			AALabel l = new AALabel();
			l.Name = name;
			l.Text = text;
			l.Bounds = new Rectangle(4, y, Width - 8, h);
			parent.Controls.Add(l);
			return y + h + 2;
		}

		/// <summary>
		/// A caption on the left and the control on the right at y; returns the row's bottom.
		/// </summary>
		public static int AddRow(Control parent, string caption, Control c, int y)
		{
			AALabel l = new AALabel();
			l.Text = caption;
			l.Bounds = new Rectangle(4, y + 3, 110, 20);
			parent.Controls.Add(l);
			c.Bounds = new Rectangle(116, y, Width - 120, 24);
			parent.Controls.Add(c);
			return y + 28;
		}

		/// <summary>
		/// Next (OK) and Back or Cancel side by side at y; sets the form's size below them.
		/// </summary>
		public static void AddOkCancel(Form f, int y, string cancelkey, string canceltext, DialogResult cancelresult)
		{
			int w = (Width - 12) / 2;
			f.AcceptButton = AddButton(f, "but_ok", AATools.GetTrText("_gl_OK", "OK"), DialogResult.OK, new Rectangle(Width - 4 - w, y, w, 30));
			Button c = AddButton(f, "but_cancel", AATools.GetTrText(cancelkey, canceltext), cancelresult, new Rectangle(4, y, w, 30));
			if (cancelresult == DialogResult.Cancel) f.CancelButton = c;
			f.ClientSize = new Size(Width, y + 34);
		}

		/// <summary>
		/// A page of the first-use wizard as Form_FU_0 and Form_FU_2 lay it out (240 x 214): the
		/// title, a text under it, Back (Retry) at the bottom left and Next (OK, or the page's own
		/// handler with nextresult None) at the bottom right. Gives the y below the
		/// text, where the page's own controls go.
		/// </summary>
		public static int MakeFUPage(Form f, string name, string textkey, string text, out SOL_O_RoundRectButtonCol back, out SOL_O_RoundRectButtonCol next, DialogResult nextresult = DialogResult.OK)
		{
			f.SuspendLayout();
			f.Name = name;
			f.AutoScaleDimensions = new SizeF(96F, 96F);
			f.AutoScaleMode = AutoScaleMode.Dpi;
			f.BackColor = Color.FromArgb(128, 155, 188);
			f.ForeColor = Color.Black;
			f.ClientSize = new Size(240, 214);
			f.ControlBox = false;
			f.MinimizeBox = false;
			f.TopMost = true;
			f.StartPosition = FormStartPosition.CenterScreen;

			AALabel title = new AALabel();
			title.Name = "LL_Title";
			title.Font = new Font("Tahoma", 16F, FontStyle.Bold);
			title.Bounds = new Rectangle(3, 0, 234, 35);
			title.Text = "Penmap";
			title.TextAlign = ContentAlignment.TopCenter;
			f.Controls.Add(title);

			AALabel l = new AALabel();
			l.Name = "LL_Text";
			l.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			l.Bounds = new Rectangle(3, 37, 234, 44);
			l.Text = AATools.GetTrText(textkey, text);
			f.Controls.Add(l);

			back = FUButton(f, "BI_BACK", "#M_BACK", 3, DialogResult.Retry);
			next = FUButton(f, "BI_NEXT", "#M_MORE", 197, nextresult);
			f.ResumeLayout(false);
			return 83;
		}

		static SOL_O_RoundRectButtonCol FUButton(Form f, string name, string icon, int x, DialogResult result)
		{
			SOL_O_RoundRectButtonCol b = new SOL_O_RoundRectButtonCol();
			b.Name = name;
			b.Anchor = AnchorStyles.Bottom;
			b.BackColor = Color.FromArgb(180, 180, 180);
			b.BorderColour = Color.FromArgb(61, 61, 61);
			b.ContentAlign = HorizontalAlignment.Center;
			b.imageMaskColor = Color.FromArgb(165, 165, 165);
			b.Sculpted = true;
			b.SculptLength = 6;
			b.Bounds = new Rectangle(x, 171, 40, 40);
			b.image = penmapcore.net.global.ButtonIconStore.GetImageFromNameIfAvailable(icon);
			if (result != DialogResult.None) b.Click += delegate { f.DialogResult = result; };
			f.Controls.Add(b);
			return b;
		}

		/// <summary>
		/// A read-only box of lines at y, as high as h, for text the user may copy.
		/// </summary>
		public static TextBox AddLines(Control parent, string name, int y, int h)
		{
			TextBox t = new TextBox();
			t.Name = name;
			t.Multiline = true;
			t.ReadOnly = true;
			t.ScrollBars = ScrollBars.Vertical;
			t.Bounds = new Rectangle(3, y, 234, h);
			parent.Controls.Add(t);
			return t;
		}

		/// <summary>
		/// A picker's title and its buttons, one under the other; each button carries its
		/// function number, which the picker's handler sends on. Sizes the picker to fit.
		/// </summary>
		public static void AddPickerButtons(Control picker, string name, string title, string[] texts, int[] funcs, EventHandler click)
		{
			picker.SuspendLayout();
			picker.Name = name;
			picker.BackColor = Color.FromArgb(128, 155, 188);
			int y = AddText(picker, "LL_Title", title, 3, 22);
			for (int i = 0; i < texts.Length; i++)
			{
				SOL_O_RoundRectButton b = new SOL_O_RoundRectButton();
				b.Name = "but_" + funcs[i].ToString();
				b.Text = texts[i];
				b.ButtonFunction = funcs[i];
				b.BackColor = Color.Gainsboro;
				b.ForeColor = Color.Black;
				b.Font = new Font("Tahoma", 11F, FontStyle.Regular);
				b.Sculpted = true;
				b.SculptLength = 16;
				b.ShowFocus = false;
				b.Bounds = new Rectangle(3, y, 216, 34);
				b.Click += click;
				picker.Controls.Add(b);
				y += 38;
			}
			picker.Size = new Size(222, y + 2);
			picker.ResumeLayout(false);
		}
	}
}
