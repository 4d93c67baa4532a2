/*
 * Exposes one device selection that an implementer lets callers read and replace.
 */
using Nokia.DeviceHub.Models;


namespace Nokia.DeviceHub
{
    public interface IDeviceRack
    {
        IDevice SelectedDevice { get; set; }        
    }
}
