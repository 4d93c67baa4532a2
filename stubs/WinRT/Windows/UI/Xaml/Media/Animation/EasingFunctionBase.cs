// Stand-in for Windows.UI.Xaml.Media.Animation.EasingFunctionBase (Windows Runtime).
namespace Windows.UI.Xaml.Media.Animation
{
    public class EasingFunctionBase : DependencyObject
    {
        public EasingMode EasingMode { get; set; }

        public double Ease(double normalizedTime)
        {
            switch (EasingMode)
            {
                case EasingMode.EaseIn:
                    return EaseInCore(normalizedTime);
                case EasingMode.EaseOut:
                    return 1 - EaseInCore(1 - normalizedTime);
                default:
                    return normalizedTime < 0.5 ? EaseInCore(normalizedTime * 2) / 2 : 1 - EaseInCore((1 - normalizedTime) * 2) / 2;
            }
        }

        internal virtual double EaseInCore(double normalizedTime) => normalizedTime;
    }
}
