// Stand-in for Windows.UI.Xaml.Media.ImageSource. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media
{
    public abstract class ImageSource : DependencyObject
    {
    }
}
