/*
 * Contract returning a list of DeviceConfiguration entries, either for a given device or for a
 * device type string.
 */
using Nokia.DeviceHub.ContentProviders.DeviceProperties;
using Nokia.DeviceHub.Models;
using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDeviceConfigurationProvider
    {
        List<DeviceConfiguration> GetConfiguration(IDevice device);

        List<DeviceConfiguration> GetConfiguration(string deviceType);
    }
}
