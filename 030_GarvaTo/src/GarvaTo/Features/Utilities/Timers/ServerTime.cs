/*
 * Keeps a process-wide clock offset from server time. Calibrate with a DateTime stores the
 * difference between server and local time, and UtcNow reads the current provider. Calibrate with
 * a provider swaps in another source such as TimeMachine, and Reset restores the default provider
 * with a zero offset.
 */
using System;

namespace GarvaTo.Features.Utilities.Timers
{
    public static class ServerTime
    {
        public static TimeSpan Offset
        {
            get { return _timeContext.Offset; }
            set { _timeContext.Offset = value; }
        }

        public static DateTime UtcNow { get { return _timeContext.UtcNow; } }
        public static void Calibrate(DateTime serverTimeUtc)
        {
            // For example, a server time of 12:00:05 against a local time of 12:00:00 gives an
            // offset of +5 seconds.
            Offset = serverTimeUtc.Subtract(DateTime.UtcNow);
        }

        public static void Calibrate(ITimeProvider newTimeContext)
        {
            if (newTimeContext == null) throw new ArgumentNullException("newTimeContext");
            _timeContext = newTimeContext;
        }

        public static void Reset()
        {
            _timeContext = new DefaultTimeProvider();
            Offset = TimeSpan.Zero;
        }

        private static ITimeProvider _timeContext = new DefaultTimeProvider();
    }
}
