// Stand-in for Silverlight's System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames (ends at its last key frame's value).
using System.Linq;
using System.Windows.Markup;

namespace System.Windows.Media.Animation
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
