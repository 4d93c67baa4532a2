// Stand-in for Silverlight's System.Windows.Media.BitmapCache.
namespace System.Windows.Media
{
    public sealed class BitmapCache : CacheMode
    {
    }
}
