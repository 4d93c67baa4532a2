// Stand-in for Windows.UI.Xaml.Media.Animation.QuadraticEase (Windows Runtime).
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class QuadraticEase : EasingFunctionBase
    {
        internal override double EaseInCore(double normalizedTime) => normalizedTime * normalizedTime;
    }
}
