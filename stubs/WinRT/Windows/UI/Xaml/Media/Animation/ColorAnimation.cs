// Stand-in for Windows.UI.Xaml.Media.Animation.ColorAnimation. (Windows Runtime)
using System;
using Windows.UI;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class ColorAnimation : Timeline
    {
        public Color? From { get; set; }

        public Color? To { get; set; }

        public EasingFunctionBase EasingFunction { get; set; }

        internal override bool TryGetEndValue(out object value)
        {
            value = To;
            return value != null;
        }
    }
}
