namespace Nokia.Media.AudioAgent.Core
{
	using Data;
	using Data.Interfaces;
	using Data.Types;
	using Debugging;
	using InitiatePlayback;
	using Microsoft.Devices;
	using Microsoft.Phone.BackgroundAudio;
	using Microsoft.Phone.Info;
	using Microsoft.Phone.Reactive;
	using Music.Types;
	using Player;
	using Models;
	using Models.Logging;
	using Nokia.Music;
	using Extensions;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Resources;
	using Types;
	using Utilities.ImageCache;
	using Utilities.Logging;
	using Utilities.Network;
	using Utilities.Serialisation;

    public class BackgroundPlaybackController : IBackgroundPlaybackController
	{
		private const double AppPlayerVolumeLevel = 1;

		private const string DefaultArtworkPath = "AppTileMedium.png";

		private static readonly object PlaylistProviderLock = new object();

		private IAudioTrack _currentTrack;

		private bool _playbackStopping;

		private IPlaylistProvider _playlistProvider;

		private Nokia.Utilities.Network.IDeviceNetworkInformation _deviceNetworkInformation;

        public BackgroundPlaybackController()
		{
		}

		[Inject]
		public IBackgroundAuthorisationProvider BackgroundAuthProvider { get; set; }

		[Inject]
		public IBackgroundEventsFactory BackgroundEventsFactory { get; set; }

		[Inject]
		public Nokia.Media.AudioAgent.Core.Models.Logging.IMusicClientLogger ClientLogger { private get; set; }

		[Inject]
		public IPlayerEventsManager Events { private get; set; }

		[Inject]
		public IImageCachePipeline ImageCachePipeline { get; set; }

		[Inject]
		public INowPlayingTileModel NowPlayingTileModel { private get; set; }

		[Inject]
		public IPlaylistProviderFactory PlaylistFactory { get; set; }

		public IPlaylistProvider PlaylistProvider
		{
			get
			{
				if (this._currentTrack != null)
				{
					// The provider is rebuilt when there is none or when it reports through
					// ReplaceMe that the current track's tag needs a different provider. The
					// setter moves the DataError subscription across.
					if (this._playlistProvider == null || this._playlistProvider.ReplaceMe(this._currentTrack.Tag))
					{
						this.PlaylistProvider = this.PlaylistFactory.ConstructPlaylistProviderFromTag(this._currentTrack.Tag);
					}
				}

				// With no current track, a provider is built from a null tag, but only if none
				// exists yet. An existing provider is kept even when no track is set.
				if (this._playlistProvider == null && this._currentTrack == null)
				{
					this.PlaylistProvider = this.PlaylistFactory.ConstructPlaylistProviderFromTag(null);
				}

				return this._playlistProvider;
			}

			set
			{
				// The lock is static, so it covers every instance. The old provider is
				// unsubscribed before the swap, so DataError from it is no longer forwarded.
				lock (PlaylistProviderLock)
				{
					if (this._playlistProvider != null)
					{
                        this._playlistProvider.DataError -= this.ReportDataError;
					}

					this._playlistProvider = value;

					if (this._playlistProvider != null)
					{
                        this._playlistProvider.DataError += this.ReportDataError;
					}
				}
			}
		}

        [Inject]
        public IRadioDataRepositoryProvider RepositoryProvider { get; set; }

		[Inject]
		public IRestoreModel RestoreModel { get; set; }

		[Inject]
		public ISerialiser Serialiser { get; set; }

		[Inject]
		public Nokia.Utilities.Network.IDeviceNetworkInformation DeviceNetworkInformation
		{
			private get;
			set;
		}

		public async Task OnCancel()
		{
			await Task.Run(() => this.NowPlayingTileModel.RestoreAppTile());
		}

