/*
 * Shows a banner advert and keeps it fresh: it fetches banners from the advertising controller,
 * exposes the current advert and its image for binding, and refreshes them on a repeating timer.
 * ResumeHookAsync subscribes to player state changes and then either fetches at once or starts the
 * timer; PauseHook unsubscribes, sets the paused flag and disposes the timer. Player state
 * changes, timer ticks and resume all lead into UpdateCurrentAdAsync. It hands a fetched advert to
 * SetUpBanner, which publishes it on the UI thread, logs the impression and keeps the timer
 * running. A click-through marks a refresh as pending, so the next resume fetches a new banner.
 */
#define DEBUG
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GarvaTo.Commands;
using GarvaTo.Features.Advertising;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Player;
using GarvaTo.Features.Startup;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Types.Advertising;

namespace GarvaTo.ViewModels.Advertising
{
	public sealed class AdBannerViewModel : BaseAdViewModel
	{
		/// <summary>
		/// Seconds between refreshes when the controller gives no period or a non-positive one.
		/// </summary>
		private const int DefaultRefreshPeriod = 30;
		private readonly ITaskLauncher _taskLauncher;
		private readonly IAdvertisingController _advertisingController;
		private readonly IAdAnalyticsCollector _analyticsCollector;
		private readonly IPlayer _player;
		private readonly IAppInitialisation _appInit;
		private ITimedEvent _refreshTimer;
		private bool _timerStarted;
		/// <summary>
		/// Set by a click-through and cleared by SetUpBanner; while it is set, timer ticks do
		/// nothing and BannerRefreshIsDue is true.
		/// </summary>
		private bool _refreshPending;
		/// <summary>
		/// While set, SetUpBanner publishes nothing.
		/// </summary>
		private bool _isPaused;

		private IAdvert _currentAdBanner;
		private bool _adBannerIsActive;
		private string _currentPlaylistName;

		public AdBannerViewModel(
            IAdvertisingController advertisingController,
            ITaskLauncher taskLauncher,
			IPlayer player,
			IAdAnalyticsCollector analyticsCollector,
			IAppInitialisation appInit,
			ITimedEvent refreshTimer = null)
            : base(advertisingController)
		{
			_advertisingController = advertisingController;
			_taskLauncher = taskLauncher;
			_analyticsCollector = analyticsCollector;
			_player = player;
			_appInit = appInit;
			// A caller may supply the timer; otherwise one bound to Dispatcher is created.
			_refreshTimer = refreshTimer ?? new TimedEvent(Dispatcher);
		}

		public event Action CurrentAdUpdated;
		public IAdvert CurrentAdvert
		{
			get
			{
				return _currentAdBanner;
			}
			private set
			{
				// Null is ignored, so once set the advert never returns to null; SetUpBanner(null)
				// therefore only re-checks visibility.
				if (value == null)
				{
					return;
				}
				_currentAdBanner = value;

				RaisePropertyChanged("CurrentAdvert");
				UpdateAdvertImage();
				FireCurrentAdUpdated();
			}
		}

		public Uri CurrentAdvertImage
		{
			get
			{
				return CurrentAdvert == null
						   ? null
						   : CurrentAdvert.ContentUri;
			}
		}

		public IMusicCommand OpenAdvertCommand
		{
			get
			{
				return new Command(OpenAdvert);
			}
		}

		public bool ShouldShowAdBanner
		{
			get
			{
				return _advertisingController.IsAdvertisingEnabledForThisDevice && _advertisingController.ShouldShowBannerAds;
			}
		}

		public bool AdBannerIsActive
		{
			get
			{
				return _adBannerIsActive;
			}
			private set
			{
				_adBannerIsActive = value;
				RaisePropertyChanged("AdBannerIsActive");
			}
		}

