namespace PenmapStart
{
    partial class ProjectSyncControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.Label message;
        private System.Windows.Forms.PictureBox status;
        private System.Windows.Forms.ProgressBar progress;
        private System.Windows.Forms.Panel panel;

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
            this.title = new System.Windows.Forms.Label();
            this.status = new System.Windows.Forms.PictureBox();
            this.progress = new System.Windows.Forms.ProgressBar();
            this.message = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // title
            // 
            this.title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.title.BackColor = System.Drawing.Color.White;
            this.title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.title.ForeColor = System.Drawing.Color.Black;
            this.title.Location = new System.Drawing.Point(10, 5);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(200, 30);
            this.title.Text = "<title>";
            this.title.Click += new System.EventHandler(this.ProjectSyncControl_Click);
            // 
            // status
            // 
            this.status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.status.BackColor = System.Drawing.Color.White;
            this.status.Location = new System.Drawing.Point(168, 5);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(62, 62);
            this.status.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.status.Click += new System.EventHandler(this.ProjectSyncControl_Click);
            // 
            // progress
            // 
            this.progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progress.Location = new System.Drawing.Point(0, 54);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(230, 16);
            this.progress.Visible = false;
            // 
            // message
            // 
            this.message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.message.BackColor = System.Drawing.Color.White;
            this.message.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.message.ForeColor = System.Drawing.Color.Black;
            this.message.Location = new System.Drawing.Point(10, 34);
            this.message.Name = "message";
            this.message.Size = new System.Drawing.Size(200, 32);
            this.message.Text = "<message>";
            this.message.Click += new System.EventHandler(this.ProjectSyncControl_Click);
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Controls.Add(this.progress);
            this.panel.Controls.Add(this.status);
            this.panel.Controls.Add(this.message);
            this.panel.Controls.Add(this.title);
            this.panel.Location = new System.Drawing.Point(5, 5);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(230, 70);
            this.panel.Click += new System.EventHandler(this.ProjectSyncControl_Click);
            // 
            // ProjectSyncControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.Controls.Add(this.panel);
            this.Name = "ProjectSyncControl";
            this.Size = new System.Drawing.Size(240, 80);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