        public async System.Threading.Tasks.Task OnError(IBackgroundAudioPlayer player, IAudioTrack track, bool isFatal, Exception error)
		{
			this._currentTrack = player.Track;
			if (this._currentTrack != null)
			{
                IPlaybackRules rules = this.PlaylistProvider.Rules;
				// The counter lives on the provider's rules and is incremented before the check,
				// so the first error moves on and a second in a row becomes fatal. Playback-state
				// paths reset it.
				if (++rules.ConsecutivePlaybackErrorCount > 1)
				{
                    Logger.Error(this, "ConsecutivePlaybackErrorCount exceeded");
					isFatal = true;
				}
			}
			else
			{
                Logger.Error(this, "No track available");
				isFatal = true;
                this.RaiseErrorNamedEvent(RadioError.RadioStationNotAvailable, player);
			}

			try
			{
				// The error object can be null, e.g. on a load error of the background audio player
                if (error != null && error.Message == "-1072889803")
				{
                    Logger.Error(this, "No network connection available");
					player.Stop();
				}
				else
				{
                    Logger.Error(this, "NokiaBackgroundAudioPlayer.OnError: Title:{0} player.Error:{1} error.Message:{2} isFatal:{3}", this._currentTrack != null ? this._currentTrack.Title : "Unknown", player.Error, error != null ? error.Message : "Unknown Error", isFatal);

					if (isFatal)
					{
						IAudioTrack restoreTrack;
						TimeSpan? restorePosition;
						// A fatal error first tries to restore the stored track. The player is
						// stopped and cleared before the restored track becomes current. The
						// restore data is then cleared so the same restore is not reused.
						if (this.RestoreModel.TryDoRestore(RadioError.BackgroundAudioError, out restoreTrack, out restorePosition))
						{
							player.Stop();
							player.ClearTrack();
							this._currentTrack = restoreTrack;

							this.RestoreModel.Clear();

                            // After a restore, it only moves forward when the provider needs
                            // network and the network is up. Otherwise the restored track stays
                            // current without playback.
                            if (this.PlaylistProvider.RequiresNetworkConnection && this.DeviceNetworkInformation.IsNetworkAvailable)
							{
								await this.GotoNextTrack(player, Direction.Forward);
							}
						}
						else
						{
							this.RaiseErrorNamedEvent(RadioError.BackgroundAudioError, player);
						}
					}
					else
					{
						// For a non-fatal error with a network provider and no connection, the
						// track is only marked as played and no skip is attempted.
						if (this.PlaylistProvider.RequiresNetworkConnection && !this.DeviceNetworkInformation.IsNetworkAvailable)
						{
							if (this.PlaylistProvider != null && this._currentTrack != null)
							{
                                this.PlaylistProvider.TrackPlayed(this._currentTrack.Tag);
							}
						}
						else
						{
							await this.GotoNextTrack(player, Direction.Forward);
						}
					}
				}

			}
			catch (PlayerResetRequiredException)
			{
                Logger.Error(this, "NokiaBackgroundAudioPlayer.OnError: Player reset required, event raised to foreground");
			}
			catch (Exception exception)
			{
                Logger.Error(this, "NokiaBackgroundAudioPlayer.OnError: {0}", exception.Message);
				this.LogException(exception);
			}
		}

		public async Task OnPlayStateChanged(IBackgroundAudioPlayer player, IAudioTrack track, PlayState playState)
		{
            Logger.Info(this, "OnPlayStateChanged: {0}", playState);
			// Every callback reloads the current track from the player, so this field reflects the
			// latest event and is not carried over from an earlier one.
			this._currentTrack = player.Track;

			// While the stopping flag is set, every state except Stopped is ignored.
			// PlayStateStopped is the only place shown that clears the flag.
			if (this._playbackStopping && playState != PlayState.Stopped)
			{
				return;
			}

			switch (playState)
			{
				case PlayState.Paused:
					await this.PlayStatePaused(player);
					break;
				case PlayState.Playing:
					await this.PlayStatePlaying(player);
					break;
				case PlayState.Stopped:
					this.PlayStateStopped();
					break;
				case PlayState.TrackEnded:
					await this.PlayStateTrackEnded(player);
					break;
				case PlayState.TrackReady:
					await this.PlayStateTrackReady(player);
					break;
				case PlayState.Shutdown:
					await this.PlayStateShutDown(player);
					break;
			}
		}

