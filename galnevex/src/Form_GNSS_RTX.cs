/*
 * Shows a dialog where the user picks whether RTX corrections come by satellite or by internet,
 * and enters a subscription unlock code while a GNSS unit is running. The constructor copies the
 * incoming parameters into Params, builds the controls and shows the current subscription date. OK
 * writes the radio choice back into Params and closes with DialogResult.OK, so the caller reads
 * Params afterwards. Install sends the trimmed code to the running unit, refreshes the date label
 * on success, then stops the GPS so it must be restarted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
    /// <summary>
    /// 
    /// 20200609
    /// dlg correct for no device
    ///	
    /// </summary>	
    public class Form_GNSS_RTX : AAForm
    {
        /// <summary>
        /// Working copy that starts as "unset"/nok and is overwritten from the event arguments;
        /// only BI_OK_Click changes it after that.
        /// </summary>
        public GPS_CorrCombined_params Params = new GPS_CorrCombined_params("unset", gpscorrmode.nok);
        private intaface intface;
        private buttonIconStore BIS;
        /// <summary>
        /// Set only by the parameterized constructor; it decides whether the subscription panel and
        /// Install button stay visible.
        /// </summary>
        private bool DeviceRunning;

        /// <summary>
        /// Builds the controls without CommonInit, so no texts are translated, no subscription is
        /// shown and intface stays unset.
        /// </summary>
        public Form_GNSS_RTX()
        {
            InitializeComponent();
            BT_Install.Enabled = false;
        }

        public Form_GNSS_RTX(intaface iface, WantRTXParameterEventArgs e, bool deviceRunning)
        {
            Params.CopyFrom(e.parameters);
            DeviceRunning = deviceRunning;
            CommonInit(iface, e);
            // With no running device only the mode choice and OK/Cancel remain, since an unlock
            // code cannot be sent.
            if (!DeviceRunning)
            {
                panelSubscription.Hide();
                BT_Install.Hide();
            }
        }

        public void CommonInit(intaface iface, WantRTXParameterEventArgs e)
        {
            intface = iface;
            Params.CopyFrom(e.parameters);
            // Must run before any control property below is set, because the control fields are
            // created here.
            InitializeComponent();
            BIS = global.ButtonIconStore;

            BI_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
            menuItem_OK.Text = AATools.GetTrText("_gl_Accept");
            BI_Cancel.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
            menuItem_cancel.Text = AATools.GetTrText("_gl_Cancel");

            // Overrides the designer's 240x240 client size.
            Size = new Size(240, 188);
            LL_Title.Text = "RTX " + AATools.GetTrText("_messx110");
            LL_RTXMode.Text = AATools.GetTrText("_RTX_mode");
            radioButtonSatellite.Text = AATools.GetTrText("_RTX_satellite");
            radioButtonInternet.Text = AATools.GetTrText("_RTX_internet");
            BT_Install.Text = AATools.GetTrText("_gu_INSTALL");
            BT_Install.Enabled = false;

            // UseInternal true maps to the satellite button and false to internet, the same
            // mapping BI_OK_Click writes back.
            if (Params.RTX.UseInternal)
            {
                radioButtonSatellite.Checked = true;
            }
            else
            {
                radioButtonInternet.Checked = true;
            }

            DisplaySubscription(e.subscription);
        }

        private void BI_OK_Click(object sender, EventArgs e)
        {
            if (radioButtonSatellite.Checked)
            {
                // Both flags get the same value so the two copies in Params agree.
                this.Params.UseInternal = Params.RTX.UseInternal = true;
            }
            else
            {
                this.Params.UseInternal = Params.RTX.UseInternal = false;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void BI_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void BT_Install_Click(object sender, EventArgs e)
        {
            // A missing or stopped unit gets the same failure text as a rejected code.
            if(intface.gpsunit != null && intface.gpsunit.Running)
            {
                string ok = TB_Code.Text.Trim();
                DateTime subscription;
                // On success the unit returns the new subscription date through the out parameter.
                if (intface.gpsunit.SendSubscriptionUnlockCode(ok, out subscription))
                {
                    DisplaySubscription(subscription);
                    // need to restart
                    intface.gpsunit.StopGPS();
                    intface.messx_SimpleWarning(AATools.GetTrText("_S9_restart") + " GNSS", AATools.GetTrText("_RTX_Subcription"));
                }
                else
                {
                    LL_SubsDetail.Text = AATools.GetTrText("_messx180");
                }
            }
            else
            {
                LL_SubsDetail.Text = AATools.GetTrText("_messx180");
            }            
        }

        /// <summary>
        /// DateTime.MinValue means no subscription is known; otherwise the date is compared with
        /// now, so a date from yesterday shows as expired and one from tomorrow as valid until that
        /// date.
        /// </summary>
        private void DisplaySubscription(DateTime subscription)
        {
            TB_Code.Enabled = true;
            if (subscription == DateTime.MinValue)
            {
                LL_SubsDetail.Text = AATools.GetTrText("_Notavail");
            }
            else if (subscription < DateTime.Now)
            {
                LL_SubsDetail.Text = AATools.GetTrText("_gl_Expired") + ": " + subscription.ToShortDateString();
            }
            else
            {
                LL_SubsDetail.Text = AATools.GetTrText("$_validuntil") + ": " + subscription.ToShortDateString();
            }
        }

        private void TB_Code_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only input such as "  " keeps Install disabled.
            if(TB_Code.Text.Trim().Length > 0)
            {
                BT_Install.Enabled = true;
            }
            else
            {
                BT_Install.Enabled = false;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both radio buttons sit directly on the form, so checking one clears the other; the menu
        /// items call the same handlers as the round buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LL_Subscription = new GalsaNor.AALabel(this.components);
            this.LL_Code = new GalsaNor.AALabel(this.components);
            this.LL_Title = new GalsaNor.AALabel(this.components);
            this.BI_OK = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.BI_Cancel = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.panelSubscription = new System.Windows.Forms.Panel();
            this.BT_Install = new GalsaNor.SOL_O_RoundRectButton();
            this.TB_Code = new penmapcore.net.TextBoxPop(this.components);
            this.LL_SubsDetail = new GalsaNor.AALabel(this.components);
            this.LL_RTXMode = new GalsaNor.AALabel(this.components);
            this.radioButtonSatellite = new System.Windows.Forms.RadioButton();
            this.radioButtonInternet = new System.Windows.Forms.RadioButton();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem_cancel = new System.Windows.Forms.MenuItem();
            this.menuItem_OK = new System.Windows.Forms.MenuItem();
            this.panelSubscription.SuspendLayout();
            this.SuspendLayout();
            // 
            // LL_Subscription
            // 
            this.LL_Subscription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular);
            this.LL_Subscription.ForeColor = System.Drawing.Color.Black;
            this.LL_Subscription.Location = new System.Drawing.Point(1, 4);
            this.LL_Subscription.Name = "LL_Subscription";
            this.LL_Subscription.Size = new System.Drawing.Size(232, 16);
            this.LL_Subscription.Text = "Subscription";
            // 
            // LL_Code
            // 
            this.LL_Code.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular);
            this.LL_Code.ForeColor = System.Drawing.Color.Black;
            this.LL_Code.Location = new System.Drawing.Point(1, 54);
            this.LL_Code.Name = "LL_Code";
            this.LL_Code.Size = new System.Drawing.Size(232, 16);
            this.LL_Code.Text = "Subscription code";
            // 
            // LL_Title
            // 
            this.LL_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LL_Title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LL_Title.ForeColor = System.Drawing.Color.Black;
            this.LL_Title.Location = new System.Drawing.Point(4, 0);
            this.LL_Title.Name = "LL_Title";
            this.LL_Title.Size = new System.Drawing.Size(232, 20);
            this.LL_Title.Text = "RTX settings";
            this.LL_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BI_OK
            // 
            this.BI_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BI_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.BI_OK.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_OK.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BI_OK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BI_OK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_OK.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.BI_OK.Location = new System.Drawing.Point(187, 197);
            this.BI_OK.Name = "BI_OK";
            this.BI_OK.Size = new System.Drawing.Size(40, 40);
            this.BI_OK.TabIndex = 66;
            this.BI_OK.Click += new System.EventHandler(this.BI_OK_Click);
            // 
            // BI_Cancel
            // 
            this.BI_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BI_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.BI_Cancel.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_Cancel.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BI_Cancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BI_Cancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.BI_Cancel.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.BI_Cancel.Location = new System.Drawing.Point(8, 197);
            this.BI_Cancel.Name = "BI_Cancel";
            this.BI_Cancel.Size = new System.Drawing.Size(40, 40);
            this.BI_Cancel.TabIndex = 65;
            this.BI_Cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
            // 
            // panelSubscription
            // 
            this.panelSubscription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSubscription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.panelSubscription.Controls.Add(this.BT_Install);
            this.panelSubscription.Controls.Add(this.TB_Code);
            this.panelSubscription.Controls.Add(this.LL_SubsDetail);
            this.panelSubscription.Controls.Add(this.LL_Subscription);
            this.panelSubscription.Controls.Add(this.LL_Code);
            this.panelSubscription.Location = new System.Drawing.Point(3, 65);
            this.panelSubscription.Name = "panelSubscription";
            this.panelSubscription.Size = new System.Drawing.Size(234, 125);
            // 
            // BT_Install
            // 
            this.BT_Install.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_Install.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.BT_Install.ButtonFunction = GalsaNor.SOL_O_RoundRectButton.FuncType.NONE;
            this.BT_Install.ButtonID = -1;
            this.BT_Install.ClickInterval = 200;
            this.BT_Install.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BT_Install.ContentMargin = ((byte)(3));
            this.BT_Install.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.BT_Install.ForeColor = System.Drawing.Color.Black;
            this.BT_Install.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BT_Install.Location = new System.Drawing.Point(9, 100);
            this.BT_Install.Name = "BT_Install";
            this.BT_Install.Pushed = false;
            this.BT_Install.RespondGroupChange = true;
            this.BT_Install.SculptBold = false;
            this.BT_Install.Sculpted = true;
            this.BT_Install.SculptLength = 8;
            this.BT_Install.ShowFocus = false;
            this.BT_Install.Size = new System.Drawing.Size(216, 23);
            this.BT_Install.TabIndex = 103;
            this.BT_Install.Tag = "SOL_OBUTTON";
            this.BT_Install.Text = "Install";
            this.BT_Install.TextCentre = false;
            this.BT_Install.Click += new System.EventHandler(this.BT_Install_Click);
            // 
            // TB_Code
            // 
            this.TB_Code.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.TB_Code.Location = new System.Drawing.Point(9, 73);
            this.TB_Code.Name = "TB_Code";
            this.TB_Code.Size = new System.Drawing.Size(216, 25);
            this.TB_Code.TabIndex = 70;
            this.TB_Code.TextChanged += new System.EventHandler(this.TB_Code_TextChanged);
            // 
            // LL_SubsDetail
            // 
            this.LL_SubsDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.LL_SubsDetail.ForeColor = System.Drawing.Color.Black;
            this.LL_SubsDetail.Location = new System.Drawing.Point(9, 22);
            this.LL_SubsDetail.Name = "LL_SubsDetail";
            this.LL_SubsDetail.Size = new System.Drawing.Size(216, 28);
            this.LL_SubsDetail.Text = "Subscription";
            // 
            // LL_RTXMode
            // 
            this.LL_RTXMode.Location = new System.Drawing.Point(6, 26);
            this.LL_RTXMode.Name = "LL_RTXMode";
            this.LL_RTXMode.Size = new System.Drawing.Size(100, 20);
            this.LL_RTXMode.Text = "RTX mode";
            this.LL_RTXMode.Visible = false;
            // 
            // radioButtonSatellite
            // 
            this.radioButtonSatellite.Location = new System.Drawing.Point(12, 33);
            this.radioButtonSatellite.Name = "radioButtonSatellite";
            this.radioButtonSatellite.Size = new System.Drawing.Size(100, 20);
            this.radioButtonSatellite.TabIndex = 0;
            this.radioButtonSatellite.Text = "Satellite";
            // 
            // radioButtonInternet
            // 
            this.radioButtonInternet.Location = new System.Drawing.Point(127, 33);
            this.radioButtonInternet.Name = "radioButtonInternet";
            this.radioButtonInternet.Size = new System.Drawing.Size(100, 20);
            this.radioButtonInternet.TabIndex = 0;
            this.radioButtonInternet.Text = "Internet";
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem_cancel);
            this.mainMenu1.MenuItems.Add(this.menuItem_OK);
            // 
            // menuItem_cancel
            // 
            this.menuItem_cancel.Text = "Cancel";
            this.menuItem_cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
            // 
            // menuItem_OK
            // 
            this.menuItem_OK.Text = "OK";
            this.menuItem_OK.Click += new System.EventHandler(this.BI_OK_Click);
            // 
            // Form_GNSS_RTX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.ClientSize = new System.Drawing.Size(240, 240);
            this.ControlBox = false;
            this.Controls.Add(this.radioButtonInternet);
            this.Controls.Add(this.radioButtonSatellite);
            this.Controls.Add(this.LL_RTXMode);
            this.Controls.Add(this.panelSubscription);
            this.Controls.Add(this.BI_OK);
            this.Controls.Add(this.BI_Cancel);
            this.Controls.Add(this.LL_Title);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form_GNSS_RTX";
            this.Text = "Penmap";
            this.panelSubscription.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Passed to the AALabel and TextBoxPop constructors and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AALabel LL_Subscription;
        private AALabel LL_Code;
        private AALabel LL_Title;
        private System.Windows.Forms.Panel panelSubscription;
        private AALabel LL_SubsDetail;
        private TextBoxPop TB_Code;
        private SOL_O_RoundRectButton BT_Install;
        private AALabel LL_RTXMode;
        private RadioButton radioButtonSatellite;
        private RadioButton radioButtonInternet;
        private SOL_O_RoundRectButtonCol BI_OK;
        private SOL_O_RoundRectButtonCol BI_Cancel;
        private MainMenu mainMenu1;
        private MenuItem menuItem_OK;
        private MenuItem menuItem_cancel;
    }
}
