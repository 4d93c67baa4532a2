/*
 * Contract for a store of device backing objects. They are looked up by MAC address and created or
 * removed per device, and the store raises events when entries are added or removed.
 */
using Nokia.DeviceHub.Models;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Utils
{
    public interface IBackingObjectStore
    {
        event BackingObjectAddedEvent BackingObjectAdded;
        event BackingObjectRemovedEvent BackingObjectRemoved;

        int Count { get; }

        Task RefreshDeviceStatuses();

        void Unload();

        Task<IDeviceBackingObject> GetBackingObject(string macAddress);

        Task CreateBackingObjectFor(IDevice device);

        Task RemoveBackingObject(IDevice device);
    }
}