		public bool BannerRefreshIsDue
		{
			get
			{
				if (_refreshPending)
				{
					return true;
				}

				// MinValue means no impression yet, which is never due. With a 30 second period
				// and the last impression at 10:00:00 UTC, a refresh is due after 10:00:30.
				return _advertisingController.LastBannerImpression != DateTime.MinValue
					&& DateTime.UtcNow > _advertisingController.LastBannerImpression.AddSeconds(BannerRefreshPeriod);
			}
		}

		private int BannerRefreshPeriod
		{
			get
			{
				// Example: a controller period of 0 gives 30, and 45 gives 45.
				return _advertisingController == null || _advertisingController.BannerRefreshPeriod <= 0
					? DefaultRefreshPeriod
					: _advertisingController.BannerRefreshPeriod;
			}
		}

		public override async Task ResumeHookAsync(bool suppressNavigation = false)
		{
			await base.ResumeHookAsync(suppressNavigation);

			_isPaused = false;
			CheckIfBannerShouldBeVisible();

			// Before initialisation, or with banner ads off, nothing is subscribed, fetched or
			// timed.
			if (!_appInit.IsAppInitialised() || !_advertisingController.ShouldShowBannerAds)
			{
				return;
			}

			_player.PlayerStateChanged += OnPlayerStateChanged;

			// If nothing is shown while music plays, or a refresh is due, fetch now; SetUpBanner
			// then starts the timer.
			if ((CurrentAdvert == null && _player.PlayerState == PlayerState.Playing)
				|| BannerRefreshIsDue)
			{
				Dispatcher.ToBackground(async () => await UpdateCurrentAdAsync(AdTriggerType.Timer));
			}
			else if (_player.CurrentPlayable != null && !_timerStarted)
			{
				StartRefreshTimer();
			}
		}

		public override void PauseHook()
		{
			base.PauseHook();

			_player.PlayerStateChanged -= OnPlayerStateChanged;
			_isPaused = true;
			StopTimer();
		}

		private void StartRefreshTimer()
		{
			if (_timerStarted)
			{
				return;
			}

			if (_refreshTimer == null)
			{
				_refreshTimer = new TimedEvent(Dispatcher);
			}

			_timerStarted = true;
			// Captured because the start runs later in the background; if StopTimer has disposed
			// it by then, the check below skips the stale instance.
			var timer = _refreshTimer;

			Dispatcher.ToBackground(() =>
			{
				if (timer != _refreshTimer)
				{
					return TaskUtility.NoOperation();
				}
				timer.Start(TimeSpan.FromSeconds(BannerRefreshPeriod), OnRefreshTimerTickAsync, true);
				return TaskUtility.NoOperation();
			});
		}

		private async void OnRefreshTimerTickAsync()
		{
			// A pending click-through refresh is left to BannerRefreshIsDue on the next resume.
			if (!_refreshPending)
			{
				await UpdateCurrentAdAsync(AdTriggerType.Timer);
			}
		}

		private void OnPlayerStateChanged(PlayerState playState)
		{
			Dispatcher.ToBackground(async () =>
			{
				switch (playState)
				{
					case PlayerState.Playing:

						// Evaluated before the streaming check so that the stored playlist name
						// follows every playlist played.
						bool isNewPlaylist = CheckIfNewPlaylist(_player.PlayerDetails);

						if (!_player.PlayerDetails.IsStreaming)
						{
							// Non-streamed playback fetches nothing; null keeps the current advert
							// but refreshes visibility.
							SetUpBanner(null);
						}
						else if (isNewPlaylist || CurrentAdvert == null)
						{
							Logger.Debug(this, "OnPlayerStateChanged Playing: calling UpdateCurrentAdAsync");
							await UpdateCurrentAdAsync(AdTriggerType.Timer);
						}

						StartRefreshTimer();
						break;

					case PlayerState.Paused:
					case PlayerState.PreBuffering:
						Logger.Debug(this, "OnPlayerStateChanged {0}: pausing ad refresh timer", playState);
						// The timer is disposed; the next Playing state creates and starts a new
						// one.
						StopTimer();
						break;

					default:
						Logger.Debug(this, "OnPlayerStateChanged {0}: no action taken", playState);
						break;
				}

				CheckIfBannerShouldBeVisible();
			});
		}

