// Stand-in for Windows.Devices.Geolocation.Geocoordinate (Windows Runtime).
using System;

namespace Windows.Devices.Geolocation
{
    public sealed class Geocoordinate
    {
        internal Geocoordinate(double latitude, double longitude, double accuracy, DateTimeOffset timestamp)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.Accuracy = accuracy;
            this.Timestamp = timestamp;
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public double Accuracy { get; private set; }

        public double? Altitude
        {
            get { return null; }
        }

        public double? Heading
        {
            get { return null; }
        }

        public double? Speed
        {
            get { return null; }
        }

        public DateTimeOffset Timestamp { get; private set; }
    }
}