		public async Task OnUserAction(IBackgroundAudioPlayer player, IAudioTrack track, UserAction action, object param)
		{
            Logger.Info(this, "OnUserAction: {0}", action);
			this._currentTrack = player.Track;

			switch (action)
			{
				case UserAction.Stop:
					this.UserActionStop(player);
					break;
				case UserAction.Play:
					await this.UserActionPlay(player);
					break;
				case UserAction.Pause:
					this.UserActionPause(player);
					break;
				case UserAction.SkipNext:
					if (!this.CheckPermission(this._currentTrack, EnabledPlayerControls.SkipNext))
					{
						break;
					}

					await this.UserActionSkipNext(player);
					break;
				case UserAction.SkipPrevious:
					if (!this.CheckPermission(this._currentTrack, EnabledPlayerControls.SkipPrevious))
					{
						break;
					}

					await this.UserActionSkipPrevious(player);
					break;
				case UserAction.FastForward:
					if (!this.CheckPermission(this._currentTrack, EnabledPlayerControls.FastForward))
					{
						break;
					}

					player.FastForward();
					break;
				case UserAction.Rewind:
					if (!this.CheckPermission(this._currentTrack, EnabledPlayerControls.Rewind))
					{
						break;
					}

					player.Rewind();
					break;
				case UserAction.Seek:
					// Lets not block scrubbing on restore tracks because they may not last the full seek
					if (this._currentTrack.Tag.TrackType == TrackType.Restored ||
						(this.CheckPermission(this._currentTrack, EnabledPlayerControls.FastForward) && param != null))
					{
						player.CurrentPosition = (TimeSpan)param;
					}
					break;
			}
		}

		private static void ResetPlayerVolumeLevel(IBackgroundAudioPlayer player)
		{
			player.Volume = AppPlayerVolumeLevel;
		}

		private bool CheckPermission(IAudioTrack currentTrack, EnabledPlayerControls control)
		{
			// Every requested bit must be set in PlayerControls. A null track denies all controls.
			return currentTrack != null && (currentTrack.PlayerControls & control) == control;
		}

		private async Task<bool> GotoNextTrack(IBackgroundAudioPlayer player, Direction direction, bool startPlayback = true, RepeatMode? loop = null)
		{
            IAudioTrack currentTrack = this._currentTrack;
			if (currentTrack != null && currentTrack.Tag != null)
			{
                this.PlaylistProvider.TrackPlayed(currentTrack.Tag);

                IAudioTrack newTrack =
                    await
                    this.PlaylistProvider.TryGetNextTrack(currentTrack, direction, currentTrack.Tag.RepeatEnabled ?? loop);

				if (newTrack != null)
				{
					// The provider's new track inherits repeat, shuffle, type and station name
					// from the current tag, so these settings carry across the playlist.
					newTrack.Tag.RepeatEnabled = currentTrack.Tag.RepeatEnabled;
					newTrack.Tag.ShuffleEnabled = currentTrack.Tag.ShuffleEnabled;
					newTrack.Tag.Type = currentTrack.Tag.Type;
					newTrack.Tag.StationName = currentTrack.Tag.StationName;

					player.Track = newTrack;

					this.Events.OnTrackSet.Raise(new TrackSetEvent { Source = newTrack.Source.ToString(), Time = DateTime.UtcNow });

					this.RestoreModel.StoreCurrentTrackInfo(newTrack, null);

					if (startPlayback)
					{
						if (!this.TryPlay(player))
						{
							// If play fails, the new track is cleared from the player so it is not
							// left loaded in a broken state.
							player.Track = null;
                            this.RaiseErrorNamedEvent(RadioError.BackgroundAudioError, player);
                            return false;
						}
					}
					else
					{
						try
						{
							player.Pause();
						}
						catch
						{
						}
					}

					return true;
				}
			}
            // NoTracks is raised for every provider type except local playlists. Running out of
            // local tracks ends quietly.
            if (!(this.PlaylistProvider is LocalPlaylistProvider))
            {
            this.RaiseErrorNamedEvent(RadioError.NoTracks, player);
            }

			return false;
		}

		private async Task PlayStatePaused(IBackgroundAudioPlayer player)
		{
			// Storing the restore info runs in parallel with the pause event log and is awaited
			// last. The tile reset is queued on the UI dispatcher.
			Task storeTask = Task.Run(() => { this.RestoreModel.StoreCurrentTrackInfo(player.Track, player.CurrentPosition); });
            await this.PlaylistProvider.LogUserEventAsync(player, UserEventAction.Pause);
			Deployment.Current.Dispatcher.BeginInvoke(this.NowPlayingTileModel.RestoreAppTile);
			await storeTask;
		}

