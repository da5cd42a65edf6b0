namespace PenmapStart
{
    partial class ProjectPanelItem
    {
        private System.ComponentModel.IContainer components = null;
        private DalroRo.PM_FlowLayoutPanel flowLayout;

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
            this.flowLayout = new DalroRo.PM_FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayout
            // 
            this.flowLayout.BackColor = System.Drawing.Color.FromArgb(146, 146, 146);
            this.flowLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayout.Location = new System.Drawing.Point(0, 0);
            this.flowLayout.Name = "flowLayout";
            this.flowLayout.Size = new System.Drawing.Size(240, 240);
            this.flowLayout.TileMargin = 4;
            // 
            // ProjectPanelItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(146, 146, 146);
            this.Controls.Add(this.flowLayout);
            this.Name = "ProjectPanelItem";
            this.Size = new System.Drawing.Size(240, 240);
            this.Resize += new System.EventHandler(this.ProjectPanelItem_Resize);
            this.ResumeLayout(false);
        }
    }
}
