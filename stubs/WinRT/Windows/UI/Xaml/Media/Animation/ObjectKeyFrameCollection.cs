// Stand-in for Windows.UI.Xaml.Media.Animation.ObjectKeyFrameCollection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class ObjectKeyFrameCollection : PresentationFrameworkCollection<ObjectKeyFrame>
    {
    }
}
