namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    using System;

    public static class DownloadExtensions
    {
        /// <summary>
        /// Throws if download object can not cast to IChangeDownload. If this occurs the processor attempting
        /// to change the download sends a multi part class when expecting a singular part or sends a raw download
        /// rather than a managed one.
        /// </summary>
        internal static IChangeDownload ToChangeableDownload(this IDownload download)
        {
            // This is a cast, not a copy, so changes made through the result affect the same
            // object.
            var changeDownload = download as IChangeDownload;
            if (changeDownload == null)
            {
                throw new InvalidOperationException("Could not upcast to changeable download");
            }
            return changeDownload;
        }

        internal static DownloadCompletionType ToCompletionType(this IDownload download)
        {
            // A multi-part download completes into offline radio, and any other download completes
            // into My Music.
            return download.IsMultiPartDownload ? DownloadCompletionType.InOfflineRadio : DownloadCompletionType.InMyMusic;
        }
    }
}
