// Stand-in for Windows.Storage.FileProperties.ThumbnailType (Windows Runtime).
namespace Windows.Storage.FileProperties
{
    public enum ThumbnailType
    {
        Image = 0,
        Icon = 1,
    }
}
