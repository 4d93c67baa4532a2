// Stand-in for Windows Phone's Microsoft.Phone.Maps.Services.ReverseGeocodeQuery: answered from a places file (the file named by
// WP_PLACES_FILE, else places.json beside the program; entries Name, District, City, Country, Latitude, Longitude): the place
// nearest to the coordinate, if one lies within 50 km; no file or no place near gives no result, as the map service does.
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.IO;
using System.Text.Json;

namespace Microsoft.Phone.Maps.Services
{
    public sealed class ReverseGeocodeQuery : Query<IList<MapLocation>>
    {
        public const string PlacesFileVariable = "WP_PLACES_FILE";

        private const double MaxDistanceMeters = 50000;

        public GeoCoordinate GeoCoordinate { get; set; }

        internal override IList<MapLocation> EmptyResult() => new List<MapLocation>();

        internal override IList<MapLocation> Answer()
        {
            var result = EmptyResult();
            string file = Environment.GetEnvironmentVariable(PlacesFileVariable);
            if (string.IsNullOrEmpty(file)) file = Path.Combine(AppContext.BaseDirectory, "places.json");
            if (GeoCoordinate == null || !File.Exists(file)) return result;

            MapLocation best = null;
            double bestDistance = MaxDistanceMeters;
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                foreach (var place in doc.RootElement.EnumerateArray())
                {
                    var at = new GeoCoordinate(place.GetProperty("Latitude").GetDouble(), place.GetProperty("Longitude").GetDouble());
                    double distance = at.GetDistanceTo(GeoCoordinate);
                    if (distance > bestDistance) continue;
                    bestDistance = distance;
                    best = new MapLocation { GeoCoordinate = at };
                    best.Information.Name = Text(place, "Name");
                    best.Information.Address.District = Text(place, "District");
                    best.Information.Address.City = Text(place, "City");
                    best.Information.Address.Country = Text(place, "Country");
                }
            }
            if (best != null) result.Add(best);
            return result;
        }

        private static string Text(JsonElement place, string name)
        {
            return place.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : string.Empty;
        }
    }
}
