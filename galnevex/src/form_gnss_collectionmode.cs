/*
 * Builds a modal dialog that edits the shared GNSS collection settings: averaging epochs,
 * continuous time and distance intervals, raw-data storage and tilt mode. The constructor reads
 * the current global values into list and toggle buttons, then shows or hides the raw and tilt
 * rows according to what the connected unit reports it supports. Nothing is written back until OK,
 * where each list's selected index is turned back into a fixed value and stored in the globals.
 * The list builders and the OK switches therefore have to agree index for index. Two protected
 * helpers open a keypad to edit a number held in a button's text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using penmapcore.net;
using GalsaNor;

namespace galnevex
{
    /// <summary>
    /// The caller reads DialogResult to tell whether the settings were saved (OK) or left alone
    /// (Cancel).
    /// </summary>
    public class Form_GNSS_CollectionMode : GalsaNor.AAForm
    {
        /// <summary>
        /// Source of the GPS unit, which may be null, and the target of the tilt-configuration
        /// signal.
        /// </summary>
        intaface intface;
        /// <summary>
        /// Shared icon store, taken from global so every dialog draws the same images.
        /// </summary>
        buttonIconStore BIS;
        /// <summary>
        /// Toggle images used by SetToggleButton; they are null until the constructor loads them.
        /// </summary>
        protected Image offimage, onimage;
        private System.ComponentModel.IContainer components;
        private GalsaNor.SOL_O_RoundRectButtonCol but_ok;
        private GalsaNor.SOL_O_RoundRectButtonCol but_close;
        private GalsaNor.AALabel label_average;
        private GalsaNor.SOL_ListButton but_interval_epoch;
        private GalsaNor.AALabel label_distance;
        private GalsaNor.SOL_ListButton but_interval_distance;
        private GalsaNor.AALabel label_time;
        private GalsaNor.SOL_ListButton but_interval_time;
        private GalsaNor.AALabel label_rawdata;
        private GalsaNor.SOL_O_RoundRectButtonCol but_rawdata;
		private GalsaNor.AALabel label_tilt;
		private GalsaNor.SOL_O_RoundRectButton but_tiltconfig;
        private GalsaNor.SOL_ListButton but_tilt;

        /// <summary>
        /// InitializeComponent must run first, because it creates every control that the lines
        /// below assign to.
        /// </summary>
        public Form_GNSS_CollectionMode(intaface iface)
        {
            intface = iface;
            InitializeComponent();

            BIS = global.ButtonIconStore;

            // The OK, Cancel and settings buttons get their icons by name from the shared store.
            but_ok.image = BIS.GetImageFromNameIfAvailable("#M_OK");
            but_close.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
            but_tiltconfig.image = BIS.GetImageFromNameIfAvailable("#M_SETTINGS_2");

            // The toggle images must be loaded before SetToggleButton, which reads them.
            offimage = BIS.GetImageFromNameIfAvailable("#TOG_OFF");
            onimage = BIS.GetImageFromNameIfAvailable("#TOG_ON");
            SetToggleButton(but_rawdata, global.gpscoll_storeraw);

            // The lists are filled before visibility is decided, so hidden controls still hold
            // valid selections and OK can save them.
            SetIntervalButtonState();
            SetTiltButtonState();

            // Unit capabilities are checked only after every list is filled, so the show and hide
            // calls never change which values OK writes.
            if (intface.gpsunit != null)
            {
                // A unit that supports raw data keeps the toggle visible, and it can be clicked
                // only while the receiver is stopped.
                if (this.intface.gpsunit.supportsRaw)
                {
                    // Raw storage cannot be switched while the receiver is running. The button
                    // still shows the stored state, and that state is saved unchanged on OK.
                    if (this.intface.gpsunit.Running)
                    {
                        but_rawdata.Enabled = false;
                    }
                }
                else
                {
                    but_rawdata.Hide();
                    label_rawdata.Hide();
                }
                // Only supportsBubble decides whether the tilt row is visible. A magnetometer
                // alone adds no entry and shows nothing, because SetTiltButtonState lists the
                // magnetometer only after the bubble check passes.
                if (this.intface.gpsunit.supportsBubble)
                {
                    this.but_tilt.Show();
					this.but_tiltconfig.Show();
					label_tilt.Show();
				}
				else
                {
                    this.but_tilt.Hide();
					this.but_tiltconfig.Hide();
					label_tilt.Hide();
				}
            }
            else
            {
                // The hidden controls still report their values on OK: the raw toggle keeps its
                // loaded state and the tilt list holds only Off.
                but_rawdata.Hide();
                label_rawdata.Hide();
                this.but_tilt.Hide();
				this.but_tiltconfig.Hide();
				label_tilt.Hide();
			}
        }

        /// <summary>
        /// Builds the tilt list from the unit's capabilities, always with Off first, then selects
        /// the stored mode if that mode is listed.
        /// </summary>
        private void SetTiltButtonState()
        {
          this.but_tilt.Items.Add(AATools.GetTrText("_tiltlist0"));
          // With no unit, or a unit without a bubble, only "Off" is listed, so saving always
          // writes mode 0.
          if (this.intface.gpsunit == null)
          {
            this.but_tilt.SelectedIndex = 0;
            return;
          }
          // A unit with a magnetometer but no bubble also returns here, so it gets only Off.
          if (this.intface.gpsunit != null && !this.intface.gpsunit.supportsBubble)
          {
            this.but_tilt.SelectedIndex = 0;
            return;
          }
          if (this.intface.gpsunit.supportsBubble)
            this.but_tilt.Items.Add(AATools.GetTrText("_tiltlist1"));
          // A unit with both sensors lists Off, bubble and magnetometer, so a stored mode 2
          // selects index 2 and is saved back as 2.
          if (this.intface.gpsunit.supportsMagnetometer)
            this.but_tilt.Items.Add(AATools.GetTrText("_tiltlist2"));
          // The list order is Off, then bubble, then magnetometer, and but_ok_Click saves the
          // selected index as the tilt mode. A unit with a bubble but no magnetometer therefore
          // has only two entries, so a stored mode 2 falls back to Off. Any mode other than 0, 1
          // or 2 leaves no entry selected.
          if (global.gpscoll_tilt_mode == 0)
            this.but_tilt.SelectedIndex = 0;
          else if (global.gpscoll_tilt_mode == 1)
          {
            // This code runs only after the bubble check passed, so the bubble entry sits at index
            // 1.
            if (this.but_tilt.Items.Count > 1)
              this.but_tilt.SelectedIndex = 1;
            else
              this.but_tilt.SelectedIndex = 0;
          }
          else
          {
            if (global.gpscoll_tilt_mode != 2)
              return;
            if (this.but_tilt.Items.Count > 2)
              this.but_tilt.SelectedIndex = 2;
            else
              this.but_tilt.SelectedIndex = 0;
          }
        }

        /// <summary>
        /// Each stored setting is rounded up to the next listed choice: an epoch count of 4 selects
        /// "5", 45 selects "60", and zero or a negative value selects "Off". The index order here
        /// must match the switches in but_ok_Click, or a saved value will reopen on a different
        /// entry.
        /// </summary>
        private void SetIntervalButtonState()
        {
          // The translation call receives the seven English labels, a key and the count. Their
          // order gives indices 0 to 6, which but_ok_Click maps to 0, 3, 5, 10, 15, 30 and 60.
          this.but_interval_epoch.Items = AATools.GetTrText(new List<string>()
          {
            "Off",
            "3",
            "5",
            "10",
            "15",
            "30",
            "60"
          }, "_epochlist", 7);
          // The tests use a strict greater-than, so a listed value selects its own entry: 30 fails
          // "> 30" but passes "> 15" and selects index 5, "30". Values above 60 also select "60",
          // so a stored 120 is saved as 60 on OK.
          if ((double) global.gpscoll_ave_epochs > 30.0)
            this.but_interval_epoch.SelectedIndex = 6;
          else if ((double) global.gpscoll_ave_epochs > 15.0)
            this.but_interval_epoch.SelectedIndex = 5;
          else if ((double) global.gpscoll_ave_epochs > 10.0)
            this.but_interval_epoch.SelectedIndex = 4;
          else if ((double) global.gpscoll_ave_epochs > 5.0)
            this.but_interval_epoch.SelectedIndex = 3;
          else if ((double) global.gpscoll_ave_epochs > 3.0)
            this.but_interval_epoch.SelectedIndex = 2;
          else if ((double) global.gpscoll_ave_epochs > 0.0)
            this.but_interval_epoch.SelectedIndex = 1;
          else
            this.but_interval_epoch.SelectedIndex = 0;
          // The time list uses the same round-up rule as the epoch list. For example, an interval
          // of 3 selects "5", and 0.5 selects "1".
          this.but_interval_time.Items = AATools.GetTrText(new List<string>()
          {
            "Off",
            "1",
            "5",
            "10",
            "15",
            "30",
            "60"
          }, "_intervallist", 7);
          // As with epochs, values above 60 fall into the last entry. A stored 90 selects "60" and
          // is saved as 60.
          if ((double) global.gpscoll_cont_interval > 30.0)
            this.but_interval_time.SelectedIndex = 6;
          else if ((double) global.gpscoll_cont_interval > 15.0)
            this.but_interval_time.SelectedIndex = 5;
          else if ((double) global.gpscoll_cont_interval > 10.0)
            this.but_interval_time.SelectedIndex = 4;
          else if ((double) global.gpscoll_cont_interval > 5.0)
            this.but_interval_time.SelectedIndex = 3;
          else if ((double) global.gpscoll_cont_interval > 1.0)
            this.but_interval_time.SelectedIndex = 2;
          else if ((double) global.gpscoll_cont_interval > 0.0)
            this.but_interval_time.SelectedIndex = 1;
          else
            this.but_interval_time.SelectedIndex = 0;
          // Receives the distance formatted in the current unit for each list label.
          string stringout = "";
          // The value at index 0 is never displayed because "Off" is added separately before the
          // loop. The remaining seven entries give list indices 1 to 7, which must stay in step
          // with the thresholds below and with the values written in but_ok_Click.
          double[] numArray = new double[8]
          {
            0.0,
            1.0,
            2.0,
            5.0,
            10.0,
            20.0,
            50.0,
            100.0
          };
          // Off is added first, so the list index of each later entry equals its index in
          // numArray.
          this.but_interval_distance.Items.Add(AATools.GetTrText("_gl_Off"));
          // The loop starts at 1 and adds seven entries, which gives the list eight items in all,
          // indices 0 to 7.
          for (int index = 1; index < numArray.Length; ++index)
          {
            // Only the label is formatted in the current distance unit. The value saved for an
            // entry is the plain number from this array, not the converted one.
            primitives.DisplayDistance(numArray[index], out stringout, global.distanceunit);
            // Adds the unit name after the number, so the label shows the number followed by the
            // current unit's name.
            stringout = stringout + " " + primitives.getunits(global.distanceunit);
            this.but_interval_distance.Items.Add(stringout);
          }
          // Distances above 50 select 100. For example, 30 selects 50, and anything at or below
          // zero selects "Off".
          if ((double) global.gpscoll_dist_interval > 50.0)
            this.but_interval_distance.SelectedIndex = 7;
          else if ((double) global.gpscoll_dist_interval > 20.0)
            this.but_interval_distance.SelectedIndex = 6;
          else if ((double) global.gpscoll_dist_interval > 10.0)
            this.but_interval_distance.SelectedIndex = 5;
          else if ((double) global.gpscoll_dist_interval > 5.0)
            this.but_interval_distance.SelectedIndex = 4;
          else if ((double) global.gpscoll_dist_interval > 2.0)
            this.but_interval_distance.SelectedIndex = 3;
          else if ((double) global.gpscoll_dist_interval > 1.0)
            this.but_interval_distance.SelectedIndex = 2;
          else if ((double) global.gpscoll_dist_interval > 0.0)
            this.but_interval_distance.SelectedIndex = 1;
          else
            this.but_interval_distance.SelectedIndex = 0;
        }

        /// <summary>
        /// Writes every setting from the dialog's current selections and then closes the dialog
        /// with OK. Cancel skips all of this.
        /// </summary>
        private void but_ok_Click(object sender, EventArgs e)
        {
            // Each index maps back to the same value its list shows, so a value that is not listed
            // (for example 4 epochs) is saved as the listed value shown (5) after OK. The default
            // branches only run if nothing is selected.
            int num = this.but_interval_epoch.SelectedIndex;
            switch (num)
            {
                case 0:
                    global.gpscoll_ave_epochs = 0.0;
                    break;
                case 1:
                    global.gpscoll_ave_epochs = 3.0;
                    break;
                case 2:
                    global.gpscoll_ave_epochs = 5.0;
                    break;
                case 3:
                    global.gpscoll_ave_epochs = 10.0;
                    break;
                case 4:
                    global.gpscoll_ave_epochs = 15.0;
                    break;
                case 5:
                    global.gpscoll_ave_epochs = 30.0;
                    break;
                case 6:
                    global.gpscoll_ave_epochs = 60.0;
                    break;
                // Unlike index 0, the fallback here is 5 epochs, not Off.
                default:
                    global.gpscoll_ave_epochs = 5.0;
                    break;
            }
            num = this.but_interval_time.SelectedIndex;
            switch (num)
            {
                case 0:
                    penmapcore.net.global.gpscoll_cont_interval = 0.0;
                    break;
                case 1:
                    penmapcore.net.global.gpscoll_cont_interval = 1.0;
                    break;
                case 2:
                    penmapcore.net.global.gpscoll_cont_interval = 5.0;
                    break;
                case 3:
                    penmapcore.net.global.gpscoll_cont_interval = 10.0;
                    break;
                case 4:
                    penmapcore.net.global.gpscoll_cont_interval = 15.0;
                    break;
                case 5:
                    penmapcore.net.global.gpscoll_cont_interval = 30.0;
                    break;
                case 6:
                    penmapcore.net.global.gpscoll_cont_interval = 60.0;
                    break;
                // The time fallback is 5, not Off.
                default:
                    penmapcore.net.global.gpscoll_cont_interval = 5.0;
                    break;
            }
            switch (this.but_interval_distance.SelectedIndex)
            {
                case 0:
                    penmapcore.net.global.gpscoll_dist_interval = 0;
                    break;
                case 1:
                    penmapcore.net.global.gpscoll_dist_interval = 1;
                    break;
                case 2:
                    penmapcore.net.global.gpscoll_dist_interval = 2;
                    break;
                case 3:
                    penmapcore.net.global.gpscoll_dist_interval = 5;
                    break;
                case 4:
                    penmapcore.net.global.gpscoll_dist_interval = 10;
                    break;
                case 5:
                    penmapcore.net.global.gpscoll_dist_interval = 20;
                    break;
                case 6:
                    penmapcore.net.global.gpscoll_dist_interval = 50;
                    break;
                case 7:
                    penmapcore.net.global.gpscoll_dist_interval = 100;
                    break;
                // The distance fallback is 10, matching list index 4.
                default:
                    penmapcore.net.global.gpscoll_dist_interval = 10.0;
                    break;
            }
            // ButtonID is the only record of the toggle state. SetToggleButton sets it to 1 for on
            // and 0 for off.
            penmapcore.net.global.gpscoll_storeraw = (this.but_rawdata.ButtonID == 1);
            // The tilt index is stored directly as the mode. Because the magnetometer entry is
            // only ever added after the bubble entry, the list has no gaps, so index n is mode n.
            penmapcore.net.global.gpscoll_tilt_mode = this.but_tilt.SelectedIndex;
            // Setting DialogResult on a form shown modally closes it and returns this value to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void but_close_Click(object sender, EventArgs e)
        {
            // Cancel leaves every global setting unchanged, because values are written only in
            // but_ok_Click.
            this.DialogResult = DialogResult.Cancel;
        }

        private void but_rawdata_Click(object sender, EventArgs e)
        {
            // Flips the toggle using ButtonID, not the text, because the text is translated.
            if (this.but_rawdata.ButtonID == 1)
            {
                this.SetToggleButton(but_rawdata, false);
            }
            else
            {
                SetToggleButton(but_rawdata, true);
            }
        }

        private void but_tilt_Click(object sender, EventArgs e)
        {
        }

		/// <summary>
		/// Sends a request to the interface to open the bubble configuration for the unit.
		/// </summary>
		private void but_tiltconfig_Click(object sender, EventArgs e)
		{
            // Focus is taken back after the signal so this dialog stays active once tilt setup is
            // requested.
            this.intface.SendGeneralSignal(this, penmapcore.net.GeneralSignal.GPS_BUBBLE_CONFIG);
			this.Focus();
		}

		/// <summary>
		/// Splits the button text into a label prefix and a number at the first digit, and includes
		/// a minus sign directly before it. For "Height 1.5" the prefix is "Height " and the suffix
		/// is "1.5"; for "dX-2" they are "dX" and "-2". If the text has no digit, the whole text
		/// becomes the prefix and the keypad starts at 0.010.
		/// </summary>
		protected bool actOnDoubleButton(GalsaNor.ROOT_Button b,ref double refval)
        {
            // Only digits count as the start of the number, so a leading decimal point stays in
            // the prefix. For ".5", the prefix is "." and the suffix is "5".
            char[] found = {'0','1','2','3','4','5','6','7','8','9'};
            string prefix = "";
            string suffix = "";
            // Gives the index of the first digit, or -1 if the text has none.
            int firstdigit = b.Text.IndexOfAny(found);
            if (firstdigit < 0)
            {
                suffix = "0.010";
                prefix = b.Text + " ";
            }
            else
            {
                // Only a minus sign directly before the digit is moved into the suffix. In "- 2"
                // the space separates them, so the minus stays in the prefix.
                if ((firstdigit > 0) && (b.Text[firstdigit - 1] == '-'))
                {
                    firstdigit--; // negative values.
                }
                suffix = b.Text.Substring(firstdigit);
                prefix = b.Text.Substring(0, firstdigit);
            }
            if (suffix == "")
            {
                suffix = "0.010";
            }
            // The keypad shows the prefix as its label and starts from the suffix value, in the
            // current distance unit.
            form_keypad7distance dialog = new form_keypad7distance(prefix, suffix, global.distanceunit, true,false);
            dialog.SetDistoEnabled(true);
            if (global.Show_Dialog(dialog) == System.Windows.Forms.DialogResult.OK)
            {
                // refval and the button text change only when the keypad returns OK. Otherwise the
                // caller's value is left untouched and false is returned.
                refval = dialog.outputinmetres;
                // This string is built but not used further. The button text is taken from the
                // formatted metre value below.
                suffix = prefix + dialog.outputstring;
                string outstring;
                // The text is rebuilt from the metre value in the current unit, so the button
                // shows the new value just as DisplayDistance formats it.
                primitives.DisplayDistance(refval, out outstring, global.distanceunit);
                b.Text = outstring;
                // Invalidate asks for a repaint, so the new text is drawn.
                b.Invalidate();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same prefix and suffix split as actOnDoubleButton, with 1 as the starting value
        /// when the text has no digit.
        /// </summary>
        protected bool actOnIntButton(GalsaNor.ROOT_Button b, ref int refval)
        {
            // The same digit set is used as in actOnDoubleButton, so the integer helper splits the
            // text at the same place.
            char[] found = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string prefix = "";
            string suffix = "";
            int firstdigit = b.Text.IndexOfAny(found);
            if (firstdigit < 0)
            {
                suffix = "1";
                prefix = b.Text + " ";
            }
            else
            {
                if ((firstdigit > 0) && (b.Text[firstdigit - 1] == '-'))
                {
                    firstdigit--; // negative values.
                }
                suffix = b.Text.Substring(firstdigit);
                prefix = b.Text.Substring(0, firstdigit);
            }
            if (suffix == "")
            {
                suffix = "1";
            }
            // This keypad is the integer type, so it starts from the suffix as a whole number.
            form_keypad7 dialog = new form_keypad7(prefix, suffix, Keypadtype.integer, false);
            dialog.SetDistoEnabled(false);
            if (global.Show_Dialog(dialog) == System.Windows.Forms.DialogResult.OK)
            {
                // refval and the text are updated only if the keypad output parses as an integer.
                // A cancel or an unparsable entry returns false and leaves both as they were.
                if (primitives.getint(dialog.outputstring, ref refval))
                {
                    // Here the prefix is kept. For example, "Count 3" edited to 7 becomes "Count
                    // 7".
                    suffix = prefix + dialog.outputstring;
                    b.Text = suffix;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The margin and sculpt sizes are halved on QVGA screens. ButtonID is set together with
        /// the image and text so that the state read on OK always matches what is displayed.
        /// </summary>
        protected void SetToggleButton(GalsaNor.SOL_O_RoundRectButtonCol but, bool on)
        {
            // The two layouts differ only in content margin and sculpt length; text and image are
            // set below.
            if (global.useQVGA)
            {
                but.ContentMargin = 5;
                but.SculptLength = 6;
            }
            else
            {
                but.ContentMargin = 10;
                but.SculptLength = 12;
            }
            if (on)
            {
                // Both states align the content to the right, so switching state only changes the
                // image, text and ID.
                but.ContentAlign = HorizontalAlignment.Right;
                but.image = onimage;
                but.Text = AATools.GetTrText("_gl_On");
                but.ButtonID = 1;
            }
            else
            {
                but.ContentAlign = HorizontalAlignment.Right;
                but.image = offimage;
                but.Text = AATools.GetTrText("_gl_Off");
                but.ButtonID = 0;
            }
            // Refresh redraws the button at once, so the new state shows before the click handler
            // returns.
            but.Refresh();
        }
        /// <summary>
        /// The labels and list buttons were created with the components container, so disposing it
        /// releases them before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates every control and places it at a fixed pixel position in a 240 by 214 client
        /// area. Scaling is by DPI from a 96 base. It also attaches the click handlers, so the
        /// buttons respond only after this method has run. Layout is suspended until all the
        /// controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_average = new GalsaNor.AALabel(this.components);
            this.but_interval_epoch = new GalsaNor.SOL_ListButton(this.components);
            this.label_distance = new GalsaNor.AALabel(this.components);
            this.but_interval_distance = new GalsaNor.SOL_ListButton(this.components);
            this.label_time = new GalsaNor.AALabel(this.components);
            this.but_interval_time = new GalsaNor.SOL_ListButton(this.components);
            this.label_rawdata = new GalsaNor.AALabel(this.components);
            this.but_rawdata = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.label_tilt = new GalsaNor.AALabel(this.components);
            this.but_tiltconfig = new GalsaNor.SOL_O_RoundRectButton();
            this.but_tilt = new GalsaNor.SOL_ListButton(this.components);
            this.but_ok = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.but_close = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.SuspendLayout();
            // 
            // label_average
            // 
            this.label_average.Location = new System.Drawing.Point(4, 3);
            this.label_average.Name = "label_average";
            this.label_average.Size = new System.Drawing.Size(86, 32);
            this.label_average.Text = "Average:";
            this.label_average.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // but_interval_epoch
            // 
            this.but_interval_epoch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.but_interval_epoch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.but_interval_epoch.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_interval_epoch.Font = new System.Drawing.Font("Tahoma", 14, System.Drawing.FontStyle.Bold);
            this.but_interval_epoch.ForeColor = System.Drawing.Color.Black;
            this.but_interval_epoch.Location = new System.Drawing.Point(96, 3);
            this.but_interval_epoch.Name = "but_interval_epoch";
            this.but_interval_epoch.Sculpted = true;
            this.but_interval_epoch.SculptLength = 8;
            this.but_interval_epoch.Size = new System.Drawing.Size(140, 32);
            this.but_interval_epoch.TabIndex = 46;
            // 
            // label_distance
            // 
            this.label_distance.Location = new System.Drawing.Point(4, 43);
            this.label_distance.Name = "label_distance";
            this.label_distance.Size = new System.Drawing.Size(86, 32);
            this.label_distance.Text = "Cont. distance:";
            this.label_distance.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // but_interval_distance
            // 
            this.but_interval_distance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.but_interval_distance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.but_interval_distance.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_interval_distance.Font = new System.Drawing.Font("Tahoma", 14, System.Drawing.FontStyle.Bold);
            this.but_interval_distance.ForeColor = System.Drawing.Color.Black;
            this.but_interval_distance.Location = new System.Drawing.Point(96, 43);
            this.but_interval_distance.Name = "but_interval_distance";
            this.but_interval_distance.Sculpted = true;
            this.but_interval_distance.SculptLength = 8;
            this.but_interval_distance.Size = new System.Drawing.Size(140, 32);
            this.but_interval_distance.TabIndex = 45;
            // 
            // label_time
            // 
            this.label_time.Location = new System.Drawing.Point(4, 83);
            this.label_time.Name = "label_time";
            this.label_time.Size = new System.Drawing.Size(86, 32);
            this.label_time.Text = "Cont. time:";
            this.label_time.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // but_interval_time
            // 
            this.but_interval_time.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.but_interval_time.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.but_interval_time.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_interval_time.Font = new System.Drawing.Font("Tahoma", 14, System.Drawing.FontStyle.Bold);
            this.but_interval_time.ForeColor = System.Drawing.Color.Black;
            this.but_interval_time.Location = new System.Drawing.Point(96, 83);
            this.but_interval_time.Name = "but_interval_time";
            this.but_interval_time.Sculpted = true;
            this.but_interval_time.SculptLength = 8;
            this.but_interval_time.Size = new System.Drawing.Size(140, 32);
            this.but_interval_time.TabIndex = 54;
            // 
            // label_rawdata
            // 
            this.label_rawdata.Location = new System.Drawing.Point(4, 174);
            this.label_rawdata.Name = "label_rawdata";
            this.label_rawdata.Size = new System.Drawing.Size(80, 32);
            this.label_rawdata.Text = "Store raw data:";
            this.label_rawdata.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // but_rawdata
            // 
            this.but_rawdata.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.but_rawdata.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.but_rawdata.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_rawdata.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
            this.but_rawdata.ForeColor = System.Drawing.Color.Black;
            this.but_rawdata.Location = new System.Drawing.Point(86, 174);
            this.but_rawdata.Name = "but_rawdata";
            this.but_rawdata.Sculpted = true;
            this.but_rawdata.SculptLength = 8;
            this.but_rawdata.Size = new System.Drawing.Size(60, 32);
            this.but_rawdata.TabIndex = 57;
            this.but_rawdata.Click += new System.EventHandler(this.but_rawdata_Click);
            // 
            // label_tilt
            // 
            this.label_tilt.Location = new System.Drawing.Point(4, 123);
            this.label_tilt.Name = "label_tilt";
            this.label_tilt.Size = new System.Drawing.Size(86, 32);
            this.label_tilt.Text = "AutoCollect:";
            this.label_tilt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // but_tiltconfig
            // 
            this.but_tiltconfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.but_tiltconfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.but_tiltconfig.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_tiltconfig.Font = new System.Drawing.Font("Tahoma", 14, System.Drawing.FontStyle.Bold);
            this.but_tiltconfig.ForeColor = System.Drawing.Color.Black;
            this.but_tiltconfig.imageMaskColor = System.Drawing.Color.Transparent;
            this.but_tiltconfig.Location = new System.Drawing.Point(196, 119);
            this.but_tiltconfig.Name = "but_tiltconfig";
            this.but_tiltconfig.Sculpted = true;
            this.but_tiltconfig.SculptLength = 8;
            this.but_tiltconfig.Size = new System.Drawing.Size(40, 40);
            this.but_tiltconfig.TabIndex = 59;
            this.but_tiltconfig.Click += new System.EventHandler(this.but_tiltconfig_Click);
            // 
            // but_tilt
            // 
            this.but_tilt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.but_tilt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.but_tilt.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_tilt.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
            this.but_tilt.ForeColor = System.Drawing.Color.Black;
            this.but_tilt.Location = new System.Drawing.Point(96, 123);
            this.but_tilt.Name = "but_tilt";
            this.but_tilt.Sculpted = true;
            this.but_tilt.SculptLength = 8;
            this.but_tilt.Size = new System.Drawing.Size(94, 32);
            this.but_tilt.TabIndex = 58;
            this.but_tilt.Click += new System.EventHandler(this.but_tilt_Click);
            // 
            // but_ok
            // 
            this.but_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.but_ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.but_ok.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_ok.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_ok.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Regular);
            this.but_ok.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_ok.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.but_ok.Location = new System.Drawing.Point(149, 170);
            this.but_ok.Name = "but_ok";
            this.but_ok.Size = new System.Drawing.Size(40, 40);
            this.but_ok.TabIndex = 31;
            this.but_ok.Click += new System.EventHandler(this.but_ok_Click);
            // 
            // but_close
            // 
            this.but_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.but_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.but_close.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_close.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_close.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Regular);
            this.but_close.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_close.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.but_close.Location = new System.Drawing.Point(196, 170);
            this.but_close.Name = "but_close";
            this.but_close.Size = new System.Drawing.Size(40, 40);
            this.but_close.TabIndex = 30;
            this.but_close.Click += new System.EventHandler(this.but_close_Click);
            // 
            // Form_GNSS_CollectionMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.ClientSize = new System.Drawing.Size(240, 214);
            this.ControlBox = false;
            this.Controls.Add(this.label_average);
            this.Controls.Add(this.but_interval_epoch);
            this.Controls.Add(this.label_distance);
            this.Controls.Add(this.but_interval_distance);
            this.Controls.Add(this.label_time);
            this.Controls.Add(this.but_interval_time);
            this.Controls.Add(this.but_rawdata);
            this.Controls.Add(this.label_rawdata);
            this.Controls.Add(this.but_tiltconfig);
            this.Controls.Add(this.but_tilt);
            this.Controls.Add(this.label_tilt);
            this.Controls.Add(this.but_ok);
            this.Controls.Add(this.but_close);
            this.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.Name = "Form_GNSS_CollectionMode";
            this.Text = "Collection Mode";
            this.ResumeLayout(false);
        }
    }
}
