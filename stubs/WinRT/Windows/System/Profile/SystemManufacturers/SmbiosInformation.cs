// Stand-in for Windows.System.Profile.SystemManufacturers.SmbiosInformation (Windows Runtime): the
// stand-in machine's firmware reports no serial number.
namespace Windows.System.Profile.SystemManufacturers
{
    public static class SmbiosInformation
    {
        public static string SerialNumber
        {
            get { return string.Empty; }
        }
    }
}
