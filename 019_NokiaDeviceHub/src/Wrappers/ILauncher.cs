/*
 * Contract for launching a URI directly or through a service that returns an integer.
 */
using System;

namespace Nokia.DeviceHub.Wrappers
{
    public interface ILauncher
    {
        void LaunchUriAsync(Uri uri);
        int LaunchUriByServiceAsync(string uri);
    }
}
