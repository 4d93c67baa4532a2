// Stand-in for Windows.UI.Xaml.Controls.ProgressBar. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public class ProgressBar : Primitives.RangeBase
    {
        public static readonly DependencyProperty IsIndeterminateProperty =
            DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(ProgressBar), null);

        public bool IsIndeterminate
        {
            get => (bool)GetValue(IsIndeterminateProperty);
            set => SetValue(IsIndeterminateProperty, value);
        }
    }
}
