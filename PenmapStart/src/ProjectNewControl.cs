/*
 * Shows a tile with a fixed image and a translated caption; clicking either one asks the main form
 * to start a new project unless the starter is in edit mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using penmapcore.net;
using GalsaNor;
using PenmapApp;

namespace PenmapStart
{
    public class ProjectNewControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox picture;
        private Label LL_New;

        public ProjectNewControl()
        {
            InitializeComponent();
            // Replaces the designer's default caption with the translated text.
            LL_New.Text = AATools.GetTrText("Form_NewProject");
        }
        public ProjectNewControl(int tilemargin)
        {
            InitializeComponent();
            // Overrides the designer size of 110 by 110 with the tile size derived from the
            // margin.
            this.Size = StarterConfig.GetTileSize( tilemargin);
            LL_New.Text = AATools.GetTrText("Form_NewProject");
        }
        
        private void PenmapNewProject_Click(object sender, EventArgs e)
        {
            // In edit mode a click only plays a beep and sends no signal.
            if (StarterConfig.EditMode)
            {
                Sounds.PlayBeep(oursounds.ading);
                return;
            }
            StarterConfig.MainForm.SendGeneralSignalPlus(this, GeneralSignalPlus.CreateProject, null);
        }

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
            this.picture = new System.Windows.Forms.PictureBox();
            this.LL_New = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // picture
            // 
            this.picture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picture.Image = global::Launchpad.Properties.Resources.New;
            this.picture.Location = new System.Drawing.Point(0, 0);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(110, 110);
            this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picture.Click += new System.EventHandler(this.PenmapNewProject_Click);
            // 
            // LL_New
            // 
            this.LL_New.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LL_New.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LL_New.ForeColor = System.Drawing.Color.White;
            this.LL_New.Location = new System.Drawing.Point(5, 76);
            this.LL_New.Name = "LL_New";
            this.LL_New.Size = new System.Drawing.Size(100, 24);
            this.LL_New.Text = "New Project";
            this.LL_New.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LL_New.Click += new System.EventHandler(this.PenmapNewProject_Click);
            // 
            // ProjectNewControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.Controls.Add(this.LL_New);
            this.Controls.Add(this.picture);
            this.Name = "ProjectNewControl";
            this.Size = new System.Drawing.Size(110, 110);
            this.ResumeLayout(false);
        }
    }
}
