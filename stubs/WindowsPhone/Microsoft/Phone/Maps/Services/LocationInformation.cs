// Stand-in for Windows Phone's Microsoft.Phone.Maps.Services.LocationInformation.
namespace Microsoft.Phone.Maps.Services
{
    public sealed class LocationInformation
    {
        public MapAddress Address { get; set; } = new MapAddress();

        public string Name { get; set; } = "";

        public string Description { get; set; } = "";
    }
}
