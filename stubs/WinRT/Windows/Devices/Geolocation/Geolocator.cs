// Stand-in for Windows.Devices.Geolocation.Geolocator (Windows Runtime): the stand-in device stands at
// the "latitude,longitude" given by the WINRT_LOCATION environment variable (default 51.5074,-0.1278);
// WINRT_LOCATION=off answers as a device whose location is switched off (access denied).
using System;
using System.Globalization;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Devices.Geolocation
{
    public sealed class Geolocator
    {
        /// <summary>Environment variable with the stand-in device's position.</summary>
        public const string LocationVariable = "WINRT_LOCATION";

        public PositionAccuracy DesiredAccuracy { get; set; }

        public IAsyncOperation<Geoposition> GetGeopositionAsync(TimeSpan maximumAge, TimeSpan timeout)
        {
            return AsyncInfo.Run(token => Task.FromResult(Locate()));
        }

        private Geoposition Locate()
        {
            string value = (Environment.GetEnvironmentVariable(LocationVariable) ?? string.Empty).Trim();
            if (string.Equals(value, "off", StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("Access to the location is denied.") { HResult = unchecked((int)0x80070005) };
            }

            double latitude = 51.5074, longitude = -0.1278;
            var parts = value.Split(',');
            if (parts.Length == 2)
            {
                latitude = double.Parse(parts[0], CultureInfo.InvariantCulture);
                longitude = double.Parse(parts[1], CultureInfo.InvariantCulture);
            }

            double accuracy = this.DesiredAccuracy == PositionAccuracy.High ? 10 : 100;
            return new Geoposition(new Geocoordinate(latitude, longitude, accuracy, DateTimeOffset.Now));
        }
    }
}
