/*
 * Device kinds, with NotSet as the zero default value.
 */
namespace Nokia.Music.Private.Types
{
    public enum DeviceType
    {
        NotSet = 0, Wp = 1, Web = 2, Xbox = 3, Tablet = 4
    }
}
