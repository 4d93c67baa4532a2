// Stand-in for the background tasks component's night mode range: night mode is on when the time service's
// current time lies in [start, end), the range may cross midnight; start == end means no night mode.
namespace Nokia_DeviceHub_BackgroundTasks
{
    public sealed class NightMode : INightMode
    {
        private readonly ITimeService timeService;

        public NightMode(ITimeService timeService)
        {
            this.timeService = timeService;
        }

        public ITime StartTime { get; set; }
        public ITime EndTime { get; set; }

        public bool IsNightMode()
        {
            var now = timeService.Now();
            uint start = StartTime.Hours * 60 + StartTime.Minutes;
            uint end = EndTime.Hours * 60 + EndTime.Minutes;
            uint current = now.Hours * 60 + now.Minutes;
            if (start == end) return false;
            return start < end ? (current >= start && current < end) : (current >= start || current < end);
        }
    }
}
