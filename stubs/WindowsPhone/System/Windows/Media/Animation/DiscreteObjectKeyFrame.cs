// Stand-in for Silverlight's System.Windows.Media.Animation.DiscreteObjectKeyFrame.
namespace System.Windows.Media.Animation
{
    public sealed class DiscreteObjectKeyFrame : ObjectKeyFrame
    {
    }
}
