// Stand-in for the background tasks component's time-of-day value.
namespace Nokia_DeviceHub_BackgroundTasks
{
    public interface ITime
    {
        uint Hours { get; set; }
        uint Minutes { get; set; }
    }
}
