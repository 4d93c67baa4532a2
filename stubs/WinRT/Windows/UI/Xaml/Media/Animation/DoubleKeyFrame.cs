// Stand-in for Windows.UI.Xaml.Media.Animation.DoubleKeyFrame. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public abstract class DoubleKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }

        public double Value { get; set; }
    }
}
