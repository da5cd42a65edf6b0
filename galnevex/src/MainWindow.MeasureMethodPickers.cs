/*
 * Handles the main window's measuring-method pickers for instrument setup, polar, bilateration and
 * GNSS. Each Do…MethodPicker refreshes the strip, engages an autosave inhibit counter and presents
 * a picker. That picker's event handler hides and finishes it, then acts on the selection. Polar
 * and bilateration choices become a rangefinder mode held in penmapcore.net.global and saved
 * there. The matching Set…Mode method then closes any running toolbox of that family and swaps the
 * function, image and text of the matching button contents and on-screen buttons. Total station
 * configuration writes the dialog's result into the global ts7_ or tsrf7_ fields and then rebuilds
 * the device from those same globals.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using GalsaNor;

namespace galnevex
{
    public partial class MainWindow : AAForm
    {
        /// <summary>
        /// Handles the instrument-setup picker choice. The picker is closed first, then the total
        /// station, receiver, sensor or transformation action runs. Every path that reaches the end
        /// releases the autosave inhibit with counter id 1. Cancel in a continue-or-new prompt
        /// releases it before returning.
        /// </summary>
        void InstSetupPicker_Event(object sender, InstSetupPicker_EventArgs e)
        {
            // The cast throws if the sender is not a Picker_InstrumentSetup. The empty catch
            // swallows that, so the selection below is still handled even when the picker cannot
            // be closed here.
            try
            {
                Picker_InstrumentSetup sel = (Picker_InstrumentSetup)sender;

                sel.Hide();
                sel.Finish();
            }
            catch
            { }

            switch (e.instsetupsel)
            {
                // With a total station unit present, this decides between reopening the current
                // setup and starting a fresh known-point setup. With no unit, it opens the
                // configuration dialog for the primary device instead.
                case InstSetupfunc.totstnknown:
                    {
                        int resecnum;
                        bool doitnew;

                        if (pm_interface.TSunit != null)
                        {
                            // A negative resection index on a running unit stops the unit here,
                            // before the prompts below are chosen.
                            resecnum = pm_interface.TSunit.ResectionIndex;

                            if (resecnum < 0 && pm_interface.TSunit.Running)
                            {
                                pm_interface.TSunit.StopTS();
                            }

                            // doitnew starts true, so a stopped unit with a negative index skips
                            // both prompts and goes straight to a new known setup with index -1.
                            doitnew = true;
                            if (pm_interface.TSunit.Running)
                            {
                                // Choice 0 keeps the running setup, choice 1 starts a new one, and
                                // choice 2 cancels the whole action. Cancel releases the autosave
                                // inhibit before returning.
                                switch (pm_interface.messx_3Choice(this, AATools.GetTrText("_messx250"), AATools.GetTrText("_messx251"), AATools.GetTrText("_gl_Cancel"), AATools.GetTrText("$_aa_ISU")))
                                {
                                    case 0:
                                        doitnew = false;
                                        break;
                                    case 1:
                                        doitnew = true;
                                        break;
                                    case 2:
                                        penmapcore.net.global.AutoSaveInhibit_CounterChange("", false, 1);
                                        return;
                                }
                            }
                            else if (resecnum >= 0)
                            {
                                // The unit is stopped but has a stored resection index, so the
                                // user may continue it. Choice 0 restarts the unit, warns to
                                // verify the orientation and reopens that setup. Choice 1 starts a
                                // new setup, and choice 2 releases the inhibit and returns.
                                switch (pm_interface.messx_3Choice(this, AATools.GetTrText("_ContinueLastSetup"), AATools.GetTrText("_messx251"), AATools.GetTrText("_gl_Cancel"), AATools.GetTrText("$_aa_ISU")))
                                {
                                    case 0:
                                        pm_interface.TSunit.StartTS();
                                        pm_interface.messx_SimpleWarning(AATools.GetTrText("$_aa_OrientVerify"), AATools.GetTrText("_gl_Warning"));
                                        doitnew = false;
                                        break;
                                    case 1:
                                        doitnew = true;
                                        break;
                                    case 2:
                                        penmapcore.net.global.AutoSaveInhibit_CounterChange("", false, 1);
                                        return;
                                }
                            }

                            // The reopened toolbox is picked by the stored node's resection type.
                            // For example, index 3 holding a known-type node calls
                            // addTSsetupKnowntoolbox(3), and any other type calls
                            // addTSresectiontoolbox(3).
                            if (!doitnew)
                            {
                                penmapcore.net.resnode resec = penmapcore.net.global.thestore.GetResectionNode(resecnum);

                                if (resec.TypeOfResection == penmapcore.net.ResectionType.known)
                                {
                                    pm_interface.addTSsetupKnowntoolbox(resecnum);
                                }
                                else
                                {
                                    pm_interface.addTSresectiontoolbox(resecnum);   //PRESERVE PREVIOUS RESECTION
                                }
                            }
                            else
                            {
                                // Index -1 asks the toolbox for a new known-point setup rather
                                // than an existing resection node.
                                pm_interface.addTSsetupKnowntoolbox(-1);
                            }
                        }
                        else
                        {
                            // With no unit at all, the primary device is configured first. No
                            // setup toolbox is opened in this path.
                            DoNewTSconfigure(true);
                        }
                    }
                    break;
                // This case follows the same prompts as the known case. The toolbox opened at the
                // end depends on whether the unit is running after the prompts, not on a
                // keep-or-new flag. With no unit, this case does nothing beyond the final release.
                case InstSetupfunc.totstnresec:
                    {
                        int resecnum;

                        if (pm_interface.TSunit != null)
                        {
                            resecnum = pm_interface.TSunit.ResectionIndex;

                            if (resecnum < 0 && pm_interface.TSunit.Running)
                            {
                                pm_interface.TSunit.StopTS();
                            }

                            // Choice 0 leaves the running unit alone. Choice 1 stops it, and the
                            // Running test further down then chooses between reopening the current
                            // index and starting a fresh resection.
                            if (pm_interface.TSunit.Running)
                            {
                                switch (pm_interface.messx_3Choice(this, AATools.GetTrText("_messx250"), AATools.GetTrText("_messx251"), 
                                    AATools.GetTrText("_gl_Cancel"), AATools.GetTrText("$_aa_ISU")))
                                {
                                    case 0:
                                        break;
                                    case 1:
                                        pm_interface.TSunit.StopTS();
                                        break;
                                    case 2:
                                        penmapcore.net.global.AutoSaveInhibit_CounterChange("", false, 1);
                                        return;
                                }
                            }
                            else if (resecnum >= 0)
                            {
                                // Only choices 0 and 2 act here. Choice 1 leaves the unit stopped
                                // and falls through to the Running test, which then starts a new
                                // resection.
                                switch (pm_interface.messx_3Choice(this, AATools.GetTrText("_ContinueLastSetup"), AATools.GetTrText("_messx251"), 
                                    AATools.GetTrText("_gl_Cancel"), AATools.GetTrText("$_aa_ISU")))
                                {
                                    case 0:
                                        pm_interface.TSunit.StartTS();
                                        pm_interface.messx_SimpleWarning(AATools.GetTrText("$_aa_OrientVerify"), AATools.GetTrText("_gl_Warning"));
                                        break;
                                    case 2:
                                        penmapcore.net.global.AutoSaveInhibit_CounterChange("", false, 1);
                                        return;
                                }
                            }

                            // A running unit reopens its current index, using the known toolbox or
                            // the resection toolbox by node type. A unit that is not running gets
                            // addTSresectiontoolbox(-1).
                            if (pm_interface.TSunit.Running)
                            {
                                penmapcore.net.resnode resec = penmapcore.net.global.thestore.GetResectionNode(resecnum);

                                if (resec.TypeOfResection == penmapcore.net.ResectionType.known)
                                {
                                    pm_interface.addTSsetupKnowntoolbox(resecnum);
                                }
                                else
                                {
                                    pm_interface.addTSresectiontoolbox(resecnum);
                                }
                            }
                            else
                            {
                                pm_interface.addTSresectiontoolbox(-1);
                            }
                        }
                    }
                    break;
                case InstSetupfunc.totstnsettings:
                    // A running unit is stopped before the configuration dialog opens, and the
                    // dialog always runs for the primary device in this case.
                    if (pm_interface.TSunit != null && pm_interface.TSunit.Running)
                    {
                        pm_interface.TSunit.StopTS();
                    }
                    DoNewTSconfigure(true);
                    break;
                case InstSetupfunc.totstntraverse:
                    pm_interface.addTStraversetoolbox();
                    break;
                // The instrument-setup picker itself is passed on as the sender for the GNSS
                // settings choice.
                case InstSetupfunc.gnsssettings:    //gps settings set to gnss settings
                    GNSSsettingsfunctionPick(sender);
                    break;
                case InstSetupfunc.gnssbasesetup:
                    // The handler is subscribed before the base setup menu is raised, so
                    // pm_interface_BaseStart_Event can receive the start request that the menu
                    // raises later. The handler removes itself when it fires.
                    pm_interface.BaseStart_Event += new penmapcore.net.intaface.BaseStartEventHandler(pm_interface_BaseStart_Event);
                    pm_interface.respond_menu_gnssbasesetup();
                    // If the modal menu asks to be closed at once, the same handler is removed
                    // again and the modal is closed. C# delegate removal matches on target and
                    // method, so the new delegate instance removes the earlier one and no stale
                    // subscription is left.
                    if (pm_interface.MBmodal != null && pm_interface.MBmodal.closemenowplease)  //INTELLIGENT BYPASS
                    {
                        pm_interface.BaseStart_Event -= new penmapcore.net.intaface.BaseStartEventHandler(pm_interface_BaseStart_Event);
                        pm_interface.MBmodal.Close(true);
                    }
                    //since we are expecting our outer member to talk to us, let's hook it for awhile
                    break;
                case InstSetupfunc.depthsensorsettings:
                    DoSensorconfigure();
                    break;
                case InstSetupfunc.transformation:
                    pm_interface.addTransformationtoolbox();
                    break;
            }
            penmapcore.net.global.AutoSaveInhibit_CounterChange("", false, 1);
        }

        /// <summary>
        /// Configures either the primary total station (primary true, ts7_ globals) or the RF
        /// device (primary false, tsrf7_ globals). It loads the stored device settings and shows
        /// Form_TotalStation as a dialog. Only an OK result writes the dialog's values into the
        /// globals and saves them. After the dialog, every path rebuilds the device from the
        /// globals. A cancelled dialog therefore re-applies the settings already held.
        /// </summary>
        void DoNewTSconfigure(bool primary)
        {
            // The OEM information string is handed unchanged to the configuration dialog.
            string oemdata = Tools.GetOEMinfo();

            string oemdata1 = oemdata;

            if (primary)
            {
                // Which stored settings are loaded depends on primary, so the dialog and the
                // globals read back below refer to the same device.
                penmapcore.net.global.loadPenmap7tsDevice();
            }
            else
            {
                penmapcore.net.global.loadPenmap7tsrfDevice();
            }

            Form_TotalStation dostat = new Form_TotalStation(pm_interface, oemdata1, primary);

            // The dialog's result alone decides whether anything is written back. Only
            // DialogResult.OK is handled, and every other result falls to default.
            DialogResult dr = penmapcore.net.global.Show_Dialog(dostat);

            // remotetrig stays false unless the dialog returns OK, so any other result turns
            // remote triggering off on the rebuilt unit.
            bool remotetrig = false;

            switch (dr)
            {
                case DialogResult.OK:
                    // The remote-trigger choice is taken from the dialog on OK for both the
                    // primary and the RF device.
                    remotetrig = dostat.RemoteTrigResult;

                    if (primary)
                    {
                        //GENERAL STORES
                        if (pm_interface.TSvalidInProduct(dostat.LocalMake, dostat.LocalModel))
                        {
                            penmapcore.net.global.ts7_manu = dostat.LocalMake;
                            penmapcore.net.global.ts7_model = dostat.LocalModel;

                            //METHOD 2
                            if (penmapcore.net.global.ts7_model == penmapcore.net.tsmodel.TTS4xx || penmapcore.net.global.ts7_model == penmapcore.net.tsmodel.TTS5xx || penmapcore.net.global.ts7_model == penmapcore.net.tsmodel.TTS7xx ||
                                penmapcore.net.global.ts7_model == penmapcore.net.tsmodel.TTS33x || penmapcore.net.global.ts7_model == penmapcore.net.tsmodel.TTS32x)
                            {
                                // The listed models store their connection through the TrmPSDK_TS
                                // object, copied from the dialog and saved with
                                // savePenmapTrmTSDevice. The serial-port globals are left
                                // unchanged for them.
                                penmapcore.net.global.TrmPSDK_TS.CopyFrom(dostat.trm);
                                penmapcore.net.global.savePenmapTrmTSDevice();
                            }
                            else
                            {
                                //METHOD 1
                                penmapcore.net.global.ts7_portname = dostat.theportname;
                                // All other accepted models store their serial parameters from
                                // dostat.cs: port name, Bluetooth flag, baud, data bits, parity,
                                // stop bits and flow control. They are saved with
                                // savePenmap7tsDevice.
                                penmapcore.net.global.ts7_portBT = dostat.cs.bluetooth;
                                penmapcore.net.global.ts7_baud = dostat.cs.baud;
                                penmapcore.net.global.ts7_data = dostat.cs.data;
                                penmapcore.net.global.ts7_parity = dostat.cs.parity;
                                penmapcore.net.global.ts7_stop = dostat.cs.stop;
                                penmapcore.net.global.ts7_flow = dostat.cs.flow;
                                penmapcore.net.global.savePenmap7tsDevice();
                            }
                        }
                        else
                        {
                            // A make and model that are not valid for the product are rejected
                            // with a message. The device is reset to no total station and saved,
                            // so the rejection persists.
                            MessageBox.Show(AATools.GetTrText("_messBx105"));
                            penmapcore.net.global.ts7_manu = penmapcore.net.tsmanufacturer.None;
                            penmapcore.net.global.ts7_model = penmapcore.net.tsmodel.NoTotalStation;

                            penmapcore.net.global.savePenmap7tsDevice();
                        }
                    }
                    else
                    {
                        //GENERAL STORES
                        //METHOD 1
                        penmapcore.net.global.tsrf7_manu = dostat.LocalMake;
                        // The RF device takes the dialog's make, model and serial parameters
                        // without the product validity check. It always uses the serial-port
                        // fields.
                        penmapcore.net.global.tsrf7_model = dostat.LocalModel;
                        penmapcore.net.global.tsrf7_portname = dostat.theportname;
                        penmapcore.net.global.tsrf7_portBT = dostat.cs.bluetooth;
                        penmapcore.net.global.tsrf7_baud = dostat.cs.baud;
                        penmapcore.net.global.tsrf7_data = dostat.cs.data;
                        penmapcore.net.global.tsrf7_parity = dostat.cs.parity;
                        penmapcore.net.global.tsrf7_stop = dostat.cs.stop;
                        penmapcore.net.global.tsrf7_flow = dostat.cs.flow;

                        penmapcore.net.global.savePenmap7tsrfDevice();
                    }
                    break;
                default:
                    break;
            }


            // Focus returns to the main window once the modal dialog has closed.
            Focus();

            //NOW PULL OUT WHAT ARE RELEVANT
            if (primary)
            {
                // The connection parameters are read back from the globals rather than from the
                // dialog, so the same code serves OK and cancelled dialogs. Both the serial
                // parameters and the SDK parameters are built whatever the model, and both go to
                // SetTSdevice.
                penmapcore.net.comparams cps = new penmapcore.net.comparams(penmapcore.net.global.ts7_portBT, penmapcore.net.global.ts7_baud, penmapcore.net.global.ts7_parity, penmapcore.net.global.ts7_data, penmapcore.net.global.ts7_stop, penmapcore.net.global.ts7_flow);
                penmapcore.net.BrimetoPrecisionSDKparams trmcps = new penmapcore.net.BrimetoPrecisionSDKparams(penmapcore.net.global.TrmPSDK_TS);

                pm_interface.SetTSdevice(penmapcore.net.global.ts7_manu, penmapcore.net.global.ts7_model, penmapcore.net.global.ts7_portname, cps, trmcps, 4);
                // RemoteEnabled is applied only if a unit exists after SetTSdevice.
                if (pm_interface.TSunit != null)
                {
                    pm_interface.TSunit.RemoteEnabled = remotetrig;
                }
            }
            else
            {   
                // The RF device is rebuilt from the tsrf7_ globals with serial parameters only,
                // and gets no SDK parameters.
                penmapcore.net.comparams cps = new penmapcore.net.comparams(penmapcore.net.global.tsrf7_portBT, penmapcore.net.global.tsrf7_baud, penmapcore.net.global.tsrf7_parity, penmapcore.net.global.tsrf7_data, penmapcore.net.global.tsrf7_stop, penmapcore.net.global.tsrf7_flow);

                pm_interface.SetTS_RFdevice(penmapcore.net.global.tsrf7_manu, penmapcore.net.global.tsrf7_model, penmapcore.net.global.tsrf7_portname, cps, 4);
                if (pm_interface.TSRFunit != null)
                {
                    pm_interface.TSRFunit.RemoteEnabled = remotetrig;
                }
            }
        }

        /// <summary>
        /// A one-shot handler for the base station start. It unsubscribes itself first, so each
        /// base setup triggers at most one start. The base station starts only when the event
        /// arguments are valid and a GNSS unit exists.
        /// </summary>
        void pm_interface_BaseStart_Event(object sender, penmapcore.net.BaseStartEventArgs e)
        {
            pm_interface.BaseStart_Event -= new penmapcore.net.intaface.BaseStartEventHandler(pm_interface_BaseStart_Event);
            if (e.valid && pm_interface.gpsunit != null)
            {
                pm_interface.gpsunit.StartBaseStation(e);
            }
        }


        //EXTEND
        void SetExtendMode(bool slope)
        {
            // Every button content entry whose function is extend or slopedistance is set to
            // slopedistance when slope is true, otherwise to extend. Unlike the polar and
            // bilateration versions, changed is set even when the function was already the
            // requested one, so the image and text are reloaded on each call.
            foreach (MainButtonContent mbc in MainCollect)
            {
                bool changed = false;
                bool latched = false;
                switch (mbc.Function)
                {
                    case penmapcore.net.M_buttonbarfunc.extend:
                    case penmapcore.net.M_buttonbarfunc.slopedistance:
                        latched = true;
                        mbc.Function = (slope ? penmapcore.net.M_buttonbarfunc.slopedistance : penmapcore.net.M_buttonbarfunc.extend);
                        changed = true;
                        break;
                }

                if (changed)
                {
                    mbc.BitMap = null;
                    mbc.BitMap = (Bitmap)GetImageFromMButtonType(mbc.Function);
                    mbc.Text = GetTextFromMButtonType(mbc.Function);

                    // The on-screen buttons MB_1 to MB_8 are refreshed only in the Full_Plus and
                    // Landscape_Full_Plus modes. In other modes, only the button content entries
                    // change.
                    switch (penmapcore.net.global.mainButtonMode)
                    {
                        case penmapcore.net.MainButtonMode.Full_Plus:
                        case penmapcore.net.MainButtonMode.Landscape_Full_Plus:
                            //WE CAN LET IT DO ALL FOR NOW
                            UpdateMainButtonIfExtend(MB_1, mbc, latched);
                            UpdateMainButtonIfExtend(MB_2, mbc, latched);
                            UpdateMainButtonIfExtend(MB_3, mbc, latched);
                            UpdateMainButtonIfExtend(MB_4, mbc, latched);
                            UpdateMainButtonIfExtend(MB_5, mbc, latched);
                            UpdateMainButtonIfExtend(MB_6, mbc, latched);
                            UpdateMainButtonIfExtend(MB_7, mbc, latched);
                            UpdateMainButtonIfExtend(MB_8, mbc, latched);
                            break;
                    }
                }
            }           
        }

        /// <summary>
        /// Only a button currently showing extend or slopedistance takes the content's image,
        /// function and text. For example, if MB_3 shows slopedistance and the content is now
        /// extend, MB_3 switches to extend, while a button with any other function is left as it
        /// is.
        /// </summary>
        void UpdateMainButtonIfExtend(ROOT_Button rb, MainButtonContent mbc, bool makelatched)
        {
            switch ((penmapcore.net.M_buttonbarfunc)rb.ButtonFunction)
            {
                case penmapcore.net.M_buttonbarfunc.extend:
                case penmapcore.net.M_buttonbarfunc.slopedistance:
                    rb.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                    rb.Text = GetTextFromMButtonType(mbc.Function);
                    rb.Refresh();
                    break;
            }
        }

//POLAR

        private void DoPolarMethodPicker(object sender)
        {

            // The strip is refreshed and the autosave inhibit with counter id 60 is engaged before
            // the polar picker is shown.
            RefreshStrip();
            //prevent toolbox 'Display Collection Mode' and min_collctn change on PolarPicker menu used
            //not toolboxtype dependent so elegant way would be in BasicPicker.cs - not so elegant here
            penmapcore.net.global.AutoSaveInhibit_CounterChange("", true, 60);

            // PolarPicker_Event receives the user's choice from this picker.
            Picker_Polar w = new Picker_Polar(new Picker_BasicParent.PickerBasic_EventHandler(PolarPicker_Event), ESCODE0.Bottom, MB_1.Top);
            w.Present(CanvasPanel, (Control)sender);
        }

        void PolarPicker_Event(Object sender, penmapcore.net.MultiPurposeEventArgs e)
        {
            Picker_Polar sel;

            // The cast is guarded as in the other pickers, so a sender of another type still lets
            // the selection be handled.
            try
            {
                sel = (Picker_Polar)sender;

                sel.Hide();
                sel.Finish();
            }
            catch
            { }

            //from whatever it is we have and figure what to do to get to new

            penmapcore.net.rangefindermode oldmode, newmode;

            // newmode starts as the current mode, so a code with no case, or code 5, leaves the
            // mode unchanged and nothing is saved.
            oldmode = penmapcore.net.global.polarmode;
            newmode = oldmode;

            // Selection codes map as follows: 1 normal, 2 reflectorless, 3 prism, 4 tracking. Code
            // 5 opens rangefinder configuration instead of changing the mode.
            switch (e.an_int)
            {
                case 1:
                    newmode = penmapcore.net.rangefindermode.normal;
                    break;
                case 2:
                    newmode = penmapcore.net.rangefindermode.reflectorless;
                    break;
                case 3:
                    newmode = penmapcore.net.rangefindermode.prism;
                    break;
                case 4:
                    newmode = penmapcore.net.rangefindermode.tracking;
                    break;
                case 5:
                    // With no inst2 instrument, code 5 does nothing. If inst2 is online, the user
                    // must confirm with OK, and the instrument port is then closed before
                    // configuration starts. Cancel skips configuration.
                    if (penmapcore.net.global.inst2 != null)
                    {
                        if (penmapcore.net.global.inst2.IsOnLine())
                        {
                            if (MessageBox.Show(AATools.GetTrText("_err010"), AATools.GetTrText("_gl_Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            {
                                pm_interface.CloseInstrumentPort(false);
                                DoRangefinderConfigure();
                            }
                        }
                        else
                        {
                            DoRangefinderConfigure();
                        }
                    }
                    break;
            }

            // Only a real change is saved and applied. Picking the current mode again skips
            // saving, closing the toolbox and redrawing the buttons.
            if (newmode != oldmode)
            {
                penmapcore.net.global.polarmode = newmode;
                penmapcore.net.global.savePolar();

                SetPolarMode();
            }
        }

        /// <summary>
        /// Brings the screen in line with global.polarmode. A running polar toolbox of any of the
        /// three polar types is closed first, then the polar button contents are rewritten to the
        /// function that matches the mode.
        /// </summary>
        void SetPolarMode()
        {
            //only one can run so doesn't care TH WHICH ONE
            if (pm_interface.NonModalMethod != null)
            {
                // Only polar toolbox types are closed here. A running toolbox of any other type
                // keeps running.
                switch (pm_interface.NonModalMethod.Toolboxtype)
                {
                    case penmapcore.net.toolboxtypes.polar1:
                    case penmapcore.net.toolboxtypes.polar1track:
                    case penmapcore.net.toolboxtypes.polar1reflectorless:
                        pm_interface.killNonModalMethod();
                        break;
                }
            }

            // Any polar button entry is rewritten by mode: tracking gives polarrapid,
            // reflectorless gives polarreflectorless, prism gives polarprism, and normal gives
            // polarmeasure. For example, with the mode set to prism, a polarmeasure entry becomes
            // polarprism, while an entry already on polarprism is left unchanged and not redrawn.
            foreach (MainButtonContent mbc in MainCollect)
            {
                bool changed = false;
                bool latched = false;
                switch (mbc.Function)
                {
                    case penmapcore.net.M_buttonbarfunc.polarmeasure:
                    case penmapcore.net.M_buttonbarfunc.polarprism:
                    case penmapcore.net.M_buttonbarfunc.polarreflectorless:
                    case penmapcore.net.M_buttonbarfunc.polarrapid:
                        switch (penmapcore.net.global.polarmode)
                        {
                            case penmapcore.net.rangefindermode.tracking:
                                if (mbc.Function != penmapcore.net.M_buttonbarfunc.polarrapid)
                                {
                                    latched = true;
                                    mbc.Function = penmapcore.net.M_buttonbarfunc.polarrapid;
                                    changed = true;
                                }
                                break;
                            case penmapcore.net.rangefindermode.reflectorless:
                                if (mbc.Function != penmapcore.net.M_buttonbarfunc.polarreflectorless)
                                {
                                    latched = true;
                                    mbc.Function = penmapcore.net.M_buttonbarfunc.polarreflectorless;
                                    changed = true;
                                }
                                break;
                            case penmapcore.net.rangefindermode.prism:
                                if (mbc.Function != penmapcore.net.M_buttonbarfunc.polarprism)
                                {
                                    latched = true;
                                    mbc.Function = penmapcore.net.M_buttonbarfunc.polarprism;
                                    changed = true;
                                }
                                break;
                            case penmapcore.net.rangefindermode.normal:
                                if (mbc.Function != penmapcore.net.M_buttonbarfunc.polarmeasure)
                                {
                                    latched = false;
                                    mbc.Function = penmapcore.net.M_buttonbarfunc.polarmeasure;
                                    changed = true;
                                }
                                break;
                        }
                        break;
                }

                // Only entries whose function actually changed reload their image and text and
                // push them to the on-screen buttons.
                if (changed)
                {
                    mbc.BitMap = null;
                    mbc.BitMap = (Bitmap)GetImageFromMButtonType(mbc.Function);
                    mbc.Text = GetTextFromMButtonType(mbc.Function);

                    // As with extend, the on-screen buttons are updated only in the two Full_Plus
                    // layouts.
                    switch (penmapcore.net.global.mainButtonMode)
                    {
                        case penmapcore.net.MainButtonMode.Full_Plus:
                        case penmapcore.net.MainButtonMode.Landscape_Full_Plus:
                            //WE CAN LET IT DO ALL FOR NOW
                            UpdateMainButtonIfPolar(MB_1, mbc, latched);
                            UpdateMainButtonIfPolar(MB_2, mbc, latched);
                            UpdateMainButtonIfPolar(MB_3, mbc, latched);
                            UpdateMainButtonIfPolar(MB_4, mbc, latched);
                            UpdateMainButtonIfPolar(MB_5, mbc, latched);
                            UpdateMainButtonIfPolar(MB_6, mbc, latched);
                            UpdateMainButtonIfPolar(MB_7, mbc, latched);
                            UpdateMainButtonIfPolar(MB_8, mbc, latched);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only a button currently showing one of the four polar functions takes the new image,
        /// function and text, so buttons assigned to other functions keep theirs.
        /// </summary>
        void UpdateMainButtonIfPolar(ROOT_Button rb, MainButtonContent mbc, bool makelatched)
        {
            switch ((penmapcore.net.M_buttonbarfunc)rb.ButtonFunction)
            {
                case penmapcore.net.M_buttonbarfunc.polarmeasure:
                case penmapcore.net.M_buttonbarfunc.polarprism:
                case penmapcore.net.M_buttonbarfunc.polarreflectorless:
                case penmapcore.net.M_buttonbarfunc.polarrapid:
                    rb.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                    rb.Text = GetTextFromMButtonType(mbc.Function);
                    rb.Refresh();
                    break;
            }
        }

//BILATERATION

        private void DoBilaterationMethodPicker(object sender)
        {

            // The bilateration picker follows the polar pattern: the strip is refreshed and the
            // autosave inhibit with counter id 60 is engaged before the picker is shown.
            RefreshStrip();

            //prevent toolbox 'Display Collection Mode' and min_collctn change on BilaterationPicker menu used
            //not toolboxtype dependent so elegant way would be in BasicPicker.cs - not so elegant here
            penmapcore.net.global.AutoSaveInhibit_CounterChange("", true, 60);

            // BilaterationPicker_Event receives the user's choice from this picker.
            Picker_Bilateration w = new Picker_Bilateration(new Picker_BasicParent.PickerBasic_EventHandler(BilaterationPicker_Event), ESCODE0.Bottom, MB_1.Top);
            w.Present(CanvasPanel, (Control)sender);
        }

        void BilaterationPicker_Event(Object sender, penmapcore.net.MultiPurposeEventArgs e)
        {
            Picker_Bilateration sel;

            // The cast is guarded so a sender of another type still lets the selection be handled.
            try
            {
                sel = (Picker_Bilateration)sender;

                sel.Hide();
                sel.Finish();
            }
            catch
            { }

            //from whatever it is we have and figure what to do to get to new

            penmapcore.net.rangefindermode oldmode, newmode;

            // The current bilateration mode is the starting value, so any code without a mode case
            // leaves it unchanged.
            oldmode = penmapcore.net.global.bilaterationmode;
            newmode = oldmode;

            // Codes 1 to 3 map to normal, reflectorless and prism as in the polar picker. There is
            // no code 4 here, so tracking cannot be chosen for bilateration. Code 5 opens
            // rangefinder configuration.
            switch (e.an_int)
            {
                case 1:
                    newmode = penmapcore.net.rangefindermode.normal;
                    break;
                case 2:
                    newmode = penmapcore.net.rangefindermode.reflectorless;
                    break;
                case 3:
                    newmode = penmapcore.net.rangefindermode.prism;
                    break;
                case 5:
                    // Code 5 does nothing without an inst2 instrument. If inst2 is online, the
                    // port is closed only after the user confirms with OK.
                    if (penmapcore.net.global.inst2 != null)
                    {
                        if (penmapcore.net.global.inst2.IsOnLine())
                        {
                            if (MessageBox.Show(AATools.GetTrText("_err010"), AATools.GetTrText("_gl_Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            {
                                pm_interface.CloseInstrumentPort(false);
                                DoRangefinderConfigure();
                            }
                        }
                        else
                        {
                            DoRangefinderConfigure();
                        }
                    }
                    break;
            }

            // Only a changed mode is saved with saveBilateration and applied to the toolbox and
            // buttons.
            if (newmode != oldmode)
            {
                penmapcore.net.global.bilaterationmode = newmode;
                penmapcore.net.global.saveBilateration();

                SetBilaterationMode();
            }
        }

        /// <summary>
        /// Brings the screen in line with global.bilaterationmode. A running bilateration toolbox
        /// of any of the three bilateration types is closed first, then the bilateration buttons
        /// are rewritten.
        /// </summary>
        void SetBilaterationMode()
        {
            //only one can run so doesn't care TH WHICH ONE
            if (pm_interface.NonModalMethod != null)
            {
                switch (pm_interface.NonModalMethod.Toolboxtype)
                {
                    case penmapcore.net.toolboxtypes.bilaterate1:
                    case penmapcore.net.toolboxtypes.bilaterate1reflectorless:
                    case penmapcore.net.toolboxtypes.bilaterate1prism:
                        pm_interface.killNonModalMethod();
                        break;
                }
            }

            foreach (MainButtonContent mbc in MainCollect)
            {
                bool changed = false;
                bool latched = false;
                // Reflectorless gives bilaterateshootreflectorless and prism gives
                // bilaterateshoot. Every other mode falls to default and gives bilaterate.
                // bilaterateprism is matched but no mode maps to it, so such an entry is always
                // rewritten. For example, in prism mode it becomes bilaterateshoot.
                switch (mbc.Function)
                {
                    case penmapcore.net.M_buttonbarfunc.bilaterate:
                    case penmapcore.net.M_buttonbarfunc.bilaterateprism:
                    case penmapcore.net.M_buttonbarfunc.bilaterateshoot:
                    case penmapcore.net.M_buttonbarfunc.bilaterateshootreflectorless:
                        switch (penmapcore.net.global.bilaterationmode)
                        {
                            case penmapcore.net.rangefindermode.reflectorless:
                                if (mbc.Function != penmapcore.net.M_buttonbarfunc.bilaterateshootreflectorless)
                                {
                                    latched = true;
                                    mbc.Function = penmapcore.net.M_buttonbarfunc.bilaterateshootreflectorless;
                                    changed = true;
                                }
                                break;
                            case penmapcore.net.rangefindermode.prism:
                                if (mbc.Function != penmapcore.net.M_buttonbarfunc.bilaterateshoot)
                                {
                                    latched = true;
                                    mbc.Function = penmapcore.net.M_buttonbarfunc.bilaterateshoot;
                                    changed = true;
                                }
                                break;
                            default:
                                if (mbc.Function != penmapcore.net.M_buttonbarfunc.bilaterate)
                                {
                                    latched = false;
                                    mbc.Function = penmapcore.net.M_buttonbarfunc.bilaterate;
                                    changed = true;
                                }
                                break;
                        }
                        break;
                }

                // Only entries whose function actually changed reload their image and text, and
                // they reach the on-screen buttons only in the Full_Plus layouts.
                if (changed)
                {
                    mbc.BitMap = null;
                    mbc.BitMap = (Bitmap)GetImageFromMButtonType(mbc.Function);
                    mbc.Text = GetTextFromMButtonType(mbc.Function);

                    switch (penmapcore.net.global.mainButtonMode)
                    {
                        case penmapcore.net.MainButtonMode.Full_Plus:
                        case penmapcore.net.MainButtonMode.Landscape_Full_Plus:
                            //WE CAN LET IT DO ALL FOR NOW
                            UpdateMainButtonIfBilateration(MB_1, mbc, latched);
                            UpdateMainButtonIfBilateration(MB_2, mbc, latched);
                            UpdateMainButtonIfBilateration(MB_3, mbc, latched);
                            UpdateMainButtonIfBilateration(MB_4, mbc, latched);
                            UpdateMainButtonIfBilateration(MB_5, mbc, latched);
                            UpdateMainButtonIfBilateration(MB_6, mbc, latched);
                            UpdateMainButtonIfBilateration(MB_7, mbc, latched);
                            UpdateMainButtonIfBilateration(MB_8, mbc, latched);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only a button currently showing one of the four bilateration functions takes the
        /// content's image, function and text.
        /// </summary>
        void UpdateMainButtonIfBilateration(ROOT_Button rb, MainButtonContent mbc, bool makelatched)
        {
            switch ((penmapcore.net.M_buttonbarfunc)rb.ButtonFunction)
            {
                case penmapcore.net.M_buttonbarfunc.bilaterate:
                case penmapcore.net.M_buttonbarfunc.bilaterateprism:
                case penmapcore.net.M_buttonbarfunc.bilaterateshoot:
                case penmapcore.net.M_buttonbarfunc.bilaterateshootreflectorless:
                    rb.SetImageAndFunction(mbc.BitMap, (int)mbc.Function);
                    rb.Text = GetTextFromMButtonType(mbc.Function);
                    rb.Refresh();
                    break;
            }
        }


//GNSS

        private void DoGNSSMethodPicker(object sender)
        {
            // Opening the GNSS picker engages the autosave inhibit with counter id 59.
            RefreshStrip();

            //prevent toolbox 'Display Collection Mode' and min_collctn change on GNSSPicker menu used
            //not toolboxtype dependent so elegant way would be in BasicPicker.cs - not so elegant here
            penmapcore.net.global.AutoSaveInhibit_CounterChange("", true, 59);

            // This picker uses its own event handler type, GNSSPicker_EventHandler, rather than
            // the basic picker handler. It is kept in gnsspicker while open.
            Picker_GNSS w = new Picker_GNSS(new Picker_GNSS.GNSSPicker_EventHandler(GNSSPicker_Event), ESCODE0.Bottom, MB_1.Top);

            gnsspicker = w;

            // With no receiver, the connect text is set for the disconnected state. With a
            // receiver whose correction mode is not none, it shows the current correction
            // connection. With correction mode none, the picker's own default text is left in
            // place.
            if (pm_interface.gpsunit == null)
            {
                w.SetConnectText(false);
            }
            else
            {
                if (pm_interface.gpsunit.CorrParams.mode != penmapcore.net.gpscorrmode.none)
                {
                    w.SetConnectText(pm_interface.gpsunit.ConnectedCorr);
                }
            }

            // GNSSMETHOD is registered as a display client of the receiver while the picker is
            // open. GNSSPicker_Event removes it again.
            if (pm_interface.gpsunit != null)
            {
                pm_interface.gpsunit.AddDisplayClient(GNSSMETHOD);
            }

            w.Present(CanvasPanel, (Control)sender);
        }

        void GNSSPicker_Event(Object sender, GNSSPicker_EventArgs e)
        {
            // doFollowUp is set only by the mode choice, and it decides whether the repeat-picker
            // timer is started at the end.
            bool doFollowUp = false;    //for mode

            try
            {
                // gnsspicker is cleared first. RemoveDisplayClient comes last in the try, so a
                // missing receiver only skips that step, after the picker has been closed.
                gnsspicker = null;

                Picker_GNSS sel = (Picker_GNSS)sender;

                sel.Hide();
                sel.Finish();

                pm_interface.gpsunit.RemoveDisplayClient(GNSSMETHOD);
            }
            catch
            { }

            // Calibration, settings and stop halt epoch collection and continuous GPS before the
            // second switch runs the chosen action.
            switch (e.gnsssel)
            {
                case GNSSfunc.calibration:
                case GNSSfunc.settings:
                case GNSSfunc.stop:
                    StopEpochCollection();
                    StopGPSContinuous();
                    break;
            }

            switch (e.gnsssel)
            {
                case GNSSfunc.PDAwirelessmanager:
                    // The wireless manager is started only if its file exists on the device. prog
                    // is still null when Process.Start throws, so the exception text is shown with
                    // the general exception prefix.
                    string command = @"\Windows\wrlsmgr.exe";
                    if (System.IO.File.Exists(command) && command != "")
                    {
                        Process prog = null;
                        try
                        {

                            prog = Process.Start(command, "");
                        }
                        catch (Exception ex)
                        {
                            if (prog == null)
                            {
                                MessageBox.Show(AATools.GetTrText("_gl_Exception") + " " + ex.Message);
                            }
                            else
                            {
                                MessageBox.Show(prog.StartInfo.FileName + " " + AATools.GetTrText("_gl_Exception") + " " + ex.Message);
                            }

                        }
                    }
                    break;
                case GNSSfunc.rtkstat:
                    PresentRTKplot();
                    break;
                case GNSSfunc.position:
                    PresentPosplot();
                    break;
                case GNSSfunc.calibration:
                    //See if anything we want to call up another instanced outermethod
                    if (pm_interface.ESCODE_SomethingIsRunning())
                    {
                        MessageBox.Show(AATools.GetTrText("_messx230"));
                    }
                    else
                    {
                        pm_interface.respond_menu_gpscalib();
                    }
                    break;
                case GNSSfunc.connectto:
                    // With no receiver this option does nothing. Connecting and disconnecting
                    // toggle on the current correction state.
                    if (pm_interface.gpsunit == null)
                        break;
                    if (pm_interface.gpsunit.ConnectedCorr)
                    {
                        pm_interface.gpsunit.StopCorrections(); //does a callback
                    }
                    else
                    {
                        //Force a brief pause if we're going to be sitting there a second
                        Cursor.Current = Cursors.WaitCursor;
                        pm_interface.gpsunit.StartCorrections();
                        Cursor.Current = Cursors.Default;
                    }
                    break;
                case GNSSfunc.rtxinit:
                    // A new RTXManager first draws the available GNSS nodes and then asks for the
                    // coordinate used for initialisation.
                    penmapcore.net.RTXManager rtxm = new penmapcore.net.RTXManager(pm_interface);
                    rtxm.DrawAvailableGNSSNodes();
                    rtxm.GetCoordinateForInit();
                    break;
                case GNSSfunc.settings:
                    GNSSsettingsfunctionPick(sender);
                    break;
                case GNSSfunc.skyplot:
                    PresentSkyplot();
                    break;
                case GNSSfunc.mode:
                    // The follow-up picker is scheduled only when a receiver exists and
                    // CollectionModeCount is at least 3. With a receiver, the measure mode is set
                    // from the receiver's mode in either case. For example, with a count of 2 the
                    // mode is still applied but no repeat picker appears.
                    doFollowUp = true;
                    if (penmapcore.net.global.intface.gpsunit == null)
                    {
                        doFollowUp = false;
                    }
                    else
                    {
                        if (penmapcore.net.global.CollectionModeCount < 3)
                        {
                            doFollowUp = false;
                        }

                        SetGNSSMeasureMode(penmapcore.net.global.intface.gpsunit.Mode);
                    }
                    break;
                case GNSSfunc.bubble:
                    PresentBubble(this);
                    break;
                case GNSSfunc.bubbleclose:
                    CloseBubble();
                    break;
                case GNSSfunc.backToSnap:
                    // GetType() is compared exactly, so only an MBmodal that is exactly
                    // MBmodal_TSknown, and not a subclass, has its integrated surveying mode
                    // switched off.
                    if (pm_interface.MBmodal != null && pm_interface.MBmodal.GetType() == typeof(penmapcore.net.MBmodal_TSknown))
                    {
                        ((penmapcore.net.MBmodal_TSknown)pm_interface.MBmodal).IntegratedSurveyingMode = false;
                    }
                    break;
                case GNSSfunc.stop:
                    //Inside of a hook - that's called off the main timer.  So, make sure - do it off another timer.
                    TurnOffGPS();
                    break;
            }

            // Every GNSS selection releases the autosave inhibit with counter id 58 before any
            // follow-up timer is created.
            penmapcore.net.global.AutoSaveInhibit_CounterChange("", false, 58);

            if (doFollowUp)
            {
                // A new timer replaces the repeatpickertimer field. It stays disabled until its
                // Tick handler is attached, then fires repeatpickertimer_TickGNSS after 100 ms,
                // outside this handler.
                repeatpickertimer = new Timer();
                repeatpickertimer.Enabled = false;
                repeatpickertimer.Interval = 100;
                repeatpickertimer.Tick += new System.EventHandler(repeatpickertimer_TickGNSS);
                repeatpickertimer.Enabled = true;
            }
        }
    }
}
