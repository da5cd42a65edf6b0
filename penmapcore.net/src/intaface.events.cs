/*
 * Raises the program's user-interface events. Each Send call builds the arguments its event needs
 * and calls the subscribers directly and synchronously, on the caller's thread. It does nothing
 * when no one has subscribed. The delegate types fix which argument class each event carries, and
 * the nested argument classes hold the button state the bars read. Two calls do more than raise an
 * event: a collect-mode change also re-sends the total-station state, and a screen refresh also
 * asks for a full map redraw.
 */
using System;
using System.Collections.Generic;

namespace penmapcore.net
{
    /// <summary>
    /// The events the main window, the launcher and the forms subscribe to, their delegates and
    /// argument classes, and the Send* calls that raise them.
    /// </summary>
    public partial class intaface
    {
        /// <summary>
        /// Each delegate ties one event to its argument class. MultiPurposeEventArgs is shared by
        /// many of them, so what its fields mean depends on which Send call filled them.
        /// </summary>
        public delegate void ESChange_EventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void MainWinProgressSetHandler(object sender, MultiPurposeEventArgs e);
        public delegate void LatchButton_EventHandler(object sender, LatchButton_EventArgs e);
        public delegate void ButtonText_EventHandler(object sender, ButtonText_EventArgs e);
        public delegate void EnableButton_EventHandler(object sender, EnableButton_EventArgs e);
        public delegate void TopSelectionEnable_EventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void TotalStationStateHandler(object sender, MultiPurposeEventArgs e);
        public delegate void AntHtChangedEventHandler(object sender, GPSAntennaChangeEventArgs e);
        public delegate void MainModalStateHandler(object sender, MainModalEventArgs e);
        public delegate void MainModalEnableHandler(object sender, MainModalEnableArgs e);
        public delegate void MainModalEnsureHandler(object sender, MainModalEnableArgs e);
        public delegate void NTRIPstreamWanted_EventHandler(object sender, WantNTRIPstreamEventArgs e);
        public delegate void RADIOchannelstreamWanted_EventHandler(object sender, WantRADIOchannelstreamEventArgs e);
        public delegate void GSMParameterWanted_EventHandler(object sender, WantGSMParameterEventArgs e);
        public delegate void SBASParameterWanted_EventHandler(object sender, WantSBASParameterEventArgs e);
        public delegate void RTXParameterWanted_EventHandler(object sender, WantRTXParameterEventArgs e);
        public delegate void StakeoutAcceptEventHandler(object sender, StakeoutAcceptEventArgs e);
        public delegate void GeneralSignalEventHandler(object sender, GeneralSignalEventArgs e);
        public delegate void GeneralSignalPlusEventHandler(object sender, GeneralSignalPlusEventArgs e);
        public delegate void NewSensorEventHandler(object sender, EventArgs e);
        public delegate void MouseDownIdleEventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void MouseCoordEventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void MouseUpEventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void SignalPrismOffsetChanged(object sender, EventArgs e);
        public delegate void SendCoordsEventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void RefreshStripEventHandler(object sender, EventArgs e);
        public delegate void GPSrunningEventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void TSResectionEventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void TopMessageStripEvent(object sender, MultiPurposeEventArgs e);
        public delegate void GISpresentEventHandler(object sender, GISpresentEventArgs e);
        public delegate void RedrawForceEventHandler(object sender, EventArgs e);
        public delegate void GPSButtonOffEventHandler(object sender, EventArgs e);
        public delegate void GPSStartEventHandler(object sender, EventArgs e);
        public delegate void PointNumberEventHandler(object sender, EventArgs e);
        public delegate void TSrunningEventHandler(object sender, MultiPurposeEventArgs e);
        public delegate void BaseStartEventHandler(object sender, BaseStartEventArgs e);
        public delegate void TextBoxPoppedHandler(object sender, EventArgs e);
        public delegate void NumBoxPoppedHandler(object sender, EventArgs e);
        public delegate void PoppedBoxEnded(object sender, EventArgs e);
        public delegate void RedrawMapEndEventHandler(object sender, EventArgs e);
        public delegate void RedrawSurveyEndEventHandler(object sender, EventArgs e);
        public delegate void GISsensorEventHandler(object sender, GISsensorEventArgs e);
        public delegate void GISdiameterEventHandler(object sender, GISdiameterEventArgs e);

