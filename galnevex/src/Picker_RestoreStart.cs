/*
 * Shows a panel warning that the previous session's survey may not have been saved, and offers up
 * to two named backups plus a "Do not load backup" choice. All three buttons share one click
 * handler that passes the click to ProcessButtonClick from Picker_BasicParent, and each button
 * carries its own ButtonFunction value (1, 2 and 3). Clicking the "Backup(s) available." label
 * saves a screenshot instead.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using GalsaNor;

namespace galnevex
{
    /// <summary>
    /// Picker offering to restore a backup of the previous session
    /// </summary>
    public class Picker_RestoreStart : Picker_BasicParent
    {
        private GalsaNor.SOL_O_RoundRectButton but_restore0;
        private GalsaNor.SOL_O_RoundRectButton but_restore1;
        private GalsaNor.SOL_O_RoundRectButton but_norestore;
        private GalsaNor.AALabel label1;
        private ClickLabel clickLabel1;
        private System.ComponentModel.IContainer components;

        public Picker_RestoreStart()
        {
            // Required for Windows Form Designer support.
            //
            InitializeComponent();
        }
        /// <summary>
        /// InitializeComponent creates the buttons, so it must run before their texts are set here;
        /// Desthandler and the two reference values go to the base class.
        /// </summary>
        public Picker_RestoreStart(PickerBasic_EventHandler Desthandler, Int32 topRef, Int32 bottomRef, string name0, string name1)
            : base(Desthandler, topRef, bottomRef)
        {
            InitializeComponent();
            this.but_restore0.Text = name0;
            // The second backup is optional: a null or empty name1 leaves but_restore1 disabled
            // and without text.
            if (name1 != null)
            {
                if (name1 != "")
                {
                    this.but_restore1.Text = name1;
                }
                else { this.but_restore1.Enabled = false; }
            }
            else { this.but_restore1.Enabled = false; }
        }
        

        
        private void but_main_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(sender, e); 
        }

        private void clickLabel1_Click(object sender, EventArgs e)
        {
            Tools toolz = new Tools();
            // The rectangle spans the whole primary screen from its top-left corner, so the entire
            // display is captured to one fixed bitmap path.
            Rectangle movingRect = new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            toolz.ScreenCapture(@"\My Documents\CapZ.bmp", IntPtr.Zero, movingRect);
        }



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.but_restore0 = new GalsaNor.SOL_O_RoundRectButton();
            this.but_restore1 = new GalsaNor.SOL_O_RoundRectButton();
            this.but_norestore = new GalsaNor.SOL_O_RoundRectButton();
            this.label1 = new GalsaNor.AALabel();
            this.clickLabel1 = new ClickLabel();
            this.SuspendLayout();
            // 
            // but_restore0
            // 
            this.but_restore0.BackColor = System.Drawing.Color.Gainsboro;
            this.but_restore0.ButtonFunction = 1;
            this.but_restore0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_restore0.ForeColor = System.Drawing.Color.Black;
            this.but_restore0.Location = new System.Drawing.Point(3, 90);
            this.but_restore0.Name = "but_restore0";
            this.but_restore0.SculptBold = true;
            this.but_restore0.Sculpted = true;
            this.but_restore0.SculptLength = 16;
            this.but_restore0.ShowFocus = false;
            this.but_restore0.Size = new System.Drawing.Size(216, 36);
            this.but_restore0.TabIndex = 0;
            this.but_restore0.Click += new System.EventHandler(this.but_main_Click);
            // 
            // but_restore1
            // 
            this.but_restore1.BackColor = System.Drawing.Color.Gainsboro;
            this.but_restore1.ButtonFunction = 2;
            this.but_restore1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_restore1.ForeColor = System.Drawing.Color.Black;
            this.but_restore1.Location = new System.Drawing.Point(3, 131);
            this.but_restore1.Name = "but_restore1";
            this.but_restore1.SculptBold = true;
            this.but_restore1.Sculpted = true;
            this.but_restore1.SculptLength = 16;
            this.but_restore1.ShowFocus = false;
            this.but_restore1.Size = new System.Drawing.Size(216, 36);
            this.but_restore1.TabIndex = 1;
            this.but_restore1.Click += new System.EventHandler(this.but_main_Click);
            // 
            // but_norestore
            // 
            this.but_norestore.BackColor = System.Drawing.Color.Gainsboro;
            this.but_norestore.ButtonFunction = 3;
            this.but_norestore.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.but_norestore.ForeColor = System.Drawing.Color.Black;
            this.but_norestore.Location = new System.Drawing.Point(3, 172);
            this.but_norestore.Name = "but_norestore";
            this.but_norestore.SculptBold = true;
            this.but_norestore.Sculpted = true;
            this.but_norestore.SculptLength = 16;
            this.but_norestore.ShowFocus = false;
            this.but_norestore.Size = new System.Drawing.Size(216, 36);
            this.but_norestore.TabIndex = 2;
            this.but_norestore.Text = "Do not load backup";
            this.but_norestore.Click += new System.EventHandler(this.but_main_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 56);
            this.label1.Text = "The survey from the previous session may not have been saved correctly. ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // clickLabel1
            // 
            this.clickLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.clickLabel1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.clickLabel1.ForeColor = System.Drawing.Color.Black;
            this.clickLabel1.Location = new System.Drawing.Point(3, 60);
            this.clickLabel1.Name = "clickLabel1";
            this.clickLabel1.Size = new System.Drawing.Size(216, 29);
            this.clickLabel1.TabIndex = 3;
            this.clickLabel1.Text = "Backup(s) available.";
            this.clickLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clickLabel1.Click += new System.EventHandler(this.clickLabel1_Click);
            // 
            // Picker_RestoreStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.Controls.Add(this.clickLabel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.but_norestore);
            this.Controls.Add(this.but_restore1);
            this.Controls.Add(this.but_restore0);
            this.Name = "Picker_RestoreStart";
            this.Size = new System.Drawing.Size(222, 216);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
