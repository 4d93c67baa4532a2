// Stand-in for Silverlight's System.Windows.Media.Animation.TimelineCollection.
namespace System.Windows.Media.Animation
{
    public sealed class TimelineCollection : PresentationFrameworkCollection<Timeline>
    {
    }
}
