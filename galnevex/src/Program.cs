/*
 * Part of the main window that handles GNSS and total station menus, device setup dialogs and the
 * code buttons. It steps the GNSS collection mode on to the next enabled one and opens the GNSS
 * settings and total station pickers. It also handles the dialogs each picker choice leads to.
 * Each picker is opened while the autosave inhibit counter is changed with true, and its event
 * handler changes it back with false. The handler may then start a 100 ms timer, held in the
 * shared repeatpickertimer field, whose tick disposes that timer and reopens the same picker. The
 * code buttons move pm_interface.escodeindex and refresh the button display through
 * SetCurrentCodeButton and SetNonCurrentCodeButtons.
 */
using System;
using System.Windows.Forms;
using GalsaNor;
using DalroRo;
using System.Drawing;
using penmapcore.net;

namespace galnevex
{
    public partial class MainWindow : AAForm
    {
        /// <summary>
        /// Moves the GPS unit to the next enabled collection mode after the given one, in the order
        /// single, averaging, timedist, continuous, fixedtilt, autotilt, then back to single. A
        /// mode is skipped when its global setting is zero; the two tilt modes also need
        /// supportsBubble. Example: from averaging with gpscoll_dist_interval 0 and
        /// gpscoll_cont_interval 5, the unit goes to continuous. If nothing later is enabled, the
        /// unit falls back to single.
        /// </summary>
        private void SetGNSSMeasureMode(CollectionMode mode)
        {
            switch (mode)
            {
                // From single, averaging is tried first, so with every setting at zero and no
                // bubble support the unit stays in single.
                case CollectionMode.single:

                    if (global.gpscoll_ave_epochs != 0)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.averaging;
                    }
                    else if (global.gpscoll_dist_interval != 0)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.timedist;
                    }
                    else if (global.gpscoll_cont_interval != 0)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.continuous;
                    }
                    else if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 1)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.fixedtilt;
                    }
                    else if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 2)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.autotilt;
                    }
                    else
                    {
                        // change to default mode
                        global.intface.gpsunit.Mode = CollectionMode.single;
                    }

                    break;

                // Same chain as for single, but starting one step later, so averaging itself is
                // never chosen again from here.
                case CollectionMode.averaging:

                    if (global.gpscoll_dist_interval != 0)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.timedist;
                    }
                    else if (global.gpscoll_cont_interval != 0)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.continuous;
                    }
                    else if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 1)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.fixedtilt;
                    }
                    else if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 2)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.autotilt;
                    }
                    else
                    {
                        // change to default mode
                        global.intface.gpsunit.Mode = CollectionMode.single;
                    }

                    break;

                // From timedist only continuous and the tilt modes remain ahead of the fallback to
                // single.
                case CollectionMode.timedist:

                    if (global.gpscoll_cont_interval != 0)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.continuous;
                    }
                    else if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 1)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.fixedtilt;
                    }
                    else if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 2)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.autotilt;
                    }
                    else
                    {
                        // change to default mode
                        global.intface.gpsunit.Mode = CollectionMode.single;
                    }

                    break;

                case CollectionMode.continuous:

                    if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 1)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.fixedtilt;
                    }
                    else if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 2)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.autotilt;
                    }
                    else
                    {
                        // change to default mode
                        global.intface.gpsunit.Mode = CollectionMode.single;
                    }
                    break;

                // From fixedtilt, autotilt is only reached when gpscoll_tilt_mode is 2. fixedtilt
                // was chosen for mode 1, so in practice this leads back to single unless the
                // setting changed in between.
                case CollectionMode.fixedtilt:

                    if (global.intface.gpsunit.supportsBubble && global.gpscoll_tilt_mode == 2)
                    {
                        global.intface.gpsunit.Mode = CollectionMode.autotilt;
                    }
                    else
                    {
                        // change to default mode
                        global.intface.gpsunit.Mode = CollectionMode.single;
                    }
                    break;

                case CollectionMode.autotilt:
                    
                    // change to default mode
                    global.intface.gpsunit.Mode = CollectionMode.single;
                    break;

                // Any mode outside the cycle resets the unit to single.
                default:

                    // change to default mode
                    global.intface.gpsunit.Mode = CollectionMode.single;
                    break;

            }

            // This requests an update of the displayed collection status icon.
            // If the GPS is already running, must make sure that this causes a real change in the
            // collection status indication as the mode changes - otherwise the GNSS settings display
            // icon on the top strip remains stuck.

            if (!global.intface.gpsunit.Running)
            {
                // The -3 step makes sure the final -1 differs from whatever state the button was
                // showing, so the icon is redrawn.
                ChangeSatButton(-3);   // Trigger visual change by temporarily setting button state to unknown quality.
                ChangeSatButton(-1);
            }
        }

        /// <summary>
        /// One-shot handler that reopens the GNSS method picker 100 ms after the previous one
        /// closed. The timer that ticked (the sender: the repeatpickertimer field may already
        /// hold a newer one) is unhooked and disposed before the picker opens.
        /// </summary>
        private void repeatpickertimer_TickGNSS(object sender, System.EventArgs e)
        {
            // The timer comes from sender rather than from the field, so the timer disposed here
            // is the one that fired.
            Timer ticked = (Timer)sender;
            ticked.Enabled = false;
            ticked.Tick -= new System.EventHandler(this.repeatpickertimer_TickGNSS);
            ticked.Dispose();
            DoGNSSMethodPicker(null);
        }

        /// <summary>
        /// Opens the GNSS settings picker above the canvas, placed between ESCODE0's bottom and
        /// MB_1's top. The autosave inhibit call with true here is balanced by a call with false in
        /// GNSSsettingsPicker_Event. The repeat timer calls this with a null sender. Any exception
        /// while building or presenting the picker is swallowed, so a failure leaves no picker
        /// open.
        /// </summary>
        public void GNSSsettingsfunctionPick(object sender)
        {
            try
            {
                global.AutoSaveInhibit_CounterChange("", true, 57);

                Picker_GNSS_Settings methodpicker = new Picker_GNSS_Settings(new Picker_BasicParent.PickerBasic_EventHandler(GNSSsettingsPicker_Event),
                    ESCODE0.Bottom, MB_1.Top);

                methodpicker.Present(CanvasPanel, (System.Windows.Forms.Control)sender);
            }
            catch
            { }

        }

        /// <summary>
        /// Handles a choice from the GNSS settings picker: 1 quality, 2 collection mode, 3
        /// real-time corrections, 4 coordinate system, 5 change GNSS device. For each of these it
        /// then schedules the picker to reopen after 100 ms; any other value only releases the
        /// autosave inhibit.
        /// </summary>
        private void GNSSsettingsPicker_Event(object sender,MultiPurposeEventArgs e)
        {
            bool needs_end_delay = false;

            // Hide the picker
            try
            {
                // A sender that is not a Picker_GNSS_Settings throws here and is ignored, so the
                // selection is still processed.
                Picker_GNSS_Settings P = (Picker_GNSS_Settings)sender;
                P.Hide();
                P.Finish();
            }
            catch
            { }

            switch (e.an_int)
            {
                case 1: //  GNSS Quality
                    {
                        // The full quality form is the default when no GPS unit exists; the NMEA
                        // form is used only when the unit reports that it does not give 2D RMS.
                        bool show_2D = true;
                        if( pm_interface.gpsunit != null )
                           show_2D = pm_interface.gpsunit.gives2Drms;

                        if( show_2D )
                        {
                            Form_GNSS_Quality theform = new Form_GNSS_Quality(pm_interface);
                            // Only an OK result saves the quality settings and pushes
                            // global.gpselevmask to the live driver; cancel leaves both untouched.
                            if (global.Show_Dialog(theform) == System.Windows.Forms.DialogResult.OK)
                            {
                                global.savePenmap7gpsQuality(); // Cerberus plus needs this here, in order to
                                                                // setup levelling etc.

                                // Ensure that GPS driver sees update, esp for elevation change.
                                if (pm_interface.gpsunit != null)
                                    pm_interface.gpsunit.elevmask = global.gpselevmask;
                            }

                           
                        }
                        else
                        {
                            Form_GNSS_NMEAQuality theform = new Form_GNSS_NMEAQuality(pm_interface);
                            if (global.Show_Dialog(theform) == System.Windows.Forms.DialogResult.OK)
                            {
                                global.savePenmap7gpsQuality();

                                // Ensure that GPS driver sees update, esp for elevation change.
                                if (pm_interface.gpsunit != null)
                                    pm_interface.gpsunit.elevmask = global.gpselevmask;
                            }
                        }

                        Focus();  // to resolve focus problem

                    }
                    break;

                case 2: //  GNSS Coll Mode
                    {
                        // On OK the collection settings are saved and the antenna height change
                        // event is raised with 5, so listeners refresh and a bubble control no
                        // longer needed can go away.
                        Form_GNSS_CollectionMode theform = new Form_GNSS_CollectionMode(pm_interface);
                        if (global.Show_Dialog(theform) == System.Windows.Forms.DialogResult.OK)
                        {
                            global.savePenmap7gpsCollect();
                          
                            // If mode changes to one that doesn't need bubble, ensure bubble control goes away,
                            // by abusing notification for change in antenna height.
                            pm_interface.SendRoverAntHtChangedEvent(5);
                        }

                        Focus();  // to resolve focus problem
                    }
                    break;
                case 3: //  GNSS real time
                    {
                        // ClearLastMode runs before the dialog, and the current correction mode is
                        // recorded next. ChangedRealTimeConfig gets the old mode alongside the
                        // form's result and name. sbas is the recorded mode when there is no GPS
                        // unit.
                        if (pm_interface.gpsunit != null)
                            pm_interface.gpsunit.ClearLastMode();

                        Form_GNSS_Corrections theform = new Form_GNSS_Corrections(pm_interface);

                        // Make a track of the current mode.
                        gpscorrmode currmode = gpscorrmode.sbas;
                        if (pm_interface.gpsunit != null)
                            currmode = pm_interface.gpsunit.CorrParams.mode;

                        if (global.Show_Dialog(theform) == System.Windows.Forms.DialogResult.OK)
                        {
                            // Now request the new mode - force it to happen.
                            if (pm_interface.gpsunit != null)
                                pm_interface.gpsunit.ChangedRealTimeConfig(theform.result, theform.resname, currmode);
                        }

                        Focus();  // to resolve focus problem
                    }
                    break;
                case 4: // Coord system
                    {
                        // The coordinate system selector is only opened when pm_interface reports
                        // that selecting one is allowed now.
                        if (pm_interface.OKtoSelectCoordSystem())
                           pm_interface.SelectNewCoordSystem(false,true);
                    }
                    break;
                case 5: // change GNSS device
                    {
                        DoNewGPSconfigure();
                    }
                    break;
            }

            // Every handled choice, 1 to 5, sets the reopen flag; an unknown value skips the
            // timer.
            switch (e.an_int)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    needs_end_delay = true;
                    break;
            }

            if (needs_end_delay)
            {
                // The inhibit is released before the timer starts, so the reopened picker's own
                // call with true balances again.
                global.AutoSaveInhibit_CounterChange("", false, 56);

                // Define a timer to repeat the picker.  This is very useful for practising gui movements.
                repeatpickertimer = new Timer();
                repeatpickertimer.Enabled = false;
                repeatpickertimer.Interval = 100;
                repeatpickertimer.Tick += new System.EventHandler(repeatpickertimer_Tick);
                repeatpickertimer.Enabled = true;

            }
            else
                global.AutoSaveInhibit_CounterChange("", false, 55);
        }

        /// <summary>
        /// One-shot tick for the GNSS settings picker. It disables, unhooks and disposes the timer
        /// before reopening, so the picker opens only once per scheduled delay.
        /// </summary>
        private void repeatpickertimer_Tick(object sender, System.EventArgs e)
        {
            repeatpickertimer.Enabled = false;
            repeatpickertimer.Tick -= new System.EventHandler(repeatpickertimer_Tick);
            repeatpickertimer.Dispose();
            GNSSsettingsfunctionPick(null);
        }

        /// <summary>
        /// Runs the rangefinder dialog. On anything but OK it puts back the instrument type saved
        /// beforehand and rebuilds global.inst2 from it. Whatever the result, global.ins2type is
        /// written to the Instrument2Key config entry, so a cancel writes back the saved value.
        /// </summary>
        private void DoRangefinderConfigure()
        {
            int oldswitcheroo = global.ins2type;

            Form_Rangefinder theform = new Form_Rangefinder(pm_interface);
            if (global.Show_Dialog(theform) != System.Windows.Forms.DialogResult.OK)
            {
                // Restore version just recorded
                global.ins2type = oldswitcheroo;
                global.inst2 = primitives.getrangefinderinst(global.ins2type);                
            }

            config.UpdateEntry("Instrument2Key", global.ins2type);

        }

        private void DoSensorconfigure()
        {
            // Only OK copies the form's model, add and reference settings and serial parameters
            // into the global sensor settings and saves them; any other result leaves the globals
            // unchanged.
            Form_Sensor theform = new Form_Sensor(pm_interface);
            DialogResult result = global.Show_Dialog(theform);
            switch (result)
            {
                case DialogResult.OK:
                    {
                        SensorModel backup = global.Sensor_model;

                        global.Sensor_model = theform.themodel;
                        global.Sensor_Add = theform.addmode;
                        global.Sensor_UseRef = theform.refmode;
                        global.Sensor_RefLevel = theform.refval;
                        global.Sensor_portname = theform.theportname;
                        global.Sensor_portBT = theform.cs.bluetooth;
                        global.Sensor_baud = theform.cs.baud;
                        global.Sensor_data = theform.cs.data;
                        global.Sensor_parity = theform.cs.parity;
                        global.Sensor_stop = theform.cs.stop;
                        global.Sensor_flow = theform.cs.flow;

                        global.saveSensorDevice();

                        // 29.Oct.13 No longer forces a connect.  Force a save instead, if device already open
                        if (pm_interface.sensor != null)
                            pm_interface.sensor.SaveConfig();

                    }
                    break;
            }
            Focus();  // to resolve focus problem
        }

        /// <summary>
        /// Reloads the saved GNSS device settings into the globals, then runs the receiver dialog.
        /// On OK with a model the product accepts, either the SDK parameters or the serial port
        /// settings are stored and saved. An unaccepted model shows a message and falls back to the
        /// generic NMEA make and model. Whatever the result, the GPS device is then set from the
        /// globals, so a cancel re-applies the settings loaded here.
        /// </summary>
        private void DoNewGPSconfigure()
        {
            string s = Tools.GetOEMinfo();

            string onlymodel = s;

            byte[] device_id = Tools.GetDeviceID("        ");

            // Loading first makes the globals match the saved device, so the dialog and the final
            // SetGPSdevice call both work from stored values.
            global.loadPenmap7gpsDevice();

            Form_GNSS_Receiver theform = new Form_GNSS_Receiver(pm_interface, onlymodel);

            DialogResult result = global.Show_Dialog(theform);
            switch (result)
            {
                case DialogResult.OK:
                    {
                        // The make and model are only stored when pm_interface accepts them for
                        // this product.
                        if( pm_interface.GPSvalidInProduct(theform.localmake,theform.localmodel))
                        {
                            global.gps7_manu = theform.localmake;
                            global.gps7_model = theform.localmodel;

                            // Models in the range GENESIS_CPT7600 to
                            // SPECTRA_MS160_INTEGRATED_RECEIVER, plus CARLSON_BRX6 and
                            // SPECTRA_SP90M, take their settings from the Brimeto SDK parameters.
                            // All other models take serial port settings. The range test depends
                            // on the numeric order of the gpsmodel values.
                            if ((int)theform.localmodel >= (int)gpsmodel.GENESIS_CPT7600 && (int)theform.localmodel <= (int)gpsmodel.SPECTRA_MS160_INTEGRATED_RECEIVER ||
                                (int)theform.localmodel == (int)gpsmodel.CARLSON_BRX6 ||
                                (int)theform.localmodel == (int)gpsmodel.SPECTRA_SP90M)
                            {
                                // Copy Brimeto implementation params into Global store
                                global.TrmPSDK_GNSS.CopyFrom(theform.trm);
                                global.savePenmapTrmGNSSDevice();
                            }
                            else
                            {
                                global.gps7_portname = theform.theportname;
                                global.gps7_portBT = theform.cs.bluetooth;
                                global.gps7_baud = theform.cs.baud;
                                global.gps7_data = theform.cs.data;
                                global.gps7_parity = theform.cs.parity;
                                global.gps7_stop = theform.cs.stop;
                                global.gps7_flow = theform.cs.flow;
                                global.savePenmap7gpsDevice();
                            }
                        }
                        else
                        {
                            // In the fallback branch only make and model change; the port settings
                            // loaded earlier are saved as they were.
                            MessageBox.Show(AATools.GetTrText("_messBx105"));
                            global.gps7_manu = gpsmanufacturer.GENERIC_NMEA;
                            global.gps7_model = gpsmodel.GenericNMEA;
                            global.savePenmap7gpsDevice();

                        }
                    }
                    break;
            }
            Focus();  // to resolve focus problem

            // These parameters are built after the switch, from the globals, so they reflect
            // whichever branch ran or the loaded values on cancel.
            comparams cp = new comparams(global.gps7_portBT, global.gps7_baud, global.gps7_parity, global.gps7_data,
                global.gps7_stop, global.gps7_flow);

            BrimetoPrecisionSDKparams trm = new BrimetoPrecisionSDKparams(global.TrmPSDK_GNSS);

            pm_interface.SetGPSdevice(global.gps7_manu, global.gps7_model, global.gps7_portname, cp, trm, 4);
        }

        /// <summary>
        /// Opens the total station function picker, and only when a total station unit exists. That
        /// is also the only case in which the autosave inhibit is changed with true. Exceptions are
        /// swallowed.
        /// </summary>
        public void DoNewTotStnfunctionPicker(object sender)
        {
            try
            {
                if (pm_interface.TSunit != null)
                {
                    global.AutoSaveInhibit_CounterChange("", true, 54);

                    Picker_TS methodpicker = new Picker_TS(new Picker_TS.TSmethodPicker_EventHandler(TSmethodPicker_Event),
                        ESCODE0.Bottom, MB_1.Top);

                    methodpicker.Present(CanvasPanel, (Control)sender);
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Handles a choice from the total station picker and then refreshes the three total
        /// station buttons from the unit's running state. The handler reads pm_interface.TSunit
        /// without a null check; the picker is only presented when it is not null. The autosave
        /// inhibit is always released here, and the picker is scheduled to reopen when
        /// needs_end_delay was set.
        /// </summary>
        private void TSmethodPicker_Event(object sender, TSmethodPicker_EventArgs e)
        {
            bool needs_end_delay = false;

            // Hide the picker
            try
            {
                // Using as means a sender of another type is skipped rather than thrown, unlike
                // the GNSS handler.
                Picker_TS P = sender as Picker_TS;
                if (P != null)
                {
                    P.Hide();
                    P.Finish();    
                }
            }
            catch
            { }

            switch (e.TSmethodsel)
            {
                // Cycles the read mode single to single_repeat, and single_repeat to continuous or
                // back to single; continuous goes back to single. Continuous is only chosen with
                // the prism_sm EDM mode and the cr_prism or fs_nocr_prism hidden point mode; it
                // then uses standard tracking or fast measurement respectively. Any other read
                // mode is left unchanged.
                case TSmethodfunc.measuremode:
                    if (pm_interface.TSunit.ReadMode == TS_ReadMode.single)      // Keep track of the state the menu selection made 
                    {
                        pm_interface.TSunit.ReadMode = TS_ReadMode.single_repeat;
                        pm_interface.TSunit.MeasureModeWF = TS_MeasureModeWF.DIST_AND_REDO_ON_FAIL;
                    }
                    else if (pm_interface.TSunit.ReadMode == TS_ReadMode.single_repeat)
                    {
                        if (pm_interface.TSunit.HiddenPointSettings.Mode == HiddenPointMode.cr_prism &&
                            pm_interface.TSunit.Mode == TS_EDMmode.prism_sm)
                        {
                            pm_interface.TSunit.ReadMode = TS_ReadMode.continuous;
                            pm_interface.TSunit.MeasureModeWF = TS_MeasureModeWF.CONT_TRACKING_STD;
                        }
                        else if (pm_interface.TSunit.HiddenPointSettings.Mode == HiddenPointMode.fs_nocr_prism &&
                            pm_interface.TSunit.Mode == TS_EDMmode.prism_sm)
                        {
                            pm_interface.TSunit.ReadMode = TS_ReadMode.continuous;
                            pm_interface.TSunit.MeasureModeWF = TS_MeasureModeWF.CONT_FAST;
                        }
                        else
                        {
                            pm_interface.TSunit.ReadMode = TS_ReadMode.single;
                            pm_interface.TSunit.MeasureModeWF = TS_MeasureModeWF.ANGLES_ONLY;
                        }
                    }
                    else if (pm_interface.TSunit.ReadMode == TS_ReadMode.continuous)
                    {
                        pm_interface.TSunit.ReadMode = TS_ReadMode.single;
                        pm_interface.TSunit.MeasureModeWF = TS_MeasureModeWF.ANGLES_ONLY;
                    }
                    // Show the picker again when a hidden point mode is used with a prism
                    if (pm_interface.TSunit.HiddenPointSettings.Mode != HiddenPointMode.none && pm_interface.TSunit.Mode == TS_EDMmode.prism_sm)
                        needs_end_delay = true;
                    break;

                case TSmethodfunc.joystick:
                    /* Tricks to get transparent joystick form with snapshot background but *NO* Controls from the
                       snapshot background! */
                    Application.DoEvents();
                    // The joystick area spans the full canvas width, from TB_1's bottom down to
                    // MB_1's top.
                    int panel_top = TB_1.Bottom;               // Above transient button at 0-oclock
                    int panel_height = MB_1.Top - TB_1.Bottom;
                    int panel_width = CanvasPanel.Width;

                    Rectangle Joy = new Rectangle(0, panel_top, CanvasPanel.Width, panel_height);

                    Image grab = pm_interface.CaptureImage(Joy);

                    Rectangle grabRect = new Rectangle(0, panel_top, panel_width, panel_height);
                    // The form is placed in screen coordinates over the same area that was
                    // captured, so the snapshot lines up with the screen beneath it.
                    Rectangle screenRect = CanvasPanel.RectangleToScreen(grabRect);

                    Form_Joystick form = new Form_Joystick(screenRect);

                    form.BackgroundImage = grab;

                    form.JoystickInitialiseRequested += OnJoystickInitialiseRequested;
                    form.JoystickReleaseRequested += OnJoystickReleaseRequested;
                    form.JoystickStartRequested += OnJoystickStartRequested;
                    form.JoystickStopRequested += OnJoystickStopRequested;
                    form.HorizontalSightRequested += OnHorizontalSightRequested;

                    // Fast measurement mode is turned off while the joystick dialog is shown and
                    // restored to its previous value afterwards.
                    bool backup = pm_interface.TSunit.FastMeasurementMode;  // Needed for Cerberus, Topcon, not needed for Nikon
                    if (backup)
                        pm_interface.TSunit.FastMeasurementMode = false;

                    global.Show_Dialog(form);

                    pm_interface.TSunit.FastMeasurementMode = backup;
                    break;

                case TSmethodfunc.laser:
                    // The laser is toggled only when the unit supports laser on/off and is
                    // running; otherwise this choice does nothing.
                    if (pm_interface.TSunit.SupportsLaserOnOff && pm_interface.TSunit.Running)
                    {
                        bool val = pm_interface.TSunit.LaserIsOn;
                        pm_interface.TSunit.LaserControl(!val);
                    }
                    break;

                case TSmethodfunc.stop:
                    pm_interface.TSunit.StopTS();
                    break;

                case TSmethodfunc.settings:
                    {
                        form_TSsettings theform = new form_TSsettings(pm_interface,form_TSsettings.TSsettingsStartPage.tspage_basic);
                        global.Show_Dialog(theform);
                    }
                    break;
                case TSmethodfunc.settingstop:
                    {
                        // The prism selection form is anchored at the battery icon's right edge
                        // and the antenna height icon's bottom, converted to screen coordinates.
                        Point p = new Point();
                        p.X = TopStrip_battery.Right;
                        p.Y = TopStrip_AntHticon.Bottom;

                        form_PrismSelect theform = new form_PrismSelect(pm_interface,PointToScreen(p));
                        // Only an OK result marks the job as modified.
                        if (global.Show_Dialog(theform) == DialogResult.OK)
                            global.modified = true;
                    }
                    break;
                case TSmethodfunc.autolock:
                    // Robotic support and a running unit are required. In both branches a failed
                    // immediate lock sets needs_end_delay so the picker reopens.
                    if (pm_interface.TSunit.SupportsRobotic && pm_interface.TSunit.Running)
                    {

                        // For BRIMETO and NIKON the toggle follows whether locking is enabled. For
                        // other makes it follows whether the instrument is actually locked on. If
                        // turning the lock on does not lock at once, the picker is reopened.
                        if (global.intface.TSunit.TS_manufacturer == tsmanufacturer.BRIMETO ||
                            global.intface.TSunit.TS_manufacturer == tsmanufacturer.NIKON)
                        {
                            if (pm_interface.TSunit.LockToTargetEnabled)
                            {
                                pm_interface.TSunit.LockControl(false);
                            }
                            else
                            {
                                pm_interface.TSunit.LockControl(true);
                                // Find out if the later restart of the Tot Stn is needed
                                if (!pm_interface.TSunit.LockedToTarget)
                                    needs_end_delay = true;
                            }
                        }
                        else
                        {
                            // For other makes the toggle tests LockedToTarget, so an enabled lock
                            // that has not yet caught the target is enabled again rather than
                            // switched off.
                            if (pm_interface.TSunit.LockedToTarget)
                            {
                                pm_interface.TSunit.LockControl(false);
                            }
                            else
                            {
                                pm_interface.TSunit.LockControl(true);
                                // Find out if the later restart of the Tot Stn is needed
                                if (!pm_interface.TSunit.LockedToTarget)
                                    needs_end_delay = true;
                            }
                        }
                    }
                    break;
                case TSmethodfunc.control:
                    {
                        // Pass original state, as from global, which is read at form creation
                        form_TScontrol theform = new form_TScontrol(pm_interface,
                            pm_interface.TSunit.TS_manufacturer,
                            pm_interface.TSunit.deviceInfo.SupportsSpecialSearch,
                            pm_interface.TSunit.RoboticSettings);

                        // Only OK copies the robotic settings back to the unit; Special 1 then
                        // also opens the levelling display.
                        if (global.Show_Dialog(theform) == DialogResult.OK)
                        {
                            // Copy out changed mode.
                            pm_interface.TSunit.RoboticSettings = theform.Settings;

                            // The special value 1 requests the levelling display
                            if (theform.Settings.Special == 1)
                                ShowLevelling();
                        }
                    }
                    break;
                case TSmethodfunc.search:
                    // Search only runs while not locked on target; locking is enabled first when
                    // it is off, then the search starts.
                    if (pm_interface.TSunit.SupportsRobotic && pm_interface.TSunit.Running && !pm_interface.TSunit.LockedToTarget  )
                    {
                        if (!pm_interface.TSunit.LockToTargetEnabled)
                        {
                            pm_interface.TSunit.LockControl(true);
                        }

                        pm_interface.TSunit.SearchControl();
                    }
                    break;

                case TSmethodfunc.special:
                    // Robotic special search takes priority; the T5600 weak signal function is
                    // used only when special search is not available.
                    if (pm_interface.TSunit.SupportsRobotic && pm_interface.TSunit.Running && pm_interface.TSunit.deviceInfo.SupportsSpecialSearch)
                    {
                        pm_interface.TSunit.SpecialFunction(0, 0, 0);
                    }
                    else if( pm_interface.TSunit.Running && pm_interface.TSunit.deviceInfo.SupportsT5600WeakSignal)
                    {
                        pm_interface.TSunit.SpecialFunction(SpecialFunctions.T5600WeakSignal, 0, 0);
                    }
                    break;
                // These values need no action here, but still release the autosave inhibit and
                // refresh the buttons below.
                case TSmethodfunc.none:
                case TSmethodfunc.newpoints:
                case TSmethodfunc.findpoints:
                case TSmethodfunc.joystext:
                    break;
            }

            global.AutoSaveInhibit_CounterChange("", false, 53);

            ChangeTotStnButton(pm_interface.TSunit.Running);
            ChangeResectionTotStnButton(pm_interface.TSunit.Running);
            ChangeStakeoutTotStnButton(pm_interface.TSunit.Running);

            if (needs_end_delay)
            {
                // Define a timer to repeat the picker.  This is very useful for practising gui movements.
                repeatpickertimer = new Timer();
                repeatpickertimer.Enabled = false;
                repeatpickertimer.Interval = 100;
                repeatpickertimer.Tick += new System.EventHandler(repeatpickertimer_Tick4);
                repeatpickertimer.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the levelling dialog with the unit's current compensator state and values.
        /// CompensatorControl is called with first argument true before the dialog and false after
        /// it. The second argument afterwards follows the dialog's CompensatorEnabled result. Does
        /// nothing when there is no total station unit.
        /// </summary>
        private void ShowLevelling()
        {
            if (pm_interface.TSunit == null)
                return;

            pm_interface.TSunit.CompensatorControl(true, true);

            Levelling dialog = new Levelling(pm_interface, pm_interface.TSunit.CompensatorIsOn,
               pm_interface.TSunit.CompensatorValues);
            global.Show_Dialog(dialog);


            if (dialog.CompensatorEnabled)
            {
                pm_interface.TSunit.CompensatorControl(false, true);
            }
            else
            {
                pm_interface.TSunit.CompensatorControl(false, false);
            }

        }

        /// <summary>
        /// One-shot tick for the total station picker. It disables, unhooks and disposes the timer
        /// held in the field, then reopens the picker.
        /// </summary>
        private void repeatpickertimer_Tick4(object sender, System.EventArgs e)
        {
            repeatpickertimer.Enabled = false;
            repeatpickertimer.Tick -= new System.EventHandler(repeatpickertimer_Tick4);
            repeatpickertimer.Dispose();
            DoNewTotStnfunctionPicker(null);
        }

        #region massive esc code button region, plus some related button control function

        /// <summary>
        /// Dispatches escode change notifications. 0 refreshes the current and other code buttons,
        /// 1 sets the undo state from the two booleans, 2 sets undo directly and 5 switches undo
        /// off. 3 and 4 are accepted and ignored.
        /// </summary>
        private void intaface_ESChange_Event(object sender, MultiPurposeEventArgs e)
        {
            switch (e.an_int)
            {
                case 0:     // ESCODE update after advance
                    SetCurrentCodeButton();
                    SetNonCurrentCodeButtons();
                    break;
                case 1:     // Set on off states
                    SetUndoState(e.a_bool, e.b_bool);
                    break;
                case 2:     // Undo buttons straight back
                    SetUndoDirect();
                    break;
                case 5:     // General button use switch off
                    SetUndoState(false, false);
                    break;
                case 3:
                case 4:
                    break;
                // Note there is another form of code button change which is not via this event
                // This is when a new form style is introduced by a call to SetTopButtons
            }
        }

        /// <summary>
        /// Reading this property while GrabSuspend is set shows a "not available" message each time
        /// it is read. Click handlers use it as an early-return guard, so one message is shown per
        /// blocked click; setting it shows nothing.
        /// </summary>
        public bool In_GrabSuspend
        {
            get
            {
                if (GrabSuspend)
                    MessageBox.Show(AATools.GetTrText("_Notavail"));
                return GrabSuspend;
            }
            set
            {
                GrabSuspend = value;
            }
        }
        
        /// <summary>
        /// Left click on the main code button. While a replace or split is pending it asks for
        /// confirmation; on Yes it ends that mode and rebuilds the code list from
        /// global.EscodeTempStore. Otherwise, with no codes it opens the add code picker. With
        /// coding active it opens the picker to alter the current code. Else it starts a new point
        /// with the current code.
        /// </summary>
        private void ESCODE0_Click(object sender, System.EventArgs e)
        {
            if (In_GrabSuspend)
                return;

            Transient_Kill(TransientKillSource.general);

            if (global.ReplaceSectionPending || global.SplitPending)
            {
                string message = "_err020";
                string title = "_err019";
                // A pending split uses its own message and title keys, taking priority over
                // replace section.
                if (global.SplitPending)
                {
                    message = "_err024";
                    title = "_err023";
                }

                if (MessageBox.Show(
                   AATools.GetTrText(message),
                   AATools.GetTrText(title),
                   MessageBoxButtons.YesNo,
                  MessageBoxIcon.Exclamation,
                   MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    pm_interface.escodes.RemoveAt(0);
                    pm_interface.escodeindex = -1;
                    SignalStateChange(false);

                    SetCurrentCodeButton();
                    SetNonCurrentCodeButtons();

                    pm_interface.SendGeneralSignal(this, GeneralSignal.COMPLETION_OVERWRITE);

                    global.ReplaceSectionPending = false;
                    global.SplitPending = false;

                    // The code list is refilled from the temporary store; the index becomes 0 only
                    // when that store held at least one code, and stays -1 when it was empty.
                    pm_interface.escodes.Clear();
                    foreach (escode a in global.EscodeTempStore)
                        pm_interface.escodes.Add(a);

                    if (pm_interface.escodes.Count > 0)
                        pm_interface.escodeindex = 0;

                    // The top buttons return to the alternate2 layout and are resized to match.
                    SetTopButtons(TopButtonMode.alternate2);
                    ResizeButtons();
                }
            }
            else
            {
                if (pm_interface.escodes.Count < 1)
                {
                    SelectCode(this, CodePickerMode.addCode, -1, 0);
                }
                else
                {
                    if (pm_interface.codingactive)
                    {
                        SelectCode(this, CodePickerMode.alterCode, pm_interface.escodeindex, 1);
                    }
                    else
                    {
                        SignalStateChange(true);
                        SetCurrentCodeButton();
                        pm_interface.SendGeneralSignal(this, GeneralSignal.SETNO_GENERAL_COMMS | GeneralSignal.GENERAL);
                        // Start a new point, with current code
                    }
                }
            }
        }

        /// <summary>
        /// Right click on the GIS code button. Outside replace or split states, when the current
        /// code has a non-empty GIS name, a message is shown for 2000 ms and a map position is
        /// requested for finding the nearest background graphic.
        /// </summary>
        private void ESCODEGIS_RightClick(object sender, System.EventArgs e)
        {
            if (In_GrabSuspend)
                return;

            // Not valid during these states
            if (global.ReplaceSectionPending || global.SplitPending)
                return;

            escode current = pm_interface.ESCODE_GetCurrentCode();
            if (current != null &&
                current.GISname != null && current.GISname != "")
            {
                pm_interface.show_top_messagetimed(AATools.GetTrText("_messx260"), 2000, false);
                pm_interface.Request_Mouse_Coord_for_Nearest_backgroundgraphic();
            }


        }

        /// <summary>
        /// Right click on the main code button adds a code. An empty list opens the picker in mode
        /// 2, and a list below MaxCodes opens it in mode 3. At MaxCodes or above, a message
        /// including the limit is shown instead.
        /// </summary>
        private void ESCODE0_RightClick(object sender, System.EventArgs e)
        {
            if (In_GrabSuspend)
                return;

            Transient_Kill(TransientKillSource.general);

            // Not valid during these states
            if (global.ReplaceSectionPending || global.SplitPending)
                return;

            if (pm_interface.escodes.Count < 1)
            {
                SelectCode(this, CodePickerMode.addCode, -1, 2);    // Special, continuous code mode.
            }
            else
            {
                if (pm_interface.escodes.Count < MaxCodes)
                    SelectCode(this, CodePickerMode.addCode, -1, 3);  // Special, mid code mode. Leave in or back in.
                else
                    MessageBox.Show(AATools.GetTrText("_messBx001") + " " + MaxCodes.ToString() + " " + AATools.GetTrText("_messBx002"));
            }

        }

        /// <summary>
        /// Shared handler for code buttons 1 to 4. If the current escode index lies in
        /// rangeMin..rangeMax inclusive it becomes inrangeVal, otherwise defaultVal. The buttons
        /// and map are then refreshed and a general signal is sent. It returns early while grab is
        /// suspended or a replace or split is pending.
        /// </summary>
        private void ESCODECLICKCOMMON(int rangeMin, int rangeMax, int inrangeVal, int defaultVal)
        {
            if (In_GrabSuspend)
                return;

            Transient_Kill(TransientKillSource.general);

            if (global.ReplaceSectionPending || global.SplitPending)
                return;

            if (pm_interface.escodeindex >= rangeMin && pm_interface.escodeindex <= rangeMax)
            {
                pm_interface.escodeindex = inrangeVal;
            }
            else
            {
                pm_interface.escodeindex = defaultVal;
            }
            SignalStateChange(true);
            SetCurrentCodeButton();
            SetNonCurrentCodeButtons();
            pm_interface.SendGeneralSignal(this, GeneralSignal.SETNO_GENERAL);
            pm_interface.RedrawMap(RedrawMapMode.msHome, 37);
        }

        private void ESCODE1_Click(object sender, System.EventArgs e)
        {
            // Index 0 becomes 1; any other index, including -1, becomes 0, so repeated clicks
            // alternate between 0 and 1.
            ESCODECLICKCOMMON(0, 0, 1, 0);
        }

        private void ESCODE2_Click(object sender, System.EventArgs e)
        {
            // In orifginal style, escode button 2 usually stays attached to escode
            // 1 (inrangeVal == 1, defaultVal == 1).  However, the position does change when in alt2
            // of replace section mode, which is indicated at this code level by current escode index
            // being 3 at the time a click happens.  This logic is reproduced here (duplicated for
            // button 3).
            // It has to change for the alt 2 replace mode because a real escodeindex 2 is
            // used though - same as setNonCurrentCodebuttons, which similarly reorganises
            // the displayed escode 3 in the alt2 replace mode.

            ESCODECLICKCOMMON(0, 1, 2, 1);
        }

        private void ESCODE3_Click(object sender, System.EventArgs e)
        {
            // Index 3 or 4 becomes 2; any other index becomes 3.
            ESCODECLICKCOMMON(3, 4, 2, 3);
        }

        private void ESCODE4_Click(object sender, System.EventArgs e)
        {
            // Index 4 becomes 3; any other index becomes 4, so repeated clicks alternate between 3
            // and 4.
            ESCODECLICKCOMMON(4, 4, 3, 4);
        }
        #endregion




    }
}
