using Nokia.DeviceHub.Models;
using System;

namespace Nokia.DeviceHub.Utils
{
    public interface IUriHelper
    {
        /// <summary>
        /// Constructs a device page URI for the given device
        /// </summary>
        Uri MakeDeviceUri(IDevice device);

        /// <summary>
        /// Extracts a device Id from the UriString for the device page
        /// </summary>
        string GetDeviceIdFromUri(Uri uri);
    }
}
