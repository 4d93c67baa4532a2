// Stand-in for Windows.UI.Xaml.Media.Animation.DoubleAnimationUsingKeyFrames (Windows Runtime) (ends at its last key frame's value).
using System;
using System.Linq;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Media.Animation
{
    [ContentProperty("KeyFrames")]
    public sealed class DoubleAnimationUsingKeyFrames : Timeline
    {
        public DoubleKeyFrameCollection KeyFrames { get; } = new DoubleKeyFrameCollection();

        internal override bool TryGetEndValue(out object value)
        {
            var last = KeyFrames.OrderBy(k => k.KeyTime.TimeSpan).LastOrDefault();
            value = last?.Value;
            return last != null;
        }
    }
}
