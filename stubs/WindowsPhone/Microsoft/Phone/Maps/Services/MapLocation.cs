// Stand-in for Windows Phone's Microsoft.Phone.Maps.Services.MapLocation.
using System.Device.Location;

namespace Microsoft.Phone.Maps.Services
{
    public sealed class MapLocation
    {
        public GeoCoordinate GeoCoordinate { get; set; }

        public LocationInformation Information { get; set; } = new LocationInformation();
    }
}
