// Stand-in for Windows.Devices.Sensors.SimpleOrientation (Windows Runtime). The project imports
// Windows.Devices.Sensors but calls nothing in it; this type gives the namespace a member.
namespace Windows.Devices.Sensors
{
    public enum SimpleOrientation
    {
        NotRotated = 0,
        Rotated90DegreesCounterclockwise = 1,
        Rotated180DegreesCounterclockwise = 2,
        Rotated270DegreesCounterclockwise = 3,
        Faceup = 4,
        Facedown = 5,
    }
}
