// Stand-in for Windows.UI.Xaml.Media.Animation.ObjectAnimationUsingKeyFrames (Windows Runtime) (ends at its last key frame's value).
using System;
using System.Linq;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Media.Animation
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
