/*
 * Discovery contract that raises DeviceDiscovered and DiscoveryRoundFinished events. It supports
 * Discover, Stop, Reset and a speed setting, and adds property-change notification and disposal.
 * DiscoverySpeed offers the two speed levels, HighSpeed and LowSpeed.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    using Nokia.DeviceHub.Models.Implementation;
    using System;
    using System.ComponentModel;

    public interface IDeviceDiscovery : INotifyPropertyChanged, IDisposable
    {
        event DeviceDiscoveredEventHandler DeviceDiscovered;
        event DiscoveryRoundFinishedEventHandler DiscoveryRoundFinished;

        bool IsDiscovering { get; }

        void Stop();

        void Reset();

        void SetDiscoverySpeed(DiscoverySpeed speed);

        void Discover();
    }

    public enum DiscoverySpeed
    {
        HighSpeed,
        LowSpeed
    }
}
