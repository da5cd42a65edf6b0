namespace PMWDwrap
{
    /// <summary>
    /// The cloud transport of a share account. The launcher's CLOUD_* names are the same values
    /// as the transports' own names (it compares the two). The value 7 is the one the launcher
    /// tests as a literal for its "device" wording.
    /// </summary>
    public enum CloudMode
    {
        UnSet = 0,
        FTP = 1,
        WebDAV = 2,
        RAPI = 3,
        ANDROID = 4,
        BrimetoMobile = 5,
        BrimetoCloudMobile = 6,
        ccmCloudV2 = 7,
        ccmWeb = 8,

        CLOUD_FTP = FTP,
        CLOUD_WEBDAV = WebDAV,
        CLOUD_RAPI = RAPI,
        CLOUD_ANDROID = ANDROID,
    }

    /// <summary>Result codes of CloudIO.Connect (0 means connected).</summary>
    public enum CloudReturncodes
    {
        OK = 0,
        ERR_INVALIDPARAM = 1,
        ERR_CONNECTFAILED = 2,
    }

    /// <summary>Status of a Brimeto cloud work order (CloudIO.UpdateStatus); no backend of this part sets one.</summary>
    public enum BrimetoCloudStatus
    {
    }
}