		private async Task PlayStatePlaying(IBackgroundAudioPlayer player)
		{
			// The first track of a mix resets the stored skip data and turns skipping back on,
			// since skip-next turns it off.
			if (this._currentTrack.IsFirstInMix())
			{
				this.RepositoryProvider.Value.ResetSkipData();
				player.SkipEnabled = true;
			}

			RadioRecordPlaybackResult results = await this.PlaylistProvider.RecordPlayback(this._currentTrack);

			player.SetTag(this._currentTrack.Tag);
			RecentlyPlayedTrackData recentlyPlayedTrackData = null;
			IRadioUsageData radioUsageData = null;
			if (results != null)
			{
				recentlyPlayedTrackData = results.RecentlyPlayedTrackData;
				radioUsageData = results.RadioUsageData;
			}

			if (recentlyPlayedTrackData != null)
			{
				recentlyPlayedTrackData.LastPlayedDate = DateTime.Now;
				this.RepositoryProvider.Value.Insert(recentlyPlayedTrackData);
			}

            await this.PlaylistProvider.LogUserEventAsync(player, UserEventAction.Play);

			if (radioUsageData != null)
			{
				RadioUsageData matchedUsageData = this.RepositoryProvider.Value.GetLastRadioUsageData(radioUsageData.Seed);

				// A usage row is inserted when the last row for the same seed is missing or
				// belongs to another entity. For local playback, it is also inserted when the
				// track name changed and the last row isn't completed.
				if (matchedUsageData == null || matchedUsageData.EntityId != radioUsageData.EntityId 
                    || (radioUsageData.ActionType == AnalyticsActionTypeEnum.LocalPlayback 
                        && (matchedUsageData.TrackName != radioUsageData.TrackName && matchedUsageData.Completed != true)))
				{
					this.RepositoryProvider.Value.Insert(radioUsageData);
				}
			}

			await this.SetNowPlayingItem(this._currentTrack, player);
		}

		private async Task PlayStateShutDown(IBackgroundAudioPlayer player)
		{
			await Task.Run(() => this.NowPlayingTileModel.RestoreAppTile());
		}

		private void PlayStateStopped()
		{
			this._playbackStopping = false;
            this.PlaylistProvider.CompleteRadioUsages();
		}

		private async Task PlayStateTrackEnded(IBackgroundAudioPlayer player)
		{
			// Usage and the completion log run on a background task alongside the error reset, and
			// both finish before moving on. This keeps the usage data for the finished track.
			Task usageTask = Task.Run(
				async () =>
				{
					if (this._currentTrack != null)
					{
                        await this.PlaylistProvider.UpdateRadioUsageData(player, PlayEndReason.Natural);
                        await this.PlaylistProvider.LogUserEventAsync(player, UserEventAction.Complete);
					}
				});

			this.ResetErrors();

			await usageTask;

			// When there is no next track, the normal app tile comes back.
			if (!await this.GotoNextTrack(player, Direction.Forward))
			{
				this.NowPlayingTileModel.RestoreAppTile();
			}
		}

		private async Task PlayStateTrackReady(IBackgroundAudioPlayer player)
		{
			if (this._currentTrack != null && this._currentTrack.Source != null)
			{
				this.Events.OnTrackReady.Raise(new TrackSetEvent { Source = this._currentTrack.Source.ToString(), Time = DateTime.UtcNow });
			}

            await this.PlaylistProvider.LogUserEventAsync(player, UserEventAction.Load);

			// The token refresh check is told whether this provider plays over the network.
			await this.BackgroundAuthProvider.CheckTokenRefresh(this.PlaylistProvider.RequiresNetworkConnection);

			await Task.Run(() => this.RestoreModel.StoreCurrentTrackInfo(this._currentTrack, null));
		}

		private void RaiseErrorNamedEvent(RadioError error, IBackgroundAudioPlayer player)
		{
            string number = string.Empty;
            if (player.Track != null && player.Track.Tag != null)
            {
                number = player.Track.Tag.StationId;
            }

			// Only the error code and the provider's mix reach the foreground. The station id
			// gathered above is not used.
			this.Events.OnError.Raise(new RadioErrorEventArgs(error, this.PlaylistProvider.Mix, false));
		}

		private void ReportDataError(object sender, RadioErrorEventArgs e)
		{
			this.Events.OnError.Raise(e);
		}

