namespace GarvaTo.Features
{
    public enum AddProductOperationState
    {
        /// <summary>
        /// Zero is the default, so an unset state reads as Unspecified.
        /// </summary>
        Unspecified,
        NotConnected = 1,
        ServiceIssue = 2,
        LimitedConnectivity = 3,
        SslError = 4,
        DiskFullError = 5,
        AccessDenied = 6,
        AgeRestricted = 7,
        AlreadyDownloaded = 8
    }
}
