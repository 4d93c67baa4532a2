/*
 * Contract for updating a tracked list given the current integer key.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public interface IListTracker
    {
        void UpdateList(int currentKey);
    }
}
