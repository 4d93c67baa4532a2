namespace Nokia.Service.Media.Types.Account
{
    using System;

    /// <summary>
    /// Extension methods for <see cref="DownloadUsageType"/>.
    /// </summary>
    public static class DownloadUsageTypeExtensions
    {
        /// <summary>
        /// Gets the download usage string.
        /// </summary>
        /// <param name="downloadUsageType">The download usage type.</param>
        /// <returns>Returns a string representation of download usage type</returns>
        public static string ToDownloadUsageString(this DownloadUsageType downloadUsageType)
        {
            // These strings go to the server as the usage type, so they must match its spelling
            // exactly, including case.
            switch (downloadUsageType)
            {
                case DownloadUsageType.Alc:
                    return "permanentDownload";
                case DownloadUsageType.Cwm:
                    return "unlimitedmusic";
                default:
                    // Any new DownloadUsageType value needs a case here, or this throws at run
                    // time.
                    throw new InvalidOperationException("Unknown DownloadUsageType: " + downloadUsageType);
            }
        }
    }
}
