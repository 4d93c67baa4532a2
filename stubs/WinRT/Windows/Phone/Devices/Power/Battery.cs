// Stand-in for Windows.Phone.Devices.Power.Battery (Windows Phone 8.1): the stand-in phone's battery
// holds the charge in percent given by the WINRT_BATTERY_PERCENT environment variable (default 100).
using System;

namespace Windows.Phone.Devices.Power
{
    public sealed class Battery
    {
        /// <summary>Environment variable with the battery charge in percent.</summary>
        public const string ChargeVariable = "WINRT_BATTERY_PERCENT";

        private static readonly Battery Default = new Battery();

        private Battery()
        {
        }

        public int RemainingChargePercent
        {
            get
            {
                int percent;
                return int.TryParse(Environment.GetEnvironmentVariable(ChargeVariable), out percent) ? Math.Max(0, Math.Min(100, percent)) : 100;
            }
        }

        public static Battery GetDefault()
        {
            return Default;
        }
    }
}
