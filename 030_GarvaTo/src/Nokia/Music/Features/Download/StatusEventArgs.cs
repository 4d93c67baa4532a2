/*
 * Carries a download status for status notifications; the constructor is protected, so instances
 * come only from derived types such as OfflineStatusEventArgs.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Music.Features.Download
{
    public class StatusEventArgs : EventArgs
    {
        private readonly DownloadStatus _status;

        public DownloadStatus Status
        {
            get
            {
                return _status;
            }
        }

        protected StatusEventArgs(DownloadStatus status)
        {
            _status = status;
        }
    }
}
