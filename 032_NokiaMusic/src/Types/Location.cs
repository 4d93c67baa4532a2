using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Types
{
    /// <summary>
    /// A point on the map, written to the service as "latitude,longitude".
    /// </summary>
    public sealed class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        /// <summary>
        /// The place's name, when the service gave one.
        /// </summary>
        public string Name { get; set; }

        public override string ToString()
        {
            return this.Latitude.ToString(CultureInfo.InvariantCulture) + "," + this.Longitude.ToString(CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Location;
            return other != null && other.Latitude.Equals(this.Latitude) && other.Longitude.Equals(this.Longitude);
        }

        public override int GetHashCode()
        {
            return this.Latitude.GetHashCode() ^ this.Longitude.GetHashCode();
        }

        internal JObject ToJToken()
        {
            return new JObject { { "lat", this.Latitude }, { "lng", this.Longitude } };
        }

        /// <summary>
        /// Reads {"lat": .., "lng": ..}; a missing token gives null.
        /// </summary>
        internal static Location FromJToken(JToken item)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            return new Location(item.Value<double>("lat"), item.Value<double>("lng")) { Name = item.Value<string>("name") };
        }

        /// <summary>
        /// The private API writes the same shape, or a "latitude,longitude" string.
        /// </summary>
        public static Location FromJTokenPrivate(JToken item)
        {
            if (item != null && item.Type == JTokenType.String)
            {
                var parts = item.ToString().Split(',');
                double lat, lng;
                if (parts.Length == 2
                    && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
                {
                    return new Location(lat, lng);
                }

                return null;
            }

            return FromJToken(item);
        }
    }
}
