/*
 * Exposes screen capture, taskbar control, color stepping, device contexts and device information
 * through one public class. Most members pass straight to TRIK_capture, TRIK_Unmanaged or
 * CommonColor. The rest call native functions through TRIK_Unmanaged and turn the results into
 * strings, byte arrays, battery readings or window messages. The platform, OEM and device ID
 * queries throw when the native call fails, while the battery methods fall back to zero.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using System.Drawing;
using System.Windows.Forms;

namespace GalsaNor
{
    public class Tools
    {
        #region Capture

        public void Snapshot(string filename, Graphics gx, Rectangle rect)
        {
            TRIK_capture.Snapshot(filename, gx, rect);
        }
        public Bitmap ControlSnapshot(Graphics gx, Rectangle rect)
        {
            return TRIK_capture.ControlSnapshot(gx, rect);
        }
        public void Snapshot(string fileName, Rectangle rect)
        {
            TRIK_capture.Snapshot(fileName, rect);
        }
        /// <summary>
        /// These are action codes for SystemParametersInfo4Strings; each asks for a string written
        /// into the caller's StringBuilder.
        /// </summary>
        public enum SystemParametersInfoActions : uint
        {
            SPI_GETPLATFORMTYPE = 0x0101
                ,

            SPI_GETOEMINFO = 0x0102,
        }
        public Bitmap ScreenCapture(string filename, IntPtr hWnd, Rectangle rect)
        {
            return TRIK_capture.ScreenCapture(filename, hWnd, rect);
        }
        public Bitmap ScreenCapturePNG(string filename, IntPtr hWnd, Rectangle rect)
        {
            return TRIK_capture.ScreenCapturePNG(filename, hWnd, rect);
        }
        public Bitmap ScreenAreaCapture(IntPtr hWnd, Rectangle rect)
        {
            return TRIK_capture.ScreenAreaCapture(hWnd, rect);
        }
        #endregion
        #region Environment

        public void EnableTaskBar(bool enable)
        {
            TRIK_Unmanaged.EnableTaskBar(enable);
        }
        public void HideTaskbar(bool hideit)
        {
            TRIK_Unmanaged.HideTaskbar(hideit);
        }
        /// <summary>
        /// Unlike the other forwarding members this one is static, so it needs no Tools instance.
        /// </summary>
        public static void MinimizeApplication(IntPtr AppHWnd)
        {
            TRIK_Unmanaged.MinimizeApp(AppHWnd);
        }
        #endregion
        #region Colors

        public Color Lighten(Color cc, int percent)
        {
            return CommonColor.Lighten(cc, percent);
        }
        public Color Darken(Color cc, int percent)
        {
            return CommonColor.Darken(cc, percent);
        }
        public Color GetStepToWhite(Color c, int position, int steps)
        {
            return CommonColor.GetStepToWhite(c, position, steps);
        }
        public Color GetStepToBlack(Color c, int position, int steps)
        {
            return CommonColor.GetStepToBlack(c, position, steps);
        }
        public Color GetStepToHalf(Color c, int position, int steps)
        {
            return CommonColor.GetStepToHalf(c, position, steps);
        }
        #endregion 

        /// <summary>
        /// Each handle returned must come back through ReleaseControlDC. TRIK_capture keeps the
        /// control's Graphics keyed by the handle until then, and releasing a handle it does not
        /// know does nothing.
        /// </summary>
        public IntPtr GetControlDC(Control c)
        {
            return TRIK_capture.GetControlDC(c);
        }
        public void ReleaseControlDC(Control c, IntPtr hDC)
        {
            TRIK_capture.ReleaseControlDC(c, hDC);
        }
        /// <summary>
        /// Returns a fixed text that does not depend on the instance.
        /// </summary>
        public override string ToString()
        {
            return "GalsaNor Copyright Dana Whitlow 2008";
        }
        public static string GetPlatformType()
        {
            // The buffer's capacity of 50 is passed as uiParam; a zero result from the native call
            // throws.
            StringBuilder pPlatformType = new StringBuilder(50);
            if (TRIK_Unmanaged.SystemParametersInfo4Strings((uint)SystemParametersInfoActions.SPI_GETPLATFORMTYPE
                , (uint)pPlatformType.Capacity, pPlatformType, 0) == 0)
            {
                throw new Exception("Error getting platform type.");
            }
            return pPlatformType.ToString();

        }
        public static string GetOEMinfo()
        {
            // Follows the same pattern as GetPlatformType, with a buffer of capacity 128.
            StringBuilder pPlatformType = new StringBuilder(128);
            if (TRIK_Unmanaged.SystemParametersInfo4Strings((uint)SystemParametersInfoActions.SPI_GETOEMINFO
                , (uint)pPlatformType.Capacity, pPlatformType, 0) == 0)
            {
                throw new Exception("Error getting OEM info.");
            }
            return pPlatformType.ToString();

        }
        public static byte[] GetDeviceID(String AppString)
        {
            // Each char is cast to a byte, keeping only its low 8 bits: "AB" becomes 0x41, 0x42,
            // and a char above U+00FF loses its high byte. A null AppString throws at .Length.
            byte[] appByteArray = new byte[AppString.Length];
            int counter;
            for (counter = 0; counter < AppString.Length; counter++)
            {
                appByteArray[counter] = (byte)AppString[counter];
            }
            int lenAppData = appByteArray.Length;
            // The 20-byte buffer and its length limit what the native call may write; the length
            // written comes back through the out parameter but is not returned.
            byte[] deviceID = new byte[20];
            uint lenDeviceID = 20;
            // The third argument asks for version 1 of the device ID. A failed call (for example
            // an application string under 8 characters) gives no ID.
            if (TRIK_Unmanaged.GetDeviceUniqueID(appByteArray, lenAppData, 1, deviceID, out lenDeviceID) != 0)
            {
                // Any nonzero result counts as failure, because the call reports success as zero.
                throw new Exception("Error getting device ID.");
            }
            return deviceID;
        }

        public int GetBatteryPercent()
        {
            TRIK_Unmanaged.SYSTEM_POWER_STATUS_EX2 sps = new TRIK_Unmanaged.SYSTEM_POWER_STATUS_EX2();
            // Marshal.SizeOf(sps) gives the native call the struct size to fill, and a result
            // above zero means success. On failure this returns 0, the same value as an empty
            // battery.
            if (TRIK_Unmanaged.GetSystemPowerStatusEx2(ref sps, System.Runtime.InteropServices.Marshal.SizeOf(sps), true) > 0)
            {
                return (sps.BatteryLifePercent);
            }
            return 0;
        }
        public bool GetBatteryInfo( out int percent, out double voltage)
        {
            TRIK_Unmanaged.SYSTEM_POWER_STATUS_EX2 sps = new TRIK_Unmanaged.SYSTEM_POWER_STATUS_EX2();
            if (TRIK_Unmanaged.GetSystemPowerStatusEx2(ref sps, System.Runtime.InteropServices.Marshal.SizeOf(sps), true) > 0)
            {
                percent=sps.BatteryLifePercent;
                uint volts = sps.BatteryVoltage;
                // BatteryVoltage is in millivolts, so 3700 becomes 3.7 volts.
                voltage = ((double)volts) / 1000.0;
                return true;
            }
            // Both out values must be set on every path, so a failure sets them to zero and
            // returns false.
            percent = 0;
            voltage = 0;
            return false;
        }
        public void SendBM_Click(IntPtr handle)
        {
            // BM_CLICK
            TRIK_Unmanaged.SendMessage(handle, 0x00F5, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// Sends a stylus press and release at (XX,YY) straight to the control's own message handling,
        /// as SendMessage does on the device (the desktop's coredll carries no window messages).
        /// </summary>
        public void SendMouseDownUp(IntPtr handle, int XX, int YY)
        {
            // YY goes into the high 16 bits and XX into the low 16: XX 10 and YY 20 give
            // 0x0014000A. XX is masked so that a negative value cannot spill into the YY bits.
            IntPtr point = (IntPtr)((YY << 16) | (XX & 0xFFFF));
            // Control.FromHandle returns null for a handle that is not a managed control, and this
            // line then throws.
            IWindowTarget target = Control.FromHandle(handle).WindowTarget;
            // WM_LBUTTONDOWN, with MK_LBUTTON as the system's own press carries it
            Message msg = Message.Create(handle, 0x0201, (IntPtr)1, point);
            // The press is delivered before the release, both through the target's OnMessage, so
            // the control sees a whole click.
            target.OnMessage(ref msg);
            // WM_LBUTTONUP
            msg = Message.Create(handle, 0x0202, IntPtr.Zero, point);
            target.OnMessage(ref msg);
        }

     }
}
