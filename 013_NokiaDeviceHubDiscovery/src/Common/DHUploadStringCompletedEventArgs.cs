/*
 * Adds Result to the base wrapper for a WebClient upload. As with downloads, Result throws after
 * an error or a cancellation.
 */
using System.Net;

namespace Nokia.DeviceHub.Discovery.Common
{
    public class DHUploadStringCompletedEventArgs : DHAsyncCompletedEventArgs
    {
        private UploadStringCompletedEventArgs eventArgs;
        public DHUploadStringCompletedEventArgs(UploadStringCompletedEventArgs e)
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
