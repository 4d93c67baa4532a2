// Stand-in for java.util.concurrent.TimeUnit.
using System;

namespace Java.Util.Concurrent
{
    public sealed class TimeUnit : Java.Lang.Object
    {
        private readonly long _millisPerUnit;

        private TimeUnit(long millisPerUnit)
        {
            _millisPerUnit = millisPerUnit;
        }

        public static readonly TimeUnit Milliseconds = new TimeUnit(1);
        public static readonly TimeUnit Seconds = new TimeUnit(1000);
        public static readonly TimeUnit Minutes = new TimeUnit(60000);
        public static readonly TimeUnit Hours = new TimeUnit(3600000);

        public TimeSpan ToTimeSpan(long duration)
        {
            return TimeSpan.FromMilliseconds(duration * _millisPerUnit);
        }

        public long ToMillis(long duration)
        {
            return duration * _millisPerUnit;
        }
    }
}
