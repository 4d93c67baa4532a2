// Stand-in for Windows.UI.Xaml.Media.Animation.Timeline. (Windows Runtime)
using System;
using System.Collections.Generic;

namespace Windows.UI.Xaml.Media.Animation
{
    public abstract class Timeline : DependencyObject, StandIn.Xaml.Core.ITimelineCore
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

        /// <summary>A storyboard's children (null for an animation).</summary>
        internal virtual IEnumerable<StandIn.Xaml.Core.ITimelineCore> ChildTimelines => null;

        StandIn.Xaml.Core.ObjectCore StandIn.Xaml.Core.ITimelineCore.NameScopeOwnerCore
        {
            get => NameScopeOwner;
            set => NameScopeOwner = (FrameworkElement)value;
        }

        StandIn.Xaml.Core.ObjectCore StandIn.Xaml.Core.ITimelineCore.TargetCore => Target;

        string StandIn.Xaml.Core.ITimelineCore.TargetNameCore => TargetName;

        bool StandIn.Xaml.Core.ITimelineCore.HasTargetProperty => TargetProperty != null;

        string StandIn.Xaml.Core.ITimelineCore.TargetPathCore => TargetProperty?.Path;

        bool StandIn.Xaml.Core.ITimelineCore.TryGetEndValueCore(out object value) => TryGetEndValue(out value);

        IEnumerable<StandIn.Xaml.Core.ITimelineCore> StandIn.Xaml.Core.ITimelineCore.ChildrenCore => ChildTimelines;
    }
}
