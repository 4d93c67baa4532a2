// Stand-in for Windows.UI.Xaml.Media.Animation.EasingDoubleKeyFrame. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public sealed class EasingDoubleKeyFrame : DoubleKeyFrame
    {
        public EasingFunctionBase EasingFunction { get; set; }
    }
}
