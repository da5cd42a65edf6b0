using System;
using System.Windows.Forms;
using System.Drawing;
using PMWDwrap;
using Blasts;
using TagLib;
using penmapcore.net;
using penmapcore.net.survey;
using MaPolPoint = penmapcore.net.polypoint;
using PMcntrlsLib = DalroRo;
using GalneVex;

namespace galnevex
{
    partial class Picker_Logo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.but_exitpenmap = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.but_about = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.but_newproj = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.but_close = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.decal_logo = new GalsaNor.SOL_Decal();
            this.but_loadsurvey = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.label1 = new GalsaNor.AALabel(this.components);
            this.label_ver = new GalsaNor.AALabel(this.components);
            this.but_openrecent = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.but_exit2 = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.SuspendLayout();
            // 
            // but_exitpenmap
            // 
            this.but_exitpenmap.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.but_exitpenmap.BackColor = System.Drawing.Color.Gainsboro;
            this.but_exitpenmap.BorderColour = System.Drawing.Color.Black;
            this.but_exitpenmap.ButtonFunction = 4;
            this.but_exitpenmap.ButtonID = 0;
            this.but_exitpenmap.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_exitpenmap.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_exitpenmap.ForeColor = System.Drawing.Color.Black;
            this.but_exitpenmap.Location = new System.Drawing.Point(11, 123);
            this.but_exitpenmap.Name = "but_exitpenmap";
            this.but_exitpenmap.SculptBold = true;
            this.but_exitpenmap.Sculpted = true;
            this.but_exitpenmap.SculptLength = 14;
            this.but_exitpenmap.Size = new System.Drawing.Size(200, 28);
            this.but_exitpenmap.TabIndex = 21;
            this.but_exitpenmap.Text = "Exit Penmap";
            this.but_exitpenmap.Click += new System.EventHandler(this.but_main_Click);
            // 
            // but_about
            // 
            this.but_about.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.but_about.BackColor = System.Drawing.Color.Gainsboro;
            this.but_about.BorderColour = System.Drawing.Color.Black;
            this.but_about.ButtonFunction = 3;
            this.but_about.ButtonID = 0;
            this.but_about.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_about.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_about.ForeColor = System.Drawing.Color.Black;
            this.but_about.Location = new System.Drawing.Point(11, 93);
            this.but_about.Name = "but_about";
            this.but_about.SculptBold = true;
            this.but_about.Sculpted = true;
            this.but_about.SculptLength = 14;
            this.but_about.Size = new System.Drawing.Size(200, 28);
            this.but_about.TabIndex = 20;
            this.but_about.Text = "About Penmap";
            this.but_about.Click += new System.EventHandler(this.but_main_Click);
            // 
            // but_newproj
            // 
            this.but_newproj.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.but_newproj.BackColor = System.Drawing.Color.Gainsboro;
            this.but_newproj.BorderColour = System.Drawing.Color.Black;
            this.but_newproj.ButtonFunction = 1;
            this.but_newproj.ButtonID = 0;
            this.but_newproj.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_newproj.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_newproj.ForeColor = System.Drawing.Color.Black;
            this.but_newproj.Location = new System.Drawing.Point(11, 3);
            this.but_newproj.Name = "but_newproj";
            this.but_newproj.SculptBold = true;
            this.but_newproj.Sculpted = true;
            this.but_newproj.SculptLength = 14;
            this.but_newproj.Size = new System.Drawing.Size(200, 28);
            this.but_newproj.TabIndex = 18;
            this.but_newproj.Text = "New Project";
            this.but_newproj.Click += new System.EventHandler(this.but_main_Click);
            // 
            // but_close
            // 
            this.but_close.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.but_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.but_close.BorderColour = System.Drawing.Color.White;
            this.but_close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_close.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_close.ForeColor = System.Drawing.Color.White;
            this.but_close.Location = new System.Drawing.Point(143, 168);
            this.but_close.Name = "but_close";
            this.but_close.Sculpted = true;
            this.but_close.SculptLength = 14;
            this.but_close.Size = new System.Drawing.Size(68, 32);
            this.but_close.TabIndex = 23;
            this.but_close.Text = "Close";
            this.but_close.Click += new System.EventHandler(this.but_main_Click);
            // 
            // decal_logo
            // 
            this.decal_logo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.decal_logo.imageMaskColor = System.Drawing.Color.Transparent;
            this.decal_logo.Location = new System.Drawing.Point(6, 160);
            this.decal_logo.Name = "decal_logo";
            this.decal_logo.Size = new System.Drawing.Size(48, 48);
            this.decal_logo.TabIndex = 25;
            this.decal_logo.Click += new System.EventHandler(this.decal_logo_Click);
            // 
            // but_loadsurvey
            // 
            this.but_loadsurvey.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.but_loadsurvey.BackColor = System.Drawing.Color.Gainsboro;
            this.but_loadsurvey.BorderColour = System.Drawing.Color.Black;
            this.but_loadsurvey.ButtonFunction = 2;
            this.but_loadsurvey.ButtonID = 0;
            this.but_loadsurvey.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_loadsurvey.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_loadsurvey.ForeColor = System.Drawing.Color.Black;
            this.but_loadsurvey.Location = new System.Drawing.Point(11, 63);
            this.but_loadsurvey.Name = "but_loadsurvey";
            this.but_loadsurvey.SculptBold = true;
            this.but_loadsurvey.Sculpted = true;
            this.but_loadsurvey.SculptLength = 14;
            this.but_loadsurvey.Size = new System.Drawing.Size(200, 28);
            this.but_loadsurvey.TabIndex = 19;
            this.but_loadsurvey.Text = "Load Project";
            this.but_loadsurvey.Click += new System.EventHandler(this.but_main_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(53, 160);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 24);
            this.label1.Text = "Penmap";
            // 
            // label_ver
            // 
            this.label_ver.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label_ver.ForeColor = System.Drawing.Color.Black;
            this.label_ver.Location = new System.Drawing.Point(53, 188);
            this.label_ver.Name = "label_ver";
            this.label_ver.Size = new System.Drawing.Size(90, 20);
            this.label_ver.Text = "Ver. 7.0.0.0";
            // 
            // but_openrecent
            // 
            this.but_openrecent.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.but_openrecent.BackColor = System.Drawing.Color.Gainsboro;
            this.but_openrecent.BorderColour = System.Drawing.Color.Black;
            this.but_openrecent.ButtonFunction = 5;
            this.but_openrecent.ButtonID = 0;
            this.but_openrecent.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_openrecent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_openrecent.ForeColor = System.Drawing.Color.Black;
            this.but_openrecent.Location = new System.Drawing.Point(11, 33);
            this.but_openrecent.Name = "but_openrecent";
            this.but_openrecent.SculptBold = true;
            this.but_openrecent.Sculpted = true;
            this.but_openrecent.SculptLength = 14;
            this.but_openrecent.Size = new System.Drawing.Size(200, 28);
            this.but_openrecent.TabIndex = 26;
            this.but_openrecent.Text = "Open Recent";
            this.but_openrecent.Click += new System.EventHandler(this.but_main_Click);
            // 
            // but_exit2
            // 
            this.but_exit2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.but_exit2.BackColor = System.Drawing.Color.Gainsboro;
            this.but_exit2.BorderColour = System.Drawing.Color.Black;
            this.but_exit2.ButtonFunction = 6;
            this.but_exit2.ButtonID = 0;
            this.but_exit2.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_exit2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_exit2.ForeColor = System.Drawing.Color.Black;
            this.but_exit2.Location = new System.Drawing.Point(58, 180);
            this.but_exit2.Name = "but_exit2";
            this.but_exit2.SculptBold = true;
            this.but_exit2.Sculpted = true;
            this.but_exit2.SculptLength = 14;
            this.but_exit2.Size = new System.Drawing.Size(86, 32);
            this.but_exit2.TabIndex = 30;
            this.but_exit2.Text = "Exit";
            this.but_exit2.Visible = false;
            this.but_exit2.Click += new System.EventHandler(this.but_main_Click);
            // 
            // Picker_Logo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.Controls.Add(this.but_exit2);
            this.Controls.Add(this.but_openrecent);
            this.Controls.Add(this.label_ver);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.decal_logo);
            this.Controls.Add(this.but_close);
            this.Controls.Add(this.but_exitpenmap);
            this.Controls.Add(this.but_about);
            this.Controls.Add(this.but_loadsurvey);
            this.Controls.Add(this.but_newproj);
            this.Name = "Picker_Logo";
            this.Size = new System.Drawing.Size(222, 216);
            this.ResumeLayout(false);
        }

        #endregion

        private GalsaNor.SOL_O_RoundRectButtonCol but_exitpenmap;
        private GalsaNor.SOL_O_RoundRectButtonCol but_about;
        private GalsaNor.SOL_O_RoundRectButtonCol but_newproj;
        private GalsaNor.SOL_O_RoundRectButtonCol but_close;
        private GalsaNor.SOL_Decal decal_logo;
        private GalsaNor.SOL_O_RoundRectButtonCol but_loadsurvey;
        private GalsaNor.AALabel label1;
        private GalsaNor.AALabel label_ver;
        private GalsaNor.SOL_O_RoundRectButtonCol but_openrecent;
        private GalsaNor.SOL_O_RoundRectButtonCol but_exit2;
    }
}
