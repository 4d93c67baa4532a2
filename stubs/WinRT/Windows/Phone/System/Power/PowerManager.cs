// Stand-in for Windows.Phone.System.Power.PowerManager (Windows Phone 8.1): battery saver is on when
// the WINRT_BATTERY_SAVER environment variable is "on" (default off).
namespace Windows.Phone.System.Power
{
    public static class PowerManager
    {
        /// <summary>Environment variable that turns the stand-in phone's battery saver on.</summary>
        public const string SaverVariable = "WINRT_BATTERY_SAVER";

        public static PowerSavingMode PowerSavingMode
        {
            get
            {
                string value = global::System.Environment.GetEnvironmentVariable(SaverVariable);
                return string.Equals(value, "on", global::System.StringComparison.OrdinalIgnoreCase) ? PowerSavingMode.On : PowerSavingMode.Off;
            }
        }
    }
}
