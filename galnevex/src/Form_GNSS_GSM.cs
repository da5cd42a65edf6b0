/*
 * Edits a receiver's GSM dial-up settings in a paged dialog. Page 1 holds the phone number, PIN
 * and NMEA output. Page 2 holds two init strings. Page 3 holds the dial and hang-up commands and
 * the connection port. The two-argument constructor builds GParams from the caller's GSM settings,
 * and CommonInit fills the controls from it, overlays the three panels and hides the port controls
 * when no mobile AT controller is supported. The forward and back buttons move one page counter
 * and swap the visible panel and button images. Only the final forward step, or page 1 on a
 * compact receiver, validates and writes the text boxes back into GParams. The port button's
 * picker writes its result into GParams at once, before the dialog itself is confirmed.
 */
using Microsoft.WindowsCE.Forms;
using penmapcore.net;
using GalsaNor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace galnevex
{
    public class Form_GNSS_GSM : AAForm
    {
        /// <summary>
        /// The dialog's copy of the settings. The two-argument constructor sets it, but_comm_Click
        /// updates it when a port is picked, and but_more_Click fills it from the text boxes when
        /// the dialog ends with OK.
        /// </summary>
        public GPS_GSM_params GParams;
        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        /// <summary>
        /// Host interface. It gives the receiver for the compact check and the GSM-external test,
        /// and shows the validation warnings.
        /// </summary>
        intaface intface;
        /// <summary>
        /// Source of the button images that are swapped on every page change.
        /// </summary>
        buttonIconStore BIS;

        /// <summary>
        /// Current page, from 1 to 3. Both button handlers switch on it and are the only code that
        /// changes it, so each new form starts on page 1.
        /// </summary>
        int page = 1;
        AALabel LL_Title;
        AALabel LL_Number;
        AALabel LL_Init1;
        AALabel LL_Init2;
        AALabel LL_Dial;
        AALabel LL_Hangup;
        AALabel LL_PIN;
        TextBoxPop TB_Number;
        TextBoxPop TB_Init1;
        TextBoxPop TB_Init2;
        TextBoxPop TB_Dial;
        TextBoxPop TB_Hangup;
        TextBoxPop TB_PIN;
        AACheckBox CB_NMEAout;
        /// <summary>
        /// Translated title, read once when the form is created, and passed to each managed-list or
        /// plain port picker opened by but_comm_Click.
        /// </summary>
        string fc_title = AATools.GetTrText("_serconf");
        /// <summary>
        /// Managed connection IDs, paired by index with portlistLabel. CommonInit replaces this
        /// list with the caller's list when the event args give one.
        /// </summary>
        public List<string> portlistID = new List<string>();
        public List<string> portlistLabel = new List<string>();
        AALabel LL_Connection;
        AALabel LL_COMType;
        SOL_O_RoundRectButton but_comm;
        /// <summary>
        /// True when the receiver reports the COMPACT manufacturer. Page 1 is then the whole
        /// dialog, and no port is required.
        /// </summary>
        bool compact = false;
        /// <summary>
        /// Copied from the event args before CommonInit runs. It decides whether the port controls
        /// are shown and whether VerifyInput checks the port text.
        /// </summary>
        bool supportsMobileAtController = false;

        /// <summary>
        /// Forward button. Its image is More on pages 1 and 2, or OK on page 3 and on the only page
        /// of a compact receiver.
        /// </summary>
        SOL_O_RoundRectButtonCol but_more;
        /// <summary>
        /// Back button. Its image is Cancel on page 1 and Back on pages 2 and 3.
        /// </summary>
        SOL_O_RoundRectButtonCol but_back;

        /// <summary>
        /// Parameterless constructor. It leaves intface, BIS and GParams null, so the button
        /// handlers cannot run on an instance built this way.
        /// </summary>
        public Form_GNSS_GSM()
        {
            InitializeComponent();                  // required
           
        }

        public Form_GNSS_GSM(intaface iface, WantGSMParameterEventArgs e)
        {
            // This must be set before CommonInit, which reads it to hide the port controls.
            supportsMobileAtController = e.supportsMobileAtController;
            // The dialog edits its own GPS_GSM_params built from the caller's GSM settings. The
            // caller reads the edited values back from GParams after DialogResult.OK.
            GParams = new GPS_GSM_params(e.parameters.GSM);
            // CommonInit needs GParams already in place, because it fills every text box and the
            // port label from it.
            CommonInit(iface, e);
        }

        /// <summary>
        /// InitializeComponent is called first so the controls exist before any of them is touched.
        /// After that, controls are filled from GParams, so both GParams and the interface must be
        /// valid here.
        /// </summary>
        public void CommonInit(intaface iface, WantGSMParameterEventArgs e)
        {
            intface = iface;
            InitializeComponent();
           
            BIS = @global.ButtonIconStore;

            // The receiver type is read only once. After that, only the Compact property can
            // change the mode.
            if (intface.gpsunit.GPS_manufacturer() == gpsmanufacturer.COMPACT)
                compact = true;

            if (compact)
            {
                // In compact mode page 1 is the only page, so its forward button shows OK instead
                // of More.
                but_more.image = BIS.GetImageFromNameIfAvailable("#M_OK");
            }
            else
            {
                but_more.image = BIS.GetImageFromNameIfAvailable("#M_MORE");
            }
            but_back.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");

            // This replaces the designer's 240×500 client size. With the panels overlapping, the
            // form only needs to hold the title, one panel and the buttons.
            this.Size = new Size(240, 188);
            // The title joins two translated texts with a space.
            LL_Title.Text = AATools.GetTrText("$_RA_gsm") + " " + AATools.GetTrText("_messx110");
            LL_Number.Text = AATools.GetTrText("_gsm_Number");
            TB_Number.Text = GParams.Number;
            LL_PIN.Text = AATools.GetTrText("_gsm_PIN");
            // The PIN box masks its text with '*'.
            TB_PIN.Text = GParams.PIN;
            CB_NMEAout.Text = AATools.GetTrText("_NTRIPSmess07"); // see NMEA
            CB_NMEAout.Checked = GParams.SendNMEA;



            LL_Init1.Text = AATools.GetTrText("_gsm_Init1");
            TB_Init1.Text = GParams.Init1;
            LL_Init2.Text = AATools.GetTrText("_gsm_Init2");
            TB_Init2.Text = GParams.Init2;
            LL_Dial.Text = AATools.GetTrText("_gsm_Dial");
            TB_Dial.Text = GParams.Dial;
            LL_Hangup.Text = AATools.GetTrText("_gsm_Hangup");
            TB_Hangup.Text = GParams.Hangup;

            LL_Connection.Text = AATools.GetTrText("Form_GNSS_Receiver.label_comm");
            // The button shows the stored port name, and VerifyInput checks this button text
            // rather than GParams.
            set_but_comm_Text(GParams.PortName);

            // The assignments below make these fields refer to the caller's lists. Clear only
            // matters when the event args give no list, which leaves the existing lists empty.
            portlistID.Clear();
            if (e.portlistID != null)
            { portlistID = e.portlistID; }
            portlistLabel.Clear();
            if (e.portlistLabel != null)
            { portlistLabel = e.portlistLabel; }

            // This call comes after GParams is loaded, because the label is built from COMpar and
            // PortName.
            SetupCOMType();

            // Without a mobile AT controller the port controls are hidden. VerifyInput then
            // does not require a port name on but_comm.
            if (!supportsMobileAtController)
            {
                LL_Connection.Visible = false;
                LL_COMType.Visible = false;
                but_comm.Visible = false;
            }


            panel1.Visible = true;
            panel2.Visible = false;
            // The designer stacks the three panels down the form (y 24, 175 and 301). Moving
            // panels 2 and 3 onto panel1's spot and size lets the pages swap in place, with only
            // one panel visible at a time.
            panel2.Location = panel1.Location;
            panel2.Size = panel1.Size;


            panel3.Visible = false;
            panel3.Location = panel1.Location;
            panel3.Size = panel1.Size;
        }

        /// <summary>
        /// Setting this after construction changes the page-1 branch of but_more_Click and the port
        /// check in VerifyInput. It does not change the button image already chosen in CommonInit.
        /// </summary>
        public bool Compact
        {
            get { return compact; }
            set { compact = value; }
        }

        /// <summary>
        /// The page field runs 1 → 2 → 3 on this button. Page 3 validates and closes with OK. On a
        /// compact receiver, page 1 validates and closes straight away, and pages 2 and 3 are never
        /// shown.
        /// </summary>
        private void but_more_Click(object sender, EventArgs e)
        {
            switch (page)
            {
                case 1:
                    // On a compact receiver, forward on page 1 validates and saves at once, with
                    // no further pages.
                    if (compact)
                    {
                        if (!VerifyInput())
                            return;

                        // Number, PIN and the NMEA flag are the only fields a compact receiver can
                        // edit.
                        this.GParams.Number = this.TB_Number.Text;
                        this.GParams.Number.Trim();
                        this.GParams.PIN = this.TB_PIN.Text;
                        this.GParams.PIN.Trim();
                        this.GParams.SendNMEA = this.CB_NMEAout.Checked;

                        // Page 2 and 3 fields are never shown in compact mode, so they are saved
                        // blank rather than keeping earlier values.
                        this.GParams.Init1 = "";
                        this.GParams.Init2 = "";
                        this.GParams.Dial = "";
                        this.GParams.Hangup = "";
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Moving forward does not validate. Typed values stay in their boxes until
                        // page 3 copies them all.
                        page = 2;
                        panel1.Visible = false;
                        panel2.Visible = true;
                        panel3.Visible = false;
                        but_more.image = BIS.GetImageFromNameIfAvailable("#M_MORE");
                        but_back.image = BIS.GetImageFromNameIfAvailable("#M_BACK");
                        but_more.Refresh();
                        but_back.Refresh();
                        this.Refresh();
                    }
                    break;


                case 2: //miscellaneous
                    // Page 3 is the last page, so the forward button now shows OK.
                    page = 3;
                    panel1.Visible = false;
                    panel2.Visible = false;
                    panel3.Visible = true;
                    but_more.image = BIS.GetImageFromNameIfAvailable("#M_OK");
                    but_back.image = BIS.GetImageFromNameIfAvailable("#M_BACK");
                    but_more.Refresh();
                    but_back.Refresh();
                    this.Refresh();
                    break;

                case 3: //the end...

                    // If validation fails, the dialog stays on page 3 with all input kept.
                    if (!VerifyInput())
                        return;

                    // Every page's boxes are copied here, including page 1 values the user may
                    // have entered several steps earlier.
                    this.GParams.Number = this.TB_Number.Text;
                    this.GParams.Number.Trim();
                    this.GParams.Init1 = this.TB_Init1.Text;
                    this.GParams.Init1.Trim();
                    this.GParams.Init2 = this.TB_Init2.Text;
                    this.GParams.Init2.Trim();
                    this.GParams.Dial = this.TB_Dial.Text;
                    this.GParams.Dial.Trim();
                    // An empty dial command falls back to ATD, and an empty hang-up command falls
                    // back to ATH. Init1 and Init2 have no fallback and may be saved empty.
                    if (GParams.Dial == "")
                    { GParams.Dial = "ATD";  }
                    this.GParams.Hangup = this.TB_Hangup.Text;
                    this.GParams.Hangup.Trim();
                    if (GParams.Hangup == "")
                    { GParams.Hangup = "ATH";  }
                    this.GParams.PIN = this.TB_PIN.Text;
                    this.GParams.PIN.Trim();
                    this.GParams.SendNMEA = this.CB_NMEAout.Checked;          // ntrip


                    // In Windows Forms, setting DialogResult on a modal form closes it with that
                    // result.
                    this.DialogResult = DialogResult.OK;
                    break;
            }
        }

        /// <summary>
        /// The phone number must be non-blank, and so must the port button text when that button is
        /// reachable (not compact, mobile AT controller supported). The port button text
        /// mirrors GParams.PortName. A warning is shown for the first blank one, and the method
        /// returns false so the dialog stays open.
        /// </summary>
        private bool VerifyInput()
        {

            // Trim is used only for this test. For example, a number of three spaces counts as
            // blank.
            if (TB_Number.Text.Trim() == "")
            {
                intface.messx_SimpleWarning(AATools.GetTrText("_messx_nonumber"), AATools.GetTrText("_gl_Warning"));
                return false;
            }
            // When the receiver is compact or has no mobile AT controller, the port button is
            // hidden, so its text is not required.
            if (!compact && supportsMobileAtController && but_comm.Text.Trim() == "")
            {
                intface.messx_SimpleWarning(AATools.GetTrText("_messx_noport"), AATools.GetTrText("_gl_Warning"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Back steps 3 → 2 → 1. Only on page 1 does it cancel the dialog. Input is kept while
        /// stepping between pages.
        /// </summary>
        private void but_back_Click(object sender, EventArgs e)
        {
            switch (page)
            {
                case 1:
                    // Cancel leaves the text-box values out of GParams, but a port already picked
                    // through but_comm has been written into GParams.
                    this.DialogResult = DialogResult.Cancel;
                    break;

                case 2: //miscellaneous
                    page = 1;
                    panel1.Visible = true;
                    panel2.Visible = false;
                    panel3.Visible = false;
                    but_more.image = BIS.GetImageFromNameIfAvailable("#M_MORE");
                    but_back.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
                    but_more.Refresh();
                    but_back.Refresh();
                    this.Refresh();
                    break;

                case 3: //the end...
                    page = 2;
                    panel1.Visible = false;
                    panel2.Visible = true;
                    panel3.Visible = false;
                    but_more.image = BIS.GetImageFromNameIfAvailable("#M_MORE");
                    but_back.image = BIS.GetImageFromNameIfAvailable("#M_BACK");
                    but_more.Refresh();
                    but_back.Refresh();
                    this.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Opens the port picker in one of three modes. On OK it stores the chosen settings and
        /// port name, then sorts the connection into serial, managed or Bluetooth.
        /// </summary>
        private void but_comm_Click(object sender, EventArgs e)
        {
            form_commsform dlg = null;
            // The managed port list is offered only when both lists are non-empty and of equal
            // length, so IDs and labels pair up by index. Otherwise the dialog falls back to the
            // plain serial picker built from COMpar and PortName.
            if ((portlistID.Count > 0) && (portlistLabel.Count > 0)
                && (portlistID.Count == portlistLabel.Count))
            {
                // The picker takes ArrayLists, so both lists are copied item by item into new
                // ones.
                ArrayList IDlist = new ArrayList();
                foreach (string item in portlistID)
                {
                    IDlist.Add(item);
                }

                ArrayList Lablist = new ArrayList();
                foreach (string item in portlistLabel)
                {
                    Lablist.Add(item);
                }
                // A receiver that supports an external GSM offers fixed serial and Bluetooth
                // ports. Otherwise only active managed connections are offered.
                if ((intface.gpsunit != null) && (intface.gpsunit.supportsGSMExternal))
                {
                    // Fixed serial and Bluetooth ports, offered alongside the managed list.
                    dlg = new form_commsform(intface, GParams, fc_title,
                        IDlist, Lablist,
                        commsform_mode.managedFixedSerialAndBT); // always select connection
                }
                else
                {
                    // Only active managed connections are offered.
                    dlg = new form_commsform(intface, GParams, fc_title,
                        IDlist, Lablist,
                        commsform_mode.managedFixedActiveOnly);       //version 5.1 - new Managed Connections, not enumerated
                }
            }
            else
            {
                // Plain serial picker that edits COMpar and PortName, titled with fc_title and
                // labelled "Port".
                dlg = new form_commsform(intface, GParams.COMpar, GParams.PortName, fc_title, "Port",
                    commsform_mode.UF_recorder);
            }
            // Nothing changes unless the picker returns OK.
            if (@global.Show_Dialog(dlg) == DialogResult.OK)
            {
                // The picker's settings and port name replace the stored ones. The branches below
                // then adjust COMpar from the returned name and ID.
                GParams.COMpar.CopyFrom(dlg.new_settings);
                // For example, "com3" uppercases to "COM3" and takes the serial branch below,
                // which clears the managed name, address and channel.
                GParams.PortName = dlg.portnameback;        // keep track for GPS connections

                // Any port name containing "COM", in any case, counts as plain serial. The
                // managed-connection name, address and channel are then cleared.
                if (GParams.PortName.ToUpper().Contains("COM") == true)
                {
                    // normal serial type
                    GParams.COMpar.name = "";
                    GParams.COMpar.address = "";
                    GParams.COMpar.channel = 0;
                }
                else
                {
                    // A non-Bluetooth managed connection stores its ID as the connection name. In
                    // external mode it also sets UseInternal. For a Bluetooth return, the name,
                    // address and channel are left as the picker set them.
                    if (dlg.portidback != "BT")
                    {
                        // The returned ID becomes COMpar.name. Because the name is now non-empty,
                        // SetupCOMType shows PortName on the type label.
                        GParams.COMpar.name = dlg.portidback;
                        // UseInternal is set only when COMpar is in external mode. Otherwise it
                        // keeps its earlier value.
                        if (GParams.COMpar.Mode == comparams.paramsMode.external)
                        { GParams.UseInternal = true; }
                        GParams.COMpar.address = "";
                        GParams.COMpar.channel = 0;
                    }
                }

                // The button and the type label are refreshed from the new settings. VerifyInput
                // checks this button text.
                set_but_comm_Text(GParams.PortName);
                SetupCOMType();
            }
        }


        /// <summary>
        /// Sets the port button text and repaints it at once.
        /// </summary>
        private void set_but_comm_Text(string newtext)
        {
            but_comm.Text = newtext;
            // Refresh repaints the button immediately so the new text appears while the dialog is
            // open.
            but_comm.Refresh();
        }

        /// <summary>
        /// A managed connection name takes priority and shows the port name. Bluetooth shows its
        /// localised label. Otherwise the label shows COMpar as a string.
        /// </summary>
        private void SetupCOMType()
        {
            // Order matters here. A managed name wins even when bluetooth is also set, so a name
            // "X" with bluetooth true shows PortName and not the Bluetooth label.
            if (GParams.COMpar.name != "") 
            {
                LL_COMType.Text = GParams.PortName;
            }
            else if (GParams.COMpar.bluetooth == true)
            {
                // The Bluetooth label is read through international.GetString, not
                // AATools.GetTrText.
                LL_COMType.Text = international.GetString("RA_bluetooth");
            }
            else
            {
                // Joining COMpar to an empty string uses its ToString as the label text.
                LL_COMType.Text = "" + GParams.COMpar;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LL_Title = new GalsaNor.AALabel(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.LL_Number = new GalsaNor.AALabel(this.components);
            this.TB_Number = new penmapcore.net.TextBoxPop(this.components);
            this.LL_PIN = new GalsaNor.AALabel(this.components);
            this.TB_PIN = new penmapcore.net.TextBoxPop(this.components);
            this.CB_NMEAout = new GalsaNor.AACheckBox(this.components);
            this.LL_Init1 = new GalsaNor.AALabel(this.components);
            this.TB_Init1 = new penmapcore.net.TextBoxPop(this.components);
            this.LL_Init2 = new GalsaNor.AALabel(this.components);
            this.TB_Init2 = new penmapcore.net.TextBoxPop(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.LL_Dial = new GalsaNor.AALabel(this.components);
            this.TB_Dial = new penmapcore.net.TextBoxPop(this.components);
            this.LL_Hangup = new GalsaNor.AALabel(this.components);
            this.TB_Hangup = new penmapcore.net.TextBoxPop(this.components);
            this.LL_Connection = new GalsaNor.AALabel(this.components);
            this.but_comm = new GalsaNor.SOL_O_RoundRectButton();
            this.LL_COMType = new GalsaNor.AALabel(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.but_more = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.but_back = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // LL_Title
            // 
            this.LL_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LL_Title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LL_Title.ForeColor = System.Drawing.Color.Black;
            this.LL_Title.Location = new System.Drawing.Point(4, 2);
            this.LL_Title.Name = "LL_Title";
            this.LL_Title.Size = new System.Drawing.Size(232, 20);
            this.LL_Title.Text = "GSM settings";
            this.LL_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.panel1.Controls.Add(this.LL_Number);
            this.panel1.Controls.Add(this.TB_Number);
            this.panel1.Controls.Add(this.LL_PIN);
            this.panel1.Controls.Add(this.TB_PIN);
            this.panel1.Controls.Add(this.CB_NMEAout);
            this.panel1.Location = new System.Drawing.Point(1, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 145);
            //
            // LL_Number
            // 
            this.LL_Number.ForeColor = System.Drawing.Color.Black;
            this.LL_Number.Location = new System.Drawing.Point(4, 4);
            this.LL_Number.Name = "LL_Number";
            this.LL_Number.Size = new System.Drawing.Size(230, 16);
            this.LL_Number.Text = "Phone number:";
            // 
            // TB_Number
            // 
            this.TB_Number.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TB_Number.ForeColor = System.Drawing.Color.Black;
            this.TB_Number.Location = new System.Drawing.Point(4, 22);
            this.TB_Number.Name = "TB_Number";
            this.TB_Number.Size = new System.Drawing.Size(230, 26);
            this.TB_Number.TabIndex = 87;
            // 
            // LL_PIN
            // 
            this.LL_PIN.ForeColor = System.Drawing.Color.Black;
            this.LL_PIN.Location = new System.Drawing.Point(4, 56);
            this.LL_PIN.Name = "LL_PIN";
            this.LL_PIN.Size = new System.Drawing.Size(230, 16);
            this.LL_PIN.Text = "PIN:";
            // 
            // TB_PIN
            // 
            this.TB_PIN.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TB_PIN.ForeColor = System.Drawing.Color.Black;
            this.TB_PIN.Location = new System.Drawing.Point(4, 74);
            this.TB_PIN.Name = "TB_PIN";
            this.TB_PIN.PasswordChar = '*';
            this.TB_PIN.Size = new System.Drawing.Size(230, 26);
            this.TB_PIN.TabIndex = 88;
            // 
            // CB_NMEAout
            // 
            this.CB_NMEAout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_NMEAout.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CB_NMEAout.Location = new System.Drawing.Point(4, 108);
            this.CB_NMEAout.Name = "CB_NMEAout";
            this.CB_NMEAout.Size = new System.Drawing.Size(230, 26);
            this.CB_NMEAout.TabIndex = 89;
            this.CB_NMEAout.Text = "NMEA output for VRS";
            // 
            // LL_Init1
            // 
            this.LL_Init1.ForeColor = System.Drawing.Color.Black;
            this.LL_Init1.Location = new System.Drawing.Point(4, 4);
            this.LL_Init1.Name = "LL_Init1";
            this.LL_Init1.Size = new System.Drawing.Size(230, 16);
            this.LL_Init1.Text = "Init 1:";
            // 
            // TB_Init1
            // 
            this.TB_Init1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TB_Init1.ForeColor = System.Drawing.Color.Black;
            this.TB_Init1.Location = new System.Drawing.Point(4, 22);
            this.TB_Init1.Name = "TB_Init1";
            this.TB_Init1.Size = new System.Drawing.Size(230, 26);
            this.TB_Init1.TabIndex = 90;
            // 
            // LL_Init2
            // 
            this.LL_Init2.ForeColor = System.Drawing.Color.Black;
            this.LL_Init2.Location = new System.Drawing.Point(4, 56);
            this.LL_Init2.Name = "LL_Init2";
            this.LL_Init2.Size = new System.Drawing.Size(230, 16);
            this.LL_Init2.Text = "Init 2:";
            // 
            // TB_Init2
            // 
            this.TB_Init2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TB_Init2.ForeColor = System.Drawing.Color.Black;
            this.TB_Init2.Location = new System.Drawing.Point(4, 74);
            this.TB_Init2.Name = "TB_Init2";
            this.TB_Init2.Size = new System.Drawing.Size(230, 26);
            this.TB_Init2.TabIndex = 91;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.panel2.Controls.Add(this.LL_Init1);
            this.panel2.Controls.Add(this.TB_Init1);
            this.panel2.Controls.Add(this.LL_Init2);
            this.panel2.Controls.Add(this.TB_Init2);
            this.panel2.Location = new System.Drawing.Point(1, 175);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(238, 120);
            this.panel2.Visible = false;
            // 
            // LL_Dial
            // 
            this.LL_Dial.ForeColor = System.Drawing.Color.Black;
            this.LL_Dial.Location = new System.Drawing.Point(4, 4);
            this.LL_Dial.Name = "LL_Dial";
            this.LL_Dial.Size = new System.Drawing.Size(230, 16);
            this.LL_Dial.Text = "Dial:";
            // 
            // TB_Dial
            // 
            this.TB_Dial.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TB_Dial.ForeColor = System.Drawing.Color.Black;
            this.TB_Dial.Location = new System.Drawing.Point(4, 22);
            this.TB_Dial.Name = "TB_Dial";
            this.TB_Dial.Size = new System.Drawing.Size(230, 26);
            this.TB_Dial.TabIndex = 92;
            // 
            // LL_Hangup
            // 
            this.LL_Hangup.ForeColor = System.Drawing.Color.Black;
            this.LL_Hangup.Location = new System.Drawing.Point(4, 56);
            this.LL_Hangup.Name = "LL_Hangup";
            this.LL_Hangup.Size = new System.Drawing.Size(230, 16);
            this.LL_Hangup.Text = "Hangup:";
            // 
            // TB_Hangup
            // 
            this.TB_Hangup.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TB_Hangup.ForeColor = System.Drawing.Color.Black;
            this.TB_Hangup.Location = new System.Drawing.Point(4, 74);
            this.TB_Hangup.Name = "TB_Hangup";
            this.TB_Hangup.Size = new System.Drawing.Size(230, 26);
            this.TB_Hangup.TabIndex = 93;
            // 
            // LL_Connection
            // 
            this.LL_Connection.ForeColor = System.Drawing.Color.Black;
            this.LL_Connection.Location = new System.Drawing.Point(4, 106);
            this.LL_Connection.Name = "LL_Connection";
            this.LL_Connection.Size = new System.Drawing.Size(110, 16);
            this.LL_Connection.Text = "Connection:";
            // 
            // but_comm
            // 
            this.but_comm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.but_comm.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.but_comm.ForeColor = System.Drawing.Color.Black;
            this.but_comm.Location = new System.Drawing.Point(122, 106);
            this.but_comm.Name = "but_comm";
            this.but_comm.Sculpted = true;
            this.but_comm.SculptLength = 8;
            this.but_comm.Size = new System.Drawing.Size(112, 32);
            this.but_comm.TabIndex = 103;
            this.but_comm.Click += new System.EventHandler(this.but_comm_Click);
            // 
            // LL_COMType
            // 
            this.LL_COMType.ForeColor = System.Drawing.Color.DarkBlue;
            this.LL_COMType.Location = new System.Drawing.Point(4, 126);
            this.LL_COMType.Name = "LL_COMType";
            this.LL_COMType.Size = new System.Drawing.Size(110, 12);
            this.LL_COMType.Text = "?";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.panel3.Controls.Add(this.LL_Dial);
            this.panel3.Controls.Add(this.TB_Dial);
            this.panel3.Controls.Add(this.LL_Hangup);
            this.panel3.Controls.Add(this.TB_Hangup);
            this.panel3.Controls.Add(this.LL_COMType);
            this.panel3.Controls.Add(this.but_comm);
            this.panel3.Controls.Add(this.LL_Connection);
            this.panel3.Location = new System.Drawing.Point(1, 301);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 145);
            this.panel3.Visible = false;
            // 
            // but_more
            // 
            this.but_more.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.but_more.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.but_more.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_more.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_more.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.but_more.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_more.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.but_more.Location = new System.Drawing.Point(192, 453);
            this.but_more.Name = "but_more";
            this.but_more.Size = new System.Drawing.Size(40, 40);
            this.but_more.TabIndex = 94;
            this.but_more.Click += new System.EventHandler(this.but_more_Click);
            // 
            // but_back
            // 
            this.but_back.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom);
            this.but_back.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.but_back.BorderColour = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_back.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.but_back.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.but_back.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.but_back.imageMaskColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.but_back.Location = new System.Drawing.Point(8, 453);
            this.but_back.Name = "but_back";
            this.but_back.Size = new System.Drawing.Size(40, 40);
            this.but_back.TabIndex = 95;
            this.but_back.Click += new System.EventHandler(this.but_back_Click);
            // 
            // Form_GNSS_GSM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.ClientSize = new System.Drawing.Size(240, 500);
            this.ControlBox = false;
            this.Controls.Add(this.but_more);
            this.Controls.Add(this.but_back);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LL_Title);
            this.MinimizeBox = false;
            this.Name = "Form_GNSS_GSM";
            this.Text = "Penmap";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
