/*
 * Contract deciding whether a device capability matches a defined capability.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface ICapabilityMatcher
    {
        bool Matches(ICapability deviceCapability, ICapability definedCapability);
    }
}
