// Stand-in for Windows.UI.Xaml.Media.Animation.TimelineCollection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class TimelineCollection : PresentationFrameworkCollection<Timeline>
    {
    }
}
