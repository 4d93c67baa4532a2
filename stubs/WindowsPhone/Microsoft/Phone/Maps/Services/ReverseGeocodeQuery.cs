// Stand-in for Windows Phone's Microsoft.Phone.Maps.Services.ReverseGeocodeQuery.
using System.Collections.Generic;
using System.Device.Location;

namespace Microsoft.Phone.Maps.Services
{
    public sealed class ReverseGeocodeQuery : Query<IList<MapLocation>>
    {
        public GeoCoordinate GeoCoordinate { get; set; }

        internal override IList<MapLocation> EmptyResult() => new List<MapLocation>();
    }
}
