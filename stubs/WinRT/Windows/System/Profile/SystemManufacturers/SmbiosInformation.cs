// Stand-in for Windows.System.Profile.SystemManufacturers.SmbiosInformation (Windows Runtime): the
// stand-in machine's firmware reports no serial number, unless WINRT_SERIAL_NUMBER gives the one this
// machine stands for.
namespace Windows.System.Profile.SystemManufacturers
{
    public static class SmbiosInformation
    {
        /// <summary>Environment variable with the serial number the firmware reports (unset: none).</summary>
        public const string SerialNumberVariable = "WINRT_SERIAL_NUMBER";

        public static string SerialNumber
        {
            get { return global::System.Environment.GetEnvironmentVariable(SerialNumberVariable) ?? string.Empty; }
        }
    }
}
