// Stand-in for Silverlight's System.Windows.Media.Animation.EasingDoubleKeyFrame.
namespace System.Windows.Media.Animation
{
    public sealed class EasingDoubleKeyFrame : DoubleKeyFrame
    {
        public IEasingFunction EasingFunction { get; set; }
    }
}
