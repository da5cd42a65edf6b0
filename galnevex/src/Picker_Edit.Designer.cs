using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace galnevex
{
	partial class Picker_Edit
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Sets the look shared by all tool buttons
		private void SetupToolButton(SOL_O_PlainButton button, string name, int x, int y, int tabIndex, bool withFont)
		{
			button.BackColor = Color.FromArgb(61, 61, 61);
			button.ContentAlign = HorizontalAlignment.Center;
			button.Edge_Color = Color.Gray;
			button.Edges_Horiz = true;
			button.Edges_Vert = true;
			if (withFont)
				button.Font = new Font("Tahoma", 7F, FontStyle.Regular);
			button.ForeColor = Color.White;
			button.imageMaskColor = Color.FromArgb(61, 61, 61);
			button.Location = new Point(x, y);
			button.Name = name;
			button.Size = new Size(58, 66);
			button.TabIndex = tabIndex;
			button.Click += new EventHandler(this.Button_Click);
		}

		private void InitializeComponent()
		{
			this.button4 = new SOL_O_PlainButton();
			this.button3 = new SOL_O_PlainButton();
			this.button2 = new SOL_O_PlainButton();
			this.button1 = new SOL_O_PlainButton();
			this.button8 = new SOL_O_PlainButton();
			this.button7 = new SOL_O_PlainButton();
			this.button6 = new SOL_O_PlainButton();
			this.button5 = new SOL_O_PlainButton();
			this.button12 = new SOL_O_PlainButton();
			this.button13 = new SOL_O_PlainButton();
			this.button14 = new SOL_O_PlainButton();
			this.label1 = new SOL_O_PlainButton();
			this.button15 = new SOL_O_PlainButton();
			this.SuspendLayout();
			// 
			// tool buttons
			// 
			SetupToolButton(this.button4, "Button4", 174, 28, 25, true);
			SetupToolButton(this.button3, "Button3", 116, 28, 24, true);
			SetupToolButton(this.button2, "Button2", 58, 28, 23, true);
			SetupToolButton(this.button1, "Button1", 0, 28, 22, true);
			SetupToolButton(this.button8, "Button8", 174, 94, 30, false);
			SetupToolButton(this.button7, "Button7", 116, 94, 29, true);
			SetupToolButton(this.button6, "Button6", 58, 94, 28, true);
			SetupToolButton(this.button5, "Button5", 0, 94, 27, true);
			SetupToolButton(this.button12, "Button12", 0, 94, 28, true);
			SetupToolButton(this.button13, "Button13", 174, 28, 29, true);
			SetupToolButton(this.button14, "Button14", 174, 94, 31, false);
			// 
			// label1
			// 
			this.label1.BackColor = Color.FromArgb(61, 61, 61);
			this.label1.ContentAlign = HorizontalAlignment.Right;
			this.label1.ContentMargin = ((byte)(8));
			this.label1.Edge_Color = Color.Gray;
			this.label1.Edges_Horiz = true;
			this.label1.Edges_Vert = true;
			this.label1.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			this.label1.ForeColor = Color.White;
			this.label1.imageMaskColor = Color.FromArgb(61, 61, 61);
			this.label1.Location = new Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(232, 28);
			this.label1.TabIndex = 42;
			this.label1.Text = "Edit";
			this.label1.Click += new EventHandler(this.Button_Click);
			// 
			// Button15
			// 
			SetupToolButton(this.button15, "Button15", 116, 94, 43, true);
			// 
			// Picker_Edit
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(61, 61, 61);
			this.Controls.Add(this.button15);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button12);
			this.Controls.Add(this.button13);
			this.Controls.Add(this.button14);
			this.Name = "Picker_Edit";
			this.Size = new Size(232, 160);
			this.ResumeLayout(false);
		}

		private SOL_O_PlainButton button4;
		private SOL_O_PlainButton button3;
		private SOL_O_PlainButton button2;
		private SOL_O_PlainButton button1;
		private SOL_O_PlainButton button8;
		private SOL_O_PlainButton button7;
		private SOL_O_PlainButton button6;
		private SOL_O_PlainButton button5;
		private SOL_O_PlainButton button12;
		private SOL_O_PlainButton button13;
		private SOL_O_PlainButton label1;
		private SOL_O_PlainButton button14;
		private SOL_O_PlainButton button15;
	}
}
