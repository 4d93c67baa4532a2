/*
 * An initialisable source of the device's current location.
 */
using Nokia.Music.Types;

namespace Nokia.Music.Features
{
    public interface IDeviceLocation : Utilities.IInitialisable
    {
        Location Current { get; }
    }
}
