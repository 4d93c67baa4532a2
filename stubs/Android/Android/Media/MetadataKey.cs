// Stand-in for Xamarin.Android's Android.Media.MetadataKey.
namespace Android.Media
{
    public enum MetadataKey
    {
        Album = 1,
        Artist = 2,
        Title = 7,
        Duration = 9,
        Albumartist = 13,
        AlbumArtist = Albumartist,
    }
}
