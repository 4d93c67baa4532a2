// Stand-in for Silverlight's System.Windows.Duration.
namespace System.Windows
{
    public struct Duration
    {
        private readonly bool _automatic;

        public Duration(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
            HasTimeSpan = true;
            _automatic = false;
        }

        private Duration(bool automatic)
        {
            TimeSpan = TimeSpan.Zero;
            HasTimeSpan = false;
            _automatic = automatic;
        }

        public static Duration Automatic => new Duration(true);

        public static Duration Forever => new Duration(false);

        public TimeSpan TimeSpan { get; }

        public bool HasTimeSpan { get; }

        public static implicit operator Duration(TimeSpan timeSpan) => new Duration(timeSpan);
    }
}
