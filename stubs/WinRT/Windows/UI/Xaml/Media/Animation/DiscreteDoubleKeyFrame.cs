// Stand-in for Windows.UI.Xaml.Media.Animation.DiscreteDoubleKeyFrame. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class DiscreteDoubleKeyFrame : DoubleKeyFrame
    {

    }
}
