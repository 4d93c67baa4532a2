// Stand-in for Windows.UI.Xaml.Media.CacheMode. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media
{
    public abstract class CacheMode : DependencyObject
    {
    }
}
