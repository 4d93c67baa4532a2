// Stand-in for Silverlight's System.Windows.Media.Animation.Storyboard: nothing is animated; Begin sets each animation's end value
// on its target at once and raises Completed on the UI queue (never for a storyboard that repeats forever).
using System.Windows.Markup;

namespace System.Windows.Media.Animation
{
    [ContentProperty("Children")]
    public sealed class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);

        public static readonly DependencyProperty TargetPropertyProperty =
            DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);

        private ClockState _state = ClockState.Stopped;
        private int _run;

        public TimelineCollection Children { get; } = new TimelineCollection();

        public static void SetTarget(Timeline timeline, DependencyObject target) => timeline.Target = target;

        public static void SetTargetName(Timeline element, string name) => element.TargetName = name;

        public static string GetTargetName(Timeline element) => element.TargetName;

        public static void SetTargetProperty(Timeline element, PropertyPath path) => element.TargetProperty = path;

        public static PropertyPath GetTargetProperty(Timeline element) => element.TargetProperty;

        public void Begin()
        {
            _state = ClockState.Active;
            int run = ++_run;
            foreach (var child in Children) Apply(child);
            if (RepeatBehavior.IsForever) return;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (run != _run || _state != ClockState.Active) return;
                _state = ClockState.Filling;
                RaiseCompleted();
            }));
        }

        public void Stop()
        {
            _run++;
            _state = ClockState.Stopped;
        }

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

        public void SkipToFill()
        {
            foreach (var child in Children) Apply(child);
            _state = ClockState.Filling;
        }

        public ClockState GetCurrentState() => _state;

        public TimeSpan GetCurrentTime() => TimeSpan.Zero;

        private void Apply(Timeline child)
        {
            if (child is Storyboard nested)
            {
                nested.NameScopeOwner ??= NameScopeOwner;
                foreach (var grandChild in nested.Children) nested.Apply(grandChild);
                return;
            }
            if (!child.TryGetEndValue(out var value)) return;
            var target = child.Target ?? Target;
            string name = child.TargetName ?? TargetName;
            if (target == null && name != null) target = ((child.NameScopeOwner ?? NameScopeOwner)?.FindName(name)) as DependencyObject;
            var path = child.TargetProperty ?? TargetProperty;
            if (target == null || path == null) return;
            StandIn.Xaml.Core.AnimationTargets.Set(target, path.Path, value);
        }
    }
}
