/*
 * Shows a two-page dialog for choosing a radio channel, a correction stream type and the serial
 * port settings used to receive it, and writes the choice into RParams. CommonInit fills the lists
 * from the event arguments and preselects entries from the current radio parameters. SetCombos
 * then maps the stored port settings onto the page-two lists. BI_OK_Click moves from page one to
 * page two, or goes straight to DoNormalOK when the form is compact (no ports offered);
 * BI_Cancel_Click steps back or cancels. DoNormalOK reads the selections back through the
 * index-parallel lists channels, stypes and ports, and sets DialogResult only when every required
 * choice is present.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using penmapcore.net;
using GalsaNor;
using System.Windows.Forms;
using System.IO.Ports;

namespace galnevex
{
    public class Form_GNSS_Radio : AAForm
    {   private intaface intface;
        /// <summary>
        /// Written only by DoNormalOK. Callers should read it after the dialog returns
        /// DialogResult.OK, because a failed check can leave it partly updated.
        /// </summary>
        public GPS_Radio_params RParams = new GPS_Radio_params();
        private buttonIconStore BIS;
        /// <summary>
        /// True when no ports are offered. Page two is then skipped and OK accepts from page one.
        /// </summary>
        bool        compact;

        private System.ComponentModel.IContainer components;
        private Panel                       panel1;
        private AALabel                     LL_Channel;
        private SOL_ListButton              BL_Stream;
        private AALabel                     LL_Stream;
        private AALabel                     LL_Title;
        private SOL_ListButton              BL_Channel;
        private Panel                       panel2;
        private AALabel                     LL_Port;
        private AALabel                     LL_Baud;
        private AALabel                     LL_Data;
        private AALabel                     LL_Stop;
        private AALabel                     LL_Parity;
        private AALabel                     LL_Flow;
        private SOL_ListButton              BL_Port;
        private SOL_ListButton              BL_Baud;
        private SOL_ListButton              BL_Data;
        private SOL_ListButton              BL_Stop;
        private SOL_ListButton              BL_Parity;
        private SOL_ListButton              BL_Flow;
        private SOL_O_RoundRectButtonCol    BI_OK;
        private SOL_O_RoundRectButtonCol    BI_Cancel;
        private MainMenu                    mainMenu1;
        private System.Windows.Forms.MenuItem menuItem_OK;
        private System.Windows.Forms.MenuItem menuItem_cancel;

        /// <summary>
        /// Selected indices into channels, stypes and ports; -1 means nothing is selected.
        /// </summary>
        private int               channelsel     = -1;
        private int               streamsel      = -1;
        private int               portsel        = -1;
        /// <summary>
        /// Index in ports of the entry marked with a leading '#', or -1 if there is none. If
        /// several entries carry the mark, the last one wins.
        /// </summary>
        private int               internalIndex  = -1;

        /// <summary>
        /// These lists run parallel to the items of BL_Channel, BL_Stream and BL_Port, so a list
        /// index maps straight back to the value to store.
        /// </summary>
        private List<int>         channels       = new List<int>();
        private List<streamtype>  stypes         = new List<streamtype>();
        private List<string>      ports          = new List<string>();

        /// <summary>
        /// Page 1 shows panel1 (channel, stream, port) and page 2 shows panel2 (serial settings).
        /// </summary>
        private int               page           = 1;
        /// <summary>
        /// A copy of the incoming port settings, used only to preselect the page-two lists.
        /// </summary>
        private CommPortSettings  startsettings  = new CommPortSettings();

    public Form_GNSS_Radio()
    { InitializeComponent(); } // Blank for Designer to work

    /// <summary>
    /// Builds the controls, then fills every list and preselects entries. It must run before the
    /// form is shown, because the handlers and DoNormalOK rely on the lists it fills.
    /// </summary>
    public void CommonInit(intaface iface, WantRADIOchannelstreamEventArgs e)
    {   intface        = iface;
        InitializeComponent();
        BIS = global.ButtonIconStore;
        startsettings.CopyFrom(e.parameters.RADIO.PortSettings);

        // An empty port list puts the form in compact mode for the rest of its life.
        if (e.portlist.Count == 0) compact = true;


        // In compact mode there is a single page, so the OK button accepts at once; otherwise it
        // means "next".
        if (compact)
        {
            BI_OK.image = BIS.GetImageFromNameIfAvailable("#M_OK");
            menuItem_OK.Text = AATools.GetTrText("_gl_Accept");
        }
        else
        {   BI_OK.image = BIS.GetImageFromNameIfAvailable("#M_MORE");
            menuItem_OK.Text = AATools.GetTrText("_gl_Next");
        }
        BI_Cancel.image = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
        menuItem_cancel.Text = AATools.GetTrText("_gl_Cancel");

        Size             = new Size(240, 188);

        BL_Channel.Items   = new List<string>();

        // currentchan stays -1 when the stored channel lies outside channelmin..channelmax. Since
        // -1 is below Items.Count, the first branch below then sets SelectedIndex to -1, and
        // DoNormalOK warns about a missing channel unless the user picks one.
        int currentchan = -1; // No current channel: need to search for it
        int j = 0; string u = "";
        // j counts items from 0 while i is the channel number, so channels[j] == i. For example,
        // with channelmin 1 and a stored channel of 3, currentchan becomes 2.
        for (int i = e.channelmin; i <= e.channelmax; i++)
        {   if (e.parameters.RADIO.channel == i) currentchan = j;
            channels.Add(i);

            // frqlist is indexed by channel number, not by list position, so channel 3 shows
            // frqlist[3]. Channels beyond the end of frqlist show just their number.
            if (e.frqlist != null && i < e.frqlist.Count)
                u = i.ToString()+" - "+ e.frqlist[i];
            else 
                u = i.ToString();

            BL_Channel.Items.Add(u);
            j++;
        }
        if (currentchan < BL_Channel.Items.Count)
            BL_Channel.SelectedIndex = currentchan;
        else if (BL_Channel.Items.Count > 0)
            BL_Channel.SelectedIndex = 0;
        else
            BL_Channel.SelectedIndex = -1;
        channelsel = BL_Channel.SelectedIndex;
        BL_Channel.SelectedIndexChanged += new SOL_ListButton.SelectedIndexChangedHandler(BL_Channel_SelectedIndexChanged);
        BL_Channel.Refresh();

        // stypes is built in the same order as the item strings, so item index k maps to
        // stypes[k].
        if (e.simplelist)
        {   BL_Stream.Items = new List<string>(new string[] { "RTCM", "CMR" });
            stypes.Add(streamtype.RTCM);
            stypes.Add(streamtype.CMR);
        }
        else
        {   BL_Stream.Items = new List<string>(new string[] { "RTCM2", "RTCM3", "CMR", "CMR+" });
            stypes.Add(streamtype.RTCM2);
            stypes.Add(streamtype.RTCM3);
            stypes.Add(streamtype.CMR);
            stypes.Add(streamtype.CMRp);
        }

        int currentstream = -1; // No current stream: need to search for it
        j = 0;
        foreach (streamtype t in stypes)
        {   if (e.parameters.RADIO.stream == t) currentstream = j;
            j++;
        }
        // Same rule as for channels: a stream type with no match leaves the selection at -1.
        if (currentstream < BL_Stream.Items.Count)
            BL_Stream.SelectedIndex = currentstream;
        else if (BL_Stream.Items.Count > 0)
            BL_Stream.SelectedIndex = 0;
        else
            BL_Stream.SelectedIndex = -1;
        streamsel = BL_Stream.SelectedIndex;
        BL_Stream.SelectedIndexChanged += new SOL_ListButton.SelectedIndexChangedHandler(BL_Stream_SelectedIndexChanged);
        BL_Stream.Refresh();

        LL_Port.Text = international.GetString("RA_portcolon");

        if (e.portlist.Count > 0)
        {   BL_Port.Items  = new List<string>();
            int currentport = -1; // No current port: need to search for it
            string lab = "";
            for (int i = 0; i < e.portlist.Count; i++)
            {   lab = e.portlist[i];
                // A leading '#' marks the internal port. It is shown without the mark but kept
                // with it in ports, and DoNormalOK tests that mark to set UseInternal.
                if (lab[0] == '#')
                {   lab = lab.Substring(1);
                    internalIndex = i;
                }

                // The comparison uses the raw entry, so a stored internal port must include its
                // '#' to be found.
                if (e.parameters.RADIO.PortSettings.port == e.portlist[i]) currentport = i;
                ports.Add(e.portlist[i]);
                BL_Port.Items.Add(lab);
            }

            if (currentport < BL_Port.Items.Count)
                BL_Port.SelectedIndex = currentport;
            else if (BL_Port.Items.Count > 0)
                BL_Port.SelectedIndex = 0;
            else
                BL_Port.SelectedIndex = -1;
            portsel = BL_Port.SelectedIndex;


            BL_Port.SelectedIndexChanged += new SOL_ListButton.SelectedIndexChangedHandler(BL_Port_SelectedIndexChanged);
            BL_Port.Refresh();
        }
        else if (compact)
        {   BL_Port.Visible = false;
            LL_Port.Visible = false;
        }

        // Baud entries are kept as strings: SetCombos selects by text and DoNormalOK parses the
        // selected text back. SetCombos' fallback index 3 relies on 9600 being the fourth entry.
        LL_Baud.Text = international.GetString("RA_baudratecolon");
        BL_Baud.Items.Add("1200");
        BL_Baud.Items.Add("2400");
        BL_Baud.Items.Add("4800");
        BL_Baud.Items.Add("9600");
        BL_Baud.Items.Add("14400");
        BL_Baud.Items.Add("19200");
        BL_Baud.Items.Add("38400");
        BL_Baud.Items.Add("56000");
        BL_Baud.Items.Add("57600");
        BL_Baud.Items.Add("115200");
        BL_Baud.Items.Add("128000");
        BL_Baud.Items.Add("230400");
        BL_Baud.Items.Add("256000");

        LL_Data.Text = international.GetString("RA_databitscolon");
        BL_Data.Items.Add("7");
        BL_Data.Items.Add("8");
        LL_Stop.Text = international.GetString("RA_stopbitscolon");
        BL_Stop.Items.Add("1");
        BL_Stop.Items.Add("2");

        LL_Parity.Text = international.GetString("RA_paritycolon");
        // The order must match the parity switches in SetCombos and DoNormalOK: none, odd, even,
        // mark and space at indices 0 to 4.
        BL_Parity.Items.Add(international.GetString("RA_paritynone"));
        BL_Parity.Items.Add(international.GetString("RA_parityodd"));
        BL_Parity.Items.Add(international.GetString("RA_parityeven"));
        BL_Parity.Items.Add(international.GetString("RA_paritymark"));
        BL_Parity.Items.Add(international.GetString("RA_parityspace"));


        LL_Flow.Text = international.GetString("RA_flowcolon");
        // Index 0 is none, 1 is RTS and 2 is XON/XOFF, matching the handshake switches.
        BL_Flow.Items.Add(international.GetString("RA_flownone"));
        BL_Flow.Items.Add(international.GetString("RA_flowrts"));
        BL_Flow.Items.Add(international.GetString("RA_flowx"));
        // Runs after the port list is set up, because it enables or disables the serial lists
        // according to BL_Port's selection.
        SetCombos(startsettings);

        // panel2 is moved onto panel1 so the two pages share one area, and only their visibility
        // switches between them.
        page = 1;
        panel1.Visible   = true;
        panel2.Visible   = false;
        panel2.Location  = panel1.Location;
        panel2.Size      = panel1.Size;
    }

    public Form_GNSS_Radio(intaface iface, WantRADIOchannelstreamEventArgs e)
    { CommonInit(iface, e); }

    /// <summary>
    /// Read by BI_OK_Click and DoNormalOK. Setting it does not update the button icons and menu
    /// texts chosen in CommonInit.
    /// </summary>
    public bool Compact
    {   get { return compact; }
        set { compact = value; }
    }

    /// <summary>
    /// Only guards the index. The channel is read again in DoNormalOK, so nothing is stored here.
    /// </summary>
    private void BL_Channel_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
    {   if (fe.NewIndex < 0) return;
        int i = fe.NewIndex;
        int maxi = BL_Channel.Items.Count;
        if (maxi <= 0) return;
    }

    /// <summary>
    /// Like the channel handler, this only guards the index; DoNormalOK reads BL_Stream itself.
    /// </summary>
    private void BL_Stream_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
    {   if (fe.NewIndex < 0) return;
        int i    = fe.NewIndex;
        int maxi = BL_Stream.Items.Count;
        if (maxi <= 0) return;
    }

    /// <summary>
    /// Disables the serial settings lists while the '#' entry is selected and enables them
    /// otherwise; the same rule ends SetCombos.
    /// </summary>
    private void BL_Port_SelectedIndexChanged(object sender, Sol_ListButtonEventArgs fe)
    {   if (fe.NewIndex < 0) return;
        int i    = fe.NewIndex;
        int maxi = BL_Port.Items.Count;
        if (maxi <= 0) return;
        if (i >= maxi) return;

        if (BL_Port.SelectedIndex == internalIndex)
        {   BL_Baud.Enabled        = false;
            BL_Data.Enabled        = false;
            BL_Stop.Enabled        = false;
            BL_Parity.Enabled      = false;
            BL_Flow.Enabled        = false;
        }
        else
        {   BL_Baud.Enabled        = true;
            BL_Data.Enabled        = true;
            BL_Stop.Enabled        = true;
            BL_Parity.Enabled      = true;
            BL_Flow.Enabled        = true;
        }


    }


    /// <summary>
    /// On page 1, OK either accepts at once (compact) or switches to page 2 and turns the buttons
    /// into accept and back. On page 2, OK accepts.
    /// </summary>
    private void BI_OK_Click(object sender, EventArgs e)
    {   switch (page)
        {   case 1: if (compact) { DoNormalOK(); return; }
                    page             = 2;
                    panel1.Visible   = false;
                    panel2.Visible   = true;
                    BI_OK.image      = BIS.GetImageFromNameIfAvailable("#M_OK");
                    BI_Cancel.image  = BIS.GetImageFromNameIfAvailable("#M_BACK");
                    menuItem_OK.Text     = AATools.GetTrText("_gl_Accept");
                    menuItem_cancel.Text = AATools.GetTrText("_gl_Back");
                    BI_OK.Refresh();
                    BI_Cancel.Refresh();
                    Refresh();
                    break;
            case 2: DoNormalOK(); break;
        }
    }
    /// <summary>
    /// Each failed check shows a warning and returns before DialogResult is set, so the dialog
    /// stays open with RParams possibly already changed.
    /// </summary>
    void DoNormalOK()
    {   channelsel = BL_Channel.SelectedIndex;
        if (channelsel < 0) { intface.messx_SimpleWarning(AATools.GetTrText("_messx_nochannel"), AATools.GetTrText("_gl_Warning")); return; }
        // The range test keeps the index within channels; channel 1 is the fallback.
        if (channelsel >= 0 && channelsel < channels.Count) 
            RParams.channel = channels[channelsel];
        else
            RParams.channel = 1;

        streamsel = BL_Stream.SelectedIndex;
        if (streamsel < 0) { intface.messx_SimpleWarning(AATools.GetTrText("_messx_nostream"), AATools.GetTrText("_gl_Warning")); return; }
        if (streamsel >= 0 && streamsel < stypes.Count) 
            RParams.stream = stypes[streamsel];
        else
            RParams.stream = streamtype.CMR;

        // In compact mode the port list is not read, so portsel keeps the -1 it was given at
        // construction.
        if (!compact)
        {   portsel = BL_Port.SelectedIndex;
            if (portsel < 0) { intface.messx_SimpleWarning(AATools.GetTrText("_messx_noport"), AATools.GetTrText("_gl_Warning")); return; }
        }

        // Trace for compact mode: portsel is -1, so port becomes empty and UseInternal becomes
        // true.
        if (portsel >= 0 && portsel < ports.Count) 
        {   RParams.PortSettings.port = ports[portsel];
            if (RParams.PortSettings.port[0] == '#') 
                RParams.UseInternal = true;
            else
                RParams.UseInternal = false;
        }
        else
        {   RParams.PortSettings.port = "";
            RParams.UseInternal = true;
        }

        // A missing or non-numeric selection makes int.Parse throw, and the catch falls back to
        // 9600. Data bits fall back to 8 the same way.
        try   { RParams.PortSettings.baudrate  = int.Parse(BL_Baud.SelectedItem); }
        catch { RParams.PortSettings.baudrate = 9600; }
        try   { RParams.PortSettings.databits = int.Parse(BL_Data.SelectedItem); }
        catch { RParams.PortSettings.databits = 8; }

        // Stop bits
        int ci = BL_Stop.SelectedIndex;
        // Only index 1 gives two stop bits. SetCombos also shows None and OnePointFive at index 1,
        // so a stored OnePointFive comes back as Two.
        if (ci ==  1) RParams.PortSettings.stopbits = StopBits.Two;
        else          RParams.PortSettings.stopbits = StopBits.One;
        ci = BL_Parity.SelectedIndex;
        switch (ci)
        {   case 1:  RParams.PortSettings.parity = Parity.Odd; break;
            case 2:  RParams.PortSettings.parity = Parity.Even; break;
            case 3:  RParams.PortSettings.parity = Parity.Mark; break;
            case 4:  RParams.PortSettings.parity = Parity.Space; break;
            default: RParams.PortSettings.parity = Parity.None; break;
        }
        // SetCombos shows RequestToSendXOnXOff at index 2, so it is saved as XOnXOff.
        switch(BL_Flow.SelectedIndex)
        {   case 1:  RParams.PortSettings.handshake = Handshake.RequestToSend; break;
            case 2:  RParams.PortSettings.handshake = Handshake.XOnXOff; break;
            default: RParams.PortSettings.handshake = Handshake.None; break;
        }
        // Setting DialogResult closes a modal dialog with OK.
        DialogResult = DialogResult.OK;
    }



    /// <summary>
    /// On page 1 this cancels the dialog. On page 2 it returns to page 1 and restores the next and
    /// cancel icons and menu texts.
    /// </summary>
    private void BI_Cancel_Click(object sender, EventArgs e)
    {   switch (page)
        {   case 1: DialogResult = DialogResult.Cancel;
                    break;
            case 2: page = 1;
                    panel1.Visible    = true;
                    panel2.Visible    = false;
                    BI_OK.image      = BIS.GetImageFromNameIfAvailable("#M_MORE");
                    BI_Cancel.image  = BIS.GetImageFromNameIfAvailable("#M_CANCEL");
                    menuItem_OK.Text     = AATools.GetTrText("_gl_Next");
                    menuItem_cancel.Text = AATools.GetTrText("_gl_Cancel");
                    BI_OK.Refresh();
                    BI_Cancel.Refresh();
                    Refresh();
                    break;
        }
    }

    // Load the boxes, given the settings
    private void SetCombos(CommPortSettings settings)
    {   // Baud rate must be in list, else use 9600
        // Selects by matching text, so a baud rate not in the list, such as 300, falls back to
        // index 3, which is 9600.
        if (BL_Baud.Items.Contains(settings.baudrate.ToString()))
            BL_Baud.Text = settings.baudrate.ToString();
        else
            BL_Baud.SelectedIndex = 3;   // Default at 9600

        // Data bits must be 7 or 8, else use the first entry
        if (BL_Data.Items.Contains(settings.databits.ToString()))
            BL_Data.Text = settings.databits.ToString();
        else
            BL_Data.SelectedIndex = 0;

        // None and OnePointFive have no entry of their own and show as two stop bits.
        switch (settings.stopbits)
        {   case StopBits.None:
            case StopBits.Two:  BL_Stop.SelectedIndex = 1; break;
            case StopBits.OnePointFive: BL_Stop.SelectedIndex = 1; break;
            default:                    BL_Stop.SelectedIndex = 0; break;
        }
        switch (settings.parity)
        {   case Parity.Odd:    BL_Parity.SelectedIndex = 1; break;
            case Parity.Even:   BL_Parity.SelectedIndex = 2; break;
            case Parity.Mark:   BL_Parity.SelectedIndex = 3; break;
            case Parity.Space:  BL_Parity.SelectedIndex = 4; break;
            default:            BL_Parity.SelectedIndex = 0; break;
        }

        // XOnXOff and RequestToSendXOnXOff share index 2.
        switch (settings.handshake)
        {   case Handshake.RequestToSend: BL_Flow.SelectedIndex = 1; break;
            case Handshake.XOnXOff:       BL_Flow.SelectedIndex = 2; break;
            case Handshake.RequestToSendXOnXOff: BL_Flow.SelectedIndex = 2; break;
            default:                      BL_Flow.SelectedIndex = 0; break;
        }

        // If BL_Port has no selection and there is no '#' entry, both values are -1 and the serial
        // lists are disabled.
        if (BL_Port.SelectedIndex == internalIndex)
        {   BL_Baud.Enabled        = false;
            BL_Data.Enabled        = false;
            BL_Stop.Enabled        = false;
            BL_Parity.Enabled      = false;
            BL_Flow.Enabled        = false;
        }
        else
        {   BL_Baud.Enabled        = true;
            BL_Data.Enabled        = true;
            BL_Stop.Enabled        = true;
            BL_Parity.Enabled      = true;
            BL_Flow.Enabled        = true;
        }
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {   if( disposing ) if (components != null) components.Dispose();
        base.Dispose( disposing );
    }







	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.components     = new System.ComponentModel.Container();
        this.panel1         = new Panel();
        this.LL_Channel     = new AALabel( this.components );
        this.BL_Channel     = new SOL_ListButton( this.components );
        this.BL_Stream      = new SOL_ListButton(this.components);
        this.LL_Stream      = new AALabel( this.components );
        this.LL_Port        = new AALabel(this.components);
        this.BL_Port        = new SOL_ListButton(this.components);
        this.LL_Title       = new AALabel( this.components );
        this.panel2         = new Panel();
        this.BL_Flow        = new SOL_ListButton(this.components);
        this.BL_Parity      = new SOL_ListButton(this.components);
        this.BL_Stop        = new SOL_ListButton(this.components);
        this.BL_Data        = new SOL_ListButton(this.components);
        this.BL_Baud        = new SOL_ListButton(this.components);
        this.LL_Flow        = new AALabel( this.components );
        this.LL_Parity      = new AALabel( this.components );
        this.LL_Stop        = new AALabel( this.components );
        this.LL_Data        = new AALabel( this.components );
        this.LL_Baud        = new AALabel( this.components );
        this.mainMenu1      = new MainMenu();
        this.menuItem_cancel= new System.Windows.Forms.MenuItem();
        this.menuItem_OK    = new System.Windows.Forms.MenuItem();
        this.BI_OK          = new SOL_O_RoundRectButtonCol();
        this.BI_Cancel      = new SOL_O_RoundRectButtonCol();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        this.panel1.Anchor           = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
        this.panel1.BackColor        = Color.FromArgb(165,165,165);
        this.panel1.Controls.Add(this.LL_Channel);
        this.panel1.Controls.Add(this.BL_Channel);
        this.panel1.Controls.Add(this.BL_Stream);
        this.panel1.Controls.Add(this.LL_Stream);
        this.panel1.Controls.Add(this.LL_Port);
        this.panel1.Controls.Add(this.BL_Port);
        this.panel1.Location         = new System.Drawing.Point(2,22);
        this.panel1.Name             = "panel1";
        this.panel1.Size             = new System.Drawing.Size(232,164);
        this.LL_Channel.ForeColor    = Color.Black;
        this.LL_Channel.Location     = new System.Drawing.Point(2,6);
        this.LL_Channel.Name         = "LL_Channel";
        this.LL_Channel.Size         = new System.Drawing.Size(220,16);
        this.LL_Channel.Text         = "Channel:";
        
        this.BL_Channel.Anchor              = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.BL_Channel.BackColor           = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
        this.BL_Channel.ContentAlign        = System.Windows.Forms.HorizontalAlignment.Center;
        this.BL_Channel.Font                = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.BL_Channel.ForeColor           = System.Drawing.Color.Black;
        this.BL_Channel.Location            = new System.Drawing.Point(52, 24);
        this.BL_Channel.Name                = "BL_Channel";
        this.BL_Channel.Sculpted            = true;
        this.BL_Channel.SculptLength        = 8;
        this.BL_Channel.Size                = new System.Drawing.Size(172, 30);
        this.BL_Channel.TabIndex            = 55;

        this.BL_Stream.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.BL_Stream.BackColor          = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
        this.BL_Stream.ContentAlign       = System.Windows.Forms.HorizontalAlignment.Center;
        this.BL_Stream.Font               = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.BL_Stream.ForeColor          = System.Drawing.Color.Black;
        this.BL_Stream.Location           = new System.Drawing.Point(52, 76);
        this.BL_Stream.Name               = "BL_Stream";
        this.BL_Stream.Sculpted           = true;
        this.BL_Stream.SculptLength       = 8;
        this.BL_Stream.Size               = new System.Drawing.Size(172, 30);
        this.BL_Stream.TabIndex           = 56;

        this.LL_Stream.ForeColor          = Color.Black;
        this.LL_Stream.Location           = new System.Drawing.Point(2,58);
        this.LL_Stream.Name               = "LL_Stream";
        this.LL_Stream.Size               = new System.Drawing.Size(220,16);
        this.LL_Stream.Text               = "Stream type:";


        this.LL_Port.Location           = new System.Drawing.Point(2,110);
        this.LL_Port.Name               = "LL_Port";
        this.LL_Port.Size               = new System.Drawing.Size(220,16);

        this.BL_Port.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.BL_Port.BackColor          = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
        this.BL_Port.Font               = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.BL_Port.Location           = new System.Drawing.Point(52, 128);
        this.BL_Port.Name               = "BL_Port";
        this.BL_Port.Size               = new System.Drawing.Size(172, 30);
        this.BL_Port.TabIndex           = 88;

        this.LL_Title.Anchor           = AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Top;
        this.LL_Title.Font             = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.LL_Title.ForeColor        = Color.Black;
        this.LL_Title.Location         = new Point(4,0);
        this.LL_Title.Name             = "LL_Title";
        this.LL_Title.Size             = new System.Drawing.Size(232,20);
        this.LL_Title.Text             = "Radio settings";
        this.LL_Title.TextAlign        = System.Drawing.ContentAlignment.TopCenter;
        this.panel2.Anchor           = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
        this.panel2.BackColor        = Color.FromArgb(165,165,165);
        this.panel2.Controls.Add(this.BL_Flow);
        this.panel2.Controls.Add(this.BL_Parity);
        this.panel2.Controls.Add(this.BL_Stop);
        this.panel2.Controls.Add(this.BL_Data);
        this.panel2.Controls.Add(this.BL_Baud);
        this.panel2.Controls.Add(this.LL_Flow);
        this.panel2.Controls.Add(this.LL_Parity);
        this.panel2.Controls.Add(this.LL_Stop);
        this.panel2.Controls.Add(this.LL_Data);
        this.panel2.Controls.Add(this.LL_Baud);
        this.panel2.Location         = new System.Drawing.Point(2,190);
        this.panel2.Name             = "panel2";
        this.panel2.Size             = new System.Drawing.Size(232,164);

        this.BL_Flow.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.BL_Flow.BackColor          = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
        this.BL_Flow.ButtonFunction     = ((System.Int32)(0));
        this.BL_Flow.ButtonID           = ((System.Int32)(-1));
        this.BL_Flow.ClickInterval      = ((System.Int16)(200));
        this.BL_Flow.ContentAlign       = System.Windows.Forms.HorizontalAlignment.Center;
        this.BL_Flow.ContentMargin      = ((System.Byte)(3));
        this.BL_Flow.Font               = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.BL_Flow.ForeColor          = System.Drawing.Color.Black;
        this.BL_Flow.imageMaskColor     = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(0)));
        this.BL_Flow.Location           = new System.Drawing.Point(111,128);
        this.BL_Flow.Name               = "BL_Flow";
        this.BL_Flow.NoSelText          = "";
        this.BL_Flow.Pushed             = false;
        this.BL_Flow.RespondGroupChange = true;
        this.BL_Flow.SculptBold         = false;
        this.BL_Flow.Sculpted           = true;
        this.BL_Flow.SculptLength       = 8;
        this.BL_Flow.SelectedIndex      = -1;
        this.BL_Flow.ShowFocus          = false;
        this.BL_Flow.Size               = new System.Drawing.Size(113,28);
        this.BL_Flow.TabIndex           = 81;
        this.BL_Flow.Tag                = "SOL_OBUTTON";
        this.BL_Flow.TextCentre         = false;
        this.BL_Parity.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.BL_Parity.BackColor          = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
        this.BL_Parity.ButtonFunction     = ((System.Int32)(0));
        this.BL_Parity.ButtonID           = ((System.Int32)(-1));
        this.BL_Parity.ClickInterval      = ((System.Int16)(200));
        this.BL_Parity.ContentAlign       = System.Windows.Forms.HorizontalAlignment.Center;
        this.BL_Parity.ContentMargin      = ((System.Byte)(3));
        this.BL_Parity.Font               = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.BL_Parity.ForeColor          = System.Drawing.Color.Black;
        this.BL_Parity.imageMaskColor     = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(0)));
        this.BL_Parity.Location           = new System.Drawing.Point(111,98);
        this.BL_Parity.Name               = "BL_Parity";
        this.BL_Parity.NoSelText          = "";
        this.BL_Parity.Pushed             = false;
        this.BL_Parity.RespondGroupChange = true;
        this.BL_Parity.SculptBold         = false;
        this.BL_Parity.Sculpted           = true;
        this.BL_Parity.SculptLength       = 8;
        this.BL_Parity.SelectedIndex      = -1;
        this.BL_Parity.ShowFocus          = false;
        this.BL_Parity.Size               = new System.Drawing.Size(113,28);
        this.BL_Parity.TabIndex           = 80;
        this.BL_Parity.Tag                = "SOL_OBUTTON";
        this.BL_Parity.TextCentre         = false;
        this.BL_Stop.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.BL_Stop.BackColor          = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
        this.BL_Stop.ButtonFunction     = ((System.Int32)(0));
        this.BL_Stop.ButtonID           = ((System.Int32)(-1));
        this.BL_Stop.ClickInterval      = ((System.Int16)(200));
        this.BL_Stop.ContentAlign       = System.Windows.Forms.HorizontalAlignment.Center;
        this.BL_Stop.ContentMargin      = ((System.Byte)(3));
        this.BL_Stop.Font               = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.BL_Stop.ForeColor          = System.Drawing.Color.Black;
        this.BL_Stop.imageMaskColor     = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(0)));
        this.BL_Stop.Location           = new System.Drawing.Point(111,68);
        this.BL_Stop.Name               = "BL_Stop";
        this.BL_Stop.NoSelText          = "";
        this.BL_Stop.Pushed             = false;
        this.BL_Stop.RespondGroupChange = true;
        this.BL_Stop.SculptBold         = false;
        this.BL_Stop.Sculpted           = true;
        this.BL_Stop.SculptLength       = 8;
        this.BL_Stop.SelectedIndex      = -1;
        this.BL_Stop.ShowFocus          = false;
        this.BL_Stop.Size               = new System.Drawing.Size(113,28);
        this.BL_Stop.TabIndex           = 79;
        this.BL_Stop.Tag                = "SOL_OBUTTON";
        this.BL_Stop.TextCentre         = false;
        this.BL_Data.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.BL_Data.BackColor          = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
        this.BL_Data.ButtonFunction     = ((System.Int32)(0));
        this.BL_Data.ButtonID           = ((System.Int32)(-1));
        this.BL_Data.ClickInterval      = ((System.Int16)(200));
        this.BL_Data.ContentAlign       = System.Windows.Forms.HorizontalAlignment.Center;
        this.BL_Data.ContentMargin      = ((System.Byte)(3));
        this.BL_Data.Font               = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.BL_Data.ForeColor          = System.Drawing.Color.Black;
        this.BL_Data.imageMaskColor     = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(0)));
        this.BL_Data.Location           = new System.Drawing.Point(111,38);
        this.BL_Data.Name               = "BL_Data";
        this.BL_Data.NoSelText          = "";
        this.BL_Data.Pushed             = false;
        this.BL_Data.RespondGroupChange = true;
        this.BL_Data.SculptBold         = false;
        this.BL_Data.Sculpted           = true;
        this.BL_Data.SculptLength       = 8;
        this.BL_Data.SelectedIndex      = -1;
        this.BL_Data.ShowFocus          = false;
        this.BL_Data.Size               = new System.Drawing.Size(113,28);
        this.BL_Data.TabIndex           = 78;
        this.BL_Data.Tag                = "SOL_OBUTTON";
        this.BL_Data.TextCentre         = false;
        this.BL_Baud.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.BL_Baud.BackColor          = System.Drawing.Color.FromArgb(((byte)(232)), ((byte)(232)), ((byte)(232)));
        this.BL_Baud.ButtonFunction     = ((System.Int32)(0));
        this.BL_Baud.ButtonID           = ((System.Int32)(-1));
        this.BL_Baud.ClickInterval      = ((System.Int16)(200));
        this.BL_Baud.ContentAlign       = System.Windows.Forms.HorizontalAlignment.Center;
        this.BL_Baud.ContentMargin      = ((System.Byte)(3));
        this.BL_Baud.Font               = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.BL_Baud.ForeColor          = System.Drawing.Color.Black;
        this.BL_Baud.imageMaskColor     = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(0)));
        this.BL_Baud.Location           = new System.Drawing.Point(111,8);
        this.BL_Baud.Name               = "BL_Baud";
        this.BL_Baud.NoSelText          = "";
        this.BL_Baud.Pushed             = false;
        this.BL_Baud.RespondGroupChange = true;
        this.BL_Baud.SculptBold         = false;
        this.BL_Baud.Sculpted           = true;
        this.BL_Baud.SculptLength       = 8;
        this.BL_Baud.SelectedIndex      = -1;
        this.BL_Baud.ShowFocus          = false;
        this.BL_Baud.Size               = new System.Drawing.Size(113,28);
        this.BL_Baud.TabIndex           = 77;
        this.BL_Baud.Tag                = "SOL_OBUTTON";
        this.BL_Baud.TextCentre         = false;
        this.LL_Flow.ForeColor        = Color.Black;
        this.LL_Flow.Location         = new System.Drawing.Point(4,131);
        this.LL_Flow.Name             = "LL_Flow";
        this.LL_Flow.Size             = new System.Drawing.Size(100,22);
        this.LL_Flow.Text             = "Flow control:";
        this.LL_Flow.TextAlign        = System.Drawing.ContentAlignment.TopRight;
        this.LL_Parity.ForeColor        = Color.Black;
        this.LL_Parity.Location         = new System.Drawing.Point(4,101);
        this.LL_Parity.Name             = "LL_Parity";
        this.LL_Parity.Size             = new System.Drawing.Size(100,22);
        this.LL_Parity.Text             = "Parity:";
        this.LL_Parity.TextAlign        = System.Drawing.ContentAlignment.TopRight;
        this.LL_Stop.ForeColor        = Color.Black;
        this.LL_Stop.Location         = new System.Drawing.Point(4,71);
        this.LL_Stop.Name             = "LL_Stop";
        this.LL_Stop.Size             = new System.Drawing.Size(100,22);
        this.LL_Stop.Text             = "Stop bits:";
        this.LL_Stop.TextAlign        = System.Drawing.ContentAlignment.TopRight;
        this.LL_Data.ForeColor        = Color.Black;
        this.LL_Data.Location         = new System.Drawing.Point(4,41);
        this.LL_Data.Name             = "LL_Data";
        this.LL_Data.Size             = new System.Drawing.Size(100,22);
        this.LL_Data.Text             = "Data bits:";
        this.LL_Data.TextAlign        = System.Drawing.ContentAlignment.TopRight;
        this.LL_Baud.ForeColor        = Color.Black;
        this.LL_Baud.Location         = new System.Drawing.Point(4,11);
        this.LL_Baud.Name             = "LL_Baud";
        this.LL_Baud.Size             = new System.Drawing.Size(100,22);
        this.LL_Baud.Text             = "Baudrate:";
        this.LL_Baud.TextAlign        = System.Drawing.ContentAlignment.TopRight;
        this.mainMenu1.MenuItems.Add(this.menuItem_cancel);
        this.mainMenu1.MenuItems.Add(this.menuItem_OK);
        this.menuItem_cancel.Text = "Cancel";
        this.menuItem_cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
        this.menuItem_OK.Text = "OK";
        this.menuItem_OK.Click += new System.EventHandler(this.BI_OK_Click);
        this.BI_OK.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.BI_OK.BackColor          = System.Drawing.Color.FromArgb(((byte)(180)), ((byte)(180)), ((byte)(180)));
        this.BI_OK.BorderColour       = System.Drawing.Color.FromArgb(((byte)(61)), ((byte)(61)), ((byte)(61)));
        this.BI_OK.ContentAlign       = System.Windows.Forms.HorizontalAlignment.Center;
        this.BI_OK.Font               = new System.Drawing.Font("Tahoma", 10F);
        this.BI_OK.ForeColor          = System.Drawing.Color.FromArgb(((byte)(61)), ((byte)(61)), ((byte)(61)));
        this.BI_OK.imageMaskColor     = System.Drawing.Color.FromArgb(((byte)(165)), ((byte)(165)), ((byte)(165)));
        this.BI_OK.Location           = new System.Drawing.Point(187,357);
        this.BI_OK.Name               = "BI_OK";
        this.BI_OK.Size               = new System.Drawing.Size(40,40);
        this.BI_OK.TabIndex           = 66;
        this.BI_OK.Click += new System.EventHandler(this.BI_OK_Click);
        this.BI_Cancel.Anchor             = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.BI_Cancel.BackColor          = System.Drawing.Color.FromArgb(((byte)(180)), ((byte)(180)), ((byte)(180)));
        this.BI_Cancel.BorderColour       = System.Drawing.Color.FromArgb(((byte)(61)), ((byte)(61)), ((byte)(61)));
        this.BI_Cancel.ContentAlign       = System.Windows.Forms.HorizontalAlignment.Center;
        this.BI_Cancel.Font               = new System.Drawing.Font("Tahoma", 10F);
        this.BI_Cancel.ForeColor          = System.Drawing.Color.FromArgb(((byte)(61)), ((byte)(61)), ((byte)(61)));
        this.BI_Cancel.imageMaskColor     = System.Drawing.Color.FromArgb(((byte)(165)), ((byte)(165)), ((byte)(165)));
        this.BI_Cancel.Location           = new System.Drawing.Point(8,357);
        this.BI_Cancel.Name               = "BI_Cancel";
        this.BI_Cancel.Size               = new System.Drawing.Size(40,40);
        this.BI_Cancel.TabIndex           = 65;
        this.BI_Cancel.Click += new System.EventHandler(this.BI_Cancel_Click);
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode       = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll          = true;
        this.BackColor           = Color.FromArgb(165,165,165);
        this.ClientSize          = new System.Drawing.Size(240,400);
        this.ControlBox          = false;
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.BI_OK);
        this.Controls.Add(this.BI_Cancel);
        this.Controls.Add(this.LL_Title);
        this.Menu                = this.mainMenu1;
        this.MinimizeBox         = false;
        this.Name                = "Form_GNSS_Radio";
        this.Text                = "Penmap";
        this.panel1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);
    }
	#endregion



    }
}
