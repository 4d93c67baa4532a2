// Stand-in for Xamarin.Android's Android.Media.BitmapKey (MediaMetadataEditor.BITMAP_KEY_ARTWORK).
namespace Android.Media
{
    public enum BitmapKey
    {
        Artwork = 100,
    }
}
