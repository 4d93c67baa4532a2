/*
 * Carries whether any tracked download is still running to handlers of a download-count event; the
 * flag is set once in the constructor.
 */
using System;

namespace Nokia.DeviceHub.Utils
{
    public class DownloadCountChangedEventArgs : EventArgs
    {
        public DownloadCountChangedEventArgs(bool isDownloading)
        {
            this.IsDownloading = isDownloading;
        }

        public bool IsDownloading
        {
            get;
            private set;
        }
    }
}
