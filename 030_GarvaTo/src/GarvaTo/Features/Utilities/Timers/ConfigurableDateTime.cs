/*
 * Static clock switch: UtcNow returns the system UTC time, or ServerTime.UtcNow when UseServerTime
 * is set.
 */
using System;

namespace GarvaTo.Features.Utilities.Timers
{
    public class ConfigurableDateTime
    {
        /// <summary>
        /// The private constructor prevents instances; only the static members are used.
        /// </summary>
        private ConfigurableDateTime()
        {

        }

        public static bool UseServerTime { get; set; }
        public static DateTime UtcNow
        {
            get
            {
                return !UseServerTime ? DateTime.UtcNow : ServerTime.UtcNow;
            }
        }
    }
}
