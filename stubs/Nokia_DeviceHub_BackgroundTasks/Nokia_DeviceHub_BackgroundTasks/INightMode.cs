// Stand-in for the background tasks component's night mode range.
namespace Nokia_DeviceHub_BackgroundTasks
{
    public interface INightMode
    {
        ITime StartTime { get; set; }
        ITime EndTime { get; set; }
        bool IsNightMode();
    }
}
