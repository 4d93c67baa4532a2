// Stand-in for the background tasks component's time-of-day value.
namespace Nokia_DeviceHub_BackgroundTasks
{
    public sealed class DHTime : ITime
    {
        public DHTime(uint hours, uint minutes)
        {
            Hours = hours;
            Minutes = minutes;
        }

        public uint Hours { get; set; }
        public uint Minutes { get; set; }
    }
}
