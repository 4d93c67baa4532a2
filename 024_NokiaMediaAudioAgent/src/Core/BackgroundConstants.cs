using System;

namespace Nokia.Media.AudioAgent.Core
{
    public static class BackgroundConstants
    {
        /// <summary>
        /// Timeout for Http requests, to ensure they always return or error in a timely manner.
        /// </summary>
        public static TimeSpan RequestTimeout { get { return TimeSpan.FromSeconds(10); } }
    }
}
