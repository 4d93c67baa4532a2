// Stand-in for Windows.Devices.Geolocation.Geoposition (Windows Runtime).
namespace Windows.Devices.Geolocation
{
    public sealed class Geoposition
    {
        internal Geoposition(Geocoordinate coordinate)
        {
            this.Coordinate = coordinate;
        }

        public Geocoordinate Coordinate { get; private set; }
    }
}
