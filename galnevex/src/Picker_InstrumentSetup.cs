/*
 * Shows a modal grid of instrument-setup task buttons and reports which one was tapped. Each
 * button's Click goes to ProcessButtonClick, which casts the button's ButtonFunction back to
 * InstSetupfunc and raises InstSetupPicker_Event through Send_InstSetupPicker_Event. SetOneButton
 * gives each button its translated text, function code, icon and enabled state, and SetButtons
 * applies it to every button. The full constructor creates the controls first, then stores the
 * reference values and the handler, and only then calls SetButtons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;

using GalsaNor;
using static penmapcore.net.global;

namespace galnevex
{
    /// <summary>
    /// Carries the selected function to subscribers; the constructor sets the one public field and
    /// nothing else changes it here.
    /// </summary>
    public class InstSetupPicker_EventArgs : EventArgs
    {
        public InstSetupfunc instsetupsel;

        public InstSetupPicker_EventArgs(InstSetupfunc sel)
        {
            instsetupsel = sel;
        }
    }


    public class Picker_InstrumentSetup : SOL_ModalSelector
    {
        public delegate void InstSetupPicker_EventHandler(object sender, InstSetupPicker_EventArgs e);

        /// <summary>
        /// Backing multicast delegate for the event. The constructor adds to it directly, outside
        /// the synchronized add accessor. It is null while nothing is subscribed.
        /// </summary>
        private InstSetupPicker_EventHandler v;

        public virtual event InstSetupPicker_EventHandler InstSetupPicker_Event
        {
            // Synchronized accessors lock the instance so concurrent subscribe and unsubscribe
            // calls do not lose a delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                v += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                v -= value;
            }
        }


        /// <summary>
        /// Parameterless form for the designer; it sets no handler and no button functions.
        /// </summary>
        public Picker_InstrumentSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is attached before SetButtons, and topRef and bottomRef are only stored here
        /// for the base selector.
        /// </summary>
        public Picker_InstrumentSetup(InstSetupPicker_EventHandler Desthandler, int topRef, int bottomRef)
        {
            // Must run before SetButtons, because SetOneButton uses the button fields, which are
            // null until InitializeComponent creates them.
            InitializeComponent();
            topref = topRef;
            bottomref = bottomRef;
            v += Desthandler;
            // The enabled flag covers every task button except the title and calibration, which
            // are always enabled.
            SetButtons(true);
        }

        /// <summary>
        /// Rewrites the text, function code, icon and enabled state of every button each time, so
        /// calling it again with false disables the task buttons without touching the title.
        /// </summary>
        protected void SetButtons(bool enabled)
        {
            // The title bar doubles as the close control: tapping it sends InstSetupfunc.none, so
            // a handler must treat none as "closed without a choice".
            SetOneButton(LL_Title, AATools.GetTrText(AATools.GetFullName(LL_Title)), "#PK_CLOSE", InstSetupfunc.none, true);
            SetOneButton(But_TSsettings, "", "#INS_TOTSET", InstSetupfunc.totstnsettings, enabled);
            SetOneButton(But_TSresec, "", "#INS_RESEC", InstSetupfunc.totstnresec, enabled);
            SetOneButton(But_TStrav, "", "#INS_TRAV", InstSetupfunc.totstntraverse, enabled);
            SetOneButton(But_SensorSettings, "", "#INS_DEPTHSET", InstSetupfunc.depthsensorsettings, enabled);
            SetOneButton(But_KnownStn, "", "#INS_KNOWN", InstSetupfunc.totstnknown, enabled);
            SetOneButton(But_GPSsettings, "", "#INS_GNSSSET", InstSetupfunc.gnsssettings, enabled);
            SetOneButton(But_GPSbase, "", "#INS_BASESET", InstSetupfunc.gnssbasesetup, enabled);
            // Calibration keeps its function code and stays enabled, but it is hidden here, so
            // only code that makes it visible again can send the transformation choice.
            SetOneButton(But_Transformation, "", "#GNP_CALIB", InstSetupfunc.transformation, true);
            But_Transformation.Visible = false;
        }

        /// <summary>
        /// Subscribers run synchronously on the calling thread, so an exception thrown by one
        /// propagates back to the caller. When the caller is ProcessButtonClick, its catch block
        /// handles it.
        /// </summary>
        public virtual void Send_InstSetupPicker_Event(InstSetupfunc sel)
        {
            // Copies the event to a temporary variable so that it cannot be changed between the test and the call
            InstSetupPicker_EventHandler tmp;
            InstSetupPicker_EventArgs ee = new InstSetupPicker_EventArgs(sel);

            tmp = v;
            if (tmp != null)
            {
                tmp(this, ee);
            }
        }

        /// <summary>
        /// Hands presentation to the base selector's general routine; button states set at
        /// construction are left as they are.
        /// </summary>
        public override void Present(SOL_MainPanel MainPanel, Control Creator)
        {
            base.PresentGeneral(MainPanel, Creator);
        }

        protected void SetOneButton(SOL_O_PlainButton btn, string Text, string iconame, InstSetupfunc func, bool enabled)
        {
            // The translated text is looked up by the control's full name, with the passed text as
            // the fallback; the title passes its own translated name instead.
            btn.Text = AATools.GetTrText(AATools.GetFullName(btn), Text);
            // Stored as int so the generic button can carry the enum; ProcessButtonClick casts it
            // back to InstSetupfunc.
            btn.ButtonFunction = (int)func;
            // An empty icon name leaves the button's existing image untouched.
            if (iconame != "")
            {
                btn.image = ButtonIconStore.GetImageFromNameIfAvailable(iconame);
            }
            btn.Enabled = enabled;
        }

        protected virtual void ProcessButtonClick(Object sender, EventArgs e)
        {
            try
            {
                Control myc;

                myc = (Control)sender;
                myc.Focus();
                // Focus and capture are best effort; any failure is swallowed so that the
                // selection below is still sent.
                Capture = true;
            }
            catch
            {
            }

            try
            {
                // Every button's ButtonFunction holds an InstSetupfunc cast to int by
                // SetOneButton, so the cast back returns the value that button was given.
                ROOT_Button roBtn = (ROOT_Button)sender;
                // For example, tapping But_GPSbase sends InstSetupfunc.gnssbasesetup, and tapping
                // the title sends InstSetupfunc.none.
                Send_InstSetupPicker_Event((InstSetupfunc)roBtn.ButtonFunction);
            }
            catch (Exception ex)
            {
                // Exceptions from the cast or from a subscriber are only shown when reporting is
                // on; otherwise the click is dropped silently.
                if (SOL_global.Reporting)
                {
                    MessageBox.Show(AATools.GetTrText("_gl_Exception") + ex.Message);
                }
            }
        }

        private void Button_Click(object sender, System.EventArgs e)
        {
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the disposing path releases components. The shown code never assigns
            // components, so the null check is what keeps this call from failing.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 232 by 160 control. The title is 232 by 28 at the top. Below it are two rows
        /// of four 58 by 66 buttons at y 28 and y 94, with x at 0, 58, 116 and 174, so 4 × 58 = 232
        /// fills the width. Every button's Click is wired to ProcessButtonClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.But_Transformation = new GalsaNor.SOL_O_PlainButton();
            this.But_GPSbase = new GalsaNor.SOL_O_PlainButton();
            this.But_GPSsettings = new GalsaNor.SOL_O_PlainButton();
            this.But_TSresec = new GalsaNor.SOL_O_PlainButton();
            this.But_TStrav = new GalsaNor.SOL_O_PlainButton();
            this.But_TSsettings = new GalsaNor.SOL_O_PlainButton();
            this.But_SensorSettings = new GalsaNor.SOL_O_PlainButton();
            this.But_KnownStn = new GalsaNor.SOL_O_PlainButton();
            this.LL_Title = new GalsaNor.SOL_O_PlainButton();
            this.SuspendLayout();
            // 
            // But_Transformation
            // 
            this.But_Transformation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Transformation.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_Transformation.Edge_Color = System.Drawing.Color.Gray;
            this.But_Transformation.Edges_Horiz = true;
            this.But_Transformation.Edges_Vert = true;
            this.But_Transformation.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_Transformation.ForeColor = System.Drawing.Color.White;
            this.But_Transformation.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_Transformation.Location = new System.Drawing.Point(174, 94);
            this.But_Transformation.Name = "But_Transformation";
            this.But_Transformation.Size = new System.Drawing.Size(58, 66);
            this.But_Transformation.TabIndex = 24;
            this.But_Transformation.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_GPSbase
            // 
            this.But_GPSbase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_GPSbase.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_GPSbase.Edge_Color = System.Drawing.Color.Gray;
            this.But_GPSbase.Edges_Horiz = true;
            this.But_GPSbase.Edges_Vert = true;
            this.But_GPSbase.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_GPSbase.ForeColor = System.Drawing.Color.White;
            this.But_GPSbase.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_GPSbase.Location = new System.Drawing.Point(58, 94);
            this.But_GPSbase.Name = "But_GPSbase";
            this.But_GPSbase.Size = new System.Drawing.Size(58, 66);
            this.But_GPSbase.TabIndex = 23;
            this.But_GPSbase.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_GPSsettings
            // 
            this.But_GPSsettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_GPSsettings.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_GPSsettings.Edge_Color = System.Drawing.Color.Gray;
            this.But_GPSsettings.Edges_Horiz = true;
            this.But_GPSsettings.Edges_Vert = true;
            this.But_GPSsettings.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_GPSsettings.ForeColor = System.Drawing.Color.White;
            this.But_GPSsettings.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_GPSsettings.Location = new System.Drawing.Point(0, 94);
            this.But_GPSsettings.Name = "But_GPSsettings";
            this.But_GPSsettings.Size = new System.Drawing.Size(58, 66);
            this.But_GPSsettings.TabIndex = 22;
            this.But_GPSsettings.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_TSresec
            // 
            this.But_TSresec.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_TSresec.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_TSresec.Edge_Color = System.Drawing.Color.Gray;
            this.But_TSresec.Edges_Horiz = true;
            this.But_TSresec.Edges_Vert = true;
            this.But_TSresec.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_TSresec.ForeColor = System.Drawing.Color.White;
            this.But_TSresec.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_TSresec.Location = new System.Drawing.Point(116, 28);
            this.But_TSresec.Name = "But_TSresec";
            this.But_TSresec.Size = new System.Drawing.Size(58, 66);
            this.But_TSresec.TabIndex = 21;
            this.But_TSresec.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_TStrav
            // 
            this.But_TStrav.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_TStrav.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_TStrav.Edge_Color = System.Drawing.Color.Gray;
            this.But_TStrav.Edges_Horiz = true;
            this.But_TStrav.Edges_Vert = true;
            this.But_TStrav.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_TStrav.ForeColor = System.Drawing.Color.White;
            this.But_TStrav.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_TStrav.Location = new System.Drawing.Point(174, 28);
            this.But_TStrav.Name = "But_TStrav";
            this.But_TStrav.Size = new System.Drawing.Size(58, 66);
            this.But_TStrav.TabIndex = 20;
            this.But_TStrav.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_TSsettings
            // 
            this.But_TSsettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_TSsettings.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_TSsettings.Edge_Color = System.Drawing.Color.Gray;
            this.But_TSsettings.Edges_Horiz = true;
            this.But_TSsettings.Edges_Vert = true;
            this.But_TSsettings.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_TSsettings.ForeColor = System.Drawing.Color.White;
            this.But_TSsettings.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_TSsettings.Location = new System.Drawing.Point(0, 28);
            this.But_TSsettings.Name = "But_TSsettings";
            this.But_TSsettings.Size = new System.Drawing.Size(58, 66);
            this.But_TSsettings.TabIndex = 19;
            this.But_TSsettings.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_SensorSettings
            // 
            this.But_SensorSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_SensorSettings.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_SensorSettings.Edge_Color = System.Drawing.Color.Gray;
            this.But_SensorSettings.Edges_Horiz = true;
            this.But_SensorSettings.Edges_Vert = true;
            this.But_SensorSettings.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_SensorSettings.ForeColor = System.Drawing.Color.White;
            this.But_SensorSettings.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_SensorSettings.Location = new System.Drawing.Point(116, 94);
            this.But_SensorSettings.Name = "But_SensorSettings";
            this.But_SensorSettings.Size = new System.Drawing.Size(58, 66);
            this.But_SensorSettings.TabIndex = 25;
            this.But_SensorSettings.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // But_KnownStn
            // 
            this.But_KnownStn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_KnownStn.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.But_KnownStn.Edge_Color = System.Drawing.Color.Gray;
            this.But_KnownStn.Edges_Horiz = true;
            this.But_KnownStn.Edges_Vert = true;
            this.But_KnownStn.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.But_KnownStn.ForeColor = System.Drawing.Color.White;
            this.But_KnownStn.imageMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.But_KnownStn.Location = new System.Drawing.Point(58, 28);
            this.But_KnownStn.Name = "But_KnownStn";
            this.But_KnownStn.Size = new System.Drawing.Size(58, 66);
            this.But_KnownStn.TabIndex = 26;
            this.But_KnownStn.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // LL_Title
            // 
            this.LL_Title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.LL_Title.ContentAlign = System.Windows.Forms.HorizontalAlignment.Right;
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
            this.LL_Title.TabIndex = 42;
            this.LL_Title.Text = "Export";
            this.LL_Title.Click += new System.EventHandler(this.ProcessButtonClick);
            // 
            // Picker_InstrumentSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.Controls.Add(this.LL_Title);
            this.Controls.Add(this.But_KnownStn);
            this.Controls.Add(this.But_SensorSettings);
            this.Controls.Add(this.But_Transformation);
            this.Controls.Add(this.But_GPSbase);
            this.Controls.Add(this.But_GPSsettings);
            this.Controls.Add(this.But_TSresec);
            this.Controls.Add(this.But_TStrav);
            this.Controls.Add(this.But_TSsettings);
            this.Name = "Picker_InstrumentSetup";
            this.Size = new System.Drawing.Size(232, 160);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Button fields are created and placed in InitializeComponent, then configured by
        /// SetButtons.
        /// </summary>
        private SOL_O_PlainButton But_Transformation;
        private SOL_O_PlainButton But_GPSbase;
        private SOL_O_PlainButton But_GPSsettings;
        private SOL_O_PlainButton But_TSresec;
        private SOL_O_PlainButton But_TStrav;
        private SOL_O_PlainButton But_TSsettings;
        private SOL_O_PlainButton But_SensorSettings;
        private SOL_O_PlainButton But_KnownStn;
        private IContainer components = null;
        private SOL_O_PlainButton LL_Title;
    }
}