        /// <summary>
        /// Subscribers are held by this object until they remove their handler. An event with no
        /// subscriber is null, and every Send call tests for that before raising it.
        /// </summary>
        public event ESChange_EventHandler ESChange_Event;
        public event MainWinProgressSetHandler MainWinProgressSet;
        public event LatchButton_EventHandler LatchButton_Event;
        public event ButtonText_EventHandler ButtonText_Event;
        public event EnableButton_EventHandler EnableButton_Event;
        public event TopSelectionEnable_EventHandler TopSelectionEnable_Event;
        public event TotalStationStateHandler TotStnStateEvent;
        public event AntHtChangedEventHandler RoverAntHtChangedEvent;
        public event MainModalStateHandler MainModalStateEvent;
        public event MainModalEnableHandler MainModalEnableEvent;
        public event MainModalEnsureHandler MainModalEnsureEvent;
        public event NTRIPstreamWanted_EventHandler NTRIPstreamWanted_Event;
        public event RADIOchannelstreamWanted_EventHandler RADIOchannelstreamWanted_Event;
        public event GSMParameterWanted_EventHandler GSMParameterWanted_Event;
        public event SBASParameterWanted_EventHandler SBASParameterWanted_Event;
        public event RTXParameterWanted_EventHandler RTXParameterWanted_Event;
        public event StakeoutAcceptEventHandler StakeoutAccept_Event;
        public event GeneralSignalEventHandler GeneralSignal_Event;
        public event GeneralSignalPlusEventHandler GeneralSignalPlus_Event;
        public event NewSensorEventHandler NewSensorEvent;
        public event MouseDownIdleEventHandler MouseDownIdleEvent;
        public event MouseCoordEventHandler MouseCoordEvent;
        public event MouseUpEventHandler MouseUpEvent;
        public event SignalPrismOffsetChanged PrismOffsetChangedEvent;
        public event SendCoordsEventHandler SendCoords;
        public event RefreshStripEventHandler RefreshStripEvent;
        public event GPSrunningEventHandler GPSrunningEvent;
        public event TSResectionEventHandler TSResectionEvent;
        public event TopMessageStripEvent TopMessageEvent;
        public event GISpresentEventHandler GISpresentEvent;
        public event RedrawForceEventHandler RedrawForceEvent;
        public event GPSButtonOffEventHandler GPSButtonOffEvent;
        public event GPSStartEventHandler GPSStartEvent;
        public event PointNumberEventHandler PointNumberUpdate_Event;
        public event TSrunningEventHandler TSrunningEvent;
        public event BaseStartEventHandler BaseStart_Event;
        public event TextBoxPoppedHandler TextBoxPoppedEvent;
        public event NumBoxPoppedHandler NumBoxPoppedEvent;
        public event PoppedBoxEnded PoppedBoxEndedEvent;
        public event RedrawMapEndEventHandler RedrawMapEndEvent;
        public event RedrawSurveyEndEventHandler RedrawSurveyEndEvent;
        public event GISsensorEventHandler GISsensorEvent;
        public event GISdiameterEventHandler GISdiameterEvent;

        /// <summary>
        /// Enables or disables the main-bar buttons of function ID; AllMain or AllStake act on a
        /// whole bar instead.
        /// </summary>
        public class EnableButton_EventArgs : EventArgs
        {
            /// <summary>
            /// The bar constructor leaves ID at the default value of M_buttonbarfunc. The
            /// single-button constructor leaves AllMain and AllStake false. So the two flags show
            /// which form was used.
            /// </summary>
            public M_buttonbarfunc ID;
            public bool Enable;
            public bool AllMain;
            public bool AllStake;

