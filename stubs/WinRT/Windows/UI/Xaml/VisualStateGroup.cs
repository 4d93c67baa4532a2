// Stand-in for Windows.UI.Xaml.VisualStateGroup. (Windows Runtime)
using System;
using System.Collections;
using System.Collections.Generic;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml
{
    [ContentProperty("States")]
    public sealed class VisualStateGroup : DependencyObject
    {
        public string Name { get; set; }

        public IList States { get; } = new List<VisualState>();

        public IList Transitions { get; } = new List<VisualTransition>();

        public VisualState CurrentState { get; internal set; }

        public event EventHandler<VisualStateChangedEventArgs> CurrentStateChanging;

        public event EventHandler<VisualStateChangedEventArgs> CurrentStateChanged;

        internal void RaiseChanging(VisualStateChangedEventArgs e) => CurrentStateChanging?.Invoke(this, e);

        internal void RaiseChanged(VisualStateChangedEventArgs e) => CurrentStateChanged?.Invoke(this, e);
    }
}
