/*
 * Shows a small panel of nine buttons that control a unit reached through intface.TSunit, and
 * reports the button the user clicks to a handler. The constructors run InitializeComponent first,
 * which creates the buttons and wires their Click events; only then can SetButtons fill them.
 * SetButtons reads the unit state and calls SetOneButton for each button to set its label, icon,
 * function number and enabled state. A click goes through ProcessButtonClick, which casts the
 * stored number back to a TSmethodfunc and raises TSmethodPicker_Event with a
 * TSmethodPicker_EventArgs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using penmapcore.net;
using GalsaNor;
using static penmapcore.net.global;


namespace galnevex
{
    /// <summary>
    /// Laid out as a 232 by 160 panel: a 28-pixel title row across the top, then two rows of four
    /// 58 by 66 buttons.
    /// </summary>
    public class Picker_TS : SOL_ModalSelector
    {
        public Picker_TS()
        {
            // Without SetButtons the buttons keep their designer state, so the title reads
            // "Workspace Manager" and each ButtonFunction keeps whatever default the button class
            // gives it.
            InitializeComponent();
        }

        /// <summary>
        /// topRef and bottomRef are stored for the base selector; the handler receives every button
        /// selection, and the buttons are filled at once from the current unit state.
        /// </summary>
        public Picker_TS(TSmethodPicker_EventHandler Desthandler,int topRef, int bottomRef)
        {
            // Must come first, because SetButtons below dereferences button fields that are null
            // until InitializeComponent creates them.
            InitializeComponent();
            topref = topRef;
            bottomref = bottomRef;
            // Added with +=, so other handlers can still subscribe later through the public event.
            TSmethodPicker_Event += Desthandler;
            // Called once here, so labels reflect the unit state at construction; a state change
            // afterwards is not shown until SetButtons runs again.
            SetButtons(true);
        }

        //==============

        protected void SetButtons(bool enabled)
        {
            // Mode is read but not used further; the robotic test below reads TSunit.Mode again.
            TS_EDMmode Mode     = intface.TSunit.Mode;

            //=========================================

            SetOneButton(LL_Title,        AATools.GetTrText(AATools.GetFullName(LL_Title)), "#PK_CLOSE"      , TSmethodfunc.none,        true);

            //=========================================

            if (intface.InTSresection)
            {
                // During resection this button always reads as measure and is always disabled,
                // whatever the read mode.
                SetOneButton(But_All             ,AATools.GetTrText("_tsm_m1"),"#TS_MEASURE"    ,TSmethodfunc.measuremode,false);
            }
            else
                switch (intface.TSunit.ReadMode)
                {
                    case TS_ReadMode.Semicontinuous:
                        SetOneButton(But_All             ,AATools.GetTrText("_tsm_m2") ,"#TS_SAVE"    ,TSmethodfunc.measuremode,enabled);
                        break;
                    case TS_ReadMode.Controlled:
                        // Hidden-point capture replaces Save only when hidden points are not OFF
                        // and the unit is in Robotic mode; otherwise Controlled behaves like
                        // Semicontinuous.
                        if (intface.TSunit.HiddenPointSettings.Mode != HiddenPointMode.OFF &&
                            intface.TSunit.Mode == TS_EDMmode.Robotic)
                            SetOneButton(But_All             ,AATools.GetTrText("_tsm_m13") ,"#TS_HIDDENPOINT"  ,TSmethodfunc.measuremode,enabled);
                        else
                            SetOneButton(But_All             ,AATools.GetTrText("_tsm_m2") ,"#TS_SAVE"    ,TSmethodfunc.measuremode,enabled);

                        break;
                    case TS_ReadMode.Continuous:
                    // Continuous and any unlisted read mode fall through to plain Measure.
                    default:
                        // A TS_ReadMode value not listed above also lands here.
                        SetOneButton(But_All             ,AATools.GetTrText("_tsm_m1"),"#TS_MEASURE"    ,TSmethodfunc.measuremode,enabled);
                        break;
                }

            //====

            bool ena=enabled & intface.TSunit.SupportsJoystick && intface.TSunit.Running;
            // For bools & and && give the same result, so ena is true only when enabled,
            // SupportsJoystick and Running are all true; a unit that is stopped gives false even
            // with enabled true. "Trackpad" is only the fallback text, because SetOneButton
            // prefers a translation found by the button's full name.
            SetOneButton(But_Mode            ,"Trackpad","#TS_JOYSTICK"   ,TSmethodfunc.joystick,ena);

            ena=enabled & intface.TSunit.SupportsLaserOnOff && intface.TSunit.Running;
            // The label and icon offer the opposite of the current state: a laser that is on gets
            // the off icon, and clicking sends TSmethodfunc.laser in both cases.
            if (intface.TSunit.LaserIsOn)
                SetOneButton(But_LaserOnOff      ,AATools.GetTrText("_tsm_m6"),"#TS_LASER_OFF"  ,TSmethodfunc.laser,ena);
            else
                SetOneButton(But_LaserOnOff      ,AATools.GetTrText("_tsm_m7") ,"#TS_LASER_ON"    ,TSmethodfunc.laser,ena);

            //====

            ena=enabled & intface.TSunit.SupportsRobotic && intface.TSunit.Running;
            // As with the laser, the button offers the switch away from the current lock state and
            // always sends TSmethodfunc.autolock.
            if (intface.TSunit.LockToTargetEnabled)
                SetOneButton(But_Lock            ,AATools.GetTrText("_tsm_m9") ,"#TS_AL_OFF"  ,TSmethodfunc.autolock,ena);
            else
                SetOneButton(But_Lock            ,AATools.GetTrText("_tsm_m8") ,"#TS_AL_ON"   ,TSmethodfunc.autolock,ena);

            // Remote control shares the robotic enable flag, so it is available only on a robotic
            // unit that is running.
            SetOneButton(But_Control         ,AATools.GetTrText("_tsm_m10"),"#TS_CONTROL"  ,TSmethodfunc.control,ena);

            // The search button follows deviceInfo.SupportsRobotic, while its enabled state comes
            // from TSunit.SupportsRobotic; without robotics it is emptied and set to none.
            if (intface.TSunit.deviceInfo.SupportsRobotic)
            {
                // Both branches use the same icon; only the function differs, special for a unit
                // with special search and search otherwise.
                if (intface.TSunit.deviceInfo.SupportsSpecialSearch)
                    SetOneButton(But_SpecialFunction, "PowerSearch", "#TS_POWERSEARCH", TSmethodfunc.special, ena);
                else
                    SetOneButton(But_SpecialFunction, AATools.GetTrText("_tsm_m14"), "#TS_POWERSEARCH", TSmethodfunc.search, ena);
            }
            else
                SetOneButton(But_SpecialFunction, "", "", TSmethodfunc.none, true);

            // Stop ignores the enabled argument and is blocked only during resection.
            SetOneButton(But_Off     ,""  ,"#TS_STOP"       ,TSmethodfunc.stop,!intface.InTSresection);

            // Settings stays usable even when the unit is not running, because it depends only on
            // the enabled argument.
            SetOneButton(But_Settings        ,""  ,"#TS_SETTINGS", TSmethodfunc.settings, enabled);
        }

        //==============

        public delegate void TSmethodPicker_EventHandler(Object sender, TSmethodPicker_EventArgs e);
        /// <summary>
        /// Virtual, so a derived picker can replace how handlers are stored;
        /// Send_TSmethodPicker_Event reads it through the same member.
        /// </summary>
        public virtual event TSmethodPicker_EventHandler TSmethodPicker_Event;

        // ----------------------------------------------------------------------

        public virtual void Send_TSmethodPicker_Event(TSmethodfunc sel)
        {
            // The args object is built before the subscriber check, so it is created even when no
            // handler is attached.
            TSmethodPicker_EventArgs e = new TSmethodPicker_EventArgs(sel);	

            // The null check keeps a panel built with the parameterless constructor, which has no
            // handler, from throwing on click.
            if (TSmethodPicker_Event != null)	 
                TSmethodPicker_Event(this,e); // イベントの呼出し
        }

        //=============

        public override void Present(SOL_MainPanel MainPanel, Control Creator)
        {
            // Only the panel and the creator are passed on; topref and bottomref are not passed in
            // this call.
            base.PresentGeneral(MainPanel,Creator);
        }

        //==============

        protected void SetOneButton(SOL_O_PlainButton btn,string Text,String iconame,TSmethodfunc func,bool enabled)
        {
            // The translation looked up by the button's full name wins over the passed text, which
            // is only the fallback.
            btn.Text = AATools.GetTrText(AATools.GetFullName(btn), Text);
            // ProcessButtonClick reads this number back as a TSmethodfunc, so it must hold the
            // function shown on the button.
            btn.ButtonFunction = (int)func;
            // An empty icon name leaves the button's current image in place, so the emptied
            // special button keeps whatever image it had before.
            if (iconame != "")
                btn.image = ButtonIconStore.GetImageFromNameIfAvailable(iconame);
            // Set last, after text, function and image, so a disabled button still shows its
            // current label and icon.
            btn.Enabled = enabled;
        }

        //===============

        protected virtual void ProcessButtonClick(object sender, System.EventArgs e)
        {
            // フォーカスを奪ってキーイベントを発生させないように
            try
            {
                // A sender that is not a Control throws here and the catch below swallows it, so
                // the function is still read and sent.
                Control c = (Control)sender;

                c.Focus();

                // Capture stays true after the click so the clicked button keeps the mouse and
                // focus; any failure here is swallowed so the event below is still sent.
                Capture = true;
            }
            catch { }

            try
            {
                // Every button, LL_Title included, is expected to be a ROOT_Button whose
                // ButtonFunction holds a TSmethodfunc value stored by SetOneButton; a bad cast is
                // caught below and shown only when SOL_global.Reporting is set.
                ROOT_Button b = (ROOT_Button)sender;

                // For LL_Title this yields TSmethodfunc.none, because SetButtons stores none on
                // the title.
                Send_TSmethodPicker_Event((TSmethodfunc)b.ButtonFunction);
            }
            catch (Exception exc)							// プロジェクト効果で不定になっているので一応
            {
                // When Reporting is off, a failed cast or an exception thrown by a handler is
                // dropped with no message.
                if (SOL_global.Reporting)
                    MessageBox.Show(AATools.GetTrText("_gl_Exception") + exc.Message);
            }
        }

        //====================

        private void Button_Click(object sender, System.EventArgs e)
        {
            // Only LL_Title is wired to this method; the other eight buttons call
            // ProcessButtonClick directly, so both paths end in the same event.
            ProcessButtonClick(sender,e);
        }

        //========================================================================

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is released only when disposing is true, that is, on an explicit Dispose
            // call and not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.LL_Title = new GalsaNor.SOL_O_PlainButton();
            this.But_SpecialFunction = new GalsaNor.SOL_O_PlainButton();
            this.But_Settings = new GalsaNor.SOL_O_PlainButton();
            this.But_Off = new GalsaNor.SOL_O_PlainButton();
            this.But_Mode = new GalsaNor.SOL_O_PlainButton();
            this.But_LaserOnOff = new GalsaNor.SOL_O_PlainButton();
            this.But_All = new GalsaNor.SOL_O_PlainButton();
            this.But_Lock = new GalsaNor.SOL_O_PlainButton();
            this.But_Control = new GalsaNor.SOL_O_PlainButton();
            this.SuspendLayout();
            // 
            // LL_Title
            // 
            this.LL_Title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.LL_Title.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.LL_Title.ContentMargin = ((byte)(8));
            this.LL_Title.Edge_Color = System.Drawing.Color.Gray;
            this.LL_Title.Edges_Horiz = true;
            this.LL_Title.Edges_Vert = true;
            this.LL_Title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LL_Title.ForeColor = System.Drawing.Color.White;
            this.LL_Title.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.LL_Title.Location = new System.Drawing.Point(0, 0);
            this.LL_Title.Name = "LL_Title";
            this.LL_Title.Size = new System.Drawing.Size(232, 28);
            this.LL_Title.TabIndex = 28;
            this.LL_Title.Text = "Workspace Manager";
            this.LL_Title.Click += new System.EventHandler(this.Button_Click);
            // 
            // But_SpecialFunction
            // 
            this.But_SpecialFunction.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_SpecialFunction.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_SpecialFunction.Edge_Color = System.Drawing.Color.Gray;
            this.But_SpecialFunction.Edges_Horiz = true;
            this.But_SpecialFunction.Edges_Vert = true;
            this.But_SpecialFunction.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_SpecialFunction.ForeColor = System.Drawing.Color.White;
            this.But_SpecialFunction.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_SpecialFunction.Location = new System.Drawing.Point(174, 94);
            this.But_SpecialFunction.Name = "But_SpecialFunction";
            this.But_SpecialFunction.Size = new System.Drawing.Size(58, 66);
            this.But_SpecialFunction.TabIndex = 25;
            this.But_SpecialFunction.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_Settings
            // 
            this.But_Settings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Settings.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_Settings.Edge_Color = System.Drawing.Color.Gray;
            this.But_Settings.Edges_Horiz = true;
            this.But_Settings.Edges_Vert = true;
            this.But_Settings.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_Settings.ForeColor = System.Drawing.Color.White;
            this.But_Settings.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Settings.Location = new System.Drawing.Point(116, 94);
            this.But_Settings.Name = "But_Settings";
            this.But_Settings.Size = new System.Drawing.Size(58, 66);
            this.But_Settings.TabIndex = 24;
            this.But_Settings.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_Off
            // 
            this.But_Off.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Off.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_Off.Edge_Color = System.Drawing.Color.Gray;
            this.But_Off.Edges_Horiz = true;
            this.But_Off.Edges_Vert = true;
            this.But_Off.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_Off.ForeColor = System.Drawing.Color.White;
            this.But_Off.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Off.Location = new System.Drawing.Point(0, 94);
            this.But_Off.Name = "But_Off";
            this.But_Off.Size = new System.Drawing.Size(58, 66);
            this.But_Off.TabIndex = 22;
            this.But_Off.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_Mode
            // 
            this.But_Mode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Mode.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_Mode.Edge_Color = System.Drawing.Color.Gray;
            this.But_Mode.Edges_Horiz = true;
            this.But_Mode.Edges_Vert = true;
            this.But_Mode.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_Mode.ForeColor = System.Drawing.Color.White;
            this.But_Mode.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Mode.Location = new System.Drawing.Point(58, 28);
            this.But_Mode.Name = "But_Mode";
            this.But_Mode.Size = new System.Drawing.Size(58, 66);
            this.But_Mode.TabIndex = 19;
            this.But_Mode.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_LaserOnOff
            // 
            this.But_LaserOnOff.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_LaserOnOff.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_LaserOnOff.Edge_Color = System.Drawing.Color.Gray;
            this.But_LaserOnOff.Edges_Horiz = true;
            this.But_LaserOnOff.Edges_Vert = true;
            this.But_LaserOnOff.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_LaserOnOff.ForeColor = System.Drawing.Color.White;
            this.But_LaserOnOff.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_LaserOnOff.Location = new System.Drawing.Point(116, 28);
            this.But_LaserOnOff.Name = "But_LaserOnOff";
            this.But_LaserOnOff.Size = new System.Drawing.Size(58, 66);
            this.But_LaserOnOff.TabIndex = 18;
            this.But_LaserOnOff.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_All
            // 
            this.But_All.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_All.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_All.Edge_Color = System.Drawing.Color.Gray;
            this.But_All.Edges_Horiz = true;
            this.But_All.Edges_Vert = true;
            this.But_All.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_All.ForeColor = System.Drawing.Color.White;
            this.But_All.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_All.Location = new System.Drawing.Point(0, 28);
            this.But_All.Name = "But_All";
            this.But_All.Size = new System.Drawing.Size(58, 66);
            this.But_All.TabIndex = 20;
            this.But_All.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_Lock
            // 
            this.But_Lock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Lock.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_Lock.Edge_Color = System.Drawing.Color.Gray;
            this.But_Lock.Edges_Horiz = true;
            this.But_Lock.Edges_Vert = true;
            this.But_Lock.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_Lock.ForeColor = System.Drawing.Color.White;
            this.But_Lock.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Lock.Location = new System.Drawing.Point(174, 28);
            this.But_Lock.Name = "But_Lock";
            this.But_Lock.Size = new System.Drawing.Size(58, 66);
            this.But_Lock.TabIndex = 17;
            this.But_Lock.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_Control
            // 
            this.But_Control.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Control.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_Control.Edge_Color = System.Drawing.Color.Gray;
            this.But_Control.Edges_Horiz = true;
            this.But_Control.Edges_Vert = true;
            this.But_Control.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_Control.ForeColor = System.Drawing.Color.White;
            this.But_Control.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Control.Location = new System.Drawing.Point(58, 94);
            this.But_Control.Name = "But_Control";
            this.But_Control.Size = new System.Drawing.Size(58, 66);
            this.But_Control.TabIndex = 23;
            this.But_Control.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // Picker_TS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.Controls.Add(this.LL_Title);
            this.Controls.Add(this.But_SpecialFunction);
            this.Controls.Add(this.But_Settings);
            this.Controls.Add(this.But_Off);
            this.Controls.Add(this.But_Mode);
            this.Controls.Add(this.But_LaserOnOff);
            this.Controls.Add(this.But_All);
            this.Controls.Add(this.But_Lock);
            this.Controls.Add(this.But_Control);
            this.Name = "Picker_TS";
            this.Size = new System.Drawing.Size(232, 160);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Doubles as the close control: it shows the close icon and sends TSmethodfunc.none when
        /// clicked.
        /// </summary>
        private GalsaNor.SOL_O_PlainButton LL_Title;
        private GalsaNor.SOL_O_PlainButton But_SpecialFunction;
        private GalsaNor.SOL_O_PlainButton But_Settings;
        private GalsaNor.SOL_O_PlainButton But_Off;
        private GalsaNor.SOL_O_PlainButton But_Mode;
        private GalsaNor.SOL_O_PlainButton But_LaserOnOff;
        /// <summary>
        /// Shared by measure, save and hidden-point capture; which one it shows depends on
        /// resection, ReadMode and the hidden-point settings.
        /// </summary>
        private GalsaNor.SOL_O_PlainButton But_All;
        private GalsaNor.SOL_O_PlainButton But_Lock;
        private GalsaNor.SOL_O_PlainButton But_Control;
    }

    //====================

    public class TSmethodPicker_EventArgs : System.EventArgs
    {
        /// <summary>
        /// The function of the clicked button, as stored by SetOneButton; none for the title and
        /// for an emptied special button.
        /// </summary>
        public TSmethodfunc TSmethodsel;

        public TSmethodPicker_EventArgs(TSmethodfunc sel)
        {
            TSmethodsel = sel;
        }
    }
}
