using System;

namespace galnevex {
    public class Picker_Properties : Picker_BasicParent {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GalsaNor.SOL_O_RoundRectButton BN_Display;
        private GalsaNor.SOL_O_RoundRectButton BN_App;
        private GalsaNor.SOL_O_RoundRectButton BN_Gen;
        private GalsaNor.SOL_Decal Decal_Lock;
        private GalsaNor.AALabel LL_Title;
        private GalsaNor.AALabel LL_Lock;
        private GalsaNor.SOL_O_RoundRectButton BN_Licence;
        private GalsaNor.SOL_O_RoundRectButton BN_Tol;
        private GalsaNor.SOL_O_RoundRectButtonCol BI_Close;
        private GalsaNor.SOL_O_RoundRectButton BN_oldprop;
        private GalsaNor.SOL_O_RoundRectButton BN_oldtollim;
        private GalsaNor.SOL_O_RoundRectButton BN_oldprop2;
        private GalsaNor.SOL_O_RoundRectButton BN_secret;
        private GalsaNor.SOL_O_RoundRectButton BN_Search;
        private GalsaNor.SOL_O_RoundRectButton BN_Default;
        private int secretclick = 0;
        private int triggerclick = 10;


        public Picker_Properties()
            : base() {
            InitializeComponent();
        }

        public Picker_Properties(PickerBasic_EventHandler Desthandler, int topRef, int bottomRef)
            : base(Desthandler, topRef, bottomRef) {
            InitializeComponent();
            BI_Close.image = penmapcore.net.@global.ButtonIconStore.GetImageFromNameIfAvailable("#M_OK");
        }

        protected override bool AdditionalManualTranslation() {
            try {
                if (BN_App == null) { return true; }
                BN_App.Text = GalsaNor.AATools.GetTrText("_P_app");
                BN_Display.Text = GalsaNor.AATools.GetTrText("_P_display");
                BN_Gen.Text = GalsaNor.AATools.GetTrText("_P_general");
                BN_Licence.Text = GalsaNor.AATools.GetTrText("_P_licence");
                BN_Tol.Text = GalsaNor.AATools.GetTrText("_P_Tols");
                LL_Title.Text = GalsaNor.AATools.GetTrText("$_aa_Properties");
            }
            catch { }
            return true;
        }

        private void but_main_Click(object sender, EventArgs e) {
            ProcessButtonClick(sender, e);
            return;
        }

        // Easter Egg secret
        private void secret() {
            secretclick++;
            if ((secretclick > triggerclick) && (secretclick < 100)) {
                secretclick = 100;
                this.BN_oldprop.Show();
                this.BN_oldprop2.Show();
                this.BN_oldtollim.Show();
                this.BN_secret.Show();
            }
        }

