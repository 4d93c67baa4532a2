// Stand-in for Windows.UI.Xaml.Media.Animation.LinearDoubleKeyFrame. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class LinearDoubleKeyFrame : DoubleKeyFrame
    {

    }
}
