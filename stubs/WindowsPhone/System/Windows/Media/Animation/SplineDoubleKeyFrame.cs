// Stand-in for Silverlight's System.Windows.Media.Animation.SplineDoubleKeyFrame.
namespace System.Windows.Media.Animation
{
    public sealed class SplineDoubleKeyFrame : DoubleKeyFrame
    {

    }
}
