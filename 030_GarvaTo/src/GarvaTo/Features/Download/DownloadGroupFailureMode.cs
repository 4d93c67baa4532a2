/*
 * Three failure modes for a download group: Loose, Strict and None. Loose is the zero value, so
 * default(DownloadGroupFailureMode) is Loose.
 */
namespace GarvaTo.Features.Download
{
    public enum DownloadGroupFailureMode
    {
        Loose,
        Strict,
        None
    }
}
