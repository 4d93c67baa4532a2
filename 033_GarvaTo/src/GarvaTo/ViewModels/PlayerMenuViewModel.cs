/*
 * Backs the player's overflow menu with commands to share the current radio mix, buy the current
 * track, take a mix or track offline, open the artist page and add the track to a playlist, plus
 * flags that decide which entries show. While the view model is resumed it listens for
 * player-detail changes. Each change rebuilds the quality title, announces the visibility flags,
 * raises OnActionCountChanged, and checks the library to enable or disable the download entry.
 * ResumeHookAsync and PauseHook attach and detach the same handler, so they must be called in
 * pairs.
 */
using System;
using System.Linq;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using GarvaTo.Commands;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Sharing;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Extensions;
using Cirrious.CrossCore;
using GarvaTo.Features.Account;
using GarvaTo.Features.Purchase;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Navigation;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Notifications;
using GarvaTo.Strings;
using GarvaTo.ViewModels.Library;
using GarvaTo.Features;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using GarvaTo.Utilities;
namespace GarvaTo.ViewModels
{
	public class PlayerMenuViewModel : BaseViewModel
	{
		private readonly IPlayer _player;

		private readonly ISharingLinkModel _sharingLinkModel;

		private readonly IAccount _account;

		private readonly IMessageBoxDisplayer _messageBoxDisplayer;

		private readonly IMixShareAnalyticsCollector _analytics;

		private readonly IAlcPurchaseModel _alcPurchaseModel;

		private readonly IInitiatePlayback _initiatePlayback;

		private readonly ICurrentStoreConfiguration _storeConfiguration;

		private readonly INotifications _notifications;

		private readonly ILibraryViewDefaultTab _viewDefaultTab;

		private readonly IShareMix _shareMix;

		private readonly IShareEnabledModel _shareEnabled;

		private readonly IClientDetails _clientDetails;

		private readonly ILibrarian _librarian;

		private readonly IPlaylistHelper _playlistHelper;

		private string _highQualityMenuItemTitle;

		/// <summary>
		/// Starts enabled. SetupIsDownloadTrackEnabled sets it from the library state, and the
		/// offline-track command clears it while an add is running so that further taps are
		/// ignored.
		/// </summary>
		private Boolean _isDownloadTrackLinkEnabled = true;

		private Boolean _isAddTrackToPlaylistEnabled = true;

		/// <summary>
		/// Raised, with null event args, once an offline-track add has finished, whatever its
		/// outcome.
		/// </summary>
		public event EventHandler OfflineTrackCommandCompleted;

		/// <summary>
		/// Raised on every refresh from player details, so a view can read VisibleActionCount
		/// again.
		/// </summary>
		public event Action OnActionCountChanged;

		public PlayerMenuViewModel(IPlayer player, ISharingLinkModel sharingLinkModel, IAccount account, IShareMix shareMixModel, IShareEnabledModel shareEnabled, IAlcPurchaseModel alcPurchaseModel, IInitiatePlayback initiatePlayback, IMessageBoxDisplayer messageBoxDisplayer, IMixShareAnalyticsCollector analytics, ICurrentStoreConfiguration storeConfiguration, INotifications notifications, ILibraryViewDefaultTab viewDefaultTab, IClientDetails clientDetails, ILibrarian librarian, IPlaylistHelper playlistHelper)
		{
			this._shareMix = shareMixModel;
			this._shareEnabled = shareEnabled;
			this._alcPurchaseModel = alcPurchaseModel;
			this._initiatePlayback = initiatePlayback;
			this._player = player;
			this._sharingLinkModel = sharingLinkModel;
			this._account = account;
			this._messageBoxDisplayer = messageBoxDisplayer;
			this._analytics = analytics;
			this._storeConfiguration = storeConfiguration;
			this._notifications = notifications;
			this._viewDefaultTab = viewDefaultTab;
			this._clientDetails = clientDetails;
			this._librarian = librarian;
			this._playlistHelper = playlistHelper;
		}

		public override async System.Threading.Tasks.Task ResumeHookAsync(bool suppressNavigation = false)
		{
			// Each resume adds one handler and PauseHook removes it. A second resume without a
			// pause would make every change refresh the menu twice.
			PlayerDetails.Changed += OnPlayerDetailsChanged;
			// Refreshes at once so the menu matches the current track even if no change event
			// follows.
			await RefreshPlayerMenuOptionsFromPlayerDetails(PlayerDetails);
			await base.ResumeHookAsync(suppressNavigation);
		}

