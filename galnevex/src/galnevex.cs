/*
 * Declares enums that name the modes and choices passed around the program, plus a static class
 * holding one shared string-to-int lookup table.
 */
namespace galnevex {
 #region Header

    #region Using directives    

    using System.Windows.Forms;
    using System.Collections.Generic;
    using PMControlsCS;
    using Microsoft.WindowsCE.Forms;
    using Microsoft.Win32;
    using FolderDlg;
    using penmapcore.net;

    #endregion

    #endregion
    
    #region Enums
    /// <summary>
    /// unset is value 0, so a field of this type that is never assigned reads as unset.
    /// </summary>
    public enum HtDisplayMode { unset, ts, gps };
    public enum InstSetupfunc { none, totstnsettings, totstnresec, totstntraverse, gnsssettings, gnssbasesetup, spare, depthsensorsettings, totstnknown, transformation };
    public enum TSmethodfunc { none, measuremode, opmode, laser, stop, settings, autolock, control, special, settingstop, search , joystick, newpoints, findpoints, joystext };
    public enum GNSSfunc { none, position, skyplot, connectto, calibration, settings, stop, rtkstat, PDAwirelessmanager, mode, bubble, bubbleclose, rtxinit, backToSnap };
    /// <summary>
    /// Values follow declaration order: before is 0, within is 1, after is 2.
    /// </summary>
    public enum TrikSortResult { before, within, after };
    public enum CodePickerMode { addCode, alterCode };
    public enum TransientKillSource { general, zoom };


        #endregion

}

internal class StringSwitchTables {
    /// <summary>
    /// Not initialised here, so it stays null until some code assigns a dictionary; reading from it
    /// before then throws NullReferenceException.
    /// </summary>
    internal static System.Collections.Generic.Dictionary<string, int> StringIndex;
}
