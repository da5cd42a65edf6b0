using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
  public partial class Form_Template
  {
    private System.ComponentModel.IContainer components;
    private MainMenu mainMenu1;
    private AALabel label_lay;
    private MenuItem menuItem1;
    private MenuItem menuItem2;
    private SOL_ListButton butlist_lay;
    private SOL_ListButton butlist_sym;
    private AALabel label_sym;
    private SOL_ListButton butlist_gis;
    private AALabel label_gis;
    private SOL_ListButton butlist_code;
    private AALabel label_code;
    private TextBoxPop textBox_name;
    private AALabel label1;
    private SOL_ListButton butlist_points;
    private SOL_ListButton butlist_lines;
    private AALabel label_points;
    private AALabel label_lines;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.mainMenu1 = new MainMenu();
      this.menuItem1 = new MenuItem();
      this.menuItem2 = new MenuItem();
      this.label_lay = new AALabel(this.components);
      this.butlist_lay = new SOL_ListButton(this.components);
      this.butlist_sym = new SOL_ListButton(this.components);
      this.label_sym = new AALabel(this.components);
      this.butlist_gis = new SOL_ListButton(this.components);
      this.label_gis = new AALabel(this.components);
      this.butlist_code = new SOL_ListButton(this.components);
      this.label_code = new AALabel(this.components);
      this.textBox_name = new TextBoxPop(this.components);
      this.label1 = new AALabel(this.components);
      this.butlist_points = new SOL_ListButton(this.components);
      this.butlist_lines = new SOL_ListButton(this.components);
      this.label_points = new AALabel(this.components);
      this.label_lines = new AALabel(this.components);
      this.SuspendLayout();
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.Add(this.menuItem1);
      this.mainMenu1.MenuItems.Add(this.menuItem2);
      // 
      // menuItem1
      // 
      this.menuItem1.Text = "OK";
      this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
      // 
      // menuItem2
      // 
      this.menuItem2.Text = "Cancel";
      this.menuItem2.Click += new EventHandler(this.menuItem2_Click);
      // 
      // label_lay
      // 
      this.label_lay.Font = new Font("Tahoma", 10F, FontStyle.Regular);
      this.label_lay.Location = new Point(1, 36);
      this.label_lay.Name = "label_lay";
      this.label_lay.Size = new Size(55, 18);
      this.label_lay.Text = "Layers:";
      this.label_lay.TextAlign = ContentAlignment.TopRight;
      // 
      // butlist_lay
      // 
      this.butlist_lay.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.butlist_lay.BackColor = Color.Gainsboro;
      this.butlist_lay.ContentAlign = HorizontalAlignment.Center;
      this.butlist_lay.Font = new Font("Tahoma", 12F, FontStyle.Regular);
      this.butlist_lay.ForeColor = Color.Black;
      this.butlist_lay.Location = new Point(58, 36);
      this.butlist_lay.MinimumItemHeight = 26;
      this.butlist_lay.Name = "butlist_lay";
      this.butlist_lay.SculptBold = true;
      this.butlist_lay.Sculpted = true;
      this.butlist_lay.SculptLength = 12;
      this.butlist_lay.Size = new Size(178, 26);
      this.butlist_lay.TabIndex = 1;
      // 
      // butlist_sym
      // 
      this.butlist_sym.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.butlist_sym.BackColor = Color.Gainsboro;
      this.butlist_sym.ContentAlign = HorizontalAlignment.Center;
      this.butlist_sym.Font = new Font("Tahoma", 12F, FontStyle.Regular);
      this.butlist_sym.ForeColor = Color.Black;
      this.butlist_sym.Location = new Point(58, 66);
      this.butlist_sym.MinimumItemHeight = 26;
      this.butlist_sym.Name = "butlist_sym";
      this.butlist_sym.SculptBold = true;
      this.butlist_sym.Sculpted = true;
      this.butlist_sym.SculptLength = 12;
      this.butlist_sym.Size = new Size(178, 26);
      this.butlist_sym.TabIndex = 3;
      // 
      // label_sym
      // 
      this.label_sym.Font = new Font("Tahoma", 10F, FontStyle.Regular);
      this.label_sym.Location = new Point(1, 68);
      this.label_sym.Name = "label_sym";
      this.label_sym.Size = new Size(55, 18);
      this.label_sym.Text = "Symbols:";
      this.label_sym.TextAlign = ContentAlignment.TopRight;
      // 
      // butlist_gis
      // 
      this.butlist_gis.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.butlist_gis.BackColor = Color.Gainsboro;
      this.butlist_gis.ContentAlign = HorizontalAlignment.Center;
      this.butlist_gis.Font = new Font("Tahoma", 12F, FontStyle.Regular);
      this.butlist_gis.ForeColor = Color.Black;
      this.butlist_gis.Location = new Point(58, 96);
      this.butlist_gis.MinimumItemHeight = 26;
      this.butlist_gis.Name = "butlist_gis";
      this.butlist_gis.SculptBold = true;
      this.butlist_gis.Sculpted = true;
      this.butlist_gis.SculptLength = 12;
      this.butlist_gis.Size = new Size(178, 26);
      this.butlist_gis.TabIndex = 6;
      // 
      // label_gis
      // 
      this.label_gis.Font = new Font("Tahoma", 10F, FontStyle.Regular);
      this.label_gis.Location = new Point(1, 100);
      this.label_gis.Name = "label_gis";
      this.label_gis.Size = new Size(55, 18);
      this.label_gis.Text = "GIS:";
      this.label_gis.TextAlign = ContentAlignment.TopRight;
      // 
      // butlist_code
      // 
      this.butlist_code.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.butlist_code.BackColor = Color.Gainsboro;
      this.butlist_code.ContentAlign = HorizontalAlignment.Center;
      this.butlist_code.Font = new Font("Tahoma", 12F, FontStyle.Regular);
      this.butlist_code.ForeColor = Color.Black;
      this.butlist_code.Location = new Point(58, 126);
      this.butlist_code.MinimumItemHeight = 26;
      this.butlist_code.Name = "butlist_code";
      this.butlist_code.SculptBold = true;
      this.butlist_code.Sculpted = true;
      this.butlist_code.SculptLength = 12;
      this.butlist_code.Size = new Size(178, 26);
      this.butlist_code.TabIndex = 9;
      // 
      // label_code
      // 
      this.label_code.Font = new Font("Tahoma", 10F, FontStyle.Regular);
      this.label_code.Location = new Point(1, 132);
      this.label_code.Name = "label_code";
      this.label_code.Size = new Size(55, 18);
      this.label_code.Text = "Coding:";
      this.label_code.TextAlign = ContentAlignment.TopRight;
      // 
      // textBox_name
      // 
      this.textBox_name.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.textBox_name.Font = new Font("Tahoma", 12F, FontStyle.Regular);
      this.textBox_name.Location = new Point(58, 4);
      this.textBox_name.Name = "textBox_name";
      this.textBox_name.poptitle = "Template name";
      this.textBox_name.Size = new Size(178, 28);
      this.textBox_name.TabIndex = 14;
      // 
      // label1
      // 
      this.label1.Font = new Font("Tahoma", 10F, FontStyle.Regular);
      this.label1.Location = new Point(1, 4);
      this.label1.Name = "label1";
      this.label1.Size = new Size(55, 18);
      this.label1.Text = "Name:";
      this.label1.TextAlign = ContentAlignment.TopRight;
      // 
      // butlist_points
      // 
      this.butlist_points.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.butlist_points.BackColor = Color.Gainsboro;
      this.butlist_points.ButtonFunction = 0;
      this.butlist_points.ButtonID = -1;
      this.butlist_points.ClickInterval = 200;
      this.butlist_points.ContentAlign = HorizontalAlignment.Center;
      this.butlist_points.ContentMargin = 3;
      this.butlist_points.Font = new Font("Tahoma", 12F, FontStyle.Regular);
      this.butlist_points.ForeColor = Color.Black;
      this.butlist_points.imageMaskColor = Color.FromArgb(0, 0, 0);
      this.butlist_points.Location = new Point(1, 156);
      this.butlist_points.MinimumItemHeight = 38;
      this.butlist_points.Name = "butlist_points";
      this.butlist_points.NoSelText = "";
      this.butlist_points.Pushed = false;
      this.butlist_points.RespondGroupChange = true;
      this.butlist_points.SculptBold = true;
      this.butlist_points.Sculpted = true;
      this.butlist_points.SculptLength = 12;
      this.butlist_points.SelectedIndex = -1;
      this.butlist_points.ShowFocus = false;
      this.butlist_points.Size = new Size(116, 26);
      this.butlist_points.TabIndex = 88;
      this.butlist_points.Tag = "SOL_OBUTTON";
      this.butlist_points.TextCentre = false;
      // 
      // butlist_lines
      // 
      this.butlist_lines.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.butlist_lines.BackColor = Color.Gainsboro;
      this.butlist_lines.ButtonFunction = 0;
      this.butlist_lines.ButtonID = -1;
      this.butlist_lines.ClickInterval = 200;
      this.butlist_lines.ContentAlign = HorizontalAlignment.Center;
      this.butlist_lines.ContentMargin = 3;
      this.butlist_lines.Font = new Font("Tahoma", 12F, FontStyle.Regular);
      this.butlist_lines.ForeColor = Color.Black;
      this.butlist_lines.imageMaskColor = Color.FromArgb(0, 0, 0);
      this.butlist_lines.Location = new Point(120, 156);
      this.butlist_lines.MinimumItemHeight = 38;
      this.butlist_lines.Name = "butlist_lines";
      this.butlist_lines.NoSelText = "";
      this.butlist_lines.Pushed = false;
      this.butlist_lines.RespondGroupChange = true;
      this.butlist_lines.SculptBold = true;
      this.butlist_lines.Sculpted = true;
      this.butlist_lines.SculptLength = 12;
      this.butlist_lines.SelectedIndex = -1;
      this.butlist_lines.ShowFocus = false;
      this.butlist_lines.Size = new Size(116, 26);
      this.butlist_lines.TabIndex = 89;
      this.butlist_lines.Tag = "SOL_OBUTTON";
      this.butlist_lines.TextCentre = false;
      // 
      // label_points
      // 
      this.label_points.Location = new Point(1, 148);
      this.label_points.Name = "label_points";
      this.label_points.Size = new Size(55, 18);
      this.label_points.Text = "Points:";
      this.label_points.TextAlign = ContentAlignment.TopRight;
      this.label_points.Visible = false;
      // 
      // label_lines
      // 
      this.label_lines.Location = new Point(1, 166);
      this.label_lines.Name = "label_lines";
      this.label_lines.Size = new Size(55, 18);
      this.label_lines.Text = "Lines:";
      this.label_lines.TextAlign = ContentAlignment.TopRight;
      this.label_lines.Visible = false;
      // 
      // Form_Template
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.BackColor = Color.FromArgb(128, 155, 188);
      this.ClientSize = new Size(240, 188);
      this.ControlBox = false;
      this.Controls.Add(this.butlist_points);
      this.Controls.Add(this.label_lines);
      this.Controls.Add(this.label_points);
      this.Controls.Add(this.butlist_lines);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.textBox_name);
      this.Controls.Add(this.butlist_code);
      this.Controls.Add(this.label_code);
      this.Controls.Add(this.butlist_gis);
      this.Controls.Add(this.label_gis);
      this.Controls.Add(this.butlist_sym);
      this.Controls.Add(this.label_sym);
      this.Controls.Add(this.butlist_lay);
      this.Controls.Add(this.label_lay);
      this.Menu = this.mainMenu1;
      this.MinimizeBox = false;
      this.Name = "Form_Template";
      this.Text = "Template";
      this.ResumeLayout(false);
    }
  }
}
