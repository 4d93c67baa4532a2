/*
 * Fetches the user's playlist from the service at most once until Reset clears the flag, replaces
 * the library contents with it and cleans up media no longer on the list. The flag is shared with
 * the add path, which calls EnsurePlaylistFetched before posting a new list. Failed service calls
 * are turned into CloudResult values by one shared mapping, and a download of a product is
 * reported as an analytics user event.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Private.Analytics;
using GarvaTo.Private.Types.Playlists;
using GarvaTo.Types;

namespace GarvaTo.Features.Cloud
{
    public partial class Playlister
    {
		/// <summary>
		/// Ensures the playlist fetched.
		/// </summary>
		/// <returns></returns>
		public async Task<CloudResult> EnsurePlaylistFetched()
		{
			// Once a fetch has succeeded, later calls return Ok without any network request.
			if (this._playlistFetched)
				return new CloudResult(CloudStatus.Ok);

			return await this.FetchUserPlaylist();
		}

		async Task<CloudResult> FetchUserPlaylist()
		{
			// The library's ETag goes with the request.
			ListResponse<PlaylistItem> response = await this._musicClient.GetMidTierPlaylistAsync(null, this._library.ETag);

			if (response.Succeeded)
			{
				Logger.Info(this, "Playlist from service contains {0} item(s)", response.Result.Count);

				ISong[] songs = response.Result.Select(s => Song.FromProduct(s.Item)).ToArray();

				this._library.Update(songs);
				// The orphan cleanup is handed to the dispatcher rather than awaited, so the fetch
				// returns without waiting for it.
				this.Dispatch.ToBackground(this._mediaManager.RemoveOrphanedMedia(response.Result.Select(s => Song.FromProduct(s.Item)).Reverse().ToArray()));
				
				// Set only after the library has been updated, so a failed fetch leaves it false
				// and the next call retries.
				this._playlistFetched = true;
				return new CloudResult(CloudStatus.Ok);
			}

			// Flag playlist as not fetched so that it will try to refetch the next time it is required
			this._playlistFetched = false;
			return this.ConvertErrorToCloudResult(response.AsGarvaToError(), response.StatusCode);
		}

		void LogProductDownloadEvent(ISong song)
		{
            var o = new UserEvent
            {
                Action = UserEventAction.ProductPlayOrDownload,
                Target = UserEventTarget.Product,
                Priority = GarvaTo.Private.Types.PrivatePartials.EventPriority.Standard,
                Product = new Product { Id = song.Id }
            };

            // Source fields are added only when navigation analytics are present.
            if (this._navigationAnalytics.CurrentNavigationAnalytics() != null) // set source analytics, if present
            {
                this._navigationAnalytics.CurrentNavigationAnalytics().SetUserEventSourceFields(ref o);
            }

            this._analytics.Process(o);
        }

		CloudResult ConvertErrorToCloudResult(ErrorState error, HttpStatusCode? statusCode)
        {
            switch (error)
            {
                case ErrorState.LimitedConnectivity:
					return new CloudResult(CloudStatus.LimitedNetwork);
				case ErrorState.NotConnected:
                    return new CloudResult(CloudStatus.NoNetwork);
                case ErrorState.SslError:
                    return new CloudResult(CloudStatus.SslError);
                default:
                    // A 503 status gives "CM_503"; a missing status gives "CM_0".
                    return new CloudResult(CloudStatus.ServiceError, string.Format("CM_{0}", (statusCode.HasValue) ? (int)statusCode.Value : 0));
            }
        }
    }
}
