/*
 * An offline mix download for one track, with a flag that marks it for encryption.
 */
namespace Nokia.Music.Features.Download
{
	public interface IOfflineTrackDownload
		: IOfflineItemDownload
      , IDownload
	{
      int TrackId { get; set; }
      bool Encrypt { get; set; }
	}
}
