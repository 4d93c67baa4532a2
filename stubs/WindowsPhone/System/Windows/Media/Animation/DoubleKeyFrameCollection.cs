// Stand-in for Silverlight's System.Windows.Media.Animation.DoubleKeyFrameCollection.
namespace System.Windows.Media.Animation
{
    public sealed class DoubleKeyFrameCollection : PresentationFrameworkCollection<DoubleKeyFrame>
    {
    }
}
