/*
 * Tells whether a given capability is tracked by a backing object.
 */
namespace Nokia.DeviceHub.Utils
{
    public interface IObjectTracker
    {
        bool IsTrackedByBackingObject(Models.ICapability capa);
    }
}
