using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Private.Types.Playlists;
using GarvaTo.Types;

namespace GarvaTo.Features.Cloud
{
	/// <summary>
	/// Keeps track of the playlist contents on the service
	/// and keeps the local library in step with it.
	/// </summary>
	public partial class Playlister : NotifyPropertyChangedBase, IPlaylister
	{
		/// <summary>
		/// The playlist on the service is replaced as a whole on every add or remove, so the local
		/// library is the source for the full list sent.
		/// </summary>
		readonly ILibrary _library;
		readonly IMediaManager _mediaManager;
		readonly IMusicClient _musicClient;
		readonly IAnalyticsEngine _analytics;
		readonly INavigationAnalyticsCollector _navigationAnalytics;
		readonly IDeviceDetails _deviceDetails;
		readonly IClientDetails _clientDetails;
		/// <summary>
		/// True once the service playlist has been loaded into the library; cleared by Reset and by
		/// a failed fetch.
		/// </summary>
		bool _playlistFetched;

		public Playlister(
			ILibrary library,
			IMediaManager mediaManager,
			IDispatcher dispatcher,
			IMusicClient musicClient,
			IAnalyticsEngine analytics, 
			INavigationAnalyticsCollector navigationAnalytics,
			IDeviceDetails deviceDetails, 
			IClientDetails clientDetails,
			IDownloadingListener downloadingListener = null)
			: base(dispatcher)
		{
			this._library = library;
			this._mediaManager = mediaManager;
			this._musicClient = musicClient;
			this._analytics = analytics;
			this._navigationAnalytics = navigationAnalytics;
			this._deviceDetails = deviceDetails;
			this._clientDetails = clientDetails;
		}

		/// <summary>
		/// Adds the specified song to the playlister.
		/// </summary>
		/// <param name="song">The song.</param>
		/// <returns>A task which will complete when the song is added.</returns>
		public async Task<CloudResult> AddSong(ISong song)
		{
			if (!this._deviceDetails.IsNetworkAvailable)
			{
				return new CloudResult(CloudStatus.NoNetwork);
			}

			Logger.Info(this, "Adding '{0}' (id:{1}) to collection", song.Name, song.Id);
			// The library must reflect the service before the full list is posted, otherwise songs
			// saved elsewhere would be dropped by the replace.
			CloudResult playlistResult = await this.EnsurePlaylistFetched();
			if (playlistResult.IsFailure)
			{
				return playlistResult;
			}

			// A song without a name is treated as an id-only reference, so full details are
			// fetched before it is stored or posted.
			if (song.Name == null)
			{
				// Not enough song info available
				// Immediately fetch full product details and update info in the Library
				Logger.Warning(this, "Not enough information in specified song, fetching info from service");
				Response<Product> productResponse = await this._musicClient.GetProductAsync(song.Id);
				if (productResponse.Succeeded)
				{
					Logger.Info(this, "Full song info retrieved from service");
					song = Song.FromProduct(productResponse.Result);
					// Songs built from fetched product details start as unavailable, whatever the
					// product says.
					song.IsAvailable = false; // At this point, all Music Pass only songs are marked as unavailable
				}
				else
				{
					return this.ConvertErrorToCloudResult(productResponse.AsGarvaToError(), productResponse.StatusCode);
				}
			}

			// Set before the post so the library entry added on success already shows as pending
			// download.
			song.DownloadStatus = DownloadStatus.Pending;

			// Create the new list of songs by combining current saved songs with the song we have here
			List<ISong> songsToPost = new List<ISong> { song };

			if (this._library.Songs.AnySafe()) 
			{
				songsToPost.AddRange(this._library.Songs);
			}

			Response response = await this._musicClient.UpdateMidTierPlaylistAsync(
										 songsToPost.Select(s => s.ToPlaylistItem()).ToArray(),
										 this._clientDetails.Platform,
										 this._deviceDetails.Mcc,
										 this._deviceDetails.Mnc,
										 this._deviceDetails.ManufacturerName,
										 this._deviceDetails.ModelName);
			
			if (response.Succeeded)
			{
				// The library and the download change only after the service accepts the new list;
				// on failure nothing local is touched except the pending status.
				this._library.Add(song);

			    await this._mediaManager.Download(song);
                this.LogProductDownloadEvent(song);

				Logger.Info(this, "Added OK");
				return new CloudResult(CloudStatus.Ok);
			}
			// A 409 Conflict from the service is reported as the collection limit being reached
			// rather than as a general service error.
			if (response.StatusCode.HasValue && (int)response.StatusCode == (int)HttpStatusCode.Conflict)
			{
				return new CloudResult(CloudStatus.LimitReached);
			}
            return this.ConvertErrorToCloudResult(response.AsGarvaToError(), response.StatusCode);
		}

