/*
 * Event arguments that carry one DownloadStatus. The constructor is protected, so only derived
 * classes create them.
 */
using System;

namespace GarvaTo.Features.Download
{
    public class StatusEventArgs : EventArgs
    {
        private readonly DownloadStatus _status;

        public DownloadStatus Status
        {
            get { return _status; }
        }

        protected StatusEventArgs(DownloadStatus status)
        {
            _status = status;
        }
    }
}
