/*
 * Turns a last-seen timestamp into a localized relative-time phrase, using the coarsest unit that
 * applies: a full date after a year, a month-and-day date after five days, then a count or
 * singular form of days, hours or minutes. Each case has a plain form and a location form, chosen
 * by lastCoordinatePresent.
 */
namespace Nokia.DeviceHub
{
    using System;
    using Nokia.DeviceHub.L10n.Resx;
    using Nokia.DeviceHub.Models.AccessWrappers;

    public class L10nStringBuilder
    {
        /// <summary>
        /// Build and return Localized string depending on time elapsed.
        /// </summary>
        /// <param name="lastSeen">Current time to Last seen time</param>
        /// <param name="lastCoordinatePresent">Is last cordinate present</param>
        /// <returns>Localized string to be displayed</returns>
        public string BuildLastSeenInfoText(DateTime lastSeen, bool lastCoordinatePresent)
        {
            // DateTime subtraction ignores Kind, so lastSeen is compared as a UTC value. A
            // lastSeen in the future gives a negative span that fails every test below and returns
            // the single-minute text.
            TimeSpan timeSpan = DateTime.UtcNow.Subtract(lastSeen);

            if (timeSpan.Days >= 365)
            {
                // Day number, full month name and four-digit year.
                string dayFormat = "d MMMM yyyy";
                if (!lastCoordinatePresent)
                {
                    return lastSeen.ToString(dayFormat);
                }

                // Passing the string "{0}" as an argument puts a literal {0} into the returned
                // text.
                return string.Format(AppResources.NLNokiaDeviceHubLastSeenDMYLocationText, lastSeen.ToString(dayFormat), "{0}");
            }
            
            if (timeSpan.Days >= 5)
            {
                // "m" is the current culture's standard month/day pattern, so no year is shown.
                string dayFormat = "m";
                if (!lastCoordinatePresent)
                {
                    return lastSeen.ToString(dayFormat);
                }

                return string.Format(AppResources.NLNokiaDeviceHubLastSeenDMLocationText, lastSeen.ToString(dayFormat), "{0}");
            }

            if (timeSpan.Days >= 2)
            {
                if (!lastCoordinatePresent)
                {
                    return string.Format(AppResources.NLNokiaDeviceHubLastSeenDaysText, timeSpan.Days);
                }

                return string.Format(AppResources.NLNokiaDeviceHubLastSeenDaysLocationText, timeSpan.Days, "{0}");
            }

            if (timeSpan.Days == 1)
            {
                if (!lastCoordinatePresent)
                {
                    return AppResources.NLNokiaDeviceHubLastSeenDayText;
                }

                return AppResources.NLNokiaDeviceHubLastSeenDayLocationText;
            }

            // Hours and Minutes are parts of the span, not totals, so these tests depend on the
            // Days checks above having already handled every span of a day or more; e.g. 3 h 5 min
            // gives Hours 3 and the hours text with 3.
            if (timeSpan.Hours >= 2)
            {
                if (!lastCoordinatePresent)
                {
                    return string.Format(AppResources.NLNokiaDeviceHubLastSeenHoursText, timeSpan.Hours);
                }

                return string.Format(AppResources.NLNokiaDeviceHubLastSeenHoursLocationText, timeSpan.Hours, "{0}");
            }

            if (timeSpan.Hours == 1)
            {
                if (!lastCoordinatePresent)
                {
                    return AppResources.NLNokiaDeviceHubLastSeenHourText;
                }

                return AppResources.NLNokiaDeviceHubLastSeenHourLocationText;
            }

            if (timeSpan.Minutes >= 2)
            {
                if (!lastCoordinatePresent)
                {
                    return string.Format(AppResources.NLNokiaDeviceHubLastSeenMinutesText, timeSpan.Minutes);
                }

                return string.Format(AppResources.NLNokiaDeviceHubLastSeenMinutesLocationText, timeSpan.Minutes, "{0}");
            }

            // Reached for spans under two minutes, including zero.
            if (!lastCoordinatePresent)
            {
                return AppResources.NLNokiaDeviceHubLastSeenMinuteText;
            }

            return AppResources.NLNokiaDeviceHubLastSeenMinuteLocationText;
        }
    }
}
