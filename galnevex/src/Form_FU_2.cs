/*
 * A small modal choice form offering licence activation, viewer mode or going back. Each button's
 * click handler sets a different DialogResult (OK, Ignore or Retry). When the form is shown with
 * ShowDialog, setting DialogResult closes it, and the caller branches on the returned value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using GalsaNor;
using penmapcore.net;
using static penmapcore.net.@global;
using TagLibLight;

namespace galnevex
{
    public class Form_FU_2 : form_parent
    {
        #region "Windows Generated Code"
        //Windows Form Designer generated code
        public Form_FU_2() : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            // This runs after InitializeComponent because BI_BACK is null until that method
            // creates it.
            BI_BACK.image = ButtonIconStore.GetImageFromNameIfAvailable("#M_BACK");

        }

        private void BI_BACK_Click(object sender, EventArgs e)
        {
            // Retry marks the back choice so that the caller can tell it apart from the other two
            // buttons.
            this.DialogResult = System.Windows.Forms.DialogResult.Retry;
        }

        private void BN_Licence_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void BN_Viewer_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing)
            {
                if ((components != null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }



        private System.ComponentModel.IContainer components;
        private GalsaNor.SOL_O_RoundRectButtonCol BI_BACK;
        private GalsaNor.AALabel LL_Title;
        private GalsaNor.SOL_O_RoundRectButton BN_Licence;
        private GalsaNor.SOL_O_RoundRectButton BN_Viewer;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BI_BACK = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.LL_Title = new GalsaNor.AALabel(this.components);
            this.BN_Licence = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_Viewer = new GalsaNor.SOL_O_RoundRectButton();
            this.SuspendLayout();
            // 
            // BI_BACK
            // 
            this.BI_BACK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BI_BACK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.BI_BACK.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_BACK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BI_BACK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BI_BACK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_BACK.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.BI_BACK.Location = new System.Drawing.Point(3, 171);
            this.BI_BACK.Name = "BI_BACK";
            this.BI_BACK.Sculpted = true;
            this.BI_BACK.SculptLength = 6;
            this.BI_BACK.Size = new System.Drawing.Size(40, 40);
            this.BI_BACK.TabIndex = 36;
            this.BI_BACK.Click += new System.EventHandler(this.BI_BACK_Click);
            // 
            // LL_Title
            // 
            this.LL_Title.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LL_Title.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.LL_Title.ForeColor = System.Drawing.Color.Black;
            this.LL_Title.Location = new System.Drawing.Point(3, 0);
            this.LL_Title.Name = "LL_Title";
            this.LL_Title.Size = new System.Drawing.Size(234, 35);
            this.LL_Title.Text = "Penmap";
            this.LL_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BN_Licence
            // 
            this.BN_Licence.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BN_Licence.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Licence.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_Licence.ForeColor = System.Drawing.Color.Black;
            this.BN_Licence.Location = new System.Drawing.Point(3, 37);
            this.BN_Licence.Name = "BN_Licence";
            this.BN_Licence.Size = new System.Drawing.Size(234, 42);
            this.BN_Licence.TabIndex = 38;
            this.BN_Licence.Text = "Licence Activation";
            this.BN_Licence.Click += new System.EventHandler(this.BN_Licence_Click);
            // 
            // BN_Viewer
            // 
            this.BN_Viewer.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BN_Viewer.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Viewer.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_Viewer.ForeColor = System.Drawing.Color.Black;
            this.BN_Viewer.Location = new System.Drawing.Point(3, 121);
            this.BN_Viewer.Name = "BN_Viewer";
            this.BN_Viewer.Size = new System.Drawing.Size(234, 42);
            this.BN_Viewer.TabIndex = 39;
            this.BN_Viewer.Text = "Viewer Mode";
            this.BN_Viewer.Click += new System.EventHandler(this.BN_Viewer_Click);
            // 
            // Form_FU_2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.ClientSize = new System.Drawing.Size(240, 214);
            this.ControlBox = false;
            this.Controls.Add(this.BN_Viewer);
            this.Controls.Add(this.BN_Licence);
            this.Controls.Add(this.LL_Title);
            this.Controls.Add(this.BI_BACK);
            this.ForeColor = System.Drawing.Color.Black;
            this.MinimizeBox = false;
            this.Name = "Form_FU_2";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion

    }
}
