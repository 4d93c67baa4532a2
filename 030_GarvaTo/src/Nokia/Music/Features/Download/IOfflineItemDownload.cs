/*
 * A download tied to an offline mix through its OfflineMixId.
 */
namespace Nokia.Music.Features.Download
{
	public interface IOfflineItemDownload
		: IDownload
	{
      int OfflineMixId { get; set; }
	}
}
