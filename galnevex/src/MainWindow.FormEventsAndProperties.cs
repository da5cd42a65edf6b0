/*
 * Handles the main window's form-level events and its properties menu. Text and enable requests
 * raised by pm_interface are applied to the stored button layouts and to the two rows of visible
 * buttons (MB_N1 to MB_N7 and MB_1 to MB_8), matched by function. Canvas mouse input and quick-key
 * shortcuts are passed to pm_interface, and the window reacts to resize, activation and close. The
 * properties picker returns a numeric choice, and PropertiesPicker_Event turns it into a dialog or
 * action; most settings branches then show the picker again on a 300 ms timer. PropertiesPick
 * raises the autosave inhibit counter, and the end of PropertiesPicker_Event makes the matching
 * change with false.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
    public partial class MainWindow : GalsaNor.AAForm
	{
		/// <summary>
		/// Sets the caption of each button whose function equals ID, both in the stored layouts and
		/// on the visible buttons. A call from another thread is re-sent to the UI thread through
		/// Invoke with the same arguments. Any exception, whether from Invoke or from the update
		/// itself, is swallowed, so a failed update leaves the old text with no notice.
		/// </summary>
		public void SetMainButtonText(M_buttonbarfunc ID, bool enabled, string TextToUse)
		{
			if (this.InvokeRequired)
			{
				// Re-enters this same method on the UI thread, where InvokeRequired is false, so
				// the else branch does the work there.
				SetMainButtonText_Callback d = new SetMainButtonText_Callback(SetMainButtonText);
				try 
				{ 
				this.Invoke(d, new object[] {ID , enabled, TextToUse });
				} 
				catch
				{}
			}
			else
			{
				try
				{
				MainButtonMode mode = global.mainButtonMode;

				switch (mode)
				{
					// With no main button mode the method returns here, before the visible-button
					// checks below, so neither the stored layouts nor the buttons on screen
					// change.
					case MainButtonMode.none:
					{
						return;
					}
					case MainButtonMode.single:
					case MainButtonMode.stake:
					case MainButtonMode.menu:
					case MainButtonMode.workspace:
					case MainButtonMode.python :
					case MainButtonMode.calc:
					case MainButtonMode.collect:
					case MainButtonMode.interchange:
					case MainButtonMode.smart:
					{
						//to cover this occurence rather than using mainButtonResetAllText, we change text for setFromHome and SetFromModal - which are otherwise redundant for whole of single and stake modes.
						foreach (MainButtonContent mb in MainStake)
						{
						if (mb.Function == ID)
							{mb.Text=TextToUse;}
						}
						foreach (MainButtonContent mb in MainHome)
						{
						if (mb.Function == ID)
							{mb.Text=TextToUse;}
						}
						foreach (MainButtonContent mb in MainCollect)
						{
						if (mb.Function == ID)
							{mb.Text=TextToUse;}
						}
						foreach (MainButtonContent mb in MainModal)
						{
						if (mb.Function == ID)
							{mb.Text=TextToUse;}
						}
						break;
					}
				}

				// A visible button matches when its integer ButtonFunction equals the enum value
				// cast to int. Every matching button gets the text, not just the first one, and
				// each is refreshed at once so the new caption is painted.
				if ((this.MB_N1.ButtonFunction == (int)ID))
				{
					MB_N1.Text = TextToUse;
					MB_N1.Refresh();
				}
				if ((this.MB_N2.ButtonFunction == (int)ID))
				{
					MB_N2.Text = TextToUse;
					MB_N2.Refresh();
				}
				if ((this.MB_N3.ButtonFunction == (int)ID))
				{
					MB_N3.Text = TextToUse;
					MB_N3.Refresh();
				}
				if ((this.MB_N4.ButtonFunction == (int)ID))
				{
					MB_N4.Text = TextToUse;
					MB_N4.Refresh();
				}
				if ((this.MB_N5.ButtonFunction == (int)ID))
				{
					MB_N5.Text = TextToUse;
					MB_N5.Refresh();
				}
				if ((MB_N6.ButtonFunction == (int)ID))
				{
					MB_N6.Text = TextToUse;
					MB_N6.Refresh();
				}
				if ((MB_N7.ButtonFunction == (int)ID))
				{
					MB_N7.Text = TextToUse;
					MB_N7.Refresh();
				}
		
				if ((MB_1.ButtonFunction == (int)ID))
				{
					MB_1.Text = TextToUse;
					MB_1.Refresh();
				}
				if ((MB_2.ButtonFunction == (int)ID))
				{
					MB_2.Text = TextToUse;
					MB_2.Refresh();
				}
				if ((MB_3.ButtonFunction == (int)ID))
				{
					MB_3.Text = TextToUse;
					MB_3.Refresh();
				}
				if ((MB_4.ButtonFunction == (int)ID))
				{
					MB_4.Text = TextToUse;
					MB_4.Refresh();
				}
				if ((MB_5.ButtonFunction == (int)ID))
				{
					MB_5.Text = TextToUse;
					MB_5.Refresh();
				}
				if ((MB_6.ButtonFunction == (int)ID))
				{
					MB_6.Text = TextToUse;
					MB_6.Refresh();
				}
				if ((MB_7.ButtonFunction == (int)ID))
				{
					MB_7.Text = TextToUse;
					MB_7.Refresh();
				}

				if ((MB_8.ButtonFunction == (int)ID))
				{
					MB_8.Text = TextToUse;
					MB_8.Refresh();
				}
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Passes the interface's button text event to SetMainButtonText, which handles the switch
		/// to the UI thread itself.
		/// </summary>
		private void pm_interface_ButtonText_Event(object sender, intaface.ButtonText_EventArgs e)
		{
			this.SetMainButtonText(e.ID, e.Enable, e.newText);
		}

		/// <summary>
		/// Applies an enable request in priority order. AllMain sets all eight main buttons and
		/// returns, so AllStake and ID are ignored. Otherwise AllStake sets the seven N buttons and
		/// returns. Only when neither flag is set are buttons matched by function ID, in both rows.
		/// This method has no Invoke path of its own, unlike SetMainButtonText.
		/// </summary>
		public void SetMainEnable(intaface.EnableButton_EventArgs e)
		{
			if (e.AllMain)
			{
				// The main row is repainted with RefreshQuick straight away. The N row and the
				// per-ID branches below change Enabled without an explicit refresh.
				MB_1.Enabled = e.Enable; MB_1.RefreshQuick();
				MB_2.Enabled = e.Enable; MB_2.RefreshQuick();
				MB_3.Enabled = e.Enable; MB_3.RefreshQuick();
				MB_4.Enabled = e.Enable; MB_4.RefreshQuick();
				MB_5.Enabled = e.Enable; MB_5.RefreshQuick();
				MB_6.Enabled = e.Enable; MB_6.RefreshQuick();
				MB_7.Enabled = e.Enable; MB_7.RefreshQuick();
				MB_8.Enabled = e.Enable; MB_8.RefreshQuick();

				return;
			}
			
			if (e.AllStake)
			{
			MB_N1.Enabled = e.Enable;
			MB_N2.Enabled = e.Enable;
			MB_N3.Enabled = e.Enable;
			MB_N4.Enabled = e.Enable;
			MB_N5.Enabled = e.Enable;
			MB_N6.Enabled = e.Enable;
			MB_N7.Enabled = e.Enable;
			return;
			}

			if ((this.MB_N1.ButtonFunction == (int)e.ID))
			{
				MB_N1.Enabled = e.Enable;
			}
			if ((MB_N2.ButtonFunction == (int)e.ID))
			{
				MB_N2.Enabled = e.Enable;
			}
			if ((MB_N3.ButtonFunction == (int)e.ID))
			{
				MB_N3.Enabled = e.Enable;
			}
			if ((MB_N4.ButtonFunction == (int)e.ID))
			{
				MB_N4.Enabled = e.Enable;
			}
			if ((MB_N5.ButtonFunction == (int)e.ID))
			{
				MB_N5.Enabled = e.Enable;
			}
			if ((MB_N6.ButtonFunction == (int)e.ID))
			{
				MB_N6.Enabled = e.Enable;
			}
			if ((MB_N7.ButtonFunction == (int)e.ID))
			{
				MB_N7.Enabled = e.Enable;
			}
			//main
			if ((MB_1.ButtonFunction == (int)e.ID))
			{
				MB_1.Enabled = e.Enable;
			}
			if ((MB_2.ButtonFunction == (int)e.ID))
			{
				MB_2.Enabled = e.Enable;
			}
			if ((MB_3.ButtonFunction == (int)e.ID))
			{
				MB_3.Enabled = e.Enable;
			}
			if ((MB_4.ButtonFunction == (int)e.ID))
			{
				MB_4.Enabled = e.Enable;
			}
			if ((MB_5.ButtonFunction == (int)e.ID))
			{
				MB_5.Enabled = e.Enable;
			}
			if ((MB_6.ButtonFunction == (int)e.ID))
			{
				MB_6.Enabled = e.Enable;
			}
			if ((MB_7.ButtonFunction == (int)e.ID))
			{
				MB_7.Enabled = e.Enable;
			}

			if ((MB_8.ButtonFunction == (int)e.ID))
			{
				MB_8.Enabled = e.Enable;
			}
		}

		/// <summary>
		/// Passes the interface's enable event straight to SetMainEnable on the thread that raised
		/// it.
		/// </summary>
		private void pm_interface_EnableButton_Event(object sender, intaface.EnableButton_EventArgs e)
		{
			this.SetMainEnable(e);
		}
		
		/// <summary>
		/// Resets the system idle timer while global.KeepAlive is set. The object parameter matches
		/// the System.Threading.TimerCallback signature. The method is static, so it only uses
		/// global state.
		/// </summary>
		private static void PokeDeviceToKeepAwake(object extra)
		{
			if (global.KeepAlive )
			{
				try
				{
					MainWindow.SystemIdleTimerReset();
				}
				catch
				{
					//the system idle call can fail where the function or CoreDLL.dll is not found
				}
			}
		}

        /// <summary>
        /// Reads the licence model from config.getyek and acts on it. Two models count down a
        /// 30-day demo period and one a 365-day period through intaface.remdemodays. At zero or
        /// fewer days the expired message is shown and the method returns before checkbuttons and
        /// enforcesmall are set. Otherwise both are set and the days remaining are shown. UNKNOWN
        /// returns with nothing set. The one other named model, and any model not listed, sets both
        /// flags without a message.
        /// </summary>
        public static void validate()
        {
            intaface.model ask = config.getyek(false, false, false, false, false, cud);
            switch (ask)
            {
                case intaface.model.GPS8LGDFFFB:
                case intaface.model.GPS8LFCFFBA:
                    int demodaysleft = intaface.remdemodays(30);
                    if (demodaysleft < 1)
                    {
                        messageboxblue mb = new messageboxblue("Solvarix", AATools.GetTrText("_P_licence") + ": " + AATools.GetTrText("_gl_Expired"));
                        global.Show_Dialog(mb);
                        return;
                    }

                    global.checkbuttons = true;
                    global.enforcesmall(true);

                    // Picks the singular text for exactly one day and the plural text otherwise.
                    // For example, 12 days left shows "12" with the plural text, 1 day left shows
                    // "1" with the singular text, and 0 days left already returned as expired
                    // above.
                    if (demodaysleft == 1)
                    {
                        messageboxblue mb = new messageboxblue("Solvarix", AATools.GetTrText("_P_licence") + ": " + demodaysleft.ToString() + " " + AATools.GetTrText("_gl_dayrem"));
                        global.Show_Dialog(mb);
                    }
                    else
                    {
                        messageboxblue mb = new messageboxblue("Solvarix", AATools.GetTrText("_P_licence") + ": " + demodaysleft.ToString() + " " + AATools.GetTrText("_gl_daysrem"));
                        global.Show_Dialog(mb);
                    }


                    break;

                // Same flow as the 30-day case, but the remaining days are counted against a
                // 365-day period.
                case intaface.model.GPS8LGEGFBA:
                    int demodaysleft2 = intaface.remdemodays(365);
                    if (demodaysleft2 < 1)
                    {
                        messageboxblue mb = new messageboxblue("Solvarix", AATools.GetTrText("_P_licence") + ": " + AATools.GetTrText("_gl_Expired"));
                        global.Show_Dialog(mb);
                        return;
                    }

                    global.checkbuttons = true;
                    global.enforcesmall(true);

                    if (demodaysleft2 == 1)
                    {
                        messageboxblue mb = new messageboxblue("Solvarix", AATools.GetTrText("_P_licence") + ": " + demodaysleft2.ToString() + " " + AATools.GetTrText("_gl_dayrem"));
                        global.Show_Dialog(mb);
                    }
                    else
                    {
                        messageboxblue mb = new messageboxblue("Solvarix", AATools.GetTrText("_P_licence") + ": " + demodaysleft2.ToString() + " " + AATools.GetTrText("_gl_daysrem"));
                        global.Show_Dialog(mb);
                    }
                    break;
                case intaface.model.UNKNOWN:
                    return;

                case intaface.model.OperaNova:
                default:
                    global.checkbuttons = true;
                    global.enforcesmall(true);
                    return;
            }
        }

		/// <summary>
		/// Skips all work while the interface inhibits rendering, while global.inhibitmainresize is
		/// set, or once the form is disposed or shutdown has begun. Otherwise the layout is
		/// adjusted for aspect first. Only after that is the message band, from the bottom of
		/// ESCODE0 to the top of MB_1, read and passed to the interface, so the limits reflect the
		/// new layout.
		/// </summary>
		private void MainWindow_Resize(object sender, System.EventArgs e)
		{
			if (global.intface != null)
			{
				if(global.intface.Renderinhibit_special_process || global.intface.Renderinhibit_form_parent)
				{
					return;
				}
			}


			if (global.inhibitmainresize)
			{
				return;
			}

			if (this.IsDisposed || SOL_global.InShutdown)
			{
				return;
			}
			
			AdjustMainForAspect();

			if (pm_interface != null)
			{
				pm_interface.SetMessLimits(this.ESCODE0.Bottom, this.MB_1.Top);

				if (pm_interface.AllowDiag())
				pm_interface.WriteDiag("MW " + this.Left.ToString() + ", " + this.Top.ToString() + ", " + this.Width.ToString() + ", " + this.Height.ToString());

				// Resize redraws are optional. Only when global.AllowResizeRedraw is set is the
				// map service fitted to its parent (when present) and the map redrawn.
				if (global.AllowResizeRedraw)
				{
					if (pm_interface.WMS != null)
					{
						pm_interface.WMS.FitParent();
					}
					pm_interface.RedrawMap(RedrawMapMode.normal,21);
				}
			}
		}

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}



        /// <summary>
        /// Looks keys up in global.quickKeys only in stake, calc, python and smart modes, matching
        /// both KeyCode and KeyValue; the first match wins. keyHandled is reset on every key and
        /// set whenever a key maps to a non-zero function, even one with no case below. That lets
        /// the following KeyPress swallow the character.
        /// </summary>
        private void MainWindow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            keyHandled = false;
            bool keyIsPress = false;
            if (
                (penmapcore.net.global.mainButtonMode == MainButtonMode.stake)
                || (penmapcore.net.global.mainButtonMode == MainButtonMode.calc)
                || (penmapcore.net.global.mainButtonMode == MainButtonMode.python)
                || (penmapcore.net.global.mainButtonMode == MainButtonMode.smart)
                )
            {
                // Zero means no quick key matched, so the switch and the handled flag are skipped.
                M_buttonbarfunc butt = 0;
                for (int ll = 0; ll < global.quickKeys.Count; ll++)
                {
                    if (e.KeyCode == global.quickKeys.KeyCode[ll] && e.KeyValue == global.quickKeys.KeyValue[ll])
                    {
                        butt = global.quickKeys.ButtonFunction[ll];
                        keyIsPress = true;
                        break;
                    }
                }



                if (butt != 0)
                {
                    switch (butt)
                    {
                        case M_buttonbarfunc.addpointgps:
                            {
                                // While the GPS is busy the add-point key does nothing, but it is
                                // still marked handled.
                                if (pm_interface.GPSnotbusy)
                                {
                                    ReactGPSButton(sender);
                                }
                                break;
                            }
                        case M_buttonbarfunc.toTS:
                            {
                                //this intercept is to upgrade TOTSTN shortcut to FSTOTS if it is already in PM mode
                                if (pm_interface.TSnotbusy)
                                {
                                    // Upgrades the plain to-TS shortcut when the total station is
                                    // already running. In prism mode it becomes a toggle, using
                                    // the in-device variant when lock-to-target is enabled. In any
                                    // other mode it becomes a switch to prism mode. The possibly
                                    // changed function is what DelayedReactTOTSTN receives.
                                    if (keyIsPress && butt == M_buttonbarfunc.toTS && pm_interface.TSunit != null && pm_interface.TSunit.Running){
                                            if (pm_interface.TSunit.Mode == TS_EDMmode.PrismMode)
                                            {if(pm_interface.TSunit.LockToTargetEnabled){butt = M_buttonbarfunc.togglePM_TD_INDevice;}else{butt = M_buttonbarfunc.togglePM_TD;}}
                                            else{butt = M_buttonbarfunc.toPrismMode;}
                                        }
                                    DelayedReactTOTSTN(sender, butt);
                                }
                                break;
                            }

                        case M_buttonbarfunc.impossible:
                            {
                                break;
                            }
                    }

                    this.keyHandled = true;
                }
            }
        }

        /// <summary>
        /// Swallows the character of a key that KeyDown consumed as a quick key. WinForms raises
        /// KeyDown before KeyPress for the same key, so the flag is current here.
        /// </summary>
        private void MainWindow_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (keyHandled)
                e.Handled = true;
        }


		/// <summary>
		/// Runs the restore sequence only when afterminimise is set: licence check, maximise, quick
		/// redraw, then the autosave inhibit change tied to the minimised state. afterminimise is
		/// cleared first, so an activation raised while validate's message boxes open or close
		/// finds it false and does not repeat the sequence.
		/// </summary>
		private void MainWindow_Activated(object sender, System.EventArgs e)
		{
			if (afterminimise)
			{
				afterminimise = false;

	            validate();

				SuspendOnStop = false;

                this.MinimizeBox = false;

		        this.WindowState = FormWindowState.Maximized;

                //setting a new windowstate requires a redraw.
                pm_interface.RedrawMap(RedrawMapMode.quick, 22);
				global.AutoSaveInhibit_CounterChange("",false, mod_Inhibit.MainWindowDeactivate_StateMinimised);
				// On a fresh restart the interface contents are wiped. The startup picker is
				// offered only when the start mode is normal.
				if (FreshRestart)
				{
					FreshRestart = false;
					if (pm_interface != null)
					{
						pm_interface.WipeAll(true);
					}
					if (startMode == StartUp.StartMode.normal)
					{
						this.StartUpPick(this as object);
					}
				}
			}

			// Records that the form has been activated at least once; nothing here sets it back to
			// false.
			if (!doneresize)
			{doneresize = true;}
		}
		
		private void MainWindow_ResizeBegin(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Rearranges minimised tools once, when a drag-resize ends, rather than on every Resize
		/// event during the drag.
		/// </summary>
		private void MainWindow_ResizeEnd(object sender, System.EventArgs e)
		{
			if (pm_interface != null)
			{
				pm_interface.arrangeminimisedtools();
			}
		}
		
		private void MainWindow_ClientSizeChanged(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Closes the interface's diagnostic output after the form has closed. Any exception is
        /// ignored, since the window is already gone.
        /// </summary>
        private void MainWindow_Closed(object sender, System.EventArgs e)
        {
            try
            {
                if (pm_interface != null)
                {
                    pm_interface.Closediag();
                }
            }
            catch
            {
                //belt and braces
            }
        }

        /// <summary>
        /// Only left-button drags are forwarded to the interface as mouse moves.
        /// </summary>
        private void CanvasPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                pm_interface.mousemove(e.X, e.Y);

                if (global.t != null)
                {
                    int minDimFadeNorthArrow = this.Width - this.Height;
                }
            }
        }

        /// <summary>
        /// Left-button releases go to the interface. A release of any button also resets
        /// idleclickcount to zero when it lies between 5 and 98. For example, 7 becomes 0, while 3
        /// and 99 stay as they are.
        /// </summary>
        private void CanvasPanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                pm_interface.mouseup(e.X, e.Y);
            }
            if (idleclickcount > 4 && idleclickcount < 99)
            {
                idleclickcount = 0;
            }
        }

        /// <summary>
        /// Only left-button presses are forwarded, so right or middle presses on the canvas do
        /// nothing here.
        /// </summary>
        private void CanvasPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                pm_interface.mousedownLeft(e.X, e.Y);
            }
        }



		/// <summary>
		/// The first button of each row stands for the height of its whole row.
		/// </summary>
		public int MainbuttonHeight {get{return	MB_1.Height;}}
		public int TopbuttonHeight {get{return	TB_1.Height;}}

        /// <summary>
        /// Shows the properties picker again after 300 ms through a one-shot WinForms timer. The
        /// timer fires on the UI thread after the current picker event and dialog handling have
        /// returned, rather than inside them. Each call creates a new timer, which
        /// represtimer2_Tick stops and unhooks.
        /// </summary>
        public void RePresentPropertiesPicker()
		{
			System.Windows.Forms.Timer RePropPickerPoker2 = new System.Windows.Forms.Timer();
			// The interval and handler are set while the timer is disabled, so the first tick
			// already uses them.
			RePropPickerPoker2.Enabled = false;
			RePropPickerPoker2.Interval = 300;
			RePropPickerPoker2.Tick += new EventHandler(represtimer2_Tick);
			RePropPickerPoker2.Enabled = true;


		}

		/// <summary>
		/// Stops and unhooks the timer that fired, so each RePresentPropertiesPicker call leads to
		/// one PropertiesPick. Removing a freshly built delegate works because delegates for the
		/// same method and target compare equal.
		/// </summary>
		private void represtimer2_Tick(object sender, EventArgs e)
		{
			System.Windows.Forms.Timer innertimer = (System.Windows.Forms.Timer) sender;

			innertimer.Enabled = false;
			innertimer.Tick -= new EventHandler(represtimer2_Tick);
			this.PropertiesPick (this as object);
		}


        /// <summary>
        /// Raises the autosave inhibit counter, then presents the picker over CanvasPanel within
        /// the band between ESCODE0 and MB_1, anchored to sender. The sender must be a Control;
        /// otherwise the cast throws and the exception message is shown in a message box. The timer
        /// path passes the form itself.
        /// </summary>
        public void PropertiesPick(object sender)
        {
            try
            {
                global.AutoSaveInhibit_CounterChange("", true, mod_Inhibit.MWversion_PopupPickProperties);

                Picker_Properties pickerGeneral = new Picker_Properties(new Picker_BasicParent.PickerBasic_EventHandler(PropertiesPicker_Event), ESCODE0.Bottom, MB_1.Top);
				pickerGeneral.Present(CanvasPanel, (Control)sender);
            }
            catch(Exception ef)
            {MessageBox.Show (AATools.GetTrText("_gl_Exception")+ef.Message);}
        }

        /// <summary>
        /// Hides and finishes the picker, then acts on e.an_int. 0 is cancel, 1 to 7 open the
        /// display, application, general, licence, tolerance and GIS field settings or select the
        /// default config, and 10 to 13 open further preference forms. Values not listed do
        /// nothing. The picker is shown again after 1, 2, 5 and 6, and after 3 and 4 unless a
        /// library change or upgrade takes over.
        /// </summary>
        private void PropertiesPicker_Event(object sender, MultiPurposeEventArgs e)
        {
            try
            {
                // The cast throws if sender is not a Picker_Properties. The catch lets the choice
                // still be handled below.
                Picker_Properties pick = (Picker_Properties)sender;
                pick.Hide();
                pick.Finish();
            }
            catch
            { 
                //belt and braces                
            }

			int test = e.an_int;
			switch (test)
			{
                case 1:
                    {
                        FormProp_Display display = new FormProp_Display(pm_interface);

                        global.Show_Dialog(display);
                        this.Focus();
                        this.RePresentPropertiesPicker();
                    }
                    break;
                case 2:
                    {
                        bool wantRedraw = false;

                        FormProp_Application forminst = new FormProp_Application(pm_interface);

                        // wantredraw is read only when the dialog returns OK, so a cancelled
                        // dialog never triggers a redraw.
                        if (global.Show_Dialog(forminst) == DialogResult.OK)
                        {
                            wantRedraw = forminst.wantredraw;
                        }
                        if(wantRedraw) {pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.quick,25);}

                        this.Focus();
                        this.RePresentPropertiesPicker();
                    }
                break;
                case 3:
                {
                    FormProp_General formGeneral = new FormProp_General(pm_interface);
                    
                    
                    if (global.Show_Dialog(formGeneral) == DialogResult.OK)
                    {
                        //rule for when library changes are different from unit change:
                        //   change of unit - change everything -  just to be safe even if only opening library
                        //+  yet no one would expect the library to reset or anything,
                        //   so this code is a bit clumsy, and effectively allows quicker unit change in limited set of cases (eg library not open).
                        if (formGeneral.unitschanged)
                        {
                            //compensated properly for opening library - must go before any select new library is done.
                            global.thestore.WRAP.SURVEYUNITS_New();
                        }
                        
                        // A library change hands over to SelectNewCoordSystem instead of showing
                        // the picker again. A change of units alone falls through to showing it
                        // again.
                        if (formGeneral.librarychanged)
                        {
                            this.pm_interface.SelectNewCoordSystem(false, true);
                        }
                        else
                        {
                            this.Focus();
                            this.RePresentPropertiesPicker();
                        }
                    }
                    else
                    {
                        this.Focus();
                        this.RePresentPropertiesPicker();
                    }
                    break;
                }
                case 4:
                    {
                        FormProp_Licence flicence = new FormProp_Licence(pm_interface);

                        DialogResult dr = global.Show_Dialog(flicence);
                        // A Yes result from the licence form starts the key upgrade instead of
                        // returning to the picker.
                        if (dr == DialogResult.Yes)
                        {
                            this.Focus();
                            this.KeyUpgradeSequence();
                        }
                        else
                        {
                            this.Focus();
                            this.RePresentPropertiesPicker();
                        }
                    }
                    break;
				case 5:
				{
					FormProp_Tolerances formTolerances = new FormProp_Tolerances(pm_interface);
					global.Show_Dialog(formTolerances);

                    this.Focus();
                    this.RePresentPropertiesPicker();
				}
				break;
				case 6:
				{
				
					// After the GIS field setup the data is flagged as modified, and the table
					// selection settings are written straight away.
					pm_interface.SelectSetupGISfield();
                    penmapcore.net.global.modified = true;
					pm_interface.GPN_TableSelectionStore_WriteSettings();
					


                    this.Focus();
                    this.RePresentPropertiesPicker();
				}
				break;
				case 7:
				{
					config.selectDefault();
				}
				break;

                case 10:
                    {
                        try
                        {
 
                        // Button images are reset whatever the dialog returns. The result then
                        // picks the action: Yes upgrades the key; Ignore backs up; Retry, Abort
                        // and No restore in normal, old and reset modes and start the exit timer;
                        // any other result applies the preference changes.
                        form_Properties forminst = new form_Properties(pm_interface);
                        DialogResult dr = global.Show_Dialog(forminst);

                            SetMainButtonImages();
                            

                            // The redraw and point-format flags are captured once the form has
                            // closed, before any branch acts on them.
                            bool redraw = forminst.fullredrawneeded;
                            bool formatchanged = forminst.point_format_changed;
                            
                            bool autowant = global.allowautosave;

                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    {
                                        KeyUpgradeSequence();
                                        break;
                                    }

                                case DialogResult.Ignore://Backup
                                    {
                                    
                                        CopyTools restore = new CopyTools();
                                        restore.DoFullBackup( false);

                                        // A point format change wipes stored point number data.
                                        // The update is sent on both sides of the
                                        // parameter-changed signal, and a redraw is forced.
                                        if (forminst.point_format_changed)
                                        {
                                            global.thestore.WipePointNumberData();
                                            
                                            
                                            pm_interface.SendPointNumberUpdate(null, null);
                                            pm_interface.SendGeneralSignal(this, GeneralSignal.PointParametersChanged);
                                            pm_interface.SendPointNumberUpdate(null, null);
                                            redraw = true;
                                        }
                                        if (redraw)
                                        {
                                            global.intface.RedrawMap(RedrawMapMode.quick, 26);
                                        }
                                        
                                         this.Focus();
                                        break;
                                    }
                                case DialogResult.Retry://FullRestore
                                    {
                                        CopyTools restore = new CopyTools();
                                        restore.DoFullRestore(CopyToolsRestoreMode.normal, pm_interface);
                                        // The restored data is marked as unmodified before the
                                        // exit timer is started.
                                        global.modified = false;
                                        StartPrimaryExitTimer();
                                        break;
                                    }

                                case DialogResult.Abort://PartialRestore
                                    {
                                        CopyTools restore = new CopyTools();
                                        restore.DoFullRestore(CopyToolsRestoreMode.old, pm_interface);
                                        global.modified = false;
                                        StartPrimaryExitTimer();
                                        break;
                                    }
                                case DialogResult.No://CompleteReset
                                    {
                                        CopyTools restore = new CopyTools();
                                        restore.DoFullRestore(CopyToolsRestoreMode.reset, pm_interface);
                                        global.modified = false;
                                        StartPrimaryExitTimer();
                                        break;
                                    }

                                default://prefsnorestorereset
                                    {
                                        if (forminst.point_format_changed)
                                        {
                                            global.thestore.WipePointNumberData();
                                            
                                            
                                            pm_interface.SendPointNumberUpdate(null, null);
                                            pm_interface.SendGeneralSignal(this, GeneralSignal.PointParametersChanged);
                                            pm_interface.SendPointNumberUpdate(null, null);
                                            redraw = true;
                                        }
                                        if (redraw)
                                        {
                                            global.intface.RedrawMap(RedrawMapMode.quick, 27);
                                        }

                                        this.Focus();
                                        break;
                                    }



                            }
                            // A point format change sends one more point number update after the
                            // switch, whichever result was chosen.
                            if (formatchanged)
                            {
                                pm_interface.SendPointNumberUpdate(null, null);
                            }
                        }
                        catch(Exception ef)
                        {MessageBox.Show (AATools.GetTrText("_gl_Exception")+ef.Message);}
                    }
                    break;
                case 11:
                    {
                        // The flag is set before form_Properties2 is shown and is not cleared
                        // afterwards.
                        global.gps7_allowSimulButt = true;
                        form_Properties2 form_prefsall = new form_Properties2(pm_interface);
                        global.Show_Dialog(form_prefsall);

                        this.Focus();
                    }
                    break;


                case 12:
                    {

                        pm_interface.respond_menu_tollim();




                    }
                    break;
                case 13:
                    {
                       

                        // An Abort result offers grid sizes and generates nodes. An Ignore result
                        // arms a one-shot 5-second timer handled by timexgen_Tick.
                        DialogResult dr = global.Show_Dialog(new form_secret());

                        switch (dr)
                        {
                            case DialogResult.Abort:
                                {
                                    ArrayList supplemental = new ArrayList();
                                    supplemental.Add("30 * 30 (900)");
                                    supplemental.Add("40 * 40 (1600)");
                                    supplemental.Add("50 * 50 (2500)");
                                    supplemental.Add("70 * 70 (4900)");
                                    supplemental.Add("100 * 100 (10000)");
                                    Form_GeneralChoose fc = new Form_GeneralChoose(supplemental, "Nodes", 9F);

                                    if (global.Show_Dialog(fc) == DialogResult.OK)
                                    {
                                        // Each selection index maps to a grid side length. For
                                        // example, index 2 calls GenerateNodes(50), which adds
                                        // 2500 nodes.
                                        switch (fc.selection)
                                        {
                                            case 0:
                                                {  GenerateNodes(30); }
                                                break;
                                            case 1:
                                                { GenerateNodes(40); }
                                                break;
                                            case 2:
                                                { GenerateNodes(50); }
                                                break;
                                            case 3:
                                                { GenerateNodes(70); }
                                                break;
                                            case 4:
                                                { GenerateNodes(100); }
                                                break;
                                        }
                                    }
                                    break;
                                }

                            case DialogResult.Ignore:
                                {
                                    System.Windows.Forms.Timer timexgen = new System.Windows.Forms.Timer();
                                    timexgen.Enabled = false;
                                    timexgen.Interval = 5000;
                                    timexgen.Tick += new EventHandler(timexgen_Tick);
                                    timexgen.Enabled = true;
                                    break;
                                }
                        }

						this.Focus();
                    }
                    break;
				case 0://cancel
				{}
				break;
            }
            global.AutoSaveInhibit_CounterChange("", false, mod_Inhibit.MWversion_PopupPickProperties_finish);
        }

        void timexgen_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer timexgen = (System.Windows.Forms.Timer)sender;
            timexgen.Enabled = false;

            throw new System.NotImplementedException("Bye bye");
        }
        
        
		/// <summary>
		/// Adds root × root free nodes on a one-unit grid, starting at easting 300000 and northing
		/// 292000, all at height 10.0, then redraws everything once after the loop. For root 30,
		/// eastings run from 300000 to 300029 and northings from 292000 to 292029, giving 900
		/// nodes.
		/// </summary>
		private void GenerateNodes(int root)
        {
            int easting = 300000;
            int northing = 292000;

            for (int orderE = 0; orderE < root; orderE++)
            {
                double e = (double)(easting + orderE);

                for (int orderN = 0; orderN < root; orderN++)
                {
                    double n = (double)(northing + orderN);

                    global.thestore.Addfreenode(new coord(e, n, 10.0), true);
                }
            }

            pm_interface.RedrawMap(RedrawMapMode.withAll, 28);
        }

        /// <summary>
        /// Clears transient items, then marks the canvas as modified before refreshing it.
        /// </summary>
        private void TopStrip_Click(object sender, System.EventArgs e)
        {
            Transient_Kill( TransientKillSource.general);
            this.CanvasPanel.Modified = true;
            this.CanvasPanel.Refresh();
        }
 
        /// <summary>
        /// Captures the whole primary screen to a bitmap numbered by capturenumber, which then
        /// increments. For example, a value of 3 writes Cap3.bmp and the next capture writes
        /// Cap4.bmp.
        /// </summary>
        private void TopStrip_DoubleClick(object sender, System.EventArgs e)
        {
            GalsaNor.Tools rr = new Tools();

            Rectangle r = new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

            // The device's "\My Documents" is the documents folder here; the name is built with the
            // system's separator because the image is written by GDI+, which maps no backslash.
            rr.ScreenCapture(System.IO.Path.Combine(PEFolders.PE_folders.Folder_MyDocuments, "Cap" + capturenumber.ToString() + ".bmp"), IntPtr.Zero, r);

            capturenumber++;
        }

        /// <summary>
        /// Opens the VRS picker only when a GPS unit exists and is not busy; otherwise the click
        /// only clears transient items.
        /// </summary>
        private void TopStrip_VRS_Click(object sender, System.EventArgs e)
        {
            Transient_Kill(TransientKillSource.general);
            if (pm_interface.gpsunit != null)
            {
                if (pm_interface.GPSnotbusy == true)
                {
                    DoGNSSVRSPicker(this);
                }
            }
        }

        /// <summary>
        /// Updates the battery display before the picker opens, so the picker appears with current
        /// values behind it.
        /// </summary>
        private void TopStrip_battery_Click(object sender, System.EventArgs e)
        {
            Transient_Kill(TransientKillSource.general);
            
            UpdateBatteryDisplay();
            this.BatteryPick(sender);
        }
   	}
}
