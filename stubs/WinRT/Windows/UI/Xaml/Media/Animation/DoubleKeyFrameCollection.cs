// Stand-in for Windows.UI.Xaml.Media.Animation.DoubleKeyFrameCollection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class DoubleKeyFrameCollection : PresentationFrameworkCollection<DoubleKeyFrame>
    {
    }
}
