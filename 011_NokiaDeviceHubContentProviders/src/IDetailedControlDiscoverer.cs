/*
 * Contract for a discoverer whose continuous and periodic modes are toggled separately. It exposes
 * IsDiscovering and reports finished rounds by event.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDetailedControlDiscoverer
    {
        event DiscoveryRoundFinishedEventHandler DiscoveryRoundFinished;

        bool IsDiscovering { get; }

        void Discover(bool enableContinuous, bool enablePeriodic);

        void EnableContinuousDiscoverers(bool enable);

        void EnablePeriodicDiscoverers(bool enable);

        void Stop();
    }
}