		public override void PauseHook()
		{
			PlayerDetails.Changed -= OnPlayerDetailsChanged;
			base.PauseHook();
		}

		/// <summary>
		/// Each read builds a new command over the same method, so a binding gets a fresh instance
		/// every time.
		/// </summary>
		public IAsyncMusicCommand ShareMixCommand
		{
			get
			{
				return new AsyncCommand(DoShareMixCommandAsync);
			}
		}

		public IAsyncMusicCommand PurchaseTrackCommand
		{
			get
			{
				return new AsyncCommand(GetAlcPurchaseLinkAsync);
			}
		}

		public IAsyncMusicCommand OfflineMixCommand
		{
			get
			{
				return new AsyncCommand(DoOfflineMixCommandAsync);
			}
		}

		public IAsyncMusicCommand OfflineTrackCommand
		{
			get
			{
				return new AsyncCommand(OnOfflineTrackCommand);
			}
		}

		public IMusicCommand DisplayArtistDetailsCommand
		{
			get
			{
				return new Command(delegate
				{
					NavigationAnalyticsCollector.RegisterControl(NavigationControl.ArtistNameFromPlayerMenu);
					// The artist id and name from the current player details are passed as
					// navigation parameters.
					ShowViewModel<ArtistDetailsViewModel>(new 
					{
						artistId = PlayerDetails.ArtistId,
						artistName = PlayerDetails.ArtistName
					}, null, null);
				});
			}
		}

		public IMusicCommand AddTracksToPlaylistCommand
		{
			get
			{
				return new Command(AddTracksToPlaylist);
			}
		}

		/// <summary>
		/// One entry is always counted, plus one for each true flag. For example, with sharing
		/// allowed and an ALC purchase available: 1 + 1 (share) + 0 + 0 + 1 (buy) = 3.
		/// </summary>
		public Int32 VisibleActionCount
		{
			get
			{
				Int32 count = 1;
				if (ShowShareMix)
				{
					count++;
				}

				if (CanAddToCollection)
				{
					count++;
				}

				if (CanAddToPlaylist)
				{
					count++;
				}

				if (ShouldShowAlcPurchaseLink)
				{
					count++;
				}

				return count;
			}
		}

		public Boolean ShouldShowAlcPurchaseLink
		{
			get
			{
				return _alcPurchaseModel.AlcPurchaseAvailable;
			}
		}

		public Boolean ShouldShowHighQualityAudioButton
		{
			get
			{
				return _storeConfiguration.IsHighQualityAudioEnabled;
			}
		}

		public String HighQualityMenuItemTitle
		{
			get
			{
				return _highQualityMenuItemTitle;
			}

			set
			{
				// SetProperty raises a change notification only when the title actually changes.
				SetProperty(ref _highQualityMenuItemTitle, value);
			}
		}

		public Boolean ShowTakeOffline
		{
			get
			{
				// False when nothing is playing; otherwise the current playable decides.
				return _player.CurrentPlayable != null && _player.CurrentPlayable.SupportsTakingOffline;
			}
		}

		public Boolean ShowShareMix
		{
			get
			{
				// All three conditions must hold: sharing is enabled, something is playing, and
				// that playable supports sharing.
				return _shareEnabled.MixShareEnabled && _player.CurrentPlayable != null && _player.CurrentPlayable.SupportsSharing;
			}
		}

		public Boolean CanAddToCollection
		{
			get
			{
				return false;
			}
		}

		public Boolean CanAddToPlaylist
		{
			get
			{
				return false;
			}
		}

		public Boolean ShowHighQualityMenuItemTitle
		{
			get
			{
				return !this._clientDetails.IsLowMemoryDevice;
			}
		}

		public Boolean IsDownloadTrackLinkEnabled
		{
			get
			{
				return _isDownloadTrackLinkEnabled;
			}

			set
			{
				SetProperty(ref _isDownloadTrackLinkEnabled, value);
			}
		}

		private Boolean IsPreReleaseContent
		{
			get
			{
				// False when no mix is current.
				return this.PlayerModel.CurrentMix != null && this.PlayerModel.CurrentMix.IsPreReleaseContent;
			}
		}

		private async System.Threading.Tasks.Task DoShareMixCommandAsync()
		{
			NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlayerMenuShareMix);
			// Only a RadioPlayable can be shared; any other type, or none, shares nothing, as in the
			// offline command.
			GarvaTo.Features.Playables.RadioPlayable radioPlayable = this._player.CurrentPlayable as GarvaTo.Features.Playables.RadioPlayable;
			if (radioPlayable == null)
			{
				return;
			}

