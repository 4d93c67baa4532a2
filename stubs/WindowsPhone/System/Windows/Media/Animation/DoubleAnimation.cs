// Stand-in for Silverlight's System.Windows.Media.Animation.DoubleAnimation.
namespace System.Windows.Media.Animation
{
    public sealed class DoubleAnimation : Timeline
    {
        public double? From { get; set; }

        public double? To { get; set; }

        public double? By { get; set; }

        public IEasingFunction EasingFunction { get; set; }

        internal override bool TryGetEndValue(out object value)
        {
            value = To ?? (From.HasValue && By.HasValue ? From + By : null);
            return value != null;
        }
    }
}
