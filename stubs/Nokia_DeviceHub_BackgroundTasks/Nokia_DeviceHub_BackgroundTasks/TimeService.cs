// Stand-in for the background tasks component's clock (local time; DEVICEHUB_NOW=HH:mm fixes it) and its parser
// of "HH:mm;HH:mm" night mode ranges (a bad part reads as 00:00).
using System;

namespace Nokia_DeviceHub_BackgroundTasks
{
    public sealed class TimeService : ITimeService
    {
        public ITime Now()
        {
            var fixedNow = Environment.GetEnvironmentVariable("DEVICEHUB_NOW");
            if (!string.IsNullOrEmpty(fixedNow))
            {
                return Parse(fixedNow);
            }
            var now = DateTime.Now;
            return new DHTime((uint)now.Hour, (uint)now.Minute);
        }

        public INightMode GetNightModeFromString(string range)
        {
            var parts = (range ?? string.Empty).Split(';');
            var mode = new NightMode(this);
            mode.StartTime = Parse(parts.Length > 0 ? parts[0] : string.Empty);
            mode.EndTime = Parse(parts.Length > 1 ? parts[1] : string.Empty);
            return mode;
        }

        private static ITime Parse(string text)
        {
            var hm = text.Split(':');
            uint h, m;
            if (hm.Length == 2 && uint.TryParse(hm[0], out h) && uint.TryParse(hm[1], out m) && h < 24 && m < 60)
            {
                return new DHTime(h, m);
            }
            return new DHTime(0, 0);
        }
    }
}
