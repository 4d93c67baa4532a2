/*
 * Blocks the calling thread for the given milliseconds by waiting on an event that is never set;
 * -1 waits forever.
 */
using System.Net.NetworkInformation;
using System.Threading;

namespace Nokia.Analytics.Internal.Platform
{
    class PlatformThread
    {
        public static void Sleep(int millisecondsTimeout)
        {
            ManualResetEvent manualResetEvent = new ManualResetEvent(false);
            manualResetEvent.WaitOne(millisecondsTimeout);
        }
    }
}
