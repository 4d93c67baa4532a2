// Stand-in for Windows.UI.Xaml.Media.Animation.ObjectKeyFrame. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public abstract class ObjectKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }

        public object Value { get; set; }
    }
}
