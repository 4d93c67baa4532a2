/*
 * An IDownload that also carries the integer id of its offline mix.
 */
namespace GarvaTo.Features.Download
{
    public interface IOfflineItemDownload : IDownload
    {
        int OfflineMixId { get; set; }
    }
}
