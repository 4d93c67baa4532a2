// Stand-in for Silverlight's System.Windows.Media.Animation.Storyboard: nothing is animated; Begin sets each animation's end value
// on its target at once and raises Completed on the UI queue (never for a storyboard that repeats forever): the shared
// StandIn.Xaml.Core.StoryboardClock.
using System.Windows.Markup;
using System.Collections.Generic;

namespace System.Windows.Media.Animation
{
    [ContentProperty("Children")]
    public sealed class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);

        public static readonly DependencyProperty TargetPropertyProperty =
            DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);

        private StandIn.Xaml.Core.StoryboardClock _clock;

        public TimelineCollection Children { get; } = new TimelineCollection();

        private StandIn.Xaml.Core.StoryboardClock Clock => _clock ??= new StandIn.Xaml.Core.StoryboardClock(this);

        internal override IEnumerable<StandIn.Xaml.Core.ITimelineCore> ChildTimelines => Children;

        public static void SetTarget(Timeline timeline, DependencyObject target) => timeline.Target = target;

        public static void SetTargetName(Timeline element, string name) => element.TargetName = name;

        public static string GetTargetName(Timeline element) => element.TargetName;

        public static void SetTargetProperty(Timeline element, PropertyPath path) => element.TargetProperty = path;

        public static PropertyPath GetTargetProperty(Timeline element) => element.TargetProperty;

        public void Begin() => Clock.Begin(RepeatBehavior.IsForever, RaiseCompleted);

        public void Stop() => Clock.Stop();

        public void Pause()
        {
        }

        public void Resume()
        {
        }

        public void Seek(TimeSpan offset)
        {
        }

        public void SeekAlignedToLastTick(TimeSpan offset)
        {
        }

        public void SkipToFill() => Clock.SkipToFill();

        public ClockState GetCurrentState() => (ClockState)Clock.State;

        public TimeSpan GetCurrentTime() => TimeSpan.Zero;
    }
}
