// Stand-in for Windows.UI.Xaml.Media.Geometry. (Windows Runtime)
using System;
using Windows.Foundation;
namespace Windows.UI.Xaml.Media
{
    public abstract class Geometry : DependencyObject
    {
        public Rect Bounds => new Rect(0, 0, 0, 0);

        public Transform Transform { get; set; }
    }
}
