/*
 * Contract for one way of finding devices. Discover runs for a duration and reports each device,
 * and the end of the run, through callbacks. Reset and Stop control the run.
 */
using Nokia.DeviceHub.Models;
using System;
using System.ComponentModel;

namespace Nokia.DeviceHub.Discovery
{
    public interface IDiscoverer : INotifyPropertyChanged
    {
        string Name { get; }

        bool IsBusy { get; }

        DiscoveryType Type { get; }

        bool Discover(int duration, 
            Action<IDevice> discoveredDeviceCallback, 
            Action<IDiscoverer, DiscoveryFinishedArgs> discoveryFinished);

        void Reset();

        void Stop();
    }
}
