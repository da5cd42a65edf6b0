/*
 * Pops up a column of equal-sized round-rectangle buttons, one per caption, and reports the one
 * released over through SOL_MenuEvent. Present sizes every button to the largest caption and
 * stacks them. It then sizes and places the selector against the creating control and the panel
 * before calling the base Present; the three-argument constructor does all of this at once. A
 * release goes through OnMouseUp, which finds the child under the pointer, or under the earlier
 * press point, marks it pushed and calls ProcessClick. Subclasses override ProcessClick and set
 * repeat to keep the selector open, while a true result hides it and calls Finish.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using PflCanvas;
using System.Windows.Forms;
using System.Drawing;

namespace GalsaNor
{
	[DesignTimeVisible(false)]
	public class SOL_AutoSelector : ROOT_Selector
	{
		public delegate void SOL_MenuEventHandler(object sender, SOL_Menu_EventArgs e);

		private SOL_AutoSelector.SOL_MenuEventHandler menuEventHandler;

		/// <summary>
		/// The accessors lock on this instance, so handlers added and removed from different
		/// threads do not lose each other's changes.
		/// </summary>
		public virtual event SOL_AutoSelector.SOL_MenuEventHandler SOL_MenuEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.menuEventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.menuEventHandler -= value;
			}
		}

		/// <summary>
		/// The arguments are built even with no subscriber, in which case nothing else happens;
		/// handlers run on the calling thread before this returns.
		/// </summary>
		public virtual void SendSOL_MenuEvent(string butname, string buttext)
		{
			SOL_Menu_EventArgs args = new SOL_Menu_EventArgs(butname, buttext);
			if (this.menuEventHandler != null)
			{
				this.menuEventHandler(this, args);
			}
		}
		/// <summary>
		/// Default click action: keeps the mouse captured on the child, reports its Name and Text,
		/// and returns true, which makes OnMouseUp hide the selector and call Finish. An override
		/// returning false leaves closing to itself, as SOL_List does.
		/// </summary>
		public virtual bool ProcessClick(System.Windows.Forms.Control c, System.Windows.Forms.MouseEventArgs e)
		{
			c.Capture = true;
			this.SendSOL_MenuEvent(c.Name, c.Text);
			return true;
		}
		/// <summary>
		/// Style copied onto each button Present creates; the colour setters below store these with
		/// alpha forced to 255.
		/// </summary>
		protected System.Drawing.Color button_backcolour = System.Drawing.Color.FromArgb(236, 236, 236);
		protected System.Drawing.Color button_clearcolour = new System.Drawing.Color();
		protected bool button_sculpted = true;
		protected bool button_sculptbold;
		protected int button_sculptlen = 20;
		protected bool button_usebuffer;
		protected int button_dilution = 10;
		/// <summary>
		/// Set by a ProcessClick override to ask OnMouseUp to keep the selector open; OnMouseUp
		/// clears it before each call.
		/// </summary>
		protected bool repeat;
		/// <summary>
		/// Position of the last press inside the selector, used by OnMouseUp when the release point
		/// lies over no button; -1 until the first press.
		/// </summary>
		protected int lastMouseX = -1;
		protected int lastMouseY = -1;
		/// <summary>
		/// Captions in display order; Present makes one button per entry and names it by its index.
		/// </summary>
		protected string[] button_texts;
		private IContainer components;
		/// <summary>
		/// A single placeholder caption, so Present still has one button to lay out.
		/// </summary>
		public SOL_AutoSelector()
		{
			this.InitializeComponent();
			this.Tag = "SOL_AUTOSEL";
			this.Capture = true;
			this.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Bold);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ForeColor = System.Drawing.Color.Black;
			this.button_texts = new string[1];
			this.button_texts[0] = "Dummy";
		}
		/// <summary>
		/// Copies the captions into a new array, so later changes to the caller's array do not
		/// alter the buttons; a null array throws on Length.
		/// </summary>
		public SOL_AutoSelector(string[] buttons)
		{
			this.InitializeComponent();
			this.Tag = "SOL_AUTOSEL";
			this.Capture = true;
			this.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Bold);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ForeColor = System.Drawing.Color.Black;
			this.button_texts = new string[buttons.Length];
			int index = 0;
			string[] array = buttons;
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				this.button_texts[index++] = text;
			}
		}
        /// <summary>
        /// Like the two-argument form, then subscribes Desthandler and calls Present at once, so
        /// the selector is sized and placed from MainPanel and Creator as they are at construction.
        /// </summary>
        public SOL_AutoSelector(string[] buttons, SOL_MainPanel MainPanel, Control Creator, SOL_AutoSelector.SOL_MenuEventHandler Desthandler) {
			this.InitializeComponent();
			this.Tag = "SOL_AUTOSEL";
			this.Capture = true;
			this.menuEventHandler += new SOL_AutoSelector.SOL_MenuEventHandler(Desthandler);
			this.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Bold);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ForeColor = System.Drawing.Color.Black;
			this.button_texts = new string[buttons.Length];
			int index = 0;
			string[] array = buttons;
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				this.button_texts[index++] = text;
			}
			this.Present(MainPanel, Creator);
		}
		public System.Drawing.Color Buttons_BackColor
		{
			get
			{
				return this.button_backcolour;
			}
			set
			{
				// Rebuilds the colour from its red, green and blue parts, so any transparency is
				// dropped and the stored colour is opaque.
				this.button_backcolour = System.Drawing.Color.FromArgb(value.R, value.G, value.B);
			}
		}
		public System.Drawing.Color Buttons_ImageMaskColor
		{
			get
			{
				return this.button_clearcolour;
			}
			set
			{
				this.button_clearcolour = System.Drawing.Color.FromArgb(value.R, value.G, value.B);
			}
		}
		public bool Buttons_UseBuffer
		{
			get
			{
				return this.button_usebuffer;
			}
			set
			{
				this.button_usebuffer = value;
			}
		}
		public bool Buttons_Sculpted
		{
			get
			{
				return this.button_sculpted;
			}
			set
			{
				this.button_sculpted = value;
			}
		}
		public bool Buttons_SculptBold
		{
			get
			{
				return this.button_sculptbold;
			}
			set
			{
				this.button_sculptbold = value;
			}
		}
		public int Buttons_Dilution
		{
			get
			{
				return this.button_dilution;
			}
			set
			{
				this.button_dilution = value;
			}
		}
		public int Buttons_SculptLength
		{
			get
			{
				return this.button_sculptlen;
			}
			set
			{
				this.button_sculptlen = value;
			}
		}
        /// <summary>
        /// Button size is the widest and tallest measured caption plus one pixel for truncation,
        /// plus 8 of padding. In the unscaled case a widest caption of 50.4 by 15.2 gives 59 by 24
        /// buttons; three of them at left 4, top 4 and gap 2 sit at tops 4, 30 and 56, leaving
        /// nextTop at 82, so the selector becomes 67 wide and 84 high.
        /// </summary>
        public override void Present(SOL_MainPanel MainPanel, Control Creator) {
			int buttonWidth = 0;
			int buttonHeight = 0;
			string[] array = this.button_texts;
			for (int i = 0; i < array.Length; i++) {
				string text = array[i];
				SizeF textSize = this.measuretext(text);
				if (textSize.Width > buttonWidth) {
					buttonWidth = 1 + (int)textSize.Width;
				}
				if (textSize.Height > buttonHeight) {
					buttonHeight = 1 + (int)textSize.Height;
				}
			}
			// With valid screen multipliers every padding and spacing is rescaled; otherwise raw
			// pixel values are used.
			if (SOL_global.MultipliersValid) {
				buttonWidth += SOL_global.rescaleforscreenwidth(8);
				buttonHeight += SOL_global.rescaleforscreenheight(8);
			} else {
				buttonWidth += 8;
				buttonHeight += 8;
			}
			int left;
			int nextTop;
			int gap;
			if (SOL_global.MultipliersValid) {
				left = SOL_global.rescaleforscreenwidth(4);
				nextTop = SOL_global.rescaleforscreenheight(4);
				gap = SOL_global.rescaleforscreenheight(2);
			} else {
				left = 4;
				nextTop = 4;
				gap = 2;
			}
			int buttonNumber = 0;
			string[] captions = this.button_texts;
			for (int j = 0; j < captions.Length; j++) {
				string caption = captions[j];
				SOL_O_RoundRectButtonCol button = new SOL_O_RoundRectButtonCol();
				button.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
				button.Location = new System.Drawing.Point(left, nextTop);
				nextTop += buttonHeight + gap;
				// The name is the index as text, and it is what ProcessClick reports first, so
				// handlers receive "0", "1" and so on along with the caption.
				button.Name = buttonNumber.ToString();
				buttonNumber++;
				button.Text = caption;
				button.Font = this.Font;
				button.Sculpted = this.button_sculpted;
				button.SculptBold = this.button_sculptbold;
				button.SculptLength = this.button_sculptlen;
				button.imageMaskColor = this.button_clearcolour;
				button.BackColor = this.button_backcolour;
				button.ForeColor = this.ForeColor;
				this.Controls.Add(button);
			}
			if (SOL_global.MultipliersValid) {
				this.Width = buttonWidth + SOL_global.rescaleforscreenwidth(8);
			} else {
				this.Width = buttonWidth + 8;
			}
			this.Height = nextTop + gap;
			// Above the panel's middle the selector is pinned to the top; otherwise its bottom
			// meets the panel's bottom, as Bottom minus Top is the panel height.
			if (Creator.Top < MainPanel.Height / 2) {
				this.Top = 0;
			} else {
				this.Top = MainPanel.Bottom - MainPanel.Top - this.Height;
			}
			// Aligns with the creator's left edge unless that would cross MainPanel.Right, in
			// which case the selector is moved left to end there.
			if (Creator.Left + this.Width < MainPanel.Right) {
				this.Left = Creator.Left;
			} else {
				this.Left = MainPanel.Right - this.Width;
			}
			base.Present(MainPanel, Creator);
		}

        protected override void OnMouseDown(MouseEventArgs e) {
            lastMouseX = e.X;
            lastMouseY = e.Y;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Acts only when the base class's clicked flag is set. A release outside the selector
        /// beeps, hides and finishes. Inside, the button under the release point is used, and
        /// failing that the one under the press point, so releasing in a gap after pressing a
        /// button still counts. Bounds tests are strict, so a point exactly on a button edge misses
        /// it. Any exception is caught and ignored, and Finish runs only if finished is true at the
        /// end.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseUp(e);
            bool finished = false;
            try {
                if (this.clicked) {
                    if (e.X < 0 || e.X >= this.Width || e.Y < 0 || e.Y >= this.Height) {
                        Sounds.BeepNoise();
                        this.HideMe();
                        finished = true;
                    } else {
                        bool found = false;
                        foreach (Control control in this.Controls) {
                            // Once found is set later controls are skipped, though the loop keeps
                            // running; a disabled button still counts as found, so it neither
                            // beeps nor hides.
                            if (!found && e.X > control.Left && e.X < control.Right && e.Y > control.Top && e.Y < control.Bottom) {
                                found = true;
                                if (control.Enabled) {
                                    // Marks the hit button pushed according to its tag so it draws
                                    // pressed; controls with other tags are left unchanged.
                                    if ((string)control.Tag == "SOL_OBUTTON") {
                                        ROOT_OpaqueButton opaqueButton = (ROOT_OpaqueButton)control;
                                        opaqueButton.Pushed = true;
                                    } else {
                                        if ((string)control.Tag == "SOL_CBUTTON") {
                                            ROOT_ClearButton clearButton = (ROOT_ClearButton)control;
                                            clearButton.Pushed = true;
                                        } else {
                                            if ((string)control.Tag == "SOL_DECAL") {
                                                SOL_Decal decal = (SOL_Decal)control;
                                                decal.Pushed = true;
                                            }
                                        }
                                    }
                                    this.repeat = false;
                                    finished = this.ProcessClick(control, e);
                                    // A repeat request keeps the selector open: clicked is cleared
                                    // and the method returns without hiding or calling Finish.
                                    if (this.repeat) {
                                        this.clicked = false;
                                        return;
                                    }
                                    if (finished) {
                                        this.HideMe();
                                    }
                                }
                            }
                        }
                        if (!found) {
                            foreach (Control control2 in this.Controls) {
                                if (!found && this.lastMouseX > control2.Left && this.lastMouseX < control2.Right && this.lastMouseY > control2.Top && this.lastMouseY < control2.Bottom) {
                                    found = true;
                                    if (control2.Enabled) {
                                        if ((string)control2.Tag == "SOL_OBUTTON") {
                                            ROOT_OpaqueButton opaqueButton2 = (ROOT_OpaqueButton)control2;
                                            opaqueButton2.Pushed = true;
                                        } else {
                                            if ((string)control2.Tag == "SOL_CBUTTON") {
                                                ROOT_ClearButton clearButton2 = (ROOT_ClearButton)control2;
                                                clearButton2.Pushed = true;
                                            } else {
                                                if ((string)control2.Tag == "SOL_DECAL") {
                                                    SOL_Decal decal2 = (SOL_Decal)control2;
                                                    decal2.Pushed = true;
                                                }
                                            }
                                        }
                                        this.repeat = false;
                                        finished = this.ProcessClick(control2, e);
                                        if (this.repeat) {
                                            this.clicked = false;
                                            return;
                                        }
                                        if (!finished) {
                                            break;
                                        }
                                        this.HideMe();
                                        break;
                                    }
                                }
                            }
                        }
                        // Nothing lies under either point: the selector closes with a beep, but
                        // finished stays false, so Finish is not called.
                        if (!found) {
                            Sounds.BeepNoise();
                            this.HideMe();
                        }
                    }
                }
            } catch {
            }
            if (finished) {
                this.Finish();
            }
        }
        
        protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
        
        private void InitializeComponent() {
			this.components = new Container();
			base.AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
