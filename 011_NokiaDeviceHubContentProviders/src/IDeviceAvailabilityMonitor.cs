/*
 * Contract for a monitor with Start, Stop and an IsMonitoring flag.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDeviceAvailabilityMonitor
    {
        bool IsMonitoring { get; }

        void Start();

        void Stop();
    }
}
