using System;
using System.Collections.Generic;

namespace penmapcore.net
{
    /// <summary>
    /// General event data: a flag, a number and a text, with a second flag some senders set.
    /// </summary>
    public class MultiPurposeEventArgs : EventArgs
    {
        public bool a_bool;
        public bool b_bool;
        public int an_int;
        public string a_string;

        public MultiPurposeEventArgs(bool a_bool, int an_int)
        {
            this.a_bool = a_bool;
            this.an_int = an_int;
        }

        public MultiPurposeEventArgs(bool a_bool, int an_int, string a_string)
            : this(a_bool, an_int)
        {
            this.a_string = a_string;
        }
    }

    public class GeneralSignalEventArgs : EventArgs
    {
        public GeneralSignal Signal;

        public GeneralSignalEventArgs(GeneralSignal signal)
        {
            Signal = signal;
        }
    }

    /// <summary>
    /// A signal with an object whose type depends on the signal.
    /// </summary>
    public class GeneralSignalPlusEventArgs : EventArgs
    {
        public GeneralSignalPlus Signal;
        public object data;

        public GeneralSignalPlusEventArgs(GeneralSignalPlus signal, object data)
        {
            Signal = signal;
            this.data = data;
        }
    }

    /// <summary>
    /// Guidance to a stake-out target: offsets east (xoff), north (yoff) and in level (zoff, NaN
    /// when unknown), along the line (inout) and across it (leftright), bearing (az) and distance.
    /// </summary>
    public class StakeoutEventArgs : EventArgs
    {
        public StakeOutEventMode eventmode;
        public bool IsGPS;
        public double xoff;
        public double yoff;
        public double zoff = double.NaN;
        public double inout;
        public double leftright;
        public double az;
        public double dist;
        public bool go_east;
        public bool go_north;
        public bool go_up;
        public bool goOut;
        public bool ChainOffValid;

        public override string ToString()
        {
            return eventmode + " x " + xoff + " y " + yoff + " z " + zoff + " inout " + inout + " leftright " + leftright + " az " + az + " dist " + dist;
        }
    }

    /// <summary>
    /// The user's answer to a stake-out or verification check, of a GNSS point (node) or a total
    /// station point (tsnode at tsnodecoord), with the check's results.
    /// </summary>
    public class StakeoutAcceptEventArgs : EventArgs
    {
        public bool accept;
        public bool IsGps;
        public gpsnode node;
        public totstnnode tsnode;
        public coord tsnodecoord;
        public stakeoutoptype OpType;
        public verifyacceptmode veracceptmode;
        public bool wasaveraged;
        public bool h_ok;
        public bool v_ok;
        public bool usevert;
        public double h_err;
        public double v_err;
        public string unitsuffix = "";

        public StakeoutAcceptEventArgs(bool accept, gpsnode node, stakeoutoptype optype, verifyacceptmode mode)
        {
            this.accept = accept;
            this.node = node;
            IsGps = true;
            OpType = optype;
            veracceptmode = mode;
        }

        public StakeoutAcceptEventArgs(bool accept, totstnnode tsnode, coord tsnodecoord, stakeoutoptype optype, verifyacceptmode mode)
        {
            this.accept = accept;
            this.tsnode = tsnode;
            this.tsnodecoord = tsnodecoord;
            IsGps = false;
            OpType = optype;
            veracceptmode = mode;
        }
    }

    /// <summary>
    /// Asks the main window to open the GIS attribute editor, for a running code (esc) or for a
    /// table row.
    /// </summary>
    public class GISpresentEventArgs : EventArgs
    {
        public escode esc;
        public bool isreadonly;
        public List<nameobj> backfields;
        public string pickedtable;
        public int i_row = -1;
        public List<int> gfxlist = new List<int>();
        public bool automatic_close;
        public bool partspage;
        public bool dataonly;
        public escodefeature FeatureType;
        public bool preexist;
        public corecontrol client;
    }

    /// <summary>
    /// The user's answer to a hidden-point check, with the check's results.
    /// </summary>
    public class HiddenPointAcceptEventArgs : EventArgs
    {
        public bool accept;
        public HiddenPointMode OpType;
        public bool p1p2_ok;
        public bool p2p3_ok;
        public double p1p2_err;
        public double p2p3_err;
        public double limit;
        public string unitsuffix = "";

        public HiddenPointAcceptEventArgs(bool accept, HiddenPointMode optype)
        {
            this.accept = accept;
            OpType = optype;
        }
    }

    public class WalkAcceptEventArgs : EventArgs
    {
        public bool accept;
        public bool RetainRightAngles;
        public double x_err;
        public double y_err;
        public double tot_err;

        public WalkAcceptEventArgs(bool accept, bool retainRightAngles)
        {
            this.accept = accept;
            RetainRightAngles = retainRightAngles;
        }
    }

