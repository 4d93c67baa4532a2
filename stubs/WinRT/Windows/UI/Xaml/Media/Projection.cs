// Stand-in for Windows.UI.Xaml.Media.Projection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media
{
    public abstract class Projection : DependencyObject
    {
    }
}