		private bool CheckIfNewPlaylist(IPlayerDetails playerDetails)
		{
			// && binds before ||. Example: stored "A" and new "A" give false; new "B" gives true
			// and stores "B"; an empty new name gives false and keeps "A".
			if (!string.IsNullOrEmpty(_currentPlaylistName) && _currentPlaylistName == playerDetails.PlaylistName
				|| string.IsNullOrEmpty(playerDetails.PlaylistName))
			{
				// Playlist name is unchanged, or this is not a playlist
				return false;
			}
			_currentPlaylistName = playerDetails.PlaylistName; 
			return true;
		}

		private void OpenAdvert()
		{
			if (CurrentAdvert == null)
			{
				return;
			}

			if (!DeviceDetails.IsNetworkAvailable)
			{
				// Closing the error dialog also closes this view model.
				MessageBoxService.ShowGarvaToError(ErrorState.NetworkUnavailable, "ABVM", result => Close(this), false);
				return;
			}

            _analyticsCollector.Click(AdType.Banner, CurrentAdvert.ClickThroughUri);
			_taskLauncher.LaunchUrl(CurrentAdvert.ClickThroughUri);
			_refreshPending = true;
		}

		public async Task UpdateCurrentAdAsync(AdTriggerType triggerType)
		{
			if (!ShouldShowAdBanner
				|| !DeviceDetails.IsNetworkAvailable
				|| !PlayerDetails.IsStreaming
                || !UsingGarvaToApi)
			{
				return;
			}

			try
			{
				var nextAdvert = await _advertisingController.GetNextAd(AdType.Banner, triggerType, _player.CurrentMixId);
				if (nextAdvert != null)
				{
					SetUpBanner(nextAdvert);
				}
			}
			catch (Exception ex)
			{
				// Could happen if the timer has fired while app was backgrounded and it caused adv refresh
				Logger.Error(this, "Exception when loading next ad - possible timer has fired while app was backgrounded: {0}", ex);
			}
		}

		private void SetUpBanner(IAdvert advert)
		{
			UpdateAdvertImage();

			// A paused view publishes nothing and leaves _refreshPending set.
			if (_isPaused)
			{
				return;
			}

			Dispatcher.ToUiLazy(() =>
			{
				CurrentAdvert = advert;
				CheckIfBannerShouldBeVisible();
			});

			// Only real adverts count as impressions; the time stored here drives
			// BannerRefreshIsDue.
			if (advert != null && _advertisingController.ShouldShowBannerAds)
			{
				Dispatcher.ToBackground(() =>
				{
					_analyticsCollector.Impression(AdType.Banner);
					_advertisingController.LastBannerImpression = DateTime.UtcNow;
					return TaskUtility.NoOperation();
				});
			}

			if (!_timerStarted)
			{
				StartRefreshTimer();
			}
			_refreshPending = false;
		}

		private void CheckIfBannerShouldBeVisible()
		{
			AdBannerIsActive = _appInit.IsAppInitialised() && _advertisingController.ShouldShowBannerAds;
			if (AdBannerIsActive)
			{
				UpdateAdvertImage();
			}
		}

		private void UpdateAdvertImage()
		{
			RaisePropertyChanged(() => CurrentAdvertImage);
		}

		private void FireCurrentAdUpdated()
		{
			// Copied to a local so that a handler removed after the null check is not called
			// through null.
			Action action = CurrentAdUpdated;
			if (action != null)
			{
				action();
			}
		}

		private void StopTimer()
		{
			_timerStarted = false;
			if (_refreshTimer == null)
			{
				return;
			}
			// Disposed rather than paused; StartRefreshTimer builds a new TimedEvent next time.
			_refreshTimer.Dispose();
			_refreshTimer = null;
		}
	}
}
