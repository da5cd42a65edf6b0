using GalsaNor;


namespace GalsaNor
{
    partial class ROOT_Button
    {
        System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Size = new System.Drawing.Size(10, 10);

            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ROOT_Button_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ROOT_Button_MouseDown);
            this.Resize += new System.EventHandler(this.ROOT_Button_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ROOT_Button_MouseUp);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
