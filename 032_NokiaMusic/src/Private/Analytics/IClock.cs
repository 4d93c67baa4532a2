/*
 * Supplies the current UTC time behind an interface so it can be substituted.
 */
using System;

namespace Nokia.Music.Private.Analytics
{
    public interface IClock
    {
        DateTime GetCurrentDateTimeUtc();
    }
}
