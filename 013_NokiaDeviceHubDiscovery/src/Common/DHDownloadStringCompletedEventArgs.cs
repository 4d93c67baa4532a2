/*
 * Adds Result to the base wrapper for a WebClient download, and one args object feeds both layers.
 * Reading Result throws if the download failed or was cancelled, so check Error and Cancelled
 * first.
 */
using Nokia.DeviceHub.Discovery.Common;
using System.Net;

namespace Nokia.DeviceHub.Discovery.Common
{
    public class DHDownloadStringCompletedEventArgs : DHAsyncCompletedEventArgs
    {
        private DownloadStringCompletedEventArgs eventArgs;
        public DHDownloadStringCompletedEventArgs(DownloadStringCompletedEventArgs e)
            : base(e) 
        {
            eventArgs = e;
        }

        public virtual string Result
        {
            get
            {
                return eventArgs.Result;
            }
        }
    }
}
