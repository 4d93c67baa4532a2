/*
 * A single synchronous check of whether external storage is available.
 */
namespace GarvaTo.Features.ClientSpecific
{
    public interface IExternalStorage
    {
        bool HasExternalStorageAvailable();
    }
}
