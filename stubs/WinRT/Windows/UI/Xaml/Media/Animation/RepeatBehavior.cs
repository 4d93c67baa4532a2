// Stand-in for Windows.UI.Xaml.Media.Animation.RepeatBehavior. (Windows Runtime)
using System;
using System.Globalization;

namespace Windows.UI.Xaml.Media.Animation
{
    public struct RepeatBehavior
    {
        private readonly bool _forever;

        public RepeatBehavior(double count)
        {
            Count = count;
            HasCount = true;
            Duration = TimeSpan.Zero;
            HasDuration = false;
            _forever = false;
        }

        public RepeatBehavior(TimeSpan duration)
        {
            Count = 0;
            HasCount = false;
            Duration = duration;
            HasDuration = true;
            _forever = false;
        }

        private RepeatBehavior(bool forever)
        {
            Count = 0;
            HasCount = false;
            Duration = TimeSpan.Zero;
            HasDuration = false;
            _forever = forever;
        }

        public static RepeatBehavior Forever => new RepeatBehavior(true);

        public double Count { get; }

        public bool HasCount { get; }

        public TimeSpan Duration { get; }

        public bool HasDuration { get; }

        internal bool IsForever => _forever;

        internal static RepeatBehavior FromXamlText(string text)
        {
            if (string.Equals(text, "Forever", StringComparison.OrdinalIgnoreCase)) return Forever;
            if (text.EndsWith("x")) return new RepeatBehavior(double.Parse(text.TrimEnd('x'), CultureInfo.InvariantCulture));
            return new RepeatBehavior(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
        }
    }
}
