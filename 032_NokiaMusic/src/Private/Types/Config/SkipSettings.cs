/*
 * Describes how many track skips are allowed within a time window: parsed from JSON, ordered by
 * limit then period, and compared for change.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Config
{
    [DebuggerDisplay("Max Allowed: {MaxAllowed} Period: {SkipPeriod}")]
    public class SkipSettings : IComparable<SkipSettings>
    {
        public TimeSpan SkipPeriod { get; set; }

        public int MaxAllowed { get; set; }

        public static SkipSettings FromJToken(JToken item)
        {
            SkipSettings settings = new SkipSettings();

            // A missing token leaves both values at zero.
            if (item != null)
            {
                // Unlimited skips are stored as int.MaxValue per one-hour window.
                if (item.Value<bool>("unlimited"))
                {
                    settings.SkipPeriod = TimeSpan.FromHours(1);
                    settings.MaxAllowed = int.MaxValue;
                }
                else
                {
                    int periodInHours = item.Value<int>("periodinhours");
                    // This constructor takes days, hours, minutes and seconds, so a
                    // "periodinhours" of 24 becomes a period of one day.
                    settings.SkipPeriod = new TimeSpan(0, periodInHours, 0, 0);
                    settings.MaxAllowed = item.Value<int>("limit");
                }
            }

            return settings;
        }


        /// <summary>
        /// Orders first by MaxAllowed and only on a tie by SkipPeriod. other must not be null,
        /// because its members are read directly.
        /// </summary>
        public int CompareTo(SkipSettings other)
        {
            if (MaxAllowed == other.MaxAllowed)
            {
                return SkipPeriod.CompareTo(other.SkipPeriod);
            }
            else
            {
                return MaxAllowed.CompareTo(other.MaxAllowed);
            }
        }

        public bool HasChangedRelativeTo(SkipSettings settings)
        {
            // A null counterpart counts as changed.
            if (settings == null
              || MaxAllowed != settings.MaxAllowed
              || SkipPeriod != settings.SkipPeriod)
            {
                return true;
            }

            return false;
        }
    }
}
