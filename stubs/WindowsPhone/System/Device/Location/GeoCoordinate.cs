// Stand-in for System.Device.Location.GeoCoordinate (Windows Phone): a latitude/longitude pair.
using System;
using System.Globalization;

namespace System.Device.Location
{
    public class GeoCoordinate : IEquatable<GeoCoordinate>
    {
        public static readonly GeoCoordinate Unknown = new GeoCoordinate();

        public GeoCoordinate()
        {
            Latitude = double.NaN;
            Longitude = double.NaN;
        }

        public GeoCoordinate(double latitude, double longitude)
        {
            if (latitude < -90 || latitude > 90) throw new ArgumentOutOfRangeException("latitude");
            if (longitude < -180 || longitude > 180) throw new ArgumentOutOfRangeException("longitude");
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public bool IsUnknown { get { return double.IsNaN(Latitude) || double.IsNaN(Longitude); } }

        /// <summary>Great-circle distance in meters.</summary>
        public double GetDistanceTo(GeoCoordinate other)
        {
            const double R = 6376500.0;
            double d1 = Latitude * Math.PI / 180, d2 = other.Latitude * Math.PI / 180;
            double dl = (other.Longitude - Longitude) * Math.PI / 180, dp = d2 - d1;
            double a = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(d1) * Math.Cos(d2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
            return R * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        public bool Equals(GeoCoordinate other)
        {
            return !ReferenceEquals(other, null) && Latitude.Equals(other.Latitude) && Longitude.Equals(other.Longitude);
        }

        public override bool Equals(object obj) { return Equals(obj as GeoCoordinate); }

        public override int GetHashCode() { return Latitude.GetHashCode() ^ Longitude.GetHashCode(); }

        public static bool operator ==(GeoCoordinate left, GeoCoordinate right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(GeoCoordinate left, GeoCoordinate right) { return !(left == right); }

        public override string ToString()
        {
            return IsUnknown ? "Unknown" : Latitude.ToString(CultureInfo.InvariantCulture) + ", " + Longitude.ToString(CultureInfo.InvariantCulture);
        }
    }
}
