// Stand-in for Windows.UI.Xaml.VisualStateChangedEventArgs. (Windows Runtime)
using System;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml
{
    public sealed class VisualStateChangedEventArgs : EventArgs
    {
        public VisualState OldState { get; internal set; }

        public VisualState NewState { get; internal set; }

        public Control Control { get; internal set; }
    }
}
