namespace galnevex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using penmapcore.net;
    using GalsaNor;

    public class Form_GNSS_Quality : AAForm
    {
        private intaface intface;
        private buttonIconStore BIS;
        private IContainer components;
        private AALabel label_elevmask;
        private SOL_O_RoundRectButtonCol but_ok;
        private SOL_O_RoundRectButtonCol but_close;
        private SOL_ListButton elevmaskbutt;
        private AALabel label_indic;
        private SOL_Decal Decal_GREEN;
        private SOL_O_RoundRectButton RMS_AMBER;
        private SOL_O_RoundRectButton RMS_GREEN;
        private AALabel label_GREEN;
        private AALabel label_AMBER;
        private AALabel label_RED;
        private AALabel label1;
        private AALabel label2;
        private AALabel label_Q_RED;
        private AALabel label_Q_AMBER;
        private AALabel label_Q_GREEN;
        private TrackBar trackBar_fix;
        private AALabel label3;
        private AALabel label4;

        public Form_GNSS_Quality(intaface iface)
        {
            this.intface = iface;
            this.InitializeComponent();
            this.BIS = global.ButtonIconStore;
            this.but_ok.image = this.BIS.GetImageFromNameIfAvailable("#M_OK");
            this.but_close.image = this.BIS.GetImageFromNameIfAvailable("#M_CANCEL");
            this.Decal_GREEN.icon = this.BIS.GetIconFromNameIfAvailable("#CR_GREEN");
            this.elevmaskbutt.Items = AATools.GetTrText(new System.Collections.Generic.List<string>
            {
                "0 deg.",
                "5 deg.",
                "10 deg.",
                "13 deg.",
                "15 deg.",
                "20 deg.",
                "30 deg."
            }, "_emasklist", 7);
            this.setELEVbutton();
            this.trackBar_fix.Value = global.gpscursor_fixmode;
            this.SetFixLabels(global.gpscursor_fixmode);
            this.RMS_AMBER.Text = global.gpsmaxrms_amber.ToString("F2", NumberFormatInfo.InvariantInfo);
            this.RMS_GREEN.Text = global.gpsmaxrms_green.ToString("F2", NumberFormatInfo.InvariantInfo);
        }

        protected void setELEVbutton()
        {
            if (global.gpselevmask > 20.01)
            {
                this.elevmaskbutt.SelectedIndex = 6;
            }
            else if (global.gpselevmask > 15.01)
            {
                this.elevmaskbutt.SelectedIndex = 5;
            }
            else if (global.gpselevmask > 13.01)
            {
                this.elevmaskbutt.SelectedIndex = 4;
            }
            else if (global.gpselevmask > 10.01)
            {
                this.elevmaskbutt.SelectedIndex = 3;
            }
            else if (global.gpselevmask > 5.01)
            {
                this.elevmaskbutt.SelectedIndex = 2;
            }
            else if (global.gpselevmask > 0.01)
            {
                this.elevmaskbutt.SelectedIndex = 1;
            }
            else
            {
                this.elevmaskbutt.SelectedIndex = 0;
            }

        }

        private void but_ok_Click(object sender, EventArgs e)
        {
            bool flag = false;
            double num2 = 0.0;
            double num3 = 0.0;
            try
            {
                num3 = primitives.DoubleParse(this.RMS_AMBER.Text);
            }
            catch
            {
                MessageBox.Show(this.RMS_AMBER.Text + " " + AATools.GetTrText("_messBx041"));
                flag = true;
            }
            try
            {
                num2 = primitives.DoubleParse(this.RMS_GREEN.Text);
            }
            catch
            {
                MessageBox.Show(this.RMS_GREEN.Text + " " + AATools.GetTrText("_messBx041"));
                flag = true;
            }
            if (num2 >= num3)
            {
                MessageBox.Show(AATools.GetTrText("_messBx042"));
                flag = true;
            }
            if (!flag)
            {
                global.gpsmaxrms_amber = num3;
                global.gpsmaxrms_green = num2;
                switch (this.elevmaskbutt.SelectedIndex)
                {
                    case 1:
                        global.gpselevmask = 5.0;
                        break;

                    case 2:
                        global.gpselevmask = 10.0;
                        break;

                    case 3:
                        global.gpselevmask = 13.0;
                        break;

                    case 4:
                        global.gpselevmask = 15.0;
                        break;

                    case 5:
                        global.gpselevmask = 20.0;
                        break;

                    case 6:
                        global.gpselevmask = 30.0;
                        break;

                    default:
                        global.gpselevmask = 0.0;
                        break;
                }
                global.gpscursor_fixmode = this.trackBar_fix.Value;
                base.DialogResult = DialogResult.OK;
            }

        }

        private void but_close_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        protected bool actOnDoubleButton(ROOT_Button b, ref double refval)
        {
            char[] anyOf = new char[10];

            anyOf[0] = '0';
            anyOf[1] = '1';
            anyOf[2] = '2';
            anyOf[3] = '3';
            anyOf[4] = '4';
            anyOf[5] = '5';
            anyOf[6] = '6';
            anyOf[7] = '7';
            anyOf[8] = '8';
            anyOf[9] = '9';


            string name = "";
            string initstring = "";


            int idx = b.Text.IndexOfAny(anyOf);
            if (idx < 0)
            {
                initstring = "0.01";
                name = b.Text + " ";
            }
            else
            {
                if ((idx > 0) && (b.Text[idx - 1] == '-'))
                {
                    idx--;
                }
                initstring = b.Text.Substring(idx);
                name = b.Text.Substring(0, idx);
            }
            if (initstring == "")
            {
                initstring = "0.01";
            }
            form_keypad7 form = new form_keypad7(name, initstring, Keypadtype.Numeric, false);
            if ((global.Show_Dialog(form) == DialogResult.OK) && primitives.getdouble(form.outputstring, ref refval))
            {
                initstring = name + form.outputstring;
                b.Text = refval.ToString("F2", NumberFormatInfo.InvariantInfo);
                b.Refresh();
                return true;
            }
            return false;

        }

        private void RMS_AMBER_Click(object sender, EventArgs e)
        {
            double refval = 1;
            actOnDoubleButton(this.RMS_AMBER, ref refval);


        }

        private void RMS_GREEN_Click(object sender, EventArgs e)
        {
            double refval = 0.05;
            actOnDoubleButton(this.RMS_GREEN, ref refval);

        }
        private void SetFixLabels(int fixmode)
        {
            this.label_Q_RED.Text = AATools.GetTrText("_gpsqual_0");
            switch (fixmode)
            {
                case 2:
                case 3: this.label_Q_AMBER.Text = AATools.GetTrText("_gpsqual_1");
                    break;
                case 4: this.label_Q_AMBER.Text = AATools.GetTrText("_gpsqual_2");
                    break;
                default:
                    this.label_Q_AMBER.Text = AATools.GetTrText("_gpsqual_0");
                    break;
            }
            switch (fixmode)
            {
                case 1:
                case 2:
                    this.label_Q_GREEN.Text = AATools.GetTrText("_gpsqual_1");
                    break;
                case 3:
                case 4:
                    this.label_Q_GREEN.Text = AATools.GetTrText("_gpsqual_2");
                    break;
                default:
                    this.label_Q_GREEN.Text = AATools.GetTrText("_gpsqual_0");
                    break;
            }
            switch (fixmode)
            {
                case 2:
                    this.RMS_AMBER.Text = "5.00";
                    this.RMS_GREEN.Text = "1.00";
                    break;
                case 3:
                    this.RMS_AMBER.Text = "1.00";
                    this.RMS_GREEN.Text = "0.05";
                    break;
                case 4:
                    this.RMS_AMBER.Text = "0.08";
                    this.RMS_GREEN.Text = "0.03";
                    break;
                default:
                    this.RMS_AMBER.Text = "10.00";
                    this.RMS_GREEN.Text = "5.00";
                    break;
            }
            this.RMS_AMBER.Refresh();
            this.RMS_GREEN.Refresh();
        }

        private void trackBar_fix_ValueChanged(object sender, EventArgs e)
        {
            this.SetFixLabels(this.trackBar_fix.Value);
        }

        private void label4_ParentChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_elevmask = new GalsaNor.AALabel();
            this.label_indic = new GalsaNor.AALabel();
            this.label_GREEN = new GalsaNor.AALabel();
            this.label_AMBER = new GalsaNor.AALabel();
            this.label_RED = new GalsaNor.AALabel();
            this.label1 = new GalsaNor.AALabel();
            this.label2 = new GalsaNor.AALabel();
            this.label_Q_RED = new GalsaNor.AALabel();
            this.label_Q_AMBER = new GalsaNor.AALabel();
            this.label_Q_GREEN = new GalsaNor.AALabel();
            this.trackBar_fix = new System.Windows.Forms.TrackBar();
            this.label3 = new GalsaNor.AALabel();
            this.label4 = new GalsaNor.AALabel();
            this.Decal_GREEN = new GalsaNor.SOL_Decal();
            this.but_ok = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.but_close = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.elevmaskbutt = new GalsaNor.SOL_ListButton(this.components);
            this.RMS_AMBER = new GalsaNor.SOL_O_RoundRectButton();
            this.RMS_GREEN = new GalsaNor.SOL_O_RoundRectButton();
            this.SuspendLayout();
            // 
            // label_elevmask
            // 
            this.label_elevmask.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label_elevmask.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_elevmask.Location = new System.Drawing.Point(9, 160);
            this.label_elevmask.Name = "label_elevmask";
            this.label_elevmask.Size = new System.Drawing.Size(130, 18);
            this.label_elevmask.Text = "Elevation mask";
            this.label_elevmask.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_indic
            // 
            this.label_indic.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_indic.Location = new System.Drawing.Point(32, 0);
            this.label_indic.Name = "label_indic";
            this.label_indic.Size = new System.Drawing.Size(206, 18);
            this.label_indic.Text = "Quality / Logging Indicator";
            // 
            // label_GREEN
            // 
            this.label_GREEN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(130)))), ((int)(((byte)(0)))));
            this.label_GREEN.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_GREEN.ForeColor = System.Drawing.Color.White;
            this.label_GREEN.Location = new System.Drawing.Point(2, 71);
            this.label_GREEN.Name = "label_GREEN";
            this.label_GREEN.Size = new System.Drawing.Size(76, 15);
            this.label_GREEN.Text = "ALLOW";
            this.label_GREEN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_AMBER
            // 
            this.label_AMBER.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(162)))), ((int)(((byte)(0)))));
            this.label_AMBER.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_AMBER.ForeColor = System.Drawing.Color.Black;
            this.label_AMBER.Location = new System.Drawing.Point(82, 71);
            this.label_AMBER.Name = "label_AMBER";
            this.label_AMBER.Size = new System.Drawing.Size(76, 15);
            this.label_AMBER.Text = "CONFIRM";
            this.label_AMBER.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_RED
            // 
            this.label_RED.BackColor = System.Drawing.Color.Red;
            this.label_RED.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_RED.ForeColor = System.Drawing.Color.White;
            this.label_RED.Location = new System.Drawing.Point(162, 71);
            this.label_RED.Name = "label_RED";
            this.label_RED.Size = new System.Drawing.Size(76, 15);
            this.label_RED.Text = "REJECT";
            this.label_RED.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(78, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(4, 40);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(158, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(4, 40);
            // 
            // label_Q_RED
            // 
            this.label_Q_RED.BackColor = System.Drawing.Color.Red;
            this.label_Q_RED.ForeColor = System.Drawing.Color.White;
            this.label_Q_RED.Location = new System.Drawing.Point(162, 86);
            this.label_Q_RED.Name = "label_Q_RED";
            this.label_Q_RED.Size = new System.Drawing.Size(76, 15);
            this.label_Q_RED.Text = "";
            this.label_Q_RED.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Q_AMBER
            // 
            this.label_Q_AMBER.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(162)))), ((int)(((byte)(0)))));
            this.label_Q_AMBER.ForeColor = System.Drawing.Color.Black;
            this.label_Q_AMBER.Location = new System.Drawing.Point(82, 86);
            this.label_Q_AMBER.Name = "label_Q_AMBER";
            this.label_Q_AMBER.Size = new System.Drawing.Size(76, 15);
            this.label_Q_AMBER.Text = "";
            this.label_Q_AMBER.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Q_GREEN
            // 
            this.label_Q_GREEN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(130)))), ((int)(((byte)(0)))));
            this.label_Q_GREEN.ForeColor = System.Drawing.Color.White;
            this.label_Q_GREEN.Location = new System.Drawing.Point(2, 86);
            this.label_Q_GREEN.Name = "label_Q_GREEN";
            this.label_Q_GREEN.Size = new System.Drawing.Size(76, 15);
            this.label_Q_GREEN.Text = "";
            this.label_Q_GREEN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trackBar_fix
            // 
            this.trackBar_fix.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.trackBar_fix.LargeChange = 1;
            this.trackBar_fix.Location = new System.Drawing.Point(2, 107);
            this.trackBar_fix.Maximum = 4;
            this.trackBar_fix.Name = "trackBar_fix";
            this.trackBar_fix.Size = new System.Drawing.Size(236, 32);
            this.trackBar_fix.TabIndex = 68;
            this.trackBar_fix.ValueChanged += new System.EventHandler(this.trackBar_fix_ValueChanged);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(2, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(236, 17);
            this.label3.Text = "SOLUTION";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(51, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(138, 16);
            this.label4.Text = "2D RMS";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label4.ParentChanged += new System.EventHandler(this.label4_ParentChanged);
            // 
            // Decal_GREEN
            // 
            this.Decal_GREEN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.Decal_GREEN.Location = new System.Drawing.Point(0, 0);
            this.Decal_GREEN.Name = "Decal_GREEN";
            this.Decal_GREEN.Size = new System.Drawing.Size(32, 32);
            this.Decal_GREEN.TabIndex = 45;
            // 
            // but_ok
            // 
            this.but_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.but_ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.but_ok.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_ok.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_ok.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.but_ok.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_ok.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.but_ok.Location = new System.Drawing.Point(151, 171);
            this.but_ok.Name = "but_ok";
            this.but_ok.Size = new System.Drawing.Size(40, 40);
            this.but_ok.TabIndex = 29;
            this.but_ok.Click += new System.EventHandler(this.but_ok_Click);
            // 
            // but_close
            // 
            this.but_close.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.but_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.but_close.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_close.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.but_close.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_close.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.but_close.Location = new System.Drawing.Point(197, 171);
            this.but_close.Name = "but_close";
            this.but_close.Size = new System.Drawing.Size(40, 40);
            this.but_close.TabIndex = 28;
            this.but_close.Click += new System.EventHandler(this.but_close_Click);
            // 
            // elevmaskbutt
            // 
            this.elevmaskbutt.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.elevmaskbutt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.elevmaskbutt.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.elevmaskbutt.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.elevmaskbutt.Location = new System.Drawing.Point(9, 179);
            this.elevmaskbutt.Name = "elevmaskbutt";
            this.elevmaskbutt.Sculpted = true;
            this.elevmaskbutt.SculptLength = 8;
            this.elevmaskbutt.Size = new System.Drawing.Size(130, 32);
            this.elevmaskbutt.TabIndex = 35;
            // 
            // RMS_AMBER
            // 
            this.RMS_AMBER.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.RMS_AMBER.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.RMS_AMBER.Location = new System.Drawing.Point(131, 36);
            this.RMS_AMBER.Name = "RMS_AMBER";
            this.RMS_AMBER.Sculpted = true;
            this.RMS_AMBER.SculptLength = 8;
            this.RMS_AMBER.Size = new System.Drawing.Size(58, 30);
            this.RMS_AMBER.TabIndex = 52;
            this.RMS_AMBER.Click += new System.EventHandler(this.RMS_AMBER_Click);
            // 
            // RMS_GREEN
            // 
            this.RMS_GREEN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.RMS_GREEN.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.RMS_GREEN.Location = new System.Drawing.Point(51, 36);
            this.RMS_GREEN.Name = "RMS_GREEN";
            this.RMS_GREEN.Sculpted = true;
            this.RMS_GREEN.SculptLength = 8;
            this.RMS_GREEN.Size = new System.Drawing.Size(58, 30);
            this.RMS_GREEN.TabIndex = 53;
            this.RMS_GREEN.Click += new System.EventHandler(this.RMS_GREEN_Click);
            // 
            // Form_GNSS_Quality
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.ClientSize = new System.Drawing.Size(240, 214);
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.trackBar_fix);
            this.Controls.Add(this.label_Q_RED);
            this.Controls.Add(this.label_Q_AMBER);
            this.Controls.Add(this.label_Q_GREEN);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_RED);
            this.Controls.Add(this.label_AMBER);
            this.Controls.Add(this.label_GREEN);
            this.Controls.Add(this.Decal_GREEN);
            this.Controls.Add(this.label_indic);
            this.Controls.Add(this.but_ok);
            this.Controls.Add(this.but_close);
            this.Controls.Add(this.elevmaskbutt);
            this.Controls.Add(this.label_elevmask);
            this.Controls.Add(this.RMS_AMBER);
            this.Controls.Add(this.RMS_GREEN);
            this.Name = "Form_GNSS_Quality";
            this.Text = "GNSS Quality";
            this.ResumeLayout(false);

        }
    }
}
