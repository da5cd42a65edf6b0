/*
 * Lets the user pick an instrument's connection from one combo list built in sections. Any managed
 * connections come first, with their ids kept in ids at the same index. Then come the serial ports
 * found, a saved port that is not among them, and finally a Bluetooth entry. serialstart marks
 * where the serial section begins and btindex where Bluetooth sits; the closing handler uses both
 * to tell which kind of item was picked. new_settings starts as a copy of the current settings,
 * and on OK only its Bluetooth flag and, for a serial port, its baud rate change.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// Picks the connection of an instrument: a serial port with its speed, Bluetooth, or (given
    /// lists of ids and labels) one of the managed connections. After OK: new_settings,
    /// newportindex (the index in the list shown), portnameback (the port or label chosen) and
    /// portidback (the managed connection's id, "BT" for Bluetooth, "" for a serial port).
    /// </summary>
    public class form_commsform : AAForm
    {
        ComboBox CB_Port = new ComboBox();
        ComboBox CB_Baud = new ComboBox();
        /// <summary>
        /// Ids of the managed connections, index-matched with the first serialstart items of
        /// CB_Port.
        /// </summary>
        ArrayList ids = new ArrayList();
        /// <summary>
        /// Index of the first serial port item; 0 when there are no managed connections.
        /// </summary>
        int serialstart = 0;
        /// <summary>
        /// Index of the Bluetooth item; -1 while none has been added.
        /// </summary>
        int btindex = -1;

        public comparams new_settings = new comparams();
        public int newportindex = -1;
        public string portnameback = "";
        public string portidback = "";

        /// <summary>
        /// Serial ports and Bluetooth, starting at the current settings and port.
        /// </summary>
        public form_commsform(intaface iface, comparams current, string portname, string title, string label, commsform_mode mode)
        {
            new_settings.CopyFrom(current);
            Build(title, label);
            AddSerialAndBT(portname, current.bluetooth);
        }

        /// <summary>
        /// The managed connections (ids and labels pair up by index); with
        /// managedFixedSerialAndBT the serial ports and Bluetooth as well.
        /// </summary>
        public form_commsform(intaface iface, GPS_GSM_params current, string title, ArrayList idlist, ArrayList labellist, commsform_mode mode)
        {
            new_settings.CopyFrom(current.COMpar);
            Build(title, AATools.GetTrText("_gl_Port", "Port"));
            // Stops at the shorter of the two lists, so an id without a label, or a label without
            // an id, is dropped.
            for (int i = 0; i < idlist.Count && i < labellist.Count; i++)
            {
                ids.Add((string)idlist[i]);
                CB_Port.Items.Add((string)labellist[i]);
                // Selects the managed connection whose id equals the current port name.
                if ((string)idlist[i] == current.COMpar.name) CB_Port.SelectedIndex = i;
            }
            serialstart = CB_Port.Items.Count;
            if (mode == commsform_mode.managedFixedSerialAndBT)
            {
                AddSerialAndBT(current.PortName, current.COMpar.bluetooth);
            }
            // When nothing matched, the first item is selected, so OK returns a choice whenever
            // the list has items.
            if (CB_Port.SelectedIndex < 0 && CB_Port.Items.Count > 0) CB_Port.SelectedIndex = 0;
        }

        void Build(string title, string label)
        {
            dlgparts.MakeDialog(this, "form_commsform", title, Point.Empty);
            Label LL_Port = new Label();
            LL_Port.Bounds = new Rectangle(8, 8, 80, 24);
            LL_Port.Text = label;
            CB_Port.Bounds = new Rectangle(92, 8, 160, 24);
            CB_Port.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_Port.SelectedIndexChanged += new EventHandler(CB_Port_SelectedIndexChanged);
            Label LL_Baud = new Label();
            LL_Baud.Name = "LL_Baud";
            LL_Baud.Bounds = new Rectangle(8, 38, 80, 24);
            LL_Baud.Text = AATools.GetTrText("_gl_Baud", "Baud");
            CB_Baud.Bounds = new Rectangle(92, 38, 160, 24);
            CB_Baud.DropDownStyle = ComboBoxStyle.DropDownList;
            // Enum.GetValues yields the values sorted by their numeric value. The same order is
            // used to fill the list, to select the current rate and, on closing, to map the index
            // back, so the three stay matched. Leading underscores are trimmed, so _9600 shows as
            // "9600".
            foreach (baudratemodes b in Enum.GetValues(typeof(baudratemodes)))
            {
                CB_Baud.Items.Add(b.ToString().TrimStart('_'));
            }
            // A rate that is not a defined member gives -1, and then no rate is selected.
            CB_Baud.SelectedIndex = Array.IndexOf(Enum.GetValues(typeof(baudratemodes)), new_settings.baud);
            Controls.AddRange(new Control[] { LL_Port, CB_Port, LL_Baud, CB_Baud });
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 70, 260) + 8);
            FormClosing += new FormClosingEventHandler(form_commsform_FormClosing);
        }

        void AddSerialAndBT(string portname, bool bluetooth)
        {
            foreach (string p in SerialLink.PortNames())
            {
                CB_Port.Items.Add(p);
            }
            // A saved serial port missing from the ports found is listed anyway, so the current
            // choice can still be shown. IndexOf below serialstart means the name is absent, or
            // present only as a managed label. Example: a saved "COM7" that PortNames does not
            // report.
            if (portname != null && portname != "" && !bluetooth && CB_Port.Items.IndexOf(portname) < serialstart)
            {
                CB_Port.Items.Add(portname);
            }
            btindex = CB_Port.Items.Add("Bluetooth");
            // Bluetooth wins over the saved port name when the current settings say Bluetooth.
            if (bluetooth)
            {
                CB_Port.SelectedIndex = btindex;
            }
            else if (portname != null && CB_Port.Items.IndexOf(portname) >= 0)
            {
                CB_Port.SelectedIndex = CB_Port.Items.IndexOf(portname);
            }
        }

        void CB_Port_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The baud rate applies only to a serial port, so it is disabled for managed
            // connections and for Bluetooth.
            CB_Baud.Enabled = CB_Port.SelectedIndex >= serialstart && CB_Port.SelectedIndex != btindex;
        }

        void form_commsform_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK) return;
            newportindex = CB_Port.SelectedIndex;
            portnameback = (newportindex < 0) ? "" : (string)CB_Port.Items[newportindex];
            // The picked index falls in one of three ranges: below serialstart it is a managed
            // connection, btindex is Bluetooth, and anything else is a serial port. With no pick,
            // the outputs stay empty.
            if (newportindex < 0)
            {
                portidback = "";
            }
            else if (newportindex < serialstart)
            {
                portidback = (string)ids[newportindex];
                new_settings.bluetooth = false;
            }
            else if (newportindex == btindex)
            {
                portidback = "BT";
                new_settings.bluetooth = true;
            }
            else
            {
                portidback = "";
                new_settings.bluetooth = false;
                // Only a serial port takes its baud from the list; all other settings stay as
                // copied from the current ones.
                new_settings.baud = (baudratemodes)Enum.GetValues(typeof(baudratemodes)).GetValue(CB_Baud.SelectedIndex);
            }
        }
    }
}
