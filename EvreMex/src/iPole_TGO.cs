/*
 * Describes an unmanaged logging-status record for marshaling, laid out in field order with 8-byte
 * packing, plus a three-value flow-control enum.
 */
using System;
using System.Runtime.InteropServices;


namespace EvreMex
{
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct GPSDataLoggingInfo
    {
        public Double GPSTime;

        /// <summary>
        /// Marshaled as exactly 16 inline bytes, so its size and position fix the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public SByte[] SessionName;
        public Int32 NameLength;

        /// <summary>
        /// Marshaled as 64 inline bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public SByte[] CurrentFile;
        public Int32 FileLength;

        public UInt32 StartLoggingGPSTime;
        public UInt32 LoggingTime;
        public UInt32 LoggingTimeSV4;
        public UInt32 LoggingTimeSV5;
        public UInt32 LoggingTimeSV6;

        public Int32 TimeToGo;
        public Int32 StaticEpochs;

        /// <summary>
        /// Pack = 8 lets this 64-bit field sit on an 8-byte boundary, so padding may precede it.
        /// </summary>
        public UInt64 FreeMem;

        public PP_SurveyMode SurveyMode;
        public PP_SurveyType SurveyType;

        public PP_SessionState Session;
        public PP_DynamicState Dynamics;

        public Int32 LoggingActive;
    }

    public enum GPSFlowCtrl
    {
        /// <summary>
        /// Values are implicit: 0, 1, 2.
        /// </summary>
        GPSFLOW_None,
        GPSFLOW_XOnXOff,
        GPSFLOW_CTSRTS,
    };

}
