/*
 * A hand-controlled clock whose UtcNow stays fixed at construction time until it is set or
 * ToUTCNow is called.
 */
using System;

namespace Nokia.Music.Features.Utilities.Timers
{
    public sealed class TimeMachine : ITimeProvider
    {
        public static readonly TimeMachine Instance = new TimeMachine();

        private TimeSpan _offset;
        private DateTime _utcNow;

        public TimeMachine()
        {
            UtcNow = DateTime.UtcNow;
        }

        public TimeSpan Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        /// <summary>
        /// The stored Offset is kept separately and is not added to this value.
        /// </summary>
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
