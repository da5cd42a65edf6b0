/*
 * Declares the Windows CE native calls from coredll.dll and aygshell.dll that the library uses,
 * with the structs, enums and constants they exchange, and wraps a few of them in small managed
 * helpers. The taskbar helpers look the taskbar up by window class on each call, then change
 * whether it is enabled and visible. The battery helper has the native call fill a power-status
 * object and reads one byte from it. Tools reaches most of these members, so each parameter type
 * and struct layout must keep matching its native signature.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;

namespace GalsaNor
{
    internal static class TRIK_Unmanaged
    {
        #region Native methods
        // ShowWindow command values
        private const int SW_HIDE = 0;
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOWNOACTIVATE = 4;
        private const int SW_SHOW = 5;
        private const int SW_MINIMIZE = 6;
        private const int SW_SHOWMINNOACTIVE = 7;
        private const int SW_SHOWNA = 8;
        private const int SW_RESTORE = 9;
        private const int SW_SHOWDEFAULT = 10;
        private const int SW_FORCEMINIMIZE = 11;

        /// <summary>
        /// Sequential layout keeps the four bytes in declared order, so AlphaBlend receives them
        /// packed as one blend descriptor passed by value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct BlendFunction
        {
            internal byte BlendOp;
            internal byte BlendFlags;
            internal byte SourceConstantAlpha;
            internal byte AlphaFormat;
        }

        [DllImport("coredll.dll")]
        internal static extern int AlphaBlend(IntPtr hdcDest, int xDest, int yDest,
           int cxDest, int cyDest, IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc,
           BlendFunction blendFunction);

        [DllImport("coredll.dll")]
        internal static extern IntPtr FindWindow(String className, String windowName);

        [DllImport("coredll.dll")]
        internal static extern bool EnableWindow(IntPtr hWnd, bool enabled);

        [DllImport("coredll.dll")]
        internal static extern bool ShowWindow(IntPtr hWnd, int cmdShow);

        /// <summary>
        /// Both byte arrays are marshaled in and out. GetDeviceID passes the application string's
        /// bytes and a 20-byte output buffer, and gets the written length back through the last
        /// parameter.
        /// </summary>
        [DllImport("coredll.dll")]
        internal static extern int GetDeviceUniqueID([In, Out]byte[] appdata,
           int cbApplictionData, int dwDeviceIDVersion, [In, Out]byte[] deviceIDOuput, out uint pcbDeviceIDOutput);

        /// <summary>
        /// This binds to the wide-character entry point with Unicode marshaling, so the
        /// StringBuilder is filled as UTF-16 text; callers pass its capacity as uiParam.
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint = "SystemParametersInfoW",
          CharSet = CharSet.Unicode)]
        internal static extern int SystemParametersInfo4Strings(
                uint uiAction, uint uiParam, StringBuilder pvParam, uint fWinIni);

        [DllImport("coredll.dll")]
        internal static extern IntPtr GetCapture();
        [DllImport("coredll.dll")]
        internal static extern IntPtr SetCapture(IntPtr hWnd);
        [DllImport("coredll.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);


        /// <summary>
        /// SetLastError lets a caller read the native error code through Marshal.GetLastWin32Error
        /// after a false result.
        /// </summary>
        [DllImport("aygshell.dll", SetLastError = true)]
        internal static extern bool SHFullScreen(IntPtr hwnd, int state);
        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern IntPtr MoveWindow(IntPtr hwnd, int x, int y, int w, int l, int repaint);


        [DllImport("coredll.dll")]
        private static extern Boolean GetSystemPowerStatusEx([In, Out] SYSTEM_POWER_STATUS_EX pStatus, bool fUpdate); 
        /// <summary>
        /// The enum is byte-sized, so SYSTEM_POWER_STATUS_EX2 can type its first field with it
        /// without changing the struct's layout.
        /// </summary>
        public enum ACLineStatus : byte 
        { AC_LINE_OFFLINE = 0, AC_LINE_ONLINE = 1, AC_LINE_BACKUP_POWER = 2, AC_LINE_UNKNOWN = 3 }
        public enum BatteryFlag : byte
        {
            BATTERY_FLAG_HIGH = 0,
            BATTERY_FLAG_LOW = 1,
            BATTERY_FLAG_CRITICAL = 2,
            BATTERY_FLAG_CHARGING = 3,
            BATTERY_FLAG_NO_BATTERY = 4,
            BATTERY_FLAG_UNKNOWN = 5
        }
        /// <summary>
        /// A class, so passing it by value ([In, Out]) marshals a pointer to the structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class SYSTEM_POWER_STATUS_EX
        {
            public byte ACLineStatus;
            public byte BatteryFlag;
            public byte BatteryLifePercent;
            public byte Reserved1;
            public UInt32 BatteryLifeTime;
            public UInt32 BatteryFullLifeTime;
            public byte Reserved2;
            public byte BackupBatteryFlag;
            public byte BackupBatteryLifePercent;
            public byte Reserved3;
        }
        /// <summary>
        /// This struct is passed by ref together with Marshal.SizeOf of it as the length, so field
        /// order and sizes must match the native struct. The Tools battery methods treat a result
        /// above zero as success and read BatteryLifePercent and BatteryVoltage.
        /// </summary>
        public struct SYSTEM_POWER_STATUS_EX2 {
          public ACLineStatus ACLineStatus;
          public byte BatteryFlag;
          public byte BatteryLifePercent;
          public byte Reserved1;
          public UInt32 BatteryLifeTime;
          public UInt32 BatteryFullLifeTime;
          public byte Reserved2;
          public byte BackupBatteryFlag;
          public byte BackupBatteryLifePercent;
          public byte Reserved3;
          public UInt32 BackupBatteryLifeTime;
          public UInt32 BackupBatteryFullLifeTime;
          public UInt32 BatteryVoltage;
          public UInt32 BatteryCurrent;
          public UInt32 BatteryAverageCurrent;
          public UInt32 BatteryAverageInterval;
          public UInt32 BatterymAHourConsumed;
          public UInt32 BatteryTemperature;
          public UInt32 BackupBatteryVoltage;
          public byte BatteryChemistry; 
        }
        // p/invoke declaration
        [DllImport("coredll.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public static extern int GetSystemPowerStatusEx2(
            // Refer to updated SYSTEM_POWER_STATUS_EX2 structure
            // NOTE: Type of first parameter is "ref" not "In"
            ref SYSTEM_POWER_STATUS_EX2 pSystemPowerStatusEx2,

            [In, MarshalAs(UnmanagedType.U4)]
            int dwLen,
            [In, MarshalAs(UnmanagedType.Bool)]
            bool fUpdate);
        #endregion
        #region Some Managed Methods

        /// <summary>
        /// Disabling the taskbar window stops its input but leaves it visible; HideTaskbar also
        /// changes its visibility.
        /// </summary>
        internal static void EnableTaskBar(bool enable)
        {
            IntPtr taskBarHandle = FindWindow("HHTaskBar", string.Empty);
            EnableWindow(taskBarHandle, enable);
        }
        

        /// <summary>
        /// The taskbar is looked up again on every call, so no handle is kept between hiding and
        /// showing. True disables and then hides it; false enables it and then shows it normally.
        /// </summary>
        internal static void HideTaskbar(bool hideit)
        {
            IntPtr taskBarHandle = FindWindow("HHTaskBar", string.Empty);
            if (hideit == true)
            {
                EnableWindow(taskBarHandle, false);
                ShowWindow(taskBarHandle, SW_HIDE);
            }
            else
            {
                EnableWindow(taskBarHandle, true);
                ShowWindow(taskBarHandle, SW_SHOWNORMAL);
            }
        }
        internal static void MinimizeApp(IntPtr AppHWnd)
        {
            ShowWindow(AppHWnd,SW_MINIMIZE);
        }
        /// <summary>
        /// Reads the main battery percent from the older EX structure. The success result of the
        /// call is not checked.
        /// </summary>
        public static byte GetBatteryLeftPercentage()
        {

            // A new object is made on each call, so no earlier reading carries over. Passing
            // fUpdate as true asks for current data rather than cached values.
            SYSTEM_POWER_STATUS_EX ps = new SYSTEM_POWER_STATUS_EX();
            GetSystemPowerStatusEx(ps, true); 
            return ps.BatteryLifePercent;

        } 
        #endregion

    }
}
