/*
 * Launches URIs either through the system launcher or through the device hub service. The system
 * launch is async void, so it returns at the first await and its result is discarded.
 */
using System;
using Windows.System;

using Nokia.DeviceHub.Service;
namespace Nokia.DeviceHub.Wrappers
{
    public class DHLauncher : ILauncher
    {
        private IDeviceHubService deviceHubService;

        public DHLauncher(IDeviceHubService inDeviceHubService)
        {
            deviceHubService = inDeviceHubService;
        }

        public async void LaunchUriAsync(Uri uri)
        {
            await Windows.System.Launcher.LaunchUriAsync(uri);

        }

        /// <summary>
        /// Runs synchronously and returns the service's integer result unchanged.
        /// </summary>
        public int LaunchUriByServiceAsync(string uri)
        {
            return deviceHubService.LaunchUri(uri);
        }
    }
}
