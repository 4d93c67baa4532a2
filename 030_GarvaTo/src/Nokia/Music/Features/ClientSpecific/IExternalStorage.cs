/*
 * Single query that reports whether external storage is available.
 */
namespace Nokia.Music.Features.ClientSpecific
{
    public interface IExternalStorage
    {
        bool HasExternalStorageAvailable();
    }
}