		private void ResetErrors()
		{
            if (this._currentTrack != null)
			{
                this.PlaylistProvider.Rules.ConsecutivePlaybackErrorCount = 0;
			}
		}

		private async Task SetNowPlayingItem(IAudioTrack playingTrackData, IBackgroundAudioPlayer player)
		{
			if (playingTrackData != null)
			{
				if (playingTrackData.AlbumArt != null)
				{
					if (playingTrackData.AlbumArt.IsAbsoluteUri)
					{
						await this.SetNowPlayingItemAbsoluteUri(playingTrackData, player);
					}
					else
					{
						this.SetNowPlayingItemRelativeUri(playingTrackData, player);
					}
				}
				else
				{
					this.SetNowPlayingItemNoArtwork(playingTrackData, player);
				}
			}
		}

		private Task SetNowPlayingItemAbsoluteUri(IAudioTrack playingTrackData, IBackgroundAudioPlayer player)
		{
			// Wraps the callback-based image request in a task. The task completes only when the
			// callback runs, even when no artwork is found.
			TaskCompletionSource<object> promise = new TaskCompletionSource<object>();
			this.ImageCachePipeline.BeginRequest(
				new ImageCacheRequest()
				{
					Source = playingTrackData.AlbumArt.AbsoluteUri,
					Timeout = BackgroundConstants.RequestTimeout
				},
				response =>
				{
					// An empty or missing cached file falls back to the default artwork.
					MemoryStream imageStream = this.Serialiser.CreateMemoryStream(response.IsolatedStoragePath);
					if (imageStream != null && imageStream.Length > 0)
					{
						StreamResourceInfo sri = Application.GetResourceStream(new Uri(DefaultArtworkPath, UriKind.Relative));
						this.SetNowPlayingItemCore(
							playingTrackData,
							imageStream,
							sri != null ? sri.Stream : null,
							player);
					}
					else
					{
						this.SetNowPlayingItemNoArtwork(playingTrackData, player);
					}
					promise.SetResult(null);

				});
			return promise.Task;
		}

		private void SetNowPlayingItemCore(IAudioTrack playingTrackData, Stream image, Stream fallbackStream, IBackgroundAudioPlayer player)
		{
			// The media history and tile are updated on the UI thread. The image stream is
			// disposed there after use, so callers must not dispose it themselves.
			Deployment.Current.Dispatcher.BeginInvoke(
				() =>
				{
					MediaHistoryItem mediaHistoryItem = new MediaHistoryItem { Title = playingTrackData.Title, Source = string.Empty, ImageStream = fallbackStream };

					if (image != null)
					{
						try
						{
							// A stream that can't be converted keeps the bundled default image set
							// above.
							mediaHistoryItem.ImageStream = image.SafeStream(256);
						}
						catch (Exception exception)
						{
							Logger.Warning(this, "Exception when calling SafeStream() on now playing item image: {0}", exception);
						}
					}

					mediaHistoryItem.PlayerContext["HistoryPlaybackContainerType"] = InitiatePlaybackType.NowPlaying.ToString();
					// These context keys let playback restart from media history. Numbers use the
					// invariant culture, and the type is stored as its numeric value ("D").
					mediaHistoryItem.PlayerContext["HistoryPlaybackStartIndex"] = playingTrackData.Tag.TrackIndex.ToString(CultureInfo.InvariantCulture);
					mediaHistoryItem.PlayerContext["HistoryPlaybackRadioStationId"] = playingTrackData.Tag.StationId;
					mediaHistoryItem.PlayerContext["RadioType"] = playingTrackData.Tag.Type.ToString("D");
					mediaHistoryItem.PlayerContext["IsOffline"] = (playingTrackData.Tag.PlaybackMode == RadioPlaybackMode.Offline).ToString(CultureInfo.InvariantCulture);

					// An item with an empty title is never pushed to media history.
					if (!string.IsNullOrEmpty(mediaHistoryItem.Title))
					{
						try
						{
							MediaHistory.Instance.NowPlaying = mediaHistoryItem;
						}
						catch (Exception exception)
						{
							Logger.Warning(this, "Exception when setting MediaHistory.Instance.NowPlaying: {0}", exception);

							KeyValuePair<string, string> message = new KeyValuePair<string, string>("Exception context", "Add to NowPlaying in Music Video Hub failed.");
							KeyValuePair<string, string> tagData = new KeyValuePair<string, string>("TagData", playingTrackData.Tag.ToString());
							this.ClientLogger.Log(exception, ClientLogCategory.BackgroundException, false, message, tagData);
						}
					}

					// The tile is only rendered while playing, so a late artwork response after a
					// pause does not change the tile.
					if (player.PlayerState == PlayState.Playing)
					{
						try
                        {
                            this.NowPlayingTileModel.RenderNowPlayingTile(playingTrackData, image, fallbackStream);
						}
						catch (Exception exception)
						{
							// this can happen sometimes
							Logger.Error(this, "RenderNowPlayingTile exception: {0}", exception);
						}
					}

					if (image != null)
					{
						image.Dispose();
					}
				});
		}

