// Stand-in for Silverlight's System.Windows.Media.Animation.DiscreteDoubleKeyFrame.
namespace System.Windows.Media.Animation
{
    public sealed class DiscreteDoubleKeyFrame : DoubleKeyFrame
    {

    }
}
