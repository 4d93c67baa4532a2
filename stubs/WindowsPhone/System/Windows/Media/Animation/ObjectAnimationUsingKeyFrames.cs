// Stand-in for Silverlight's System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames (ends at its last key frame's value).
using System.Linq;
using System.Windows.Markup;

namespace System.Windows.Media.Animation
{
    [ContentProperty("KeyFrames")]
    public sealed class ObjectAnimationUsingKeyFrames : Timeline
    {
        public ObjectKeyFrameCollection KeyFrames { get; } = new ObjectKeyFrameCollection();

        internal override bool TryGetEndValue(out object value)
        {
            var last = KeyFrames.OrderBy(k => k.KeyTime.TimeSpan).LastOrDefault();
            value = last?.Value;
            return last != null;
        }
    }
}