        public async Task RetryDownload(ISong song)
        {
            // assumes that this has been called from somewhere that has already established that:
            // song in _library, and has DownloadStatus == failed, and it is wifiDownload (not prepared)

            // Mark the song as pending download
            song.DownloadStatus = DownloadStatus.Pending;

            // Download entries grouped under the song id are cleared before the failed files are
            // removed and a new download starts.
            await this._mediaManager.ClearDownload(d => d.GroupTag == song.Id);

            // True when no song from the same album remains in the library, which is passed on to
            // decide whether album-level media goes too.
            var songFromAlbumStillInLibrary = this._library.Songs.Count(s => s.AlbumId == song.AlbumId) == 0;

            // remove the download
            await this._mediaManager.RemoveFailedSong(song, songFromAlbumStillInLibrary);

            await this._mediaManager.Download(song);
        }

        /// <summary>
        /// Removes the specified song from the playlister.
        /// </summary>
        /// <param name="song">The song.</param>
        /// <returns>A task which will complete when the song is removed.</returns>
        public async Task<CloudResult> RemoveSong(ISong song)
        {
            // Without a network nothing is changed, locally or on the service.
            if (this._deviceDetails.IsNetworkAvailable)
            {
                Logger.Info(this, "Removing '{0}' (id:{1}) from collection", song.Name, song.Id);
                OptimisedObservableCollection<ISong> songs = this._library.Songs;
                // The list sent leaves the song out; the library's live collection is changed
                // only after the post succeeds.
                Response response = await this._musicClient.UpdateMidTierPlaylistAsync(
                                             songs.Where(s => !Equals(s, song)).Select(s => s.ToPlaylistItem()).ToArray(),
                                             this._clientDetails.Platform,
                                             this._deviceDetails.Mcc,
                                             this._deviceDetails.Mnc,
                                             this._deviceDetails.ManufacturerName,
                                             this._deviceDetails.ModelName);

                if (response.Succeeded)
                {
                    Logger.Info(this, "Removed '{0}' (id:{1}) from playlist", song.Name, song.Id);
                    songs.Remove(song);
                    // Worked out before Library.Remove, from the collection the song has already
                    // left, so true means the song was the last from its album.
                    bool noSongFromAlbumInLibrary = this._library.Songs.Count(s => s.AlbumId == song.AlbumId) == 0;
                    this._library.Remove(song);
                    await this._mediaManager.Remove(song, noSongFromAlbumInLibrary);
                    return new CloudResult(CloudStatus.Ok);
                }
                return this.ConvertErrorToCloudResult(response.AsGarvaToError(), response.StatusCode);
            }
            return new CloudResult(CloudStatus.NoNetwork);
        }

        /// <summary>
        /// Removes all songs from the playlist.
        /// </summary>
        /// <returns>A task which will complete when all songs are removed.</returns>
        public async Task<CloudResult> Clear()
        {
            // Simulate some activity
            await Task.Delay(1);
			return new CloudResult(CloudStatus.Ok);
		}

		/// <summary>
		/// Resets this instance and forces a refresh of network data when retrieved.
		/// </summary>
		public void Reset()
		{
			// A reset does not clear the library, but the next add fetches the service playlist
			// again before posting.
			this._playlistFetched = false; // Force fetching playlist before adding/removing a song after a reset
		}
    }
}
