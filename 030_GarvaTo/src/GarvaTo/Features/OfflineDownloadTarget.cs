/*
 * What an offline download targets: a mix, the library, or unknown.
 */
namespace GarvaTo.Features
{
    public enum OfflineDownloadTarget
    {
        Unknown,
        Mix,
        Library
    }
}
