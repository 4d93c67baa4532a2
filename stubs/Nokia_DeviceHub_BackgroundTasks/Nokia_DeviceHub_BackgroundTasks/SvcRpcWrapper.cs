// Stand-in for the background tasks component's RPC link to the accessories service agent: records the night
// mode ranges it is told to monitor.
using Stubs.Accessories;

namespace Nokia_DeviceHub_BackgroundTasks
{
    public sealed class SvcRpcWrapper : ISvcAccessoriesAgent
    {
        public bool MonitorNightMode(string ranges)
        {
            AccessoryWorld.SetValue("MonitoredNightModeRanges", ranges);
            AccessoryWorld.Record("monitor-night-mode " + ranges);
            return true;
        }
    }
}
