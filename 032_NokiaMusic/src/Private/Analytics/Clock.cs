/*
 * Returns the current UTC time from DateTime.UtcNow behind the IClock interface.
 */
using System;

namespace Nokia.Music.Private.Analytics
{
    public class Clock : IClock
    {
        public DateTime GetCurrentDateTimeUtc()
        {
            return DateTime.UtcNow;
        }
    }
}
