/*
 * Contract that reverse-geocodes a list of devices asynchronously and returns only a Task.
 */
using Nokia.DeviceHub.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IReverseGeocoder
    {
        Task ReverseGeocodeAsync(List<IDevice> devList);
    }
}
