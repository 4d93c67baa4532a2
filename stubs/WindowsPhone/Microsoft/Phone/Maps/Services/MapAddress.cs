// Stand-in for Windows Phone's Microsoft.Phone.Maps.Services.MapAddress.
namespace Microsoft.Phone.Maps.Services
{
    public sealed class MapAddress
    {
        public string BuildingFloor { get; set; } = "";
        public string BuildingName { get; set; } = "";
        public string BuildingRoom { get; set; } = "";
        public string BuildingZone { get; set; } = "";
        public string City { get; set; } = "";
        public string Continent { get; set; } = "";
        public string Country { get; set; } = "";
        public string CountryCode { get; set; } = "";
        public string County { get; set; } = "";
        public string District { get; set; } = "";
        public string HouseNumber { get; set; } = "";
        public string Neighborhood { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string Province { get; set; } = "";
        public string State { get; set; } = "";
        public string StateCode { get; set; } = "";
        public string Street { get; set; } = "";
        public string Township { get; set; } = "";
    }
}
