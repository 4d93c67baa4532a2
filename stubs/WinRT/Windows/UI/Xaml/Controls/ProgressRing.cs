// Stand-in for Windows.UI.Xaml.Controls.ProgressRing (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public sealed class ProgressRing : Control
    {
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(ProgressRing), null);

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }
    }
}
