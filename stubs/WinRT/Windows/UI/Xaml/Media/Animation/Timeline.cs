// Stand-in for Windows.UI.Xaml.Media.Animation.Timeline. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public abstract class Timeline : DependencyObject
    {
        public Duration Duration { get; set; } = Duration.Automatic;

        public TimeSpan? BeginTime { get; set; } = TimeSpan.Zero;

        public bool AutoReverse { get; set; }

        public RepeatBehavior RepeatBehavior { get; set; } = new RepeatBehavior(1);

        public FillBehavior FillBehavior { get; set; }

        public double SpeedRatio { get; set; } = 1.0;

        public event EventHandler<object> Completed;

        /// <summary>The element whose names TargetName refers to (the XAML it came from).</summary>
        internal FrameworkElement NameScopeOwner { get; set; }

        internal DependencyObject Target { get; set; }

        internal string TargetName { get; set; }

        internal PropertyPath TargetProperty { get; set; }

        internal void RaiseCompleted() => Completed?.Invoke(this, null);

        /// <summary>The value the animation ends at (null when it sets none).</summary>
        internal virtual bool TryGetEndValue(out object value)
        {
            value = null;
            return false;
        }
    }
}
