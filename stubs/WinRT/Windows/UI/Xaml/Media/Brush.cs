// Stand-in for Windows.UI.Xaml.Media.Brush. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media
{
    public abstract class Brush : DependencyObject
    {
        public double Opacity { get; set; } = 1.0;

        public Transform Transform { get; set; }

        public Transform RelativeTransform { get; set; }
    }
}
