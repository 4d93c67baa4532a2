/*
 * Sources a location fix can come from: cellular, satellite or Wi-Fi.
 */
namespace Nokia.Music.Types
{
    public enum LocationSource
    {
        Cellular = 0,
        Satellite = 1,
        Wifi = 2
    }
}
