// Stand-in for Windows.UI.Xaml.Media.Animation.SplineDoubleKeyFrame. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class SplineDoubleKeyFrame : DoubleKeyFrame
    {

    }
}
