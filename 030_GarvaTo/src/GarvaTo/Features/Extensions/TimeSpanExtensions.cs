/*
 * Formats a duration as translated hours and minutes text, using the singular template when a
 * count is exactly 1.
 */
using GarvaTo.Strings;
using System;

namespace GarvaTo.Features.Extensions;

public static class TimeSpanExtensions
{
    public static string ToLongFormatString(this TimeSpan currentValue)
    {
        // MaxValue and MinValue are shown as zero minutes.
        var currentValueForOutput = currentValue == TimeSpan.MaxValue || currentValue == TimeSpan.MinValue
            ? TimeSpan.Zero : currentValue;
        var hoursText = currentValueForOutput.Hours == 1 ? Translation.C_TimeHourSingular : Translation.C_TimeHourPlural;
        var minutesText = currentValueForOutput.Minutes == 1 ? Translation.C_TimeMinutesSingular : Translation.C_TimeMinutesPlural;
        // Hours and Minutes are components, so days and seconds are dropped: 1 day 2 h 5 min
        // prints 2 hours and 5 minutes.
        if (currentValueForOutput.Hours > 0)
        {
            return string.Format(hoursText, currentValueForOutput.Hours) + " " +
                   string.Format(minutesText, currentValueForOutput.Minutes);
        }

        return string.Format(minutesText, currentValueForOutput.Minutes);
    }
}
