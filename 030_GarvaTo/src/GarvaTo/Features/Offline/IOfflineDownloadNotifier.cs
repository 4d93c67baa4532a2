/*
 * Updates or deletes offline download notifications, with one overload pair for an OfflineMix and
 * one for an ISong.
 */
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Types.Radio;

namespace GarvaTo.Features.Offline
{
	public interface IOfflineDownloadNotifier
	{
		void UpdateOfflineDownloadNotification(OfflineMix offlineMix);

		void DeleteOfflineNotification(OfflineMix offlineMix);

		void UpdateOfflineDownloadNotification(ISong song);

		void DeleteOfflineNotification(ISong song);
	}
}
