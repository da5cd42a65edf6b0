/*
 * Plain settings holders for instrument ports, GNSS correction sources and device and caster
 * information, each made of public fields with defaults. The classes with CopyFrom copy field by
 * field, and nested holders are copied through their own CopyFrom, so the target keeps its own
 * nested objects and shares none with the source. comparams turns its enum settings into numbers
 * and text through the enum member names, and BrimetoPrecisionSDKparams formats itself by
 * connection kind. DeviceInfo, CasterRecord and SourceTable only hold data and have no methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;

namespace penmapcore.net
{
    /// <summary>
    /// Serial or Bluetooth settings of an instrument port, held as the setting enums the settings
    /// file stores (baudratemodes _115200 is 115200 baud, stopbitmodes _1 one stop bit).
    /// </summary>
    public class comparams
    {
        public enum paramsMode
        {
            managed,
            external,
        }

        public bool bluetooth;
        public baudratemodes baud = baudratemodes._9600;
        public databitmodes data = databitmodes.bit8;
        public paritymodes parity = paritymodes.none;
        public stopbitmodes stop = stopbitmodes._1;
        public handshakemodes flow = handshakemodes.none;
        public string name = "";
        public string address = "";
        public int channel;
        public paramsMode Mode = paramsMode.managed;

        public comparams()
        {
        }

        /// <summary>
        /// Sets the line settings only; name, address, channel and Mode keep their defaults.
        /// </summary>
        public comparams(bool bluetooth, baudratemodes baud, paritymodes parity, databitmodes data, stopbitmodes stop, handshakemodes flow)
        {
            this.bluetooth = bluetooth;
            this.baud = baud;
            this.parity = parity;
            this.data = data;
            this.stop = stop;
            this.flow = flow;
        }

        /// <summary>
        /// Every field is a value, an enum or a string, so after the copy the two objects share
        /// nothing that can change.
        /// </summary>
        public void CopyFrom(comparams c)
        {
            bluetooth = c.bluetooth;
            baud = c.baud;
            data = c.data;
            parity = c.parity;
            stop = c.stop;
            flow = c.flow;
            name = c.name;
            address = c.address;
            channel = c.channel;
            Mode = c.Mode;
        }

        public int BaudRate
        {
            // Derived from the member name: "_115200" loses its leading underscore and parses as
            // 115200. This works only for names made of underscores and digits; any other name
            // throws FormatException.
            get { return int.Parse(baud.ToString().TrimStart('_'), CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// "Bluetooth name", or the line settings as "115200 8N1".
        /// </summary>
        public override string ToString()
        {
            // For Bluetooth only the name is shown; the line settings are left out.
            if (bluetooth) return "Bluetooth " + name;
            // Drops the first three characters of the data-bits name, so bit8 gives "8".
            string bits = data.ToString().Substring(3);
            // Takes the first letter of the parity name in upper case: none gives "N".
            string par = parity.ToString().Substring(0, 1).ToUpperInvariant();
            // Removes the leading underscore and turns any inner underscore into a dot: "_1" gives
            // "1", and a name "_1_5" would give "1.5".
            string stp = stop.ToString().TrimStart('_').Replace('_', '.');
            // With _115200, bit8, none and _1 the result is "115200 8N1", the same in every
            // culture.
            return BaudRate.ToString(CultureInfo.InvariantCulture) + " " + bits + par + stp;
        }
    }

    /// <summary>
    /// Connection of a receiver or total station through the vendor SDK. Port -1 is none.
    /// </summary>
    public class BrimetoPrecisionSDKparams
    {
        public TrmConnectionType Connection = TrmConnectionType.GnssRover;
        /// <summary>
        /// -1 means no COM port, and ToString then shows only the connection kind.
        /// </summary>
        public int Port = -1;
        public int Channel;
        public int NetworkID;
        public string Host = "";
        public int PortIP;
        public string BTName = "";
        public string BTAdress = "";

        public BrimetoPrecisionSDKparams()
        {
        }

        /// <summary>
        /// Copy constructor: every field is taken from p through CopyFrom.
        /// </summary>
        public BrimetoPrecisionSDKparams(BrimetoPrecisionSDKparams p)
        {
            CopyFrom(p);
        }

        public void CopyFrom(BrimetoPrecisionSDKparams p)
        {
            Connection = p.Connection;
            Port = p.Port;
            Channel = p.Channel;
            NetworkID = p.NetworkID;
            Host = p.Host;
            PortIP = p.PortIP;
            BTName = p.BTName;
            BTAdress = p.BTAdress;
        }

        public override string ToString()
        {
            switch (Connection)
            {
                case TrmConnectionType.TCP:
                case TrmConnectionType.UDP:
                    // Network kinds show host and port: TCP with Host "caster" and PortIP 2101
                    // gives "TCP caster:2101".
                    return Connection + " " + Host + ":" + PortIP.ToString(CultureInfo.InvariantCulture);
                case TrmConnectionType.Bluetooth:
                case TrmConnectionType.BluetoothClient:
                case TrmConnectionType.BluetoothServer:
                    // Bluetooth kinds show the device name, not its address.
                    return Connection + " " + BTName;
                default:
                    // Other kinds add the COM port: Port 3 gives "GnssRover COM3", Port -1 gives
                    // just "GnssRover".
                    return (Port < 0) ? Connection.ToString() : Connection + " COM" + Port.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Settings of a serial port by name.
    /// </summary>
    public class CommPortSettings
    {
        /// <summary>
        /// The port is chosen by name; it is empty until set.
        /// </summary>
        public string port = "";
        public int baudrate = 9600;
        public int databits = 8;
        public StopBits stopbits = StopBits.One;
        public Parity parity = Parity.None;
        public Handshake handshake = Handshake.None;

        /// <summary>
        /// All six fields are values, enums or a string, so nothing is shared afterwards.
        /// </summary>
        public void CopyFrom(CommPortSettings s)
        {
            port = s.port;
            baudrate = s.baudrate;
            databits = s.databits;
            stopbits = s.stopbits;
            parity = s.parity;
            handshake = s.handshake;
        }
    }

    /// <summary>
    /// Parameters of one kind of serial instrument.
    /// </summary>
    public class instparameters
    {
        public string name = "";
        public bool rangefinder;
        /// <summary>
        /// Defaults to 9600 baud, 8 data bits, one stop bit and no parity, the same as
        /// CommPortSettings.
        /// </summary>
        public int baud = 9600;
        public int data_bits = 8;
        public StopBits stop_bits = StopBits.One;
        public Parity parity = Parity.None;
    }

    /// <summary>
    /// GSM modem corrections: the call to dial and the modem's port.
    /// </summary>
    public class GPS_GSM_params
    {
        public string Number = "";
        public string PIN = "";
        public string Init1 = "";
        public string Init2 = "";
        public string Dial = "";
        public string Hangup = "";
        public string PortName = "";
        public bool SendNMEA;
        public bool UseInternal;
        /// <summary>
        /// Made once per instance; CopyFrom copies into it rather than replacing it.
        /// </summary>
        public comparams COMpar = new comparams();

        public GPS_GSM_params()
        {
        }

        /// <summary>
        /// Copy constructor through CopyFrom, which also copies the nested comparams.
        /// </summary>
        public GPS_GSM_params(GPS_GSM_params g)
        {
            CopyFrom(g);
        }

        public void CopyFrom(GPS_GSM_params g)
        {
            Number = g.Number;
            PIN = g.PIN;
            Init1 = g.Init1;
            Init2 = g.Init2;
            Dial = g.Dial;
            Hangup = g.Hangup;
            PortName = g.PortName;
            SendNMEA = g.SendNMEA;
            UseInternal = g.UseInternal;
            // Copies into this object's own comparams, so a later change to g.COMpar does not
            // reach this one.
            COMpar.CopyFrom(g.COMpar);
        }
    }

    /// <summary>
    /// Radio corrections: channel, stream format and the radio's port.
    /// </summary>
    public class GPS_Radio_params
    {
        /// <summary>
        /// Starts on channel 1 with a CMR stream.
        /// </summary>
        public int channel = 1;
        public streamtype stream = streamtype.CMR;
        public CommPortSettings PortSettings = new CommPortSettings();
        public bool UseInternal;

        public void CopyFrom(GPS_Radio_params r)
        {
            channel = r.channel;
            stream = r.stream;
            // Copied into this object's own port settings, which stay separate from r's.
            PortSettings.CopyFrom(r.PortSettings);
            UseInternal = r.UseInternal;
        }
    }

    /// <summary>
    /// NTRIP corrections: the caster, its mount point and the account.
    /// </summary>
    public class GPS_NTRIP_params
    {
        public string Caster = "";
        /// <summary>
        /// The port is kept as text, with "2101" as the default.
        /// </summary>
        public string Port = "2101";
        public string MountPoint = "";
        public string User = "";
        public string Password = "";
        public bool UseInternal;

        public void CopyFrom(GPS_NTRIP_params n)
        {
            Caster = n.Caster;
            Port = n.Port;
            MountPoint = n.MountPoint;
            User = n.User;
            Password = n.Password;
            UseInternal = n.UseInternal;
        }
    }

    /// <summary>
    /// The data link an NTRIP stream comes over: the receiver's own modem (UseInternal) or the
    /// controller's connection.
    /// </summary>
    public class GPS_Bearer_params
    {
        public bool UseInternal;

        public void CopyFrom(GPS_Bearer_params b)
        {
            UseInternal = b.UseInternal;
        }
    }

    public class GPS_RTX_params
    {
        public bool UseInternal;

        public void CopyFrom(GPS_RTX_params r)
        {
            UseInternal = r.UseInternal;
        }
    }

    /// <summary>
    /// A named correction service: its mode and the settings of every kind.
    /// </summary>
    public class GPS_CorrCombined_params
    {
        public string Name;
        public gpscorrmode mode;
        public bool UseInternal;
        public GPS_NTRIP_params NTRIP = new GPS_NTRIP_params();
        public GPS_Radio_params RADIO = new GPS_Radio_params();
        public GPS_GSM_params GSM = new GPS_GSM_params();
        public GPS_RTX_params RTX = new GPS_RTX_params();

        /// <summary>
        /// The name and mode come from the constructor; every nested holder is created fresh and
        /// empty for each instance.
        /// </summary>
        public GPS_CorrCombined_params(string name, gpscorrmode mode)
        {
            Name = name;
            this.mode = mode;
        }

        /// <summary>
        /// Top-level fields are assigned, and the four nested holders are copied into this object's
        /// own, so later changes to p's NTRIP, RADIO, GSM or RTX do not reach it.
        /// </summary>
        public void CopyFrom(GPS_CorrCombined_params p)
        {
            Name = p.Name;
            mode = p.mode;
            UseInternal = p.UseInternal;
            NTRIP.CopyFrom(p.NTRIP);
            RADIO.CopyFrom(p.RADIO);
            GSM.CopyFrom(p.GSM);
            RTX.CopyFrom(p.RTX);
        }
    }

    /// <summary>
    /// What a receiver or total station reports about itself.
    /// </summary>
    public class DeviceInfo
    {
        public class Subscription
        {
            public string Name = "";
            /// <summary>
            /// Both dates are DateTime.MinValue until they are set.
            /// </summary>
            public DateTime DateStart;
            public DateTime DateEnd;
        }

        public class GNSSinfo
        {
            public string AntennaName = "";
            /// <summary>Metres.</summary>
            public double BottomOfAntennaMount;
        }

        public string Manufacturer = "";
        public string DeviceName = "";
        public string Firmware = "";
        public string Serial = "";
        public string Expire = "";
        public string Service = "";
        /// <summary>
        /// Starts as an empty list, and GNSS as an empty GNSSinfo, so callers can add entries
        /// without checking for null.
        /// </summary>
        public List<Subscription> Subscriptions = new List<Subscription>();
        public GNSSinfo GNSS = new GNSSinfo();
    }

    /// <summary>
    /// One NTRIP caster of the caster list.
    /// </summary>
    public class CasterRecord
    {
        public string CountryCode = "";
        public string CasterName = "";
        public string Operator = "";
        public string DomainIP = "";
        public string PortNumber = "";
        /// <summary>
        /// The coordinates, ports and addresses of a record are kept as text, unlike
        /// SourceTable.NTRIPCaster, which holds its coordinates as doubles.
        /// </summary>
        public string LatNorth = "";
        public string LonEast = "";
        public string FallbackDomainIP = "";
        public string FallbackPortNumber = "";
        public bool UsesGGA;
    }

    /// <summary>
    /// An NTRIP source table: its casters (CAS lines) and data streams (STR lines).
    /// </summary>
    public class SourceTable
    {
        public class HostAddress
        {
            public string Address = "";
            public string Port = "";
        }

        public class NTRIPCaster
        {
            public string Identifier = "";
            public string Country = "";
            public string Operator = "";
            public double Latitude;
            public double Longitude;
            /// <summary>
            /// A bool here, while NTRIPDataStream.NMEA is an int.
            /// </summary>
            public bool NMEA;
            /// <summary>
            /// Each caster has its own main and fallback HostAddress, both starting with empty
            /// strings.
            /// </summary>
            public HostAddress Host = new HostAddress();
            public HostAddress FallbackHost = new HostAddress();
        }

        public class NTRIPDataStream
        {
            public string MountPoint = "";
            public string NetWork = "";
            public string Country = "";
            public string Generator = "";
            public double Latitude;
            public double Longitude;
            public int NMEA;
        }

        /// <summary>
        /// Both lists start empty, ready for the CAS and STR entries.
        /// </summary>
        public List<NTRIPCaster> Casters = new List<NTRIPCaster>();
        public List<NTRIPDataStream> DataStreams = new List<NTRIPDataStream>();
    }
}
