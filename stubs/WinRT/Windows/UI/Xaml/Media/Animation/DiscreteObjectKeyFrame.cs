// Stand-in for Windows.UI.Xaml.Media.Animation.DiscreteObjectKeyFrame. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class DiscreteObjectKeyFrame : ObjectKeyFrame
    {
    }
}
