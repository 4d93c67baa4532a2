/*
 * Time provider whose UtcNow is a settable stored value rather than the live clock. It starts at
 * the construction time, and ToUTCNow resets it to the current time; Offset is stored but not
 * added to UtcNow.
 */
using System;

namespace GarvaTo.Features.Utilities.Timers
{
    /// <summary>
    /// Mutable time provider to fast forward or rewind to specific times.
    /// </summary>
    public sealed class TimeMachine : ITimeProvider
    {
        /// <summary>
        /// One shared instance that callers can pass to ServerTime.Calibrate and then move by
        /// setting UtcNow.
        /// </summary>
        public static readonly TimeMachine Instance = new TimeMachine();

        public TimeMachine()
        {
            UtcNow = DateTime.UtcNow;
        }

        private TimeSpan _offset;
        private DateTime _utcNow;

        public TimeSpan Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public DateTime UtcNow
        {
            get { return _utcNow; }
            set { _utcNow = value; }
        }

        public void ToUTCNow()
        {
            UtcNow = DateTime.UtcNow;
        }
    }
}
