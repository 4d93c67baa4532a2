/*
 * Static access to a swappable time provider, with an offset that aligns local time with server
 * time.
 */
using Nokia.Music.Features.Utilities.Logging;
using System;

namespace Nokia.Music.Features.Utilities.Timers
{
    public static class ServerTime
    {
        private static ITimeProvider _timeContext = new DefaultTimeProvider();

        public static TimeSpan Offset
        {
            get { return _timeContext.Offset; }
            set { _timeContext.Offset = value; }
        }

        public static DateTime UtcNow
        {
            get { return _timeContext.UtcNow; }
        }

        public static void Calibrate(DateTime serverTimeUtc)
        {
            Logger.Info("ServerTime.Calibrate", "+++ set dateTime to {0}", serverTimeUtc);
            
            // get offset
            Offset = serverTimeUtc.Subtract(DateTime.UtcNow);
        }

        public static void Calibrate(ITimeProvider newTimeContext)
        {
            if (newTimeContext == null)
            {
                throw new ArgumentNullException("newTimeContext");
            }

            // The new provider's own Offset is used from then on, and the earlier offset is not
            // copied over.
            _timeContext = newTimeContext;
        }

        public static void Reset()
        {
            _timeContext = new DefaultTimeProvider();
            // The offset is cleared on the freshly created provider, after it has been swapped in.
            Offset = TimeSpan.Zero;
        }
    }
}
