/*
 * Keeps the observable list of offline radio mixes in step with the local data store, the
 * downloader and the player. The constructor rebuilds the list from stored mix data.
 * InitialiseCore then prepares the directories, subscribes to the downloading listener's events
 * and resumes pending downloads. TakeMixOffline and RefreshMix both go through DownloadMixAsync,
 * which opens an offline play session, records tracks in the store and queues the files. Listener
 * events then find mixes by Id to update their status and progress. Deleting a mix removes it from
 * the list, the store and the queue, then purges unreferenced files in the background.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.Analytics.Collectors.DataSnapshots;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Offline.Types;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Types.Radio;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Radio;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Offline
{
	/// <summary>
	/// Passes the dispatcher to InitialisableLockBase, whose InitialiseCore override below does the
	/// one-time setup that must follow construction.
	/// </summary>
	public sealed class OfflineMixesModel : InitialisableLockBase, IOfflineMixesModel
	{
		private readonly IDispatcher _dispatcher;
		private readonly IDownloader _downloader;
		private readonly IFileOperations _fileOperations;
		private readonly IMusicDataContext _musicDataContext;
		private readonly IPlayer _player;
		private readonly IMusicClient _musicClient;
		private readonly IAccount _account;
		private readonly IOfflinePath _offlinePath;
		private readonly IScreen _screen;
		/// <summary>
		/// Its ProgressCalculated and StatusCalculated events are subscribed in InitialiseCore,
		/// before it is registered with the downloader.
		/// </summary>
		private readonly IDownloadingListener _downloadingListener;
		/// <summary>
		/// Optional and may be null, so every call on it is preceded by a null check.
		/// </summary>
		private readonly IOfflineDownloadNotifier _offlineDownloadNotifier;

		private readonly IDownloadAnalyticsCollector _downloadAnalyticsCollector;
		private readonly IAnalyticsEngine _analyticsEngine;

		private readonly ICurrentStoreConfiguration _storeConfiguration;
		private readonly IDeviceDetails _deviceDetails;

		public OfflineMixesModel(IDispatcher dispatcher,
			IMusicDataContext musicDataContext,
			IFileOperations fileOperations,
			IDownloader downloader,
			IPlayer player,
			IMusicClient musicClient,
			IAccount account,
			IOfflinePath offlinePath,
			IScreen screen,
			IDownloadingListener downloadingListener,
			IDownloadAnalyticsCollector downloadAnalyticsCollector,
			IAnalyticsEngine analyticsEngine,
			ICurrentStoreConfiguration storeConfiguration,
			IDeviceDetails deviceDetails,
			IOfflineDownloadNotifier offlineDownloadNotifier = null)
			: base(dispatcher)
		{
			this._dispatcher = dispatcher;
			this._musicDataContext = musicDataContext;
			this._fileOperations = fileOperations;
			this._downloader = downloader;
			this._player = player;
			this._musicClient = musicClient;
			this._account = account;
			this._offlinePath = offlinePath;
			this._screen = screen;
			this._downloadingListener = downloadingListener;

			this._downloadAnalyticsCollector = downloadAnalyticsCollector;
			this._analyticsEngine = analyticsEngine;
			this._storeConfiguration = storeConfiguration;
			this._deviceDetails = deviceDetails;

			this._offlineDownloadNotifier = offlineDownloadNotifier;

			// Seeds come from parsing ServiceId when the stored mix is seeded, otherwise from a
			// single seed built from ServiceId as a mix id; a blank Thumb yields a null
			// Thumb200Uri.
			var mixData = musicDataContext.FetchOfflineMixesData();
			OfflineMix[] offlineMixesList = mixData.Select(offlineMixData =>
				new OfflineMix(
				new Mix
				{
					IsOffline = true,
					Seeds = offlineMixData.IsSeeded ? SeedCollection.Parse(offlineMixData.ServiceId) : new SeedCollection(Seed.FromMixId(offlineMixData.ServiceId)),
					Name = offlineMixData.Name,
					Thumb200Uri = !string.IsNullOrWhiteSpace(offlineMixData.Thumb) ? new Uri(offlineMixData.Thumb) : null,
				},
				offlineMixData.IsComplete,
				offlineMixData.LastDownloadedDate,
				this._dispatcher)
				{ Id = offlineMixData.Id }).ToArray();

			// Pending mixes have their analytics tracking re-registered, and every mix gets a
			// background lookup for locally stored artwork.
			foreach (OfflineMix item in offlineMixesList)
			{
				// Restore the analytic download status for incomplete offline stations
				// Pending mixes were interrupted before finishing, so analytics tracking of their
				// download is re-registered at startup.
				if (item.DownloadStatus == DownloadStatus.Pending)
				{
					this._downloadAnalyticsCollector.RegisterMixDownload(item.Mix);
				}
				// Each lookup is handed to the background, so the constructor does not wait for
				// file checks; any local artwork URI is applied later on the UI thread.
				this._dispatcher.ToBackground(UpdateOfflineMixLocalArtworkUriAsync(item));
			}

			OfflineMixes = new ObservableCollection<OfflineMix>(offlineMixesList);
		}

		public bool HasReachedOfflineLimit
		{
			// Counts every listed mix, whether complete, pending or failed; for example, with a
			// limit of 5 and 5 mixes listed, this is true.
			get { return OfflineMixes.Count >= _storeConfiguration.OfflineStationLimit; }
		}

		public int OfflineStationsLimit
		{
			get { return _storeConfiguration.OfflineStationLimit; }
		}

		public bool UnlimitedOfflineMixes
		{
			// int.MaxValue serves as the marker for no limit.
			get { return _storeConfiguration.OfflineStationLimit == int.MaxValue; }
		}

		public ObservableCollection<OfflineMix> OfflineMixes { get; private set; }

		#region Public methods

		/// <summary>
		/// The player is reset first so the mix is not playing while its data and files are
		/// removed; Single throws unless exactly one listed mix is equivalent.
		/// </summary>
		public async Task DeleteOfflineMix(Mix mix)
		{
			// Stop the player if it's currently playing the mix
			await _player.ResetIfPlaying(MixToPlayable(mix)).ConfigureAwait(false);

			OfflineMix offlineMix = OfflineMixes.Single(x => x.Mix.IsEquivalent(mix));

			// Removal from the observable list is dispatched to the UI thread.
			await Dispatch.ToUiLazy(() => OfflineMixes.Remove(offlineMix));

			if (_offlineDownloadNotifier != null)
			{
				_offlineDownloadNotifier.DeleteOfflineNotification(offlineMix);
			}

			_musicDataContext.DeleteOfflineMix(mix);

			// Drops any queued downloads whose OfflineMixId matches the deleted mix's Id.
			await _downloader.CleanQueueAsync(item => ((IOfflineItemDownload)item).OfflineMixId == offlineMix.Id).ConfigureAwait(false);

			// Runs after the store deletion, so the deleted mix's ids are no longer reported as in
			// use and its files get purged.
			BeginPurgeOfflineFiles();
		}

		public bool HasExpired(Mix mix)
		{
			// Single throws if the mix is not in the list.
			var offlineMix = OfflineMixes.Single(x => x.Mix.IsEquivalent(mix));
			return offlineMix.HasExpired;
		}

		public async Task RefreshMix(Mix mix)
		{
			Playables.IPlayable mixAsPlayable = MixToPlayable(mix);
			await _player.ResetIfPlaying(mixAsPlayable).ConfigureAwait(false);
			var offlineMix = OfflineMixes.Single(x => x.Mix.IsEquivalent(mix));
			// The same new download date is applied to the in-memory mix and the store before
			// downloading again.
			DateTime downloadedDate = ConfigurableDateTime.UtcNow;
			offlineMix.Reset(downloadedDate);
			this._musicDataContext.UpdateOfflineMixForRefresh(mix, downloadedDate);

			// A non-offline copy is passed as the queue builder's source, while the session
			// request uses offlineMix's seeds.
			Mix originalMix = new Mix
			{
				IsOffline = false,
				Seeds = mix.Seeds,
				Name = mix.Name,
				Thumb200Uri = mix.Thumb200Uri
			};

			await DownloadMixAsync(originalMix, offlineMix).ConfigureAwait(false);
		}

		public Task ResumePendingDownloadsAsync()
		{
			// Each RefreshMix call is started without being awaited, so the returned task tracks
			// only RestoreQueueAsync.
			foreach (var item in this.OfflineMixes.Where(x => x.DownloadStatus == DownloadStatus.Pending))
			{
				this.RefreshMix(item.Mix).ConfigureAwait(false);
			}

			return this._downloader.RestoreQueueAsync();
		}

		public async Task<OfflineResult> TakeMixOffline(Mix mix)
		{
			OfflineMix offlineMix;

			// The duplicate check comes before the limit check, so a mix already offline reports
			// AlreadyOffline even when the limit is reached.
			if (OfflineMixes.Count(x => x.Mix.IsEquivalent(mix)) != 0)
			{
				return OfflineResult.AlreadyOffline;
			}

			if (HasReachedOfflineLimit)
			{
				return OfflineResult.OverLimit;
			}

			DateTime downloadedDate = ConfigurableDateTime.UtcNow;
			offlineMix = new OfflineMix(new Mix
			{
				IsOffline = true,
				Seeds = mix.Seeds,
				Name = mix.Name,
				Thumb200Uri = mix.Thumb200Uri
			},
				false,
				downloadedDate,
				this._dispatcher);

			// The item is added on the UI thread. Its Id is assigned afterwards on the same
			// object, so status events can only match it once CreateOfflineMix returns.
			_dispatcher.ToUi(
				() => OfflineMixes.Add(offlineMix));

			offlineMix.Id = this._musicDataContext.CreateOfflineMix(offlineMix.Mix, downloadedDate);

			await DownloadMixAsync(mix, offlineMix).ConfigureAwait(false);

			// Success is returned even if the session request fails; that failure is recorded only
			// in the mix's DownloadStatus.
			return OfflineResult.Success;
		}

		#endregion

		#region Protected methods

		protected override async Task<bool> InitialiseCore()
		{
			// Directories must exist before any download can be resumed or queued.
			await _offlinePath.InitializeDirectories();

			_downloadingListener.ProgressCalculated += DownloadingListenerProgressCalculated;
			_downloadingListener.StatusCalculated += DownloadingListenerStatusCalculatedAsync;

			this._downloader.RegisterDownloadListener(_downloadingListener);

			// Pending downloads are resumed only when EnsureAnonStateAsync reports true.
			var hasAnonymousAccount = await _account.EnsureAnonStateAsync();

			if (hasAnonymousAccount)
			{
				await this.ResumePendingDownloadsAsync().ConfigureAwait(false);
			}

			// Build the offline stations snapshot
			DataSnapshotBuilder.BuildOfflineCountSnapshot(this._analyticsEngine, this._musicDataContext).Collect();

			return true;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// This async void event handler maps a status update to a listed mix by OfflineMixId. It
		/// ignores arguments that are not offline status arguments and ids that match no listed
		/// mix.
		/// </summary>
		private async void DownloadingListenerStatusCalculatedAsync(object sender, StatusEventArgs e)
		{
			var args = e as OfflineStatusEventArgs;

			if (args == null)
			{
				return;
			}

			var item = OfflineMixes.FirstOrDefault(x => x.Id == args.OfflineMixId);

			if (item == null)
			{
				return;
			}

			item.DownloadStatus = args.Status;

			// A finished mix is marked complete in the store only on Complete, and is logged
			// otherwise. Either way its entries are cleaned from the queue with the predicate
			// supplied in the event.
			if (item.IsFinished())
			{
				if (item.DownloadStatus == DownloadStatus.Complete)
				{
					item.DisplayFinishedText = true;
					this._musicDataContext.MarkOfflineMixComplete(item.Mix);
				}
				else
				{
					Logger.Error(this, string.Format("Offline mix {0} failed with status {1}", item.Id, item.DownloadStatus.ToString()));
				}

				await _downloader.CleanQueueAsync(args.RemovePredicate);
			}

			// Runs for every matched mix, finished or not, so the notification tracks each status
			// change.
			this.UpdateDownloadNotification(item);
		}

		private void DownloadingListenerProgressCalculated(object sender, ProgressEventArgs e)
		{
			if (!(e is OfflineProgressEventArgs args))
			{
				return;
			}

			// Progress for an unknown mix Id is dropped silently.
			var offlineMix = OfflineMixes.FirstOrDefault(item => item.Id == args.OfflineMixId);

			if (offlineMix != null)
			{
				offlineMix.DownloadProgress = args.Progress;
				this.UpdateDownloadNotification(offlineMix);
			}
		}

		private void UpdateDownloadNotification(OfflineMix offlineMix)
		{
			if (_offlineDownloadNotifier != null)
			{
				this._offlineDownloadNotifier.UpdateOfflineDownloadNotification(offlineMix);
			}
		}

		private async Task DownloadMixAsync(Mix originalMix, OfflineMix offlineMix)
		{
			// High quality needs both the store setting and a Wi-Fi connection; for example, with
			// high quality enabled but the device on a cellular connection, the quality stays Low.
			SoundQuality audioQuality = SoundQuality.Low;

			if (this._storeConfiguration.IsHighQualityAudioEnabled
				&& this._deviceDetails.NetworkConnectionType == ConnectionType.Wifi)
			{
				audioQuality = SoundQuality.High;
			}

			Response<AdsPlaySessionResponse> response = await this._musicClient.StartAdsPlaySessionAsync(
				pageSize: OfflineMixConstants.OfflineStationSize,
				seeds: offlineMix.Mix.Seeds,
				soundQuality: audioQuality,
				isOffline: true);

			if (!response.Succeeded)
			{
				Logger.Error(this, "Offline session request failed");

				ErrorState errorState = response.AsGarvaToError();
				// No error or a service issue counts as a permanent failure; any other error state
				// is treated as a network failure, which is temporary.
				offlineMix.DownloadStatus = errorState == ErrorState.None || errorState == ErrorState.ServiceIssue
					? DownloadStatus.PermanentFail
					: DownloadStatus.TemporaryFail;

				// Nothing is queued, and no session id or tracks are written to the store.
				return;
			}

			// The session id is stored before any track rows are created for the mix.
			this._musicDataContext.UpdateOfflineMixSessionId(offlineMix.Mix, response.Result.SessionId);
			var queueBuilder = new OfflineQueueBuilder(originalMix, this._musicDataContext, this._offlinePath, this._musicClient, this._screen);
			await queueBuilder.AddMixArtwork(); // Whether this fails is irrelevant, it's more of a nice to have
			foreach (IPlaySessionItem sessionItem in response.Result.PlaySessionItems)
			{
				// Session items without Product metadata are skipped and get no track row or
				// download.
				if (!(sessionItem.Metadata is Product product))
				{
					continue;
				}

				var productPlaylistItem = new ProductPlaylistItem(product, audioQuality);

				// The store row is created first because its returned trackId is needed by the
				// queue builder.
				int trackId = this._musicDataContext.CreateTrackForOfflineStation(offlineMix.Mix, productPlaylistItem);

				await queueBuilder.AddTrack(productPlaylistItem, trackId);
				await queueBuilder.AddArtistArtwork(product);
			}

			// The whole queue is built before a single QueueDownloadAsync call.
			IDownload[] tracksToDownload = queueBuilder.ToQueue().ToArray();
			await this._downloader.QueueDownloadAsync(tracksToDownload);

			this.UpdateDownloadNotification(offlineMix);
		}

		private Playables.IPlayable MixToPlayable(Mix mix)
		{
			// Builds the playable that ResetIfPlaying compares against; the third argument is the
			// negation of the mix's IsOffline flag.
			return new RadioPlayable(
				mix.Name,
				mix.Seeds,
				!mix.IsOffline,
				true,
				mix.Thumb50Uri,
				mix.Thumb100Uri,
				mix.Thumb200Uri,
				mix.Thumb320Uri,
				mix.Thumb640Uri,
				mix.ShareId,
				mix.Description);
		}

		/// <summary>
		///     Kick off the offline media purging on the background thread
		///     It's racey, but a local db history state is not important
		///     Local FS hot files state is way more important and should be tracked precisely
		/// </summary>
		private void BeginPurgeOfflineFiles()
		{
			_dispatcher.ToBackground(async () =>
				{
					// Service ids still in use are read from the store, and all files in the
					// tracks and artwork directories are listed.
					IList<string> offlineStationIds = this._musicDataContext.FetchOfflineServiceIdsInUse();

					var tracksDirFiles = await this._fileOperations.FetchFilesInDirectoryAsync(this._offlinePath.GetTracksPath())
						.ConfigureAwait(false);
					var filesInTracksDir = tracksDirFiles.ToList();

					var artworkDirFiles = await this._fileOperations.FetchFilesInDirectoryAsync(this._offlinePath.GetArtworkPath())
						.ConfigureAwait(false);
					var filesInArtworkDir = artworkDirFiles.ToList();

					var trackFilesToKeep = new List<string>();
					var artworkFilesToKeep = new List<string>();

					foreach (string id in offlineStationIds)
					{
						// Files are matched by path suffix. SingleOrDefault allows at most one
						// matching file per id in each directory.
						string matchingArtworkFilePath = filesInArtworkDir.SingleOrDefault(
							x => x.EndsWith(this._offlinePath.CreateArtworkPath(id).Path));

						string matchingTrackFilePath = filesInTracksDir.SingleOrDefault(
							x => x.EndsWith(this._offlinePath.CreateTrackPath(id).Path));

						if (matchingArtworkFilePath != null)
						{
							artworkFilesToKeep.Add(matchingArtworkFilePath);
						}

						if (matchingTrackFilePath != null)
						{
							trackFilesToKeep.Add(matchingTrackFilePath);
						}
					}

					// Any file not kept for some in-use id is deleted; for example, artwork files
					// a and b with only a matched leaves b to remove, together with unmatched
					// track files.
					IEnumerable<string> extraArtworkFiles = filesInArtworkDir.Except(artworkFilesToKeep);
					IEnumerable<string> extraTrackFiles = filesInTracksDir.Except(trackFilesToKeep);
					IEnumerable<string> extraFilesToRemove = extraArtworkFiles.Union(extraTrackFiles);

					foreach (string filePath in extraFilesToRemove)
					{
						await this._fileOperations.DeleteAsync(filePath).ConfigureAwait(false);
					}
				});
		}

		private async Task UpdateOfflineMixLocalArtworkUriAsync(OfflineMix offlineMix)
		{
			string serviceId = offlineMix.Mix.GetServiceId();

			// Mixes without a service id have no artwork file path to check.
			if (string.IsNullOrEmpty(serviceId))
			{
				return;
			}

			string filePath = this._offlinePath.CreateArtworkPath(serviceId).Path;

			bool fileExists = await this._fileOperations.ExistsAsync(filePath).ConfigureAwait(false);

			// The mix keeps its existing artwork when no local file is present.
			if (!fileExists)
			{
				return;
			}

			Uri localArtworkUri = this._fileOperations.CreateFullNativeUri(filePath);
			// Set on the UI thread because the property belongs to an item in the observable list.
			await this._dispatcher.ToUiAsync(() => offlineMix.EffectiveArtworkUri = localArtworkUri).ConfigureAwait(false);
		}

		public void ClearFinishedDownloads()
		{
			// Clears the flag that the status handler sets on completion, for every listed mix.
			foreach (var item in this.OfflineMixes)
			{
				item.DisplayFinishedText = false;
			}
		}

		#endregion
	}
}