			Mix mix = radioPlayable.ToMix();
			String songId = this._player.PlayerDetails.SongId;
			// The link is built from the account id, the mix seeds and the current song id.
			Uri sharingLink = await this._sharingLinkModel.GetSharingLinkUrlAsync(this._account.Id, mix.Seeds, songId);
			// A null link shows error SMM2 and nothing is shared or recorded.
			if (sharingLink == null)
			{
				this._messageBoxDisplayer.ShowGarvaToError(ErrorState.MissingRequest, "SMM2", null, true);
				return;
			}

			// The analytics collector receives the link's "s" query value.
			this._analytics.Submit(sharingLink.GetQueryString("s"));
			// The playlist name goes along with the URL to the share action.
			this._shareMix.ShareUrl(sharingLink, this._player.PlayerDetails.PlaylistName);
		}

		private async System.Threading.Tasks.Task GetAlcPurchaseLinkAsync()
		{
			NavigationAnalyticsCollector.RegisterControl(NavigationControl.Buy);
			var links = await this._alcPurchaseModel.GetTrackLinkAsync(this.PlayerDetails.SongId);
			// A null or empty link list falls to the SMM2 error. Otherwise only the first link's
			// Href opens in the web browser.
			if (links != null && links.Any())
			{
				NavigationAnalyticsCollector.RegisterControl(NavigationControl.Buy);
				NavigationAnalyticsCollector.RegisterEndPoint();
				Mvx.Resolve<IMvxWebBrowserTask>().ShowWebPage(links.FirstOrDefault().Href);
			}
			else
			{
				this._messageBoxDisplayer.ShowGarvaToError(ErrorState.MissingRequest, "SMM2", null, true);
			}
		}

		private async System.Threading.Tasks.Task DoOfflineMixCommandAsync()
		{
			GarvaTo.Features.Playables.RadioPlayable radioPlayable = this.PlayerModel.CurrentPlayable as GarvaTo.Features.Playables.RadioPlayable;

			// Anything other than a RadioPlayable, or nothing playing, leaves the menu open and
			// does nothing.
			if (radioPlayable == null)
			{
				return;
			}

			// The menu closes before the offline request starts. The analytics calls run only
			// after OfflineMix completes, so an exception from it skips them.
			Close(this);
			Mix mix = radioPlayable.ToMix();
			await this._initiatePlayback.OfflineMix(mix, true);
			NavigationAnalyticsCollector.RegisterControl(NavigationControl.StationOfflineFromPlayerMenu);
			DownloadAnalyticsCollector.RegisterDownload(mix, NavigationAnalyticsCollector.CurrentNavigationAnalytics());
		}

		private async System.Threading.Tasks.Task OnOfflineTrackCommand()
		{
			// Nothing happens unless CanAddToCollection is true.
			if (this.CanAddToCollection)
			{
				// Pre-release content cannot be added. An OK-only dialog says so, and the page
				// stays where it is.
				if (this.IsPreReleaseContent)
				{
					this._messageBoxDisplayer.ShowDialog(new MessageBoxInfo
					{
						MessageType = MessageBoxType.OkOnly,
						MessageTitle = Strings.Translation.C_AOTWDialogTitle,
						MessageBody = new [] {Strings.Translation.C_AOTWDialogBody},
						PositiveButtonLabel = Strings.Translation.C_OkButton,
						PositiveButtonAction = result =>
						{
						},
						PositiveNavigationControl = NavigationControl.DialogPrereleaseDismiss,
						StayOnCurrentPage = true
					});
					return;
				}

				// Works as a guard. The flag is cleared before AddSong is awaited, so taps made
				// while the add runs are ignored.
				if (this.IsDownloadTrackLinkEnabled)
				{
					this.IsDownloadTrackLinkEnabled = false;
					AddProductResult result = await this._librarian.AddSong(Song.FromProduct(this._player.PlayerDetails.Product, 0, false));
					// An already-added or started download leaves the entry disabled. Only a
					// failure re-enables it so the user can retry. Each outcome shows its own
					// notification.
					if (result.Status == AddProductOperationState.ProductAlreadyAdded)
					{
						this._notifications.ShowNotification(NotificationType.Info, null, Strings.Translation.C_UnlimitedOfflineTrackAlreadyOfflinedHeading);
					}
					else if (!result.IsFailure)
					{
						this._notifications.ShowNotification(NotificationType.Info, null, Strings.Translation.C_UnlimitedOfflineTrackDownloadStartedHeading);
					}
					else if (result.IsFailure)
					{
						this._notifications.ShowNotification(NotificationType.Info, null, Strings.Translation.C_UnlimitedOfflineTrackDownloadFailedHeading);
						this.IsDownloadTrackLinkEnabled = true;
					}

					// Fires after any of the three outcomes, but not when the guard skipped the
					// add.
					this.OfflineTrackCommandCompleted?.Invoke(this, null);
				}
			}
		}

