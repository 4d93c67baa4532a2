// Stand-in for Silverlight's System.Windows.Media.Animation.ExponentialEase: f(t) = (e^(Exponent*t) - 1) / (e^Exponent - 1)
// eased in, out or both as EasingMode says.
namespace System.Windows.Media.Animation
{
    public class ExponentialEase : DependencyObject, IEasingFunction
    {
        public double Exponent { get; set; } = 2.0;

        public EasingMode EasingMode { get; set; }

        public double Ease(double normalizedTime)
        {
            switch (EasingMode)
            {
                case EasingMode.EaseIn:
                    return EaseIn(normalizedTime);
                case EasingMode.EaseOut:
                    return 1.0 - EaseIn(1.0 - normalizedTime);
                default:
                    return normalizedTime < 0.5
                        ? EaseIn(normalizedTime * 2.0) * 0.5
                        : (1.0 - EaseIn((1.0 - normalizedTime) * 2.0)) * 0.5 + 0.5;
            }
        }

        private double EaseIn(double t)
        {
            if (Math.Abs(Exponent) < 1e-10)
            {
                return t;
            }
            return (Math.Exp(Exponent * t) - 1.0) / (Math.Exp(Exponent) - 1.0);
        }
    }
}
