/*
 * Drives a rotating banner advert shown while music streams, keeping the current ad, its
 * visibility and its last impression time on the shared advertising controller rather than in the
 * view model. Resuming subscribes to player state changes and then either fetches a new ad at once
 * or starts a repeating refresh timer; pausing unsubscribes and disposes the timer. Timer ticks,
 * resumption and streaming playback fetch through UpdateCurrentAdAsync, which hands any ad it gets
 * to SetUpBanner to publish on the UI thread and record an impression. A click-through opens the
 * ad's link and marks a refresh as pending, so the next resume replaces the ad.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Features;
using Nokia.Music.Features.Advertising;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Startup;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Types.Advertising;

namespace Nokia.Music.ViewModels.Advertising
{
    public sealed class AdBannerViewModel : BaseAdViewModel
    {
        /// <summary>
        /// Refresh period in seconds, used whenever the controller supplies no positive period.
        /// </summary>
        private const int DefaultRefreshPeriod = 30;
        private readonly ITaskLauncher _taskLauncher;
        private readonly IAdvertisingController _advertisingController;
        private readonly IAdAnalyticsCollector _analyticsCollector;
        private readonly IPlayer _player;
        private readonly IAppInitialisation _appInit;
        /// <summary>
        /// StopTimer disposes this and sets it to null; StartRefreshTimer recreates it lazily, so
        /// it is null between a stop and the next start.
        /// </summary>
        private ITimedEvent _refreshTimer;
        /// <summary>
        /// Set as soon as a start is requested, before the background start runs, so repeated
        /// requests don't queue a second start; only StopTimer clears it.
        /// </summary>
        private bool _timerStarted;
        private bool _refreshPending; // flag to track that a refresh is due after a click-through
        /// <summary>
        /// True from PauseHook until the next ResumeHookAsync; while set, SetUpBanner drops adverts
        /// so no impression is logged.
        /// </summary>
        private bool _isPaused;

        public AdBannerViewModel(IAdvertisingController advertisingController, ITaskLauncher taskLauncher, IPlayer player, IAdAnalyticsCollector analyticsCollector, IAppInitialisation appInit, ITimedEvent refreshTimer = null)
        {
            this._advertisingController = advertisingController;
            this._taskLauncher = taskLauncher;
            this._analyticsCollector = analyticsCollector;
            this._player = player;
            this._appInit = appInit;
            // A timer passed in is used as given; otherwise one is created on this view model's
            // dispatcher.
            this._refreshTimer = refreshTimer ?? new TimedEvent(this.Dispatcher);
        }

        /// <summary>
        /// Fired when the current ad has been updated.
        /// </summary>
        public event Action CurrentAdUpdated;

        /// <summary>
        /// Gets or sets the current ad.
        /// </summary>
        public IAdvert CurrentAdvert
        {
            get
            {
                return _advertisingController.CurrentAdBanner;
            }
            set
            {
                // Null is ignored, which is why SetUpBanner(null) keeps the previous advert while
                // still refreshing visibility and the timer.
                if (value == null)
                {
                    return;
                }
                _advertisingController.CurrentAdBanner = value;
                this.RaisePropertyChanged("CurrentAdvert");
                // The image is derived from the advert, so its binding must be told to re-read it
                // too.
                this.RaisePropertyChanged(() => this.CurrentAdvertImage);
                this.FireCurrentAdUpdated();
            }
        }

        public Uri CurrentAdvertImage
        {
            get
            {
                return this.CurrentAdvert != null ? this.CurrentAdvert.ContentUri : null;
            }
        }

        public IMusicCommand OpenAdvertCommand
        {
            get
            {
                // A new command is built on each read; it does nothing when no advert is set.
                return new Command(this.OpenAdvert, null);
            }
        }

        public bool ShouldShowAdBanner
        {
            get
            {
                // Requires both the device-level switch and the controller's banner flag.
                return _advertisingController.IsAdvertisingEnabledForThisDevice &&
                    _advertisingController.ShouldShowBannerAds;
            }
        }

        public bool AdBannerIsActive
        {
            get
            {
                return _advertisingController.AdBannerIsActive;
            }
            private set
            {
                _advertisingController.AdBannerIsActive = value;
                this.RaisePropertyChanged("AdBannerIsActive");
            }
        }

        public bool BannerRefreshIsDue
        {
            get
            {
                // A click-through that is still pending forces a refresh regardless of elapsed
                // time.
                if (_refreshPending)
                {
                    return true;
                }

                // MinValue means no impression has been recorded, so nothing is due. Example: with
                // an impression at time t and a period of 30, a refresh becomes due once the
                // current UTC time is later than t plus 30 seconds.
                return this._advertisingController.LastBannerImpression != DateTime.MinValue &&
                    DateTime.UtcNow > _advertisingController.LastBannerImpression.AddSeconds(this.BannerRefreshPeriod);
            }
        }

        private int BannerRefreshPeriod
        {
            get
            {
                // Example: a controller period of 0 or -5 gives 30 seconds; a period of 45 gives
                // 45.
                return (_advertisingController == null || _advertisingController.BannerRefreshPeriod <= 0) ?
                    DefaultRefreshPeriod : _advertisingController.BannerRefreshPeriod;
            }
        }

        /// <summary>
        /// Sets up ad banner
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);
            // Cleared before the early returns, so adverts can be set up again even when the rest
            // of the resume is skipped.
            _isPaused = false;

            if (!_appInit.IsAppInitialised)
            {
                return; // This function will be called again following app init
            }

            if (!this._advertisingController.ShouldShowBannerAds)
            {
                return;
            }

            _player.PlayerStateChanged += OnPlayerStateChanged;
            this.CheckIfBannerShouldBeVisible();

            // Fetches at once when playback is running with no advert or a refresh is due;
            // otherwise the timer starts only if something is loaded in the player.
            if ((this.CurrentAdvert == null && this._player.PlayerState == PlayerState.Playing)|| 
                this.BannerRefreshIsDue)
            {
                this.Dispatcher.ToBackground(async () =>
                    {
                        await this.UpdateCurrentAdAsync(AdTriggerType.Timer);
                    });
            }
            else if (this._player.CurrentPlayable != null && !this._timerStarted)
            {
                // if something is playing start timer
                this.StartRefreshTimer();
            }
        }

        /// <summary>
        /// For clearing event subscriptions etc.
        /// </summary>
        public override void PauseHook()
        {
            base.PauseHook();
            _player.PlayerStateChanged -= OnPlayerStateChanged;
            _isPaused = true;
            this.StopTimer();
        }

        private void StartRefreshTimer()
        {
            if (_timerStarted)
            {
                return;
            }
            if (this._refreshTimer == null)
            {
                this._refreshTimer = new TimedEvent(this.Dispatcher);
            }
			_timerStarted = true;
			// Captured so the background work can tell whether StopTimer nulled the field or a new
			// timer replaced it in the meantime; a stale timer is then never started.
			var timer = this._refreshTimer;
			this.Dispatcher.ToBackground(() =>
			{
				if (timer == this._refreshTimer)
				{
					// The period is read when the background work runs, not when the start was
					// requested.
					timer.Start(TimeSpan.FromSeconds(this.BannerRefreshPeriod), this.OnRefreshTimerTick, true);
				}
				return TaskUtility.NoOperation();
			});
        }

        /// <summary>
        /// Handle time update events from the timer. Triggers an ad update
        /// unless a refresh is already pending.
        /// </summary>
        private async void OnRefreshTimerTick()
        {
            // While a click-through is pending, ticks skip fetching; ResumeHookAsync sees
            // BannerRefreshIsDue and fetches instead.
            if (!_refreshPending)
            {
                await this.UpdateCurrentAdAsync(AdTriggerType.Timer);
            }
        }

        /// <summary>
        /// Whenever something plays or is paused kick off the ad update through the VM
        /// </summary>
        private void OnPlayerStateChanged(PlayerState playState)
        {
            // The work runs off the UI thread; SetUpBanner marshals the advert change back to the
            // UI.
            this.Dispatcher.ToBackground(async () =>
            {
                if (playState == PlayerState.Playing)
                {
                    bool playlistHasChanged = this.CheckIfNewPlaylist(this._player.PlayerDetails);
                    if (this._player.PlayerDetails.IsStreaming)
                    {
                        // Streaming playback fetches only for a new playlist or when no advert
                        // exists yet; otherwise the running timer handles rotation.
                        if (playlistHasChanged || this.CurrentAdvert == null)
                        {
                            Logger.Debug(this, "OnPlayerStateChanged Playing: calling UpdateCurrentAdAsync");
                            await this.UpdateCurrentAdAsync(AdTriggerType.Timer);
                        }
                    }
                    else
                    {
                        // Non-streaming playback gets no fetch; this keeps the current advert and
                        // starts the timer.
                        this.SetUpBanner(null);
                    }

                    // Does nothing if the timer is already running.
                    this.StartRefreshTimer();
                }
                else if (playState == PlayerState.Paused || playState == PlayerState.Stopped)
                {
                    // StopTimer disposes the timer; the next Playing state creates a fresh one.
                    Logger.Debug(this, "OnPlayerStateChanged {0}: pausing ad refresh timer", playState);
                    this.StopTimer();
                }
                // Visibility is re-evaluated for every state, including ones not handled above.
                this.CheckIfBannerShouldBeVisible();
            });
        }

        private void OpenAdvert()
        {
            if (this.CurrentAdvert == null)
            {
                return;
            }

            // When offline, only an error is shown and the pending-refresh flag is left unchanged.
            if (!DeviceDetails.IsNetworkAvailable)
            {
                this.ShowGarvaToConnectionError(ErrorState.NotConnected);
            }
            else
            {
                // The click is recorded before the link is launched.
                this._analyticsCollector.Click(AdType.Banner, this.CurrentAdvert.ClickThroughUri);
                this._taskLauncher.LaunchUrl(this.CurrentAdvert.ClickThroughUri);

                // mark advert as pending refresh so that we update next time we go online
                _refreshPending = true;
            }
        }

        /// <summary>
        /// Update the current advert
        /// </summary>
        /// <param name="playMix">The trigger for the update</param>
        public async Task UpdateCurrentAdAsync(AdTriggerType playMix)
        {
            // If any condition fails, nothing changes, including any pending refresh.
            if (this.ShouldShowAdBanner && DeviceDetails.IsNetworkAvailable && PlayerDetails.IsStreaming)
            {
                var newAdvert = await this.GetNextAdAsync();
                
                // A null result keeps the current advert.
                if (newAdvert != null)
                {
                    this.SetUpBanner(newAdvert);
                }
            }
        }

        private async Task<IAdvert> GetNextAdAsync()
        {
            return await this._advertisingController.GetNextAd(AdType.Banner, AdTriggerType.Timer);
        }

        private void SetUpBanner(IAdvert advert)
        {
            if (_isPaused)
            {
                // we shouldn't show the banner now - i.e. we are in FRE so we shouldn't log an impression on the UDC either
                return;
            }

            // Queued onto the UI thread; the CurrentAdvert setter raises the change notifications
            // and the update event there.
            this.Dispatcher.ToUiLazy(() =>
            {
                this.CurrentAdvert = advert;
                this.CheckIfBannerShouldBeVisible();
            });

            // The impression time drives BannerRefreshIsDue, so it is only recorded when an advert
            // is set and banners are actually shown.
            if (advert != null && this._advertisingController.ShouldShowBannerAds)
            {
                this.Dispatcher.ToBackground(() =>
                {
                    this._analyticsCollector.Impression(AdType.Banner);
                    this._advertisingController.LastBannerImpression = DateTime.UtcNow;
                    return TaskUtility.NoOperation();
                });
            }

            // Ensures rotation begins after the first banner, whether it came from a fetch or from
            // non-streaming playback.
            if (!_timerStarted)
            {
                this.StartRefreshTimer();
            }

            // Cleared even when the advert is null, so any pending click-through counts as
            // handled.
            _refreshPending = false;
        }

        private void CheckIfBannerShouldBeVisible()
        {
            // Uses only the controller's banner flag, not the device-level switch checked by
            // ShouldShowAdBanner.
            this.AdBannerIsActive = this._advertisingController.ShouldShowBannerAds;
        }

        private void FireCurrentAdUpdated()
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            Action handler = this.CurrentAdUpdated;
            if (handler != null)
            {
                handler();
            }
        }

        private void StopTimer()
        {
            // Cleared first so the next StartRefreshTimer proceeds and builds a new TimedEvent.
            _timerStarted = false;
            if (this._refreshTimer == null)
            {
                return;
            }
            _refreshTimer.Dispose();
            _refreshTimer = null;
        }
    }
}