		private void SetNowPlayingItemNoArtwork(IAudioTrack playingTrackData, IBackgroundAudioPlayer player)
		{
			StreamResourceInfo sri = Application.GetResourceStream(new Uri(DefaultArtworkPath, UriKind.Relative));
			this.SetNowPlayingItemCore(playingTrackData, null, sri != null ? sri.Stream : null, player);
		}

		private void SetNowPlayingItemRelativeUri(IAudioTrack playingTrackData, IBackgroundAudioPlayer player)
		{
			MemoryStream imageStream = this.Serialiser.CreateMemoryStream(playingTrackData.AlbumArt.OriginalString);
			if (imageStream != null && imageStream.Length > 0)
			{
				StreamResourceInfo sri = Application.GetResourceStream(new Uri(DefaultArtworkPath, UriKind.Relative));
				this.SetNowPlayingItemCore(
					playingTrackData,
					imageStream,
					sri != null ? sri.Stream : null,
					player);
			}
			else
			{
				this.SetNowPlayingItemNoArtwork(playingTrackData, player);
			}
		}

        private bool TryPlay(IBackgroundAudioPlayer player, [CallerMemberName] string caller = null)
        {
            if (this.PlaylistProvider.RequiresNetworkConnection && !this.DeviceNetworkInformation.IsNetworkAvailable)
            {
                Logger.Warning(this, "Playback requires network connection, raising error to foreground");
                this.RaiseErrorNamedEvent(RadioError.NetworkUnavailable, player);
                // A missing network counts as success. The foreground gets NetworkUnavailable, and
                // callers do not go on to raise BackgroundAudioError as well.
                return true; // consume network error
            }

            try
            {
                player.Play();
                return true;
            }
            catch (Exception exception)
            {
                Logger.Warning(this, "TryPlay: {0}.", exception.Message);
                this.LogException(exception, caller);
                return false;
            }
        }

		private void UserActionPause(IBackgroundAudioPlayer player)
		{
			try
			{
				player.Pause();
			}
			catch (Exception exception)
			{
				Logger.Warning(this, "UserActionPause: {0}", exception.Message);
				this.LogException(exception);

				this.RaiseErrorNamedEvent(RadioError.BackgroundAudioError, player);
			}
		}

		private async Task UserActionPlay(IBackgroundAudioPlayer player)
		{
			Logger.Info(this, "{0}", DebugPlayState.BackgroundAgentPlayStarting);
			// A missing track is reported as TrackMissing. Otherwise the provider decides whether
			// the tag can be played.
			RadioError radioError = this._currentTrack == null ? RadioError.TrackMissing : this.PlaylistProvider.IsValidForPlayback(this._currentTrack.Tag);
			if (radioError != RadioError.NoError)
			{
				this.RaiseErrorNamedEvent(radioError, player);
				return;
			}

			ResetPlayerVolumeLevel(player);

			// if track not null, and playing
			if (player.Track != null && player.PlayerState == PlayState.Playing)
			{
				return;
			}
			else if (!this.TryPlay(player))
			{
				this.RaiseErrorNamedEvent(RadioError.BackgroundAudioError, player);
			}
		}

