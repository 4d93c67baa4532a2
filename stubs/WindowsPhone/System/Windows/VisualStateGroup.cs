// Stand-in for Silverlight's System.Windows.VisualStateGroup.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace System.Windows
{
    [ContentProperty("States")]
    public sealed class VisualStateGroup : DependencyObject, StandIn.Xaml.Core.IVisualStateGroup
    {
        public string Name { get; set; }

        public IList States { get; } = new List<VisualState>();

        public IList Transitions { get; } = new List<VisualTransition>();

        public VisualState CurrentState { get; internal set; }

        public event EventHandler<VisualStateChangedEventArgs> CurrentStateChanging;

        public event EventHandler<VisualStateChangedEventArgs> CurrentStateChanged;

        internal void RaiseChanging(VisualStateChangedEventArgs e) => CurrentStateChanging?.Invoke(this, e);

        internal void RaiseChanged(VisualStateChangedEventArgs e) => CurrentStateChanged?.Invoke(this, e);

        IEnumerable<KeyValuePair<string, object>> StandIn.Xaml.Core.IVisualStateGroup.NamedStates =>
            States.OfType<VisualState>().Select(state => new KeyValuePair<string, object>(state.Name, state));

        void StandIn.Xaml.Core.IVisualStateGroup.GoTo(object state, object control, StandIn.Xaml.Core.ObjectCore root)
        {
            var found = (VisualState)state;
            var args = new VisualStateChangedEventArgs { OldState = CurrentState, NewState = found, Control = (Controls.Control)control };
            RaiseChanging(args);
            CurrentState = found;
            if (found.Storyboard != null)
            {
                found.Storyboard.NameScopeOwner ??= (FrameworkElement)root;
                found.Storyboard.Begin();
            }
            RaiseChanged(args);
        }
    }
}
