// Stand-in for Windows.Devices.Geolocation.PositionAccuracy (Windows Runtime).
namespace Windows.Devices.Geolocation
{
    public enum PositionAccuracy
    {
        Default = 0,
        High = 1,
    }
}