            /// <summary>
            /// Single-button form: only ID and Enable are set.
            /// </summary>
            public EnableButton_EventArgs(M_buttonbarfunc id, bool enable)
            {
                ID = id;
                Enable = enable;
            }

            /// <summary>
            /// Bar form: both flags may be set in one event, for example (true, true, false) to
            /// switch off both bars at once.
            /// </summary>
            public EnableButton_EventArgs(bool allmain, bool allstake, bool enable)
            {
                AllMain = allmain;
                AllStake = allstake;
                Enable = enable;
            }
        }

        public class LatchButton_EventArgs : EventArgs
        {
            /// <summary>
            /// One button and whether it is latched. Nothing else about the button travels with it.
            /// </summary>
            public M_buttonbarfunc ID;
            public bool Latch;

            public LatchButton_EventArgs(M_buttonbarfunc id, bool latch)
            {
                ID = id;
                Latch = latch;
            }
        }

        public class ButtonText_EventArgs : EventArgs
        {
            /// <summary>
            /// Carries a new caption together with the enabled state, so one event can both relabel
            /// a button and enable or disable it. newText is passed on as given, null included.
            /// </summary>
            public M_buttonbarfunc ID;
            public bool Enable;
            public string newText;

            public ButtonText_EventArgs(M_buttonbarfunc id, bool enable, string newtext)
            {
                ID = id;
                Enable = enable;
                newText = newtext;
            }
        }

        /// <summary>
        /// The button state calls: each raises its event to the window that builds the bars.
        /// </summary>
        public void SendEnableButton(M_buttonbarfunc id, bool enable)
        {
            // The arguments are built only after the null test, so a call with no subscriber
            // allocates nothing.
            if (EnableButton_Event != null) EnableButton_Event(this, new EnableButton_EventArgs(id, enable));
        }

        public void SendEnableAllButtons(bool allmain, bool allstake, bool enable)
        {
            // Goes through the same event as SendEnableButton, so handlers of one also receive the
            // other; only the constructor differs.
            if (EnableButton_Event != null) EnableButton_Event(this, new EnableButton_EventArgs(allmain, allstake, enable));
        }

        public void SendLatchButton(M_buttonbarfunc id, bool latch)
        {
            // The latch state goes out as given; no check is made that the button is enabled.
            if (LatchButton_Event != null) LatchButton_Event(this, new LatchButton_EventArgs(id, latch));
        }

        public void SendButtonText(M_buttonbarfunc id, bool enable, string newtext)
        {
            // Caption and enabled state reach the handlers together in one event.
            if (ButtonText_Event != null) ButtonText_Event(this, new ButtonText_EventArgs(id, enable, newtext));
        }

        public void SendGeneralSignal(object sender, GeneralSignal signal)
        {
            // The subscribers run first, with the caller's sender rather than this object. The
            // follow-up steps below only start once every handler has returned.
            if (GeneralSignal_Event != null) GeneralSignal_Event(sender, new GeneralSignalEventArgs(signal));
            // The collect bar, rebuilt, shows its total-station slot as the instrument stands.
            if (signal == GeneralSignal.CollectModeChanged && TSunit != null) SendTotalStationStateEvent(TSunit.Running);
            // The window asks for the map again after the point manager has changed the points.
            if (signal == GeneralSignal.REFRESH_SCREEN) RedrawMap(RedrawMapMode.full, 15);
        }

        public void SendGeneralSignalPlus(object sender, GeneralSignalPlus signal, object data)
        {
            // data is passed untouched as an object. Its type depends on signal and is not checked
            // here.
            if (GeneralSignalPlus_Event != null) GeneralSignalPlus_Event(sender, new GeneralSignalPlusEventArgs(signal, data));
        }

