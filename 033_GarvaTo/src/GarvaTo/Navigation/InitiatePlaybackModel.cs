/*
 * Starts playback and offline downloads for songs, albums, on-demand products, playlists, mixes,
 * artists and the user's personal mix, and moves navigation to the matching view. Each play path
 * builds an IPlayable, navigates (usually to PlayerViewModel) before awaiting _player.Start, and
 * passes BackupOfflinePlayable as the second argument to that call. Mix playback goes through
 * PlayMix, which checks offline expiry and connectivity before DoPlayMix, while PlayArtist calls
 * DoPlayMix directly. PlayMe and OfflinePlayMe first pass through
 * PerformPlayMeActionIfPossibleAsync, which needs a successful account state and an existing taste
 * profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Exceptions;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Converters;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Upsell;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.FTU;
using GarvaTo.ViewModels.Player;
using GarvaTo.ViewModels.Radio;
using Newtonsoft.Json;
using NavigationControl = GarvaTo.Features.UserHistory.Schema.NavigationControl;
using GarvaTo.Features.Cache;
using Nokia.Music;
using NavigationSubPage = GarvaTo.Features.UserHistory.Schema.NavigationSubPage;

namespace GarvaTo.Navigation
{
    public class InitiatePlaybackModel : MvxNavigatingObject, IInitiatePlayback
    {
        private readonly IAccount _account;
        private readonly IAdTracker _adTracker;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IMessageBoxDisplayer _messageBoxDisplayer;
        private readonly IMusicClient _musicClient;
        private readonly IOfflineMixesModel _offlineMixes;
        private readonly IOnDemandPlaylistProductCache _onDemandPlaylistProductCache;
        private readonly IPlayer _player;
        private readonly ITasteProfile _tasteProfile;
        private readonly IUpsellService _upsellService;

        /// <summary>
        /// All collaborators are injected and stored in readonly fields; nothing else is set up
        /// here, so the instance holds no state of its own beyond these references.
        /// </summary>
        public InitiatePlaybackModel(IOfflineMixesModel offlineMixes, 
                                     IMessageBoxDisplayer messageBoxDisplayer, 
                                     IDeviceDetails deviceDetails, 
                                     IPlayer player,
                                     IAccount account, 
                                     ITasteProfile tasteProfile,
                                     IAdTracker adTracker,
                                     IOnDemandPlaylistProductCache onDemandPlaylistProductCache,
                                     IUpsellService upsellService,
                                     IMusicClient musicClient)
        {
            _offlineMixes = offlineMixes;
            _messageBoxDisplayer = messageBoxDisplayer;
            _deviceDetails = deviceDetails;
            _player = player;
            _account = account;
            _tasteProfile = tasteProfile;
            _adTracker = adTracker;
            _onDemandPlaylistProductCache = onDemandPlaylistProductCache;
            _upsellService = upsellService;
            _musicClient = musicClient;
        }

        /// <summary>
        /// Yields the offline mixes model's backup mix converted to a playable, or null when there
        /// is none; it is read again on every play call, so it reflects the current backup at that
        /// moment.
        /// </summary>
        private IPlayable BackupOfflinePlayable
        {
            get
            {
                if (_offlineMixes.BackupOfflineMix != null)
                {
                    return _offlineMixes.BackupOfflineMix.Mix.ToPlayable();
                }
                return null;
            }
        }

        public async Task<bool> OfflineMix(Nokia.Music.Types.Mix mix, bool navigate)
        {
            return await this.OfflineMix(mix.ToPlayable(), navigate);
        }

        /// <summary>
        /// Returns true when the mix is already offline or a download was started, and false when
        /// the playable cannot be taken offline, is pre-release, or the offline limit is reached.
        /// </summary>
        public async Task<bool> OfflineMix(IPlayable playable, bool navigate)
        {
            if (playable.SupportsTakingOffline)
            {
                // The pre-release test only runs for RadioPlayable, and it also rejects when
                // whatever the player currently reports is pre-release content, not just the
                // playable passed in.
                if (playable is RadioPlayable && (((RadioPlayable)playable).PreRelease || (_player.PlayerDetails != null && _player.PlayerDetails.IsPreReleaseContent)))
                {
                    ShowExclusiveOfflineMixMessage();
                    return false;
                }

                // An already offlined mix just opens the offline radio view and counts as success,
                // even when navigate is false.
                if (_offlineMixes.HasAlreadyOfflined(playable))
                {
                    this.ShowViewModel<OfflineRadioViewModel>();
                    return true;
                }

                // At the limit the upsell is shown and control falls through to return false.
                if (_offlineMixes.HasReachedOfflineLimit)
                {
                    ShowOfflineLimitMessage();
                }
                else
                {
                    // The help dialog is shown only before the first offlined mix; it sets
                    // StayOnCurrentPage, so the download and navigation below still go ahead.
                    if (!_offlineMixes.HasOfflinedAMix)
                    {
                        ShowFirstTimeDownloadMessage();
                    }
                    // The download runs on the thread pool so navigation can happen while it runs;
                    // the method then awaits it, so the true result arrives only after
                    // TakeMixOffline finishes, and any exception it throws comes out here.
                    var offlineTask = Task.Run(async () => await _offlineMixes.TakeMixOffline(playable, false, false)).ConfigureAwait(false);
                    if (navigate)
                    {
                        this.ShowViewModel<OfflineRadioViewModel>();
                    }
                    await offlineTask;
                    return true;
                }
            }

            return false;
        }

        private void ShowFirstTimeDownloadMessage()
        {
            _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
            {
                MessageTitle = Translation.C_OfflineMixesHelpDialogHeading,
                MessageBody = new[] { Translation.C_OfflineMixesHelpDialogBody },
                PositiveButtonLabel = Translation.C_OfflineMixesHelpDialogButton,
                PositiveButtonAction = result => { },
                StayOnCurrentPage = true
            });
        }

        private void ShowOfflineLimitMessage()
        {
            // The first callback opens the offline radio view; the second does nothing.
            _upsellService.ShowOfflineUpsellIfApplicable(() => ShowViewModel<OfflineRadioViewModel>(), () => { });
        }

        private void ShowExclusiveOfflineMixMessage()
        {
            _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
            {
                MessageType = MessageBoxType.Information,
                MessageTitle = Translation.C_AlbumExclusiveMixDownloadHeading,
                MessageBody = new[] { Translation.C_AlbumExclusiveMixDownloadBody },
                PositiveButtonLabel = Translation.C_OkButton,
                PositiveButtonAction = result => { },
                PositiveNavigationControl = NavigationControl.OfflineMix,
                StayOnCurrentPage = true
            });
        }

        /// <summary>
        /// Uses the radio playable form of the personal mix with navigate set to true, so a started
        /// download also opens the offline radio view.
        /// </summary>
        public async Task OfflinePlayMe(Action<MessageBoxResult> onErrorAction)
        {
            await PerformPlayMeActionIfPossibleAsync(() => OfflineMix(NewPlayMePlayable(), true), onErrorAction);
        }

        /// <summary>
        /// Unavailable songs are only logged and nothing is shown to the user; available ones play
        /// without opening the full player.
        /// </summary>
        public async Task Play(ISong song, bool offlinePlayArtistCollection = false)
        {
            if (!song.IsAvailable)
            {
                Logger.Info(this, "Song {0} is not yet available for playback", song);
                return;
            }

            await PlayAndNavigate(new StoredMediaPlayable(song) { OfflinePlayArtistCollection = offlinePlayArtistCollection }, false);
        }

        public async Task Play(Nokia.Music.Types.Product startProduct, Nokia.Music.Types.Product[] productList = null)
        {
            // The list of products is cached before playback so the on-demand playable can find
            // its neighbours; without a list a one-item array holding the start product is cached.
            await _onDemandPlaylistProductCache.Save(productList ?? new[] { startProduct });
            var playable = new OnDemandPlayable(startProduct);            
            await PlayAndNavigate(playable, false);
        }

        /// <summary>
        /// Fetches the full product to get its tracks; a failed fetch shows an error tagged
        /// "IPM_ALBUMFETCHFAILURE" and plays nothing.
        /// </summary>
        public async Task PlayAlbum(Nokia.Music.Types.Product album)
        {
            var result = await _musicClient.GetProductAsync(album.Id);
            if (!result.Succeeded)
            {
                _messageBoxDisplayer.ShowGarvaToError(result.AsGarvaToError(), "IPM_ALBUMFETCHFAILURE");
                return;
            }

            // The album needs at least one track, since First on an empty array throws; playback
            // starts at track one with every track cached.
            var tracklist = result.Result.Tracks.ToArray();
            await _onDemandPlaylistProductCache.Save(tracklist);
            var playable = new OnDemandPlayable(tracklist.First());            
            await PlayAndNavigate(playable, false);
        }

        public async Task PlayMe(Action<MessageBoxResult> onErrorAction)
        {
            await PerformPlayMeActionIfPossibleAsync(() => PlayMix(NewPlaymeMix()), onErrorAction);
        }

        /// <summary>
        /// An offline mix that has expired only gets a refresh prompt whose positive button calls
        /// RefreshMix and plays nothing; an online mix without network shows a connectivity error
        /// that leads to AppStartupViewModel; only otherwise is the mix played.
        /// </summary>
        public async Task PlayMix(Nokia.Music.Types.Mix mix, Action onSuccess = null)
        {
            if (mix.IsOffline && _offlineMixes.HasExpired(mix))
            {
                _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
                {
                    MessageTitle = Translation.C_OfflineRefreshRequiredTitle,
                    MessageBody = new[] { Translation.C_OfflineRefreshRequiredBody },
                    PositiveButtonAction = result =>
                    {
                        _offlineMixes.RefreshMix(mix);
                    },
                    PositiveButtonLabel = Translation.C_RefreshButton,
                    NegativeButtonLabel = Translation.C_CancelButton,
                    NegativeButtonAction = result => { },
                    SubPageName = NavigationSubPage.OfflineRefresh,
                    PositiveNavigationControl = NavigationControl.OfflineRefresh,
                    NegativeNavigationControl = NavigationControl.Cancel
                });
            }
            else if (!_deviceDetails.IsNetworkAvailable && !mix.IsOffline)
            {
                _messageBoxDisplayer.ShowGarvaToError(ErrorState.NoConnectivity, "IPM4", result => ShowViewModel<AppStartupViewModel>(), false);
            }
            else
            {
                await DoPlayMix(mix, onSuccess);
            }
        }

        /// <summary>
        /// Builds a mix seeded with a single artist ID; seedOnly picks Contemporary discovery mode,
        /// otherwise Discover. It skips the expiry and connectivity checks in PlayMix.
        /// </summary>
        public Task PlayArtist(Nokia.Music.Types.Artist artist, bool seedOnly = false, Action onSuccess = null)
        {
            return DoPlayMix(new Nokia.Music.Types.Mix
                  {
                      Name = artist.Name,
                      Seeds = new Nokia.Music.Types.SeedCollection(Nokia.Music.Types.Seed.FromArtistId(artist.Id)) { Options = new Nokia.Music.Private.Types.Radio.PlaySessionOptions { Mode = seedOnly ? Nokia.Music.Private.Types.Radio.PlaySessionDiscoveryMode.Contemporary : Nokia.Music.Private.Types.Radio.PlaySessionDiscoveryMode.Discover } }
                  }, onSuccess);
        }

        /// <summary>
        /// The cast assumes the IPlaylist is a concrete Playlist and throws InvalidCastException
        /// otherwise.
        /// </summary>
        public async Task PlayPlaylist(IPlaylist playlist, int startIndex, bool showPlayer = false)
        {
            var playable = new UserPlaylistPlayable((Playlist)playlist, startIndex);
            await PlayAndNavigate(playable, showPlayer);
        }

        /// <summary>
        /// Prefetches at once only for External or Local account states, and also subscribes so
        /// that every later UserAccountUpdated event prefetches again; each call adds another
        /// handler.
        /// </summary>
        public void PrefetchMyMix()
        {
            if (_account.AccountState == AccountState.External || _account.AccountState == AccountState.Local)
            {
                _player.PrefetchPlaylist(NewPlayMePlayable());
            }

            _account.UserAccountUpdated += obj => _player.PrefetchPlaylist(NewPlayMePlayable());
        }

        /// <summary>
        /// Without an onSuccess the default opens PlayerViewModel with the mix name; either way the
        /// callback runs before playback starts, and the "PlayMix" ad event is logged only after
        /// Start completes.
        /// </summary>
        private async Task DoPlayMix(Nokia.Music.Types.Mix mix, Action onSuccess = null)
        {
            var playable = mix.ToPlayable();
            
            var navigationParameters = new Dictionary<string, string> { { "Player", playable.Name } };
            if (onSuccess == null)
            {
                onSuccess = () => ShowViewModel<PlayerViewModel>(navigationParameters);
            }
            onSuccess();
            await _player.Start(playable, BackupOfflinePlayable);
            await _adTracker.LogEvent("PlayMix");
        }

        /// <summary>
        /// Seeds on the current user's ID so the mix is built from the user's profile; the same
        /// seed is used by NewPlayMePlayable below.
        /// </summary>
        private Nokia.Music.Types.Mix NewPlaymeMix()
        {
            return new Nokia.Music.Types.Mix
            {
                Name = Translation.C_PlayMeButton,
                Seeds = new Nokia.Music.Types.SeedCollection(Nokia.Music.Types.Seed.FromUserId(_account.Id))
            };
        }

        private RadioPlayable NewPlayMePlayable()
        {
            return new RadioPlayable(Translation.C_PlayMeButton, new Nokia.Music.Types.SeedCollection(Nokia.Music.Types.Seed.FromUserId(_account.Id)), true, false, null, null, null, null, null, null, null, false);
        }

        /// <summary>
        /// The error action, or a default that opens MainContainerViewModel, is used only when the
        /// account state request fails. Without a taste profile the user is sent to genre selection
        /// when online, or shown a connectivity error tagged "IPM5" when offline, and the play
        /// action is not run.
        /// </summary>
        private async Task PerformPlayMeActionIfPossibleAsync(Func<Task> playMeIsPossibleAction, Action<MessageBoxResult> errorAction)
        {
            var accountResult = await _account.ToStateAsync(AccountStateRequirement.Account);
            var action = errorAction ?? (result => ShowViewModel<MainContainerViewModel>());

            if (accountResult.Status == AuthStatus.Success)
            {
                if (_tasteProfile.HasProfile)
                {
                    await playMeIsPossibleAction();
                }
                else
                {
                    if (!_deviceDetails.IsNetworkAvailable)
                    {
                        _messageBoxDisplayer.ShowGarvaToError(ErrorState.NoConnectivity, "IPM5");
                        return;
                    }
                    ShowViewModel<GenreSelectionViewModel>();
                }
            }
            else
            {
                _messageBoxDisplayer.ShowGarvaToError(accountResult, "IPM4", action, false);
            }
        }

        /// <summary>
        /// When showPlayer is false the mini player flag is added, so the player opens in mini
        /// form; navigation happens before Start is awaited.
        /// </summary>
        private async Task PlayAndNavigate(IPlayable playable, bool showPlayer)
        {
            var navigationParameters = new Dictionary<string, string> { { "Player", playable.Name } };
            if (!showPlayer)
            {
                navigationParameters.Add(NavigationParameterKey.ShowMiniPlayerWithAnimationIfAvailable.ToString(), "true");
            }

            ShowViewModel<PlayerViewModel>(navigationParameters);

            await _player.Start(playable, BackupOfflinePlayable);
        }
    }
}
