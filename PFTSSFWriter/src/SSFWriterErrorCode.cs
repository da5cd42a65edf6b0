/*
 * Defines the named integer result codes for the writer's operations, with zero meaning success
 * and each failure having its own value.
 */
namespace PFTSSFWriter
{
    using System.Security;

    /// <summary>
    /// Members are sorted by name, not value; together they use each integer from 0 through 22
    /// once, so a new code needs an unused number.
    /// </summary>
    public enum SSFWriterErrorCode
    {
        pfSSFWriterAntennaMeasurementMethodNotSupported = 0x16,
        pfSSFWriterAntennaNotSupported = 0x15,
        pfSSFWriterAlreadyAttached = 0x10,
        pfSSFWriterCancelFeatureFailed = 11,
        pfSSFWriterEndFeatureFailed = 10,
        pfSSFWriterEndSSFFileFailed = 6,
        pfSSFWriterFailed = 1,
        pfSSFWriterFeatureAlreadyStarted = 7,
        pfSSFWriterFeatureNotEnded = 14,
        pfSSFWriterFeatureNotStarted = 8,
        pfSSFWriterFileAlreadyExists = 4,
        pfSSFWriterFileAlreadyStarted = 3,
        pfSSFWriterFileNotStarted = 2,
        pfSSFWriterFileTooOld = 0x11,
        pfSSFWriterInvalidAntennaFile = 20,
        pfSSFWriterMissingAntennaFile = 0x13,
        pfSSFWriterNotAttached = 15,
        pfSSFWriterNotCarrierCapable = 0x12,
        pfSSFWriterStartFeatureFailed = 9,
        pfSSFWriterStartSSFFileFailed = 5,
        /// <summary>
        /// Zero is the enum default, so an unset code reads as success.
        /// </summary>
        pfSSFWriterSuccess = 0,
        pfSSFWriterWriteFileFailed = 12,
        pfSSFWriterWriteGPSPacketFailed = 13
    }
}
