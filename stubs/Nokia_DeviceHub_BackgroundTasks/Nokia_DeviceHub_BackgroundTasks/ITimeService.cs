// Stand-in for the background tasks component's clock and night mode parser.
namespace Nokia_DeviceHub_BackgroundTasks
{
    public interface ITimeService
    {
        ITime Now();
        INightMode GetNightModeFromString(string range);
    }
}
