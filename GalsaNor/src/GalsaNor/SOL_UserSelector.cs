/*
 * A popup selector that places itself inside the main panel next to the control that opened it. It
 * routes its own mouse-up clicks to the child control under the pointer. It takes mouse capture at
 * construction, so releases outside its bounds still reach OnMouseUp and close it through Finish.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	/// Summary description for SOL_UserSelector.
	/// </summary>
	[DesignTimeVisible(false)]
	public class SOL_UserSelector : ROOT_Selector
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox dummytext;

		public SOL_UserSelector()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Capture = true;
			Tag     = "SOL_USERSEL";
		}

		public override void Present(SOL_MainPanel MainPanel, Control Creator)
		{
			// Opens at the top when the creator lies in the upper half of the panel, otherwise
			// flush with the bottom, since Bottom minus Top is the panel height. A 600-high panel
			// puts a 100-high selector at 500.
			if (Creator.Top < (MainPanel.Height / 2))
				this.Top = 0;
			else this.Top = MainPanel.Bottom - MainPanel.Top - this.Height;

			// Aligns with the creator's left edge unless that would pass the panel's right edge,
			// in which case it is pinned to the right.
			if ((Creator.Left + this.Width) < MainPanel.Right)
				this.Left = Creator.Left;
			else this.Left = MainPanel.Right - this.Width;

			base.Present(MainPanel, Creator);
		}

		/// <summary>
		///  Handle Mouse Events
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			try
			{
				if (!clicked)
					return;

				base.OnMouseUp(e);

				if ((e.X < 0) || (e.X >= this.Width) || ((e.Y < 0) || (e.Y >= this.Height)))
				{
					Sounds.BeepNoise();
					Finish();
					return;
				}

				foreach (Control chld in Controls)
				{
					// Only the first enabled child whose interior strictly contains the point gets
					// a synthesized down/up at child-relative coordinates; any exception is
					// swallowed by the outer catch.
					if ((e.X > chld.Left) && (e.X < chld.Right) && (e.Y > chld.Top) && (e.Y < chld.Bottom) && chld.Enabled)
					{
						chld.Capture = true;

						Tools tools  = new Tools();
						tools.SendMouseDownUp(chld.Handle, e.X - chld.Left, e.Y - chld.Top);
						return;
					}
				}
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.dummytext = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// dummytext
			// 
			this.dummytext.Location = new System.Drawing.Point(-50, -50);
			this.dummytext.Name = "dummytext";
			this.dummytext.Size = new System.Drawing.Size(40, 21);
			this.dummytext.TabIndex = 2;
			this.dummytext.Text = "AAAAA";
			// 
			// SOL_UserSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.dummytext);
			this.ForeColor = System.Drawing.Color.Transparent;
			this.Name = "SOL_UserSelector";
			this.ResumeLayout(false);

		}
	}
}
