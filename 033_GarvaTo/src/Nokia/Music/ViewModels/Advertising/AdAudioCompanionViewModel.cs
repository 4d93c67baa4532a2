/*
 * Backs a companion banner shown during an audio advert. It picks a companion ad from the player's
 * current advert, exposes its image and a presence flag for binding, and offers commands to play,
 * pause, open the advert link and explain why adverts appear. ResumeHookAsync subscribes to player
 * detail changes and loads the banner at once; PauseHook unsubscribes, so updates only arrive
 * between those two calls. Each change clears companion tracking state before reloading, so
 * creative-view tracking can fire again for the next ad.
 */
namespace Nokia.Music.ViewModels.Advertising
{
    using Nokia.Music.Commands;
    using Nokia.Music.Features.Advertising;
    using Nokia.Music.Features.Analytics.Collectors;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.UserHistory.Schema;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Private.Types.Advertising;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using Nokia.Music.Strings;
    using Nokia.Music.Types;
    using System.Linq;
    using System.Threading.Tasks;
    using System;

    /// <summary>
    /// Provides data context for advert companion banner overlay
    /// </summary>
    public sealed class AdAudioCompanionViewModel : BaseAdViewModel
    {
        private readonly ITaskLauncher _taskLauncher;
        private readonly IPlayerDetails _playerDetails;
        private readonly IPlayer _playerModel;
        private readonly IErrorDisplayer _errorDisplayer;
        private IAdAnalyticsCollector _analyticCollector;
        private readonly ITrackingController _trackingController;
        /// <summary>
        /// The selected companion ad; null means no banner. SetupCompanionImage sets or clears it,
        /// and ResetAdvert clears it.
        /// </summary>
        private CompanionAd _companionAd;

        public AdAudioCompanionViewModel(
            ITaskLauncher taskLauncher,
            IPlayerDetails playerDetails,
            IPlayer playerModel,
            IErrorDisplayer errorDisplayer,
            IAdAnalyticsCollector analyticsCollector,
            ITrackingController trackingController)
        {
            this._taskLauncher = taskLauncher;
            this._playerDetails = playerDetails;
            this._playerModel = playerModel;
            this._errorDisplayer = errorDisplayer;
            this._analyticCollector = analyticsCollector;
            this._trackingController = trackingController;
        }

        /// <summary>
        /// Command when pause button is clicked
        /// </summary>
        public IMusicCommand PauseCommand
        {
            // A new command object is built on every read of the property.
            get
            {
                return new Command(
                    async delegate
                    {
                        Logger.Info(this, "Pause command invoked");
                        await _playerModel.Pause();
                    });
            }
        }

        /// <summary>
        /// Command when play button is clicked
        /// </summary>
        public IMusicCommand PlayCommand
        {
            get
            {
                return new Command(
                     async delegate
                     {
                         Logger.Info(this, "Play command invoked");
                         await _playerModel.Play();
                     });
            }
        }

        public Uri CurrentAdvertImage
        {
            get
            {
                if (this._companionAd != null)
                {
                    return this._companionAd.StaticResource.Url;
                }

                // With no ad selected this returns an empty relative Uri rather than null;
                // AdvertImageExists is what tells the view whether to show the image.
                return new Uri(string.Empty, UriKind.Relative);
            }
        }

        public bool AdvertImageExists
        {
            get
            {
                return this._companionAd != null && this._companionAd.StaticResource != null && this._companionAd.StaticResource.Url != null;
            }
        }

        public IMusicCommand OpenAdvertCommand
        {
            get
            {
                return new Command(this.OpenAdvert);
            }
        }

        private void OpenAdvert()
        {
            // When offline, a not-connected error is shown and neither the click is recorded nor
            // the link launched.
            if (!DeviceDetails.IsNetworkAvailable)
            {
                ShowGarvaToConnectionError(ErrorState.NotConnected);
                return;
            }

            // The click is recorded with analytics before the click-through URL is opened.
            _analyticCollector.Click(AdType.Audio, this._companionAd.ClickThrough);
            this._taskLauncher.LaunchUrl(this._companionAd.ClickThrough);
        }

