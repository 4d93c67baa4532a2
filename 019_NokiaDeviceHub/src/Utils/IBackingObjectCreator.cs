/*
 * Contract for building backing objects, either all of them for one device or one for a single
 * capability.
 */
using Nokia.DeviceHub.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Utils
{
    public interface IBackingObjectCreator
    {
        Task<List<IDeviceBackingObject>> CreateBackingObjects(IDevice device);
        Task<IDeviceBackingObject> CreateBackingObject(ICapability capa);
    }
}