		private void OnTrackSavedNotificationTapped()
		{
			NavigationAnalyticsCollector.RegisterControl(NavigationControl.DialogReview);
			this._viewDefaultTab.DefaultTab = typeof(Library.LibraryViewModel);
			ShowViewModel<Library.LibraryViewModel>();
		}

		/// <summary>
		/// async void fits the Changed event's signature, so whoever raises the event does not wait
		/// for the refresh.
		/// </summary>
		private async void OnPlayerDetailsChanged(IPlayerDetails details)
		{
			await RefreshPlayerMenuOptionsFromPlayerDetails(details);
		}

		private async System.Threading.Tasks.Task RefreshPlayerMenuOptionsFromPlayerDetails(IPlayerDetails details)
		{
			// The title is the base label plus an "on" suffix when Quality is High. Any other
			// quality gets the "off" suffix.
			this.HighQualityMenuItemTitle = Strings.Translation.C_PlayerKebabHighQuality + (details.Quality == SoundQuality.High ? Strings.Translation.C_PlayerKebabHighQualityOn : Strings.Translation.C_PlayerKebabHighQualityOff);
			// The flags are computed properties, so their changes are announced here.
			// OnActionCountChanged then lets the view recount entries from the new values.
			this.RaisePropertyChanged(() => ShowShareMix);
			this.RaisePropertyChanged(() => ShowTakeOffline);
			this.RaisePropertyChanged(() => CanAddToCollection);
			this.RaisePropertyChanged(() => CanAddToPlaylist);
			CallOnActionCountChanged();
			// The library lookup is awaited last, so the download entry may update after the other
			// flags.
			await SetupIsDownloadTrackEnabled();
		}

		private async System.Threading.Tasks.Task SetupIsDownloadTrackEnabled()
		{
			// With no player details the flag keeps its previous value. With details but no
			// product, the download entry is disabled.
			if (this._player.PlayerDetails != null)
			{
				Product product = this._player.PlayerDetails.Product;
				if (product != null)
				{
					ISong song = Song.FromProduct(product, 0, false);
					// A song already in the library disables the download entry; otherwise it is
					// enabled.
					var songExists = await this._librarian.SongExists(song.Id);
					if (songExists)
					{
						this.IsDownloadTrackLinkEnabled = false;
					}
					else
					{
						this.IsDownloadTrackLinkEnabled = true;
					}
				}
				else
				{
					this.IsDownloadTrackLinkEnabled = false;
				}
			}
		}

		private void CallOnActionCountChanged()
		{
			// The event is invoked only when a handler is attached.
			if (this.OnActionCountChanged != null)
			{
				this.OnActionCountChanged();
			}
		}

		private void AddTracksToPlaylist()
		{
			// Nothing happens unless CanAddToPlaylist is true. Pre-release content gets the
			// playlist variant of the dialog instead.
			if (this.CanAddToPlaylist)
			{
				if (this.IsPreReleaseContent)
				{
					this._messageBoxDisplayer.ShowDialog(new MessageBoxInfo
					{
						MessageType = MessageBoxType.OkOnly,
						MessageTitle = Strings.Translation.C_AOTWDialogTitle,
						MessageBody = new [] {Strings.Translation.C_AOTWPlaylistDialogBody},
						PositiveButtonLabel = Strings.Translation.C_OkButton,
						PositiveButtonAction = result =>
						{
						},
						PositiveNavigationControl = NavigationControl.DialogPrereleaseDismiss,
						StayOnCurrentPage = true
					});
					return;
				}

				// The bundle is built from the current track's details, and the playlist helper
				// chooses which view model receives it.
				var bundle = this._playlistHelper.CreatePlaylistBundle(PlaylistSong.FromPlayerDetails(this.PlayerDetails));
				var viewModelType = this._playlistHelper.GetViewModelTypeToShow();
				this.ShowViewModel(viewModelType, bundle);
			}
		}
	}
}
