/*
 * Designer layout for the spinner box: a borderless, topmost, dark 240x80 form with the picture at
 * left and two white labels to its right.
 */
using System.Drawing;
using System.Windows.Forms;
//
namespace DalroRo
{
  public partial class PM_SpinnerBox : Form
  {
    private System.ComponentModel.IContainer components;
    private PM_AnimateCtl pictureBox1;
    private Label labelMessage;
    private Label labelSubMessage;

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelMessage = new Label();
      this.labelSubMessage = new Label();
      this.pictureBox1 = new PM_AnimateCtl();
      this.SuspendLayout();
      // 
      // labelMessage
      // 
      this.labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.labelMessage.Font = new Font("Tahoma", 12F, FontStyle.Bold);
      this.labelMessage.ForeColor = Color.White;
      this.labelMessage.Location = new Point(78, 8);
      this.labelMessage.Name = "labelMessage";
      this.labelMessage.Size = new Size(150, 30);
      this.labelMessage.Text = "Message";
      // 
      // labelSubMessage
      // 
      this.labelSubMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.labelSubMessage.Font = new Font("Tahoma", 10F, FontStyle.Regular);
      this.labelSubMessage.ForeColor = Color.White;
      this.labelSubMessage.Location = new Point(78, 42);
      this.labelSubMessage.Name = "labelSubMessage";
      this.labelSubMessage.Size = new Size(150, 30);
      this.labelSubMessage.Text = "SubMessage";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.pictureBox1.Location = new Point(8, 8);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new Size(64, 64);
      this.pictureBox1.TabIndex = 2;
      // 
      // PM_SpinnerBox
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = Color.FromArgb(61, 61, 61);
      this.ClientSize = new Size(240, 80);
      this.Controls.Add(this.labelSubMessage);
      this.Controls.Add(this.labelMessage);
      this.Controls.Add(this.pictureBox1);
      this.FormBorderStyle = FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PM_SpinnerBox";
      this.TopMost = true;
      this.ResumeLayout(false);
    }
  }
}
