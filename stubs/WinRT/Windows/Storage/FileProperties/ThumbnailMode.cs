// Stand-in for Windows.Storage.FileProperties.ThumbnailMode (Windows Runtime).
namespace Windows.Storage.FileProperties
{
    public enum ThumbnailMode
    {
        PicturesView = 0,
        VideosView = 1,
        MusicView = 2,
        DocumentsView = 3,
        ListView = 4,
        SingleItem = 5,
    }
}
