// Stand-in for Windows.UI.Xaml.Media.BitmapCache. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media
{
    public sealed class BitmapCache : CacheMode
    {
    }
}