        public IMusicCommand SkipCommand
        {
            get
            {
                // The skip command has an empty body and does nothing when run.
                return new Command(
                    delegate { });
            }
        }

        public IMusicCommand LaunchWhyAdvertCommand
        {
            get
            {
                return new Command(
                    delegate
                    {
                        this.ShowAdvertExplanation();
                    });
            }
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // The base hook runs before the subscription and the initial banner load.
            await base.ResumeHookAsync(suppressNavigation);

            // Subscribing before the initial load means changes raised while that load is awaited
            // are still handled.
            this._playerDetails.Changed += this.OnPlayerDetailsChangedAsync;
            await SetupCompanionImage(this._playerDetails);
        }

        public override void PauseHook()
        {
            base.PauseHook();
            // Removes the handler added in ResumeHookAsync, so no banner updates happen while
            // paused.
            this._playerDetails.Changed -= this.OnPlayerDetailsChangedAsync;
        }

        private async void OnPlayerDetailsChangedAsync(IPlayerDetails playerDetails)
        {
            // With no network, the banner and tracking state are left exactly as they were.
            if (this.DeviceDetails.NetworkConnectionType == ConnectionType.NoNetwork)
            {
                Logger.Debug(this, "Received player details changed. No connection to show ad");
                return;
            }

            //Player is either preparing to play something or ad is about to start. This data will stay if switching between other following ads so clear tracking state.
            this._trackingController.ResetCompanionAdTrackingState();
            await SetupCompanionImage(playerDetails);
        }

        private async Task SetupCompanionImage(IPlayerDetails playerDetails)
        {
            // When the player has no advert, nothing changes and any previous banner stays.
            if (playerDetails.Advert != null)
            {
                // A creative qualifies when at least one of its companion ads has a ClickThrough.
                var creativeResourcesWithCompanionAd = playerDetails.Advert.Creatives.Where(x => x.CompanionAds != null && x.CompanionAds.Any(x2 => x2.ClickThrough != null)).ToList();
                if (creativeResourcesWithCompanionAd.Count > 0)
                {
                    // Takes the first companion of the first qualifying creative. For example,
                    // companions [X without a link, Y with a link] select X, not Y.
                    this._companionAd = creativeResourcesWithCompanionAd.FirstOrDefault().CompanionAds.FirstOrDefault();

                    // CreativeView tracking events run and are awaited before the view is told
                    // that the properties changed.
                    await this._trackingController.ExecuteCompanionAdTrackingEventsAsync(TrackingEventType.CreativeView, this._companionAd.TrackingEvents);
                    RaisePropertyChanged("AdvertImageExists");
                    RaisePropertyChanged("CurrentAdvertImage");
                }
                else
                {
                    // No qualifying creative clears the banner and its tracking state, so a later
                    // companion is tracked afresh.
                    this._companionAd = null;
                        this._trackingController.ResetCompanionAdTrackingState();
                    RaisePropertyChanged("AdvertImageExists");
                    RaisePropertyChanged("CurrentAdvertImage");
                }
            }
        }

        /// <summary>
        /// Clears the banner for callers outside this class; unlike the empty case in
        /// SetupCompanionImage, it leaves tracking state untouched.
        /// </summary>
        public void ResetAdvert()
        {
            this._companionAd = null;
            RaisePropertyChanged("AdvertImageExists");
            RaisePropertyChanged("CurrentAdvertImage");
        }

        private void ShowAdvertExplanation()
        {
            // Shows the why-adverts message on the WhyAdverts sub-page, and its OK button acts as
            // a back navigation.
            this._errorDisplayer.ShowDialog(new Features.Types.Dialog.MessageBoxInfo
            {
                MessageTitle = Translation.C_AdvertHeader,
                MessageBody = new string[] { string.Format(Translation.C_WhyAdvertsOverlayText) },
                PositiveButtonLabel = Translation.C_OkButton,
                SubPageName = NavigationSubPage.WhyAdverts,
                PositiveNavigationControl =  NavigationControl.BackButton
            });
        }
    }
}
