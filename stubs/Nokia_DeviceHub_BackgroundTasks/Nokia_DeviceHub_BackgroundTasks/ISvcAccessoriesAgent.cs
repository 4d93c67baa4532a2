// Stand-in for the background tasks component's link to the accessories service agent.
namespace Nokia_DeviceHub_BackgroundTasks
{
    public interface ISvcAccessoriesAgent
    {
        bool MonitorNightMode(string ranges);
    }
}
