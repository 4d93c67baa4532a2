/*
 * Returns the managed id of the thread that reads the property, letting callers tell threads
 * apart.
 */
using System.Threading;

namespace Nokia.Analytics.Internal.Platform
{
    class PlatformDebugging
    {
        public static int CurrentManagedThreadId
        {
            get
            {
                return Thread.CurrentThread.ManagedThreadId;
            }
        }
    }  // class PlatformDebugging

}  // namespace Nokia.Analytics.Internal.Platform
