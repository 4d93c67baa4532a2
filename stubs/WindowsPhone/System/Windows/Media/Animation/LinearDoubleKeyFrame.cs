// Stand-in for Silverlight's System.Windows.Media.Animation.LinearDoubleKeyFrame.
namespace System.Windows.Media.Animation
{
    public sealed class LinearDoubleKeyFrame : DoubleKeyFrame
    {

    }
}