        public void SendPointNumberUpdate(object sender, EventArgs e)
        {
            // A null sender is replaced by this object and null arguments by EventArgs.Empty, so
            // handlers never receive nulls. For example, SendPointNumberUpdate(null, null) raises
            // with (this, EventArgs.Empty).
            if (PointNumberUpdate_Event != null) PointNumberUpdate_Event(sender == null ? this : sender, e == null ? EventArgs.Empty : e);
        }

        public void SendRefreshStripEvent()
        {
            // Carries no data beyond this object as sender.
            if (RefreshStripEvent != null) RefreshStripEvent(this, EventArgs.Empty);
        }

        public void Send_ESChange_Event()
        {
            // Sends escodeindex as it stands at the moment of the call, together with the flag
            // true. The index must therefore be set before this is called.
            if (ESChange_Event != null) ESChange_Event(this, new MultiPurposeEventArgs(true, escodeindex));
        }

        public void Send_TSResectionEvent(bool start, int index)
        {
            // start and index are passed on as given. No range check is made on index here.
            if (TSResectionEvent != null) TSResectionEvent(this, new MultiPurposeEventArgs(start, index));
        }

        /// <summary>
        /// Shows message in the top strip (show clear hides it); a_bool carries show, an_int the
        /// milliseconds to show, b_bool the error colours.
        /// </summary>
        public void SendTopMessageStripEvent(string message, bool show, int milliseconds, bool error)
        {
            if (TopMessageEvent != null)
            {
                // The three-argument constructor takes show, milliseconds and message. The error
                // flag has no constructor slot, so it is set afterwards and before raising.
                MultiPurposeEventArgs e = new MultiPurposeEventArgs(show, milliseconds, message);
                e.b_bool = error;
                TopMessageEvent(this, e);
            }
        }

        public void show_top_messagetimed(string message, int milliseconds, bool error)
        {
            // Always shows and never clears. Hiding the strip needs SendTopMessageStripEvent with
            // show set to false.
            SendTopMessageStripEvent(message, true, milliseconds, error);
        }

        public void SendMainModalEnableEvent(List<M_buttonbarfunc> buts, bool enable)
        {
            // The third argument is always false here. The list is passed by reference, so a
            // handler that keeps it sees any later change the caller makes to buts.
            if (MainModalEnableEvent != null) MainModalEnableEvent(this, new MainModalEnableArgs(buts, enable, false));
        }

        public void SendTotalStationStateEvent(bool running)
        {
            // Only the running flag carries information; the integer is fixed at 0.
            if (TotStnStateEvent != null) TotStnStateEvent(this, new MultiPurposeEventArgs(running, 0));
        }

        public void SendRoverAntHtChangedEvent(int source)
        {
            // The arguments are built empty, so handlers learn only that the height changed and
            // get no values with it.
            if (RoverAntHtChangedEvent != null) RoverAntHtChangedEvent(this, new GPSAntennaChangeEventArgs());
        }

        /// <summary>
        /// The next redraw draws the whole survey again, not only what was added since the last.
        /// </summary>
        public void SendRedrawSurveyStart()
        {
            // Only the two counters change and no event is raised. Nothing redraws until a redraw
            // is requested.
            st.lastgfxrendered = -1;
            st.lastnoderendered = -1;
        }

        /// <summary>
        /// Raised by the pop-up text and number boxes when their keyboard opens and closes.
        /// </summary>
        public void SendTextBoxPopped(object sender)
        {
            // The sender is the box itself, not this object, so handlers can tell which box
            // opened.
            if (TextBoxPoppedEvent != null) TextBoxPoppedEvent(sender, EventArgs.Empty);
        }

        public void SendNumBoxPopped(object sender)
        {
            // Same as the text box call, on its own event, so subscribers can react differently to
            // a number keyboard.
            if (NumBoxPoppedEvent != null) NumBoxPoppedEvent(sender, EventArgs.Empty);
        }

        public void SendPoppedBoxEnded(object sender)
        {
            // One closing event serves both kinds of box. Handlers tell them apart by sender.
            if (PoppedBoxEndedEvent != null) PoppedBoxEndedEvent(sender, EventArgs.Empty);
        }
    }
}
