// Stand-in for Windows.UI.Xaml.Media.Animation.DoubleAnimation. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class DoubleAnimation : Timeline
    {
        public double? From { get; set; }

        public double? To { get; set; }

        public double? By { get; set; }

        public EasingFunctionBase EasingFunction { get; set; }

        internal override bool TryGetEndValue(out object value)
        {
            value = To ?? (From.HasValue && By.HasValue ? From + By : null);
            return value != null;
        }
    }
}
