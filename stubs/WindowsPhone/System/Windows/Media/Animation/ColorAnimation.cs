// Stand-in for Silverlight's System.Windows.Media.Animation.ColorAnimation.
namespace System.Windows.Media.Animation
{
    public sealed class ColorAnimation : Timeline
    {
        public Color? From { get; set; }

        public Color? To { get; set; }

        public IEasingFunction EasingFunction { get; set; }

        internal override bool TryGetEndValue(out object value)
        {
            value = To;
            return value != null;
        }
    }
}
