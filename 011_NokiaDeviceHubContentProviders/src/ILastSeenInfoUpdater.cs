/*
 * Contract that updates last-seen information for a whole DeviceList asynchronously, or for one
 * device synchronously.
 */
using Nokia.DeviceHub.Models;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface ILastSeenInfoUpdater
    {
        Task Update(Models.Implementation.DeviceList devices);
        void Update(IDevice dev);
    }
}