        private void Picker_Properties_Click(object sender, EventArgs e) {
            secret();
            return;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.BN_Display = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_App = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_Gen = new GalsaNor.SOL_O_RoundRectButton();
            this.Decal_Lock = new GalsaNor.SOL_Decal();
            this.LL_Title = new GalsaNor.AALabel(this.components);
            this.LL_Lock = new GalsaNor.AALabel(this.components);
            this.BN_Licence = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_Tol = new GalsaNor.SOL_O_RoundRectButton();
            this.BI_Close = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.BN_oldprop = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_oldtollim = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_oldprop2 = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_secret = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_Search = new GalsaNor.SOL_O_RoundRectButton();
            this.BN_Default = new GalsaNor.SOL_O_RoundRectButton();
            this.SuspendLayout();
            // 
            // BN_Display
            // 
            this.BN_Display.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Display.ButtonFunction = 1;
            this.BN_Display.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_Display.ForeColor = System.Drawing.Color.Black;
            this.BN_Display.Location = new System.Drawing.Point(6, 26);
            this.BN_Display.Name = "BN_Display";
            this.BN_Display.SculptBold = true;
            this.BN_Display.Sculpted = true;
            this.BN_Display.SculptLength = 16;
            this.BN_Display.ShowFocus = false;
            this.BN_Display.Size = new System.Drawing.Size(210, 34);
            this.BN_Display.TabIndex = 0;
            this.BN_Display.Text = "Display";
            this.BN_Display.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_App
            // 
            this.BN_App.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_App.ButtonFunction = 2;
            this.BN_App.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_App.ForeColor = System.Drawing.Color.Black;
            this.BN_App.Location = new System.Drawing.Point(6, 64);
            this.BN_App.Name = "BN_App";
            this.BN_App.SculptBold = true;
            this.BN_App.Sculpted = true;
            this.BN_App.SculptLength = 16;
            this.BN_App.ShowFocus = false;
            this.BN_App.Size = new System.Drawing.Size(102, 34);
            this.BN_App.TabIndex = 1;
            this.BN_App.Text = "Application";
            this.BN_App.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_Gen
            // 
            this.BN_Gen.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Gen.ButtonFunction = 3;
            this.BN_Gen.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_Gen.ForeColor = System.Drawing.Color.Black;
            this.BN_Gen.Location = new System.Drawing.Point(114, 64);
            this.BN_Gen.Name = "BN_Gen";
            this.BN_Gen.SculptBold = true;
            this.BN_Gen.Sculpted = true;
            this.BN_Gen.SculptLength = 16;
            this.BN_Gen.ShowFocus = false;
            this.BN_Gen.Size = new System.Drawing.Size(102, 34);
            this.BN_Gen.TabIndex = 2;
            this.BN_Gen.Text = "General";
            this.BN_Gen.Click += new System.EventHandler(this.but_main_Click);
            // 
            // Decal_Lock
            // 
            this.Decal_Lock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.Decal_Lock.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.Decal_Lock.Location = new System.Drawing.Point(6, 138);
            this.Decal_Lock.Name = "Decal_Lock";
            this.Decal_Lock.Size = new System.Drawing.Size(34, 34);
            this.Decal_Lock.TabIndex = 3;
            this.Decal_Lock.Visible = false;
            // 
            // LL_Title
            // 
            this.LL_Title.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.LL_Title.ForeColor = System.Drawing.Color.Black;
            this.LL_Title.Location = new System.Drawing.Point(3, 1);
            this.LL_Title.Name = "LL_Title";
            this.LL_Title.Size = new System.Drawing.Size(216, 24);
            this.LL_Title.Text = "Properties";
            this.LL_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LL_Lock
            // 
            this.LL_Lock.ForeColor = System.Drawing.Color.Black;
            this.LL_Lock.Location = new System.Drawing.Point(42, 138);
            this.LL_Lock.Name = "LL_Lock";
            this.LL_Lock.Size = new System.Drawing.Size(177, 34);
            this.LL_Lock.Text = "Click the lock to prevent further changes";
            this.LL_Lock.Visible = false;
            // 
            // BN_Licence
            // 
            this.BN_Licence.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Licence.ButtonFunction = 4;
            this.BN_Licence.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_Licence.ForeColor = System.Drawing.Color.Black;
            this.BN_Licence.Location = new System.Drawing.Point(6, 102);
            this.BN_Licence.Name = "BN_Licence";
            this.BN_Licence.SculptBold = true;
            this.BN_Licence.Sculpted = true;
            this.BN_Licence.SculptLength = 16;
            this.BN_Licence.ShowFocus = false;
            this.BN_Licence.Size = new System.Drawing.Size(102, 34);
            this.BN_Licence.TabIndex = 13;
            this.BN_Licence.Text = "Licence";
            this.BN_Licence.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_Tol
            // 
            this.BN_Tol.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Tol.ButtonFunction = 5;
            this.BN_Tol.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_Tol.ForeColor = System.Drawing.Color.Black;
            this.BN_Tol.Location = new System.Drawing.Point(114, 102);
            this.BN_Tol.Name = "BN_Tol";
            this.BN_Tol.SculptBold = true;
            this.BN_Tol.Sculpted = true;
            this.BN_Tol.SculptLength = 16;
            this.BN_Tol.ShowFocus = false;
            this.BN_Tol.Size = new System.Drawing.Size(102, 34);
            this.BN_Tol.TabIndex = 14;
            this.BN_Tol.Text = "Tolerances";
            this.BN_Tol.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BI_Close
            // 
            this.BI_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BI_Close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.BI_Close.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_Close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BI_Close.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BI_Close.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_Close.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.BI_Close.Location = new System.Drawing.Point(177, 173);
            this.BI_Close.Name = "BI_Close";
            this.BI_Close.Size = new System.Drawing.Size(40, 40);
            this.BI_Close.TabIndex = 53;
            this.BI_Close.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_oldprop
            // 
            this.BN_oldprop.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_oldprop.ButtonFunction = 10;
            this.BN_oldprop.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BN_oldprop.ForeColor = System.Drawing.Color.Black;
            this.BN_oldprop.Location = new System.Drawing.Point(6, 176);
            this.BN_oldprop.Name = "BN_oldprop";
            this.BN_oldprop.SculptBold = true;
            this.BN_oldprop.Sculpted = true;
            this.BN_oldprop.SculptLength = 16;
            this.BN_oldprop.ShowFocus = false;
            this.BN_oldprop.Size = new System.Drawing.Size(38, 34);
            this.BN_oldprop.TabIndex = 56;
            this.BN_oldprop.Text = "P1";
            this.BN_oldprop.Visible = false;
            this.BN_oldprop.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_oldtollim
            // 
            this.BN_oldtollim.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_oldtollim.ButtonFunction = 12;
            this.BN_oldtollim.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BN_oldtollim.ForeColor = System.Drawing.Color.Black;
            this.BN_oldtollim.Location = new System.Drawing.Point(88, 176);
            this.BN_oldtollim.Name = "BN_oldtollim";
            this.BN_oldtollim.SculptBold = true;
            this.BN_oldtollim.Sculpted = true;
            this.BN_oldtollim.SculptLength = 16;
            this.BN_oldtollim.ShowFocus = false;
            this.BN_oldtollim.Size = new System.Drawing.Size(38, 34);
            this.BN_oldtollim.TabIndex = 57;
            this.BN_oldtollim.Text = "TL";
            this.BN_oldtollim.Visible = false;
            this.BN_oldtollim.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_oldprop2
            // 
            this.BN_oldprop2.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_oldprop2.ButtonFunction = 11;
            this.BN_oldprop2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BN_oldprop2.ForeColor = System.Drawing.Color.Black;
            this.BN_oldprop2.Location = new System.Drawing.Point(47, 176);
            this.BN_oldprop2.Name = "BN_oldprop2";
            this.BN_oldprop2.SculptBold = true;
            this.BN_oldprop2.Sculpted = true;
            this.BN_oldprop2.SculptLength = 16;
            this.BN_oldprop2.ShowFocus = false;
            this.BN_oldprop2.Size = new System.Drawing.Size(38, 34);
            this.BN_oldprop2.TabIndex = 60;
            this.BN_oldprop2.Text = "P2";
            this.BN_oldprop2.Visible = false;
            this.BN_oldprop2.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_secret
            // 
            this.BN_secret.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_secret.ButtonFunction = 13;
            this.BN_secret.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BN_secret.ForeColor = System.Drawing.Color.Black;
            this.BN_secret.Location = new System.Drawing.Point(129, 176);
            this.BN_secret.Name = "BN_secret";
            this.BN_secret.SculptBold = true;
            this.BN_secret.Sculpted = true;
            this.BN_secret.SculptLength = 16;
            this.BN_secret.ShowFocus = false;
            this.BN_secret.Size = new System.Drawing.Size(38, 34);
            this.BN_secret.TabIndex = 63;
            this.BN_secret.Text = "S";
            this.BN_secret.Visible = false;
            this.BN_secret.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_Search
            // 
            this.BN_Search.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Search.ButtonFunction = 6;
            this.BN_Search.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_Search.ForeColor = System.Drawing.Color.Black;
            this.BN_Search.Location = new System.Drawing.Point(6, 140);
            this.BN_Search.Name = "BN_Search";
            this.BN_Search.SculptBold = true;
            this.BN_Search.Sculpted = true;
            this.BN_Search.SculptLength = 16;
            this.BN_Search.ShowFocus = false;
            this.BN_Search.Size = new System.Drawing.Size(102, 34);
            this.BN_Search.TabIndex = 66;
            this.BN_Search.Text = "Search";
            this.BN_Search.Click += new System.EventHandler(this.but_main_Click);
            // 
            // BN_Default
            // 
            this.BN_Default.BackColor = System.Drawing.Color.Gainsboro;
            this.BN_Default.ButtonFunction = 7;
            this.BN_Default.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BN_Default.ForeColor = System.Drawing.Color.Black;
            this.BN_Default.Location = new System.Drawing.Point(114, 140);
            this.BN_Default.Name = "BN_Default";
            this.BN_Default.SculptBold = true;
            this.BN_Default.Sculpted = true;
            this.BN_Default.SculptLength = 16;
            this.BN_Default.ShowFocus = false;
            this.BN_Default.Size = new System.Drawing.Size(102, 34);
            this.BN_Default.TabIndex = 66;
            this.BN_Default.Text = "Defaults";
            this.BN_Default.Click += new System.EventHandler(this.but_main_Click);
            // 
            // Picker_Properties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(155)))), ((int)(((byte)(188)))));
            this.Controls.Add(this.BN_Default);
            this.Controls.Add(this.BN_Search);
            this.Controls.Add(this.BN_secret);
            this.Controls.Add(this.BN_oldprop2);
            this.Controls.Add(this.BN_oldtollim);
            this.Controls.Add(this.BN_oldprop);
            this.Controls.Add(this.BI_Close);
            this.Controls.Add(this.BN_Tol);
            this.Controls.Add(this.BN_Licence);
            this.Controls.Add(this.LL_Lock);
            this.Controls.Add(this.LL_Title);
            this.Controls.Add(this.Decal_Lock);
            this.Controls.Add(this.BN_Gen);
            this.Controls.Add(this.BN_App);
            this.Controls.Add(this.BN_Display);
            this.Name = "Picker_Properties";
            this.Size = new System.Drawing.Size(222, 216);
            this.Click += new System.EventHandler(this.Picker_Properties_Click);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
