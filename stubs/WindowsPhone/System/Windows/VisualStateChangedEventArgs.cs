// Stand-in for Silverlight's System.Windows.VisualStateChangedEventArgs.
using System.Windows.Controls;

namespace System.Windows
{
    public sealed class VisualStateChangedEventArgs : EventArgs
    {
        public VisualState OldState { get; internal set; }

        public VisualState NewState { get; internal set; }

        public Control Control { get; internal set; }
    }
}