		private async Task UserActionSkipNext(IBackgroundAudioPlayer player)
		{
			// Skipping is turned off until a later track that is first in its mix turns it back
			// on.
			player.SkipEnabled = false;

			IAudioTrack currentTrack = this._currentTrack;

			// With a provider but no current track, usage and skip logging still run; TrackMissing
			// is then raised.
			if (currentTrack != null || this.PlaylistProvider != null)
			{
				Task dtm = Task.Run(
					async () =>
					{
                        this.PlaylistProvider.Rules.IncrementSkipCount();
                        await this.PlaylistProvider.UpdateRadioUsageData(player, PlayEndReason.Skipped);
                        await this.PlaylistProvider.LogUserEventAsync(player, UserEventAction.Skip);
					});

                RadioError validationError = currentTrack != null ? this.PlaylistProvider.IsValidForPlayback(currentTrack.Tag) : RadioError.TrackMissing;
				// NoTracks means the provider has nothing left, so no error is raised and no move
				// happens.
				if (validationError == RadioError.NoTracks)
				{
					// No more RadioTracks from this provider
					await dtm;
				}
				else if (validationError != RadioError.NoError)
				{
					this.RaiseErrorNamedEvent(validationError, player);
					await dtm;
				}
				else
				{
					await dtm;

                    if (this.PlaylistProvider.Rules.CanSkip(currentTrack))
					{
                        bool playing = (player.PlayerState != PlayState.Paused) && (player.PlayerState != PlayState.Stopped);

						// only start playback automatically if the player was neither paused nor stopped
						bool autoPlay = playing;
						this.ResetErrors();

						// Skip-next asks for Complete repeat when the tag doesn't set repeat
						// itself, so it can wrap around the list.
						await this.GotoNextTrack(player, Direction.Forward, autoPlay, RepeatMode.Complete);
					}
				}
			}
		}

		private async Task UserActionSkipPrevious(IBackgroundAudioPlayer player)
		{
			IAudioTrack currentTrack = this._currentTrack;
			if (currentTrack != null || this.PlaylistProvider != null)
			{
                if (!this.PlaylistProvider.Rules.IsSkipBackRestricted)
				{
					// After three seconds into the track, skip-previous restarts it; for example,
					// at 3.2 s it seeks to 0 and within 3 s it goes back a track.
					if (player.CurrentPosition.TotalMilliseconds > 3000)
					{
						player.CurrentPosition = TimeSpan.Zero;
					}
					else
					{
						if (this._currentTrack != null)
						{
                            await this.PlaylistProvider.UpdateRadioUsageData(player, PlayEndReason.Skipped);

                            await this.PlaylistProvider.LogUserEventAsync(player, UserEventAction.SkipPrev);
						}

                        bool playing = (player.PlayerState != PlayState.Paused) && (player.PlayerState != PlayState.Stopped);
						this.ResetErrors();
						await this.GotoNextTrack(player, Direction.Back, playing);
					}
				}
			}
        }

		private void UserActionStop(IBackgroundAudioPlayer player)
		{
			try
			{
				// The position is stored before stopping, so a later restore resumes where the
				// user stopped.
				this.RestoreModel.StoreCurrentTrackInfo(player.Track, player.CurrentPosition);
				player.Stop();
			}
			catch (Exception exception)
			{
				Logger.Warning(this, "UserActionStop: {0}", exception.Message);
				this.LogException(exception);
			}
		}

		private void LogException(Exception e, [CallerMemberName] string caller = null)
		{

            List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("Note", "For some reason the BAP is unrecoverable at this point."),
				new KeyValuePair<string, string>("PlaylistType", this.PlaylistProvider != null ? this.PlaylistProvider.GetType().Name : "Unknown"),
				new KeyValuePair<string, string>("Caller", caller ?? "Unknown"),
                new KeyValuePair<string, string>("Memory Used:", DeviceStatus.ApplicationCurrentMemoryUsage.ToString()),
                new KeyValuePair<string, string>("Memory Limit:", DeviceStatus.ApplicationMemoryUsageLimit.ToString())
			};
			if (this._currentTrack != null)
			{
				properties.Add(new KeyValuePair<string, string>("TrackSource", this._currentTrack.Source != null ? this._currentTrack.Source.OriginalString : "[null]"));
				properties.Add(new KeyValuePair<string, string>("TrackTag", this._currentTrack.Tag != null ? this._currentTrack.Tag.ToString() : "[null]"));
			}

			// The properties are built first, but the reset-required case still returns before
			// logging.
			if (e is PlayerResetRequiredException)
			{
				return;
			}

			this.ClientLogger.Log(e, ClientLogCategory.BackgroundException, false, properties.ToArray());
		}
    }
}