    /// <summary>
    /// A modal button set for the main bar. An empty buts restores restoremode's bar; CANCEL in
    /// latchme latches no button; settomode None keeps the mode the bar derives from restoremode.
    /// </summary>
    public class MainModalEventArgs : EventArgs
    {
        public List<M_buttonbarfunc> buts = new List<M_buttonbarfunc>();
        public M_buttonbarfunc latchme = M_buttonbarfunc.CANCEL;
        public MainButtonMode restoremode = MainButtonMode.Main;
        public MainButtonMode settomode = MainButtonMode.None;
        public bool ForceTopMode;
        public TopButtonMode topbutmode;
        public int RequestID;
        public bool topstripaction;
        public string message = "";
    }

    /// <summary>
    /// Enables or disables main-bar buttons by function, after all of them if clearfirst.
    /// </summary>
    public class MainModalEnableArgs : EventArgs
    {
        public List<M_buttonbarfunc> buts;
        public bool enable;
        public bool clearfirst;

        public MainModalEnableArgs(List<M_buttonbarfunc> buts, bool enable, bool clearfirst)
        {
            this.buts = buts;
            this.enable = enable;
            this.clearfirst = clearfirst;
        }
    }

    /// <summary>
    /// Asks for NTRIP settings; the answer goes back through desthandler.
    /// </summary>
    public class WantNTRIPstreamEventArgs : EventArgs
    {
        public GPS_CorrCombined_params parameters;
        public GPS_Bearer_params bearer = new GPS_Bearer_params();
        public EventHandler<WantNTRIPstreamEventArgs> desthandler;
    }

    /// <summary>
    /// Asks for radio settings: the ports ('#' marks an internal one), the channel range and their
    /// frequencies; the answer goes back through desthandler.
    /// </summary>
    public class WantRADIOchannelstreamEventArgs : EventArgs
    {
        public GPS_CorrCombined_params parameters;
        public List<string> portlist = new List<string>();
        public int channelmin;
        public int channelmax;
        public List<string> frqlist;
        public bool simplelist;
        public EventHandler<WantRADIOchannelstreamEventArgs> desthandler;
    }

    public class WantGSMParameterEventArgs : EventArgs
    {
        public GPS_CorrCombined_params parameters;
        public List<string> portlistID;
        public List<string> portlistLabel;
        public bool supportsMobileAtController;
        public EventHandler<WantGSMParameterEventArgs> desthandler;
    }

    public class WantSBASParameterEventArgs : EventArgs
    {
        public GPS_CorrCombined_params parameters;
        public EventHandler<WantSBASParameterEventArgs> desthandler;
    }

    /// <summary>
    /// Asks for RTX settings; subscription is DateTime.MinValue when unknown.
    /// </summary>
    public class WantRTXParameterEventArgs : EventArgs
    {
        public GPS_CorrCombined_params parameters;
        public DateTime subscription = DateTime.MinValue;
        public EventHandler<WantRTXParameterEventArgs> desthandler;
    }

    public class BaseStartEventArgs : EventArgs
    {
        public bool valid;
        /// <summary>The base station's WGS84 position: degrees and ellipsoidal height (m).</summary>
        public double lat, lon, height;

        public BaseStartEventArgs(bool valid)
        {
            this.valid = valid;
        }
    }

    /// <summary>
    /// The button chosen in the home warning: 1 and 2 go home (ending the code or not), 3 stays.
    /// </summary>
    public class HomeWarn_EventArgs : EventArgs
    {
        public int Choice;

        public HomeWarn_EventArgs(int choice)
        {
            Choice = choice;
        }
    }

    /// <summary>
    /// A tilt reading: inclinations along and across the line of sight in radians, and a status.
    /// </summary>
    public class TSBubbleEventArgs : EventArgs
    {
        public double InclinationLength;
        public double InclinationCross;
        public int Status;
    }

    public class GISsensorEventArgs : EventArgs
    {
        public gissensortype thetype;
        public double val;
        public buttgisinfo displaytextbuttoninfo;
    }

    public class GISdiameterEventArgs : EventArgs
    {
        public string val;
        public buttgisinfo displaytextbuttoninfo;
    }

    public class GPSAntennaChangeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Latches or releases the main-bar button of a function.
    /// </summary>
    public class ButtonLatch
    {
        public M_buttonbarfunc buttonFunction;
        public bool latched;

        public ButtonLatch(M_buttonbarfunc buttonFunction, bool latched)
        {
            this.buttonFunction = buttonFunction;
            this.latched = latched;
        }
    }

    /// <summary>
    /// Extends graphic gi from its node ni; endnode tells whether ni is its last node.
    /// </summary>
    public class EscodeExtend
    {
        public int gi;
        public int ni;
        public bool endnode;

        public EscodeExtend(int gi, int ni, bool endnode)
        {
            this.gi = gi;
            this.ni = ni;
            this.endnode = endnode;
        }
    }
}
