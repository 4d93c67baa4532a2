// Stand-in for Silverlight's System.Windows.Media.Animation.ObjectKeyFrameCollection.
namespace System.Windows.Media.Animation
{
    public sealed class ObjectKeyFrameCollection : PresentationFrameworkCollection<ObjectKeyFrame>
    {
    }
}
