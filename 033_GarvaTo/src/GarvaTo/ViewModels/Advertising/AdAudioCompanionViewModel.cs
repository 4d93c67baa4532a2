using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using GarvaTo.Commands;
using GarvaTo.Features.Advertising;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Types.Advertising;
using Nokia.Music.Private.Types.Advertising.Vast;
using GarvaTo.ViewModels.Mixes;
using GarvaTo.ViewModels.Search;
using Nokia.Music.Types;

namespace GarvaTo.ViewModels.Advertising
{
    /// <summary>
    /// View model which controls the player advert.
    /// Shows the player advert in the mix with a companion ad image attached.
    /// </summary>
    public sealed class AdAudioCompanionViewModel : BaseViewModel
    {
        /// <summary>
        /// Lock object used to protect the fields
        /// </summary>
        private readonly object _playerDetailsLock = new object();

        /// <summary>
        /// Creates an instance of AdAudioCompanionViewModel
        /// </summary>
        /// <param name="taskLauncher">Task launcher</param>
        /// <param name="playerDetails">Player details</param>
        /// <param name="playerModel">Player</param>
        /// <param name="messageBoxDisplayer">Message box displayer</param>
        /// <param name="analyticsCollector">Analytics collector</param>
        /// <param name="trackingController">Ad audio tracking controller</param>
        public AdAudioCompanionViewModel(ITaskLauncher taskLauncher,
                                         IPlayerDetails playerDetails,
                                         IPlayer playerModel,
                                         IMessageBoxDisplayer messageBoxDisplayer,
                                         IAdAnalyticsCollector analyticsCollector,
                                         IAudioAdTrackingController trackingController)
        {
            _taskLauncher = taskLauncher;
            _playerDetails = playerDetails;
            _playerModel = playerModel;
            _analyticCollector = analyticsCollector;
            _trackingController = trackingController;
        }

        /// <summary>
        /// Command to pause playback
        /// </summary>
        public IMusicCommand PauseCommand
        {
            get
            {
                // A new Command wraps each read, so a binding that caches the command keeps its
                // own instance; the async lambda is fire-and-forget, so a failing Pause is not
                // observed by the caller.
                return new Command(async () =>
                {
                    Logger.Info(this, "Pause command invoked");
                    await _playerModel.Pause();
                });
            }
        }

        /// <summary>
        /// Command to start/resume playback
        /// </summary>
        public IMusicCommand PlayCommand
        {
            get
            {
                return new Command(async () =>
                {
                    Logger.Info(this, "Play command invoked");
                    await _playerModel.Play();
                });
            }
        }

        /// <summary>
        /// Returns whether or not the advert image exists
        /// </summary>
        public bool AdvertImageExists
        {
            // All four checks are needed because a creative can carry a companion with no static
            // resource or an empty URL, and the image bindings must treat those the same as no
            // advert.
            get { return _companionAd != null && _companionAd.StaticResource != null && _companionAd.StaticResource.Url != null && !String.IsNullOrWhiteSpace(_companionAd.StaticResource.Url.ToString()); }
        }

        /// <summary>
        /// Gets the current advert image
        /// </summary>
        public Uri CurrentAdvertImage
        {
            get
            {
                if (!AdvertImageExists)
                {
                    // Placeholder returned so image bindings never receive null; views are
                    // expected to hide the image via AdvertImageExists rather than load this
                    // address.
                    return new Uri("http://none.none/");
                }

                return _companionAd.StaticResource.Url;
            }
        }

        /// <summary>
        /// Gets a command to open the advert
        /// </summary>
        public IMusicCommand OpenAdvertCommand
        {
            get { return new Command(OpenAdvert); }
        }

        /// <summary>
        /// Open the advert on the web browser
        /// </summary>
        private void OpenAdvert()
        {
            // Without a connection the click-through is neither tracked nor launched, and the
            // error box closes this view once dismissed.
            if (!DeviceDetails.IsNetworkAvailable)
            {
                MessageBoxService.ShowGarvaToError(ErrorState.NoInternetConnection, "AACVM", result => Close(this));
                return;
            }

#pragma warning disable 612,618
            // _companionAd is not null-checked here, so the command must only be reachable while
            // AdvertImageExists is true.
            _analyticCollector.Click(AdType.PlayerAudio, _companionAd.ClickThrough);
#pragma warning restore 612,618
            _taskLauncher.LaunchUrl(_companionAd.ClickThrough);
        }

        /// <summary>
        /// Command to skip the advert.
        /// We actually don't skip on the player advert, we just display a message
        /// </summary>
        public IMusicCommand SkipCommand
        {
            // Deliberately a no-op so the view can bind a skip control without the player advert
            // ever being skipped.
            get { return new Command(() => { }); }
        }

        /// <summary>
        /// Command to show the reason for an advert, returns true if the reason message box is now visible
        /// otherwise returns false if the reason message box is not visible
        /// </summary>
        public IMusicCommand LaunchWhyAdvertCommand
        {
            get { return new Command(ShowAdvertExplanation); }
        }

        /// <summary>
        /// Called when the view is shown
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);

            // Handlers are attached on every resume and removed in PauseHook; the two must stay
            // paired or each resume would add another subscription and duplicate tracking calls.
            _playerDetails.Changed += OnPlayerDetailsChangedAsync;
            _playerDetails.PropertyChanged += OnPlayerDetailsPropertyChangedAsync;

            // Called directly as well as from the events so an advert already playing when the
            // view appears still gets its companion image.
            await SetupCompanionImageAsync(_playerDetails);
        }

        /// <summary>
        /// Called when the view is hidden
        /// </summary>
        public override void PauseHook()
        {
            base.PauseHook();

            _playerDetails.Changed -= OnPlayerDetailsChangedAsync;
            _playerDetails.PropertyChanged -= OnPlayerDetailsPropertyChangedAsync;
        }

        /// <summary>
        /// Handles the player details changed event - sets up the companion advert
        /// </summary>
        /// <param name="playerDetails">The new player details</param>
        private async void OnPlayerDetailsChangedAsync(IPlayerDetails playerDetails)
        {
            // Checked before setup so no companion image or tracking event is attempted while
            // offline.
            if (DeviceDetails.NetworkConnectionType == ConnectionType.None)
            {
                Logger.Debug(this, "Received player details changed. No connection to show ad");
                return;
            }

            // Runs before the song-id check, so the companion setup happens even for repeated
            // informs about the same song; only the tracking reset below is de-duplicated.
            await SetupCompanionImageAsync(playerDetails);

            // The async handler can run on overlapping events, so the read-compare-write of
            // _currentSongId is done under the lock to let only the first inform per song reach
            // the reset.
            lock (_playerDetailsLock)
            {
                // Ignore track informs 
                if (!String.IsNullOrWhiteSpace(_currentSongId) && _currentSongId == playerDetails.SongId)
                {
                    return;
                }

                _currentSongId = playerDetails.SongId;
            }

            // Reset the audio tracking state incase we are on the replay state, also player details change event is called 
            // when the audio ad ends (to change this back to the song info) so this is a good place to call the ad audio stop tracking event.
            _trackingController.ResetCompanionAdTrackingState();
        }

        /// <summary>
        /// Handles the player details chagned event - sets up the companion advert
        /// </summary>
        /// <param name="sender">Who raised the event</param>
        /// <param name="propertyChangedEventArgs">PropertyChanged event arguments</param>
        private async void OnPlayerDetailsPropertyChangedAsync(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // PropertyName is lowered, so any casing of "advert" matches; a null PropertyName
            // would throw here.
            if (propertyChangedEventArgs.PropertyName.ToLower() != "advert" || _playerDetails.Advert == null)
            {
                return;
            }

            await SetupCompanionImageAsync(_playerDetails);
            return;
        }

        /// <summary>
        /// Setups the companion image
        /// </summary>
        private async Task SetupCompanionImageAsync(IPlayerDetails playerDetails)
        {
            // Return if no advert
            if (playerDetails.Advert == null)
            {
                return;
            }

            // Companion ad already set
            if (_companionAd != null)
            {
                return;
            }

            // Only creatives with at least one clickable companion count, since a companion
            // without ClickThrough could not be opened by OpenAdvertCommand.
            List<Creative> companionCreatives = playerDetails.Advert.Creatives.Where(x => x.CompanionAds != null && x.CompanionAds.Any(x2 => x2.ClickThrough != null)).ToList();
            
            if (companionCreatives.Count > 0)
            {
                if (_companionAd != companionCreatives.FirstOrDefault().CompanionAds.FirstOrDefault())
                {
                    _companionAd = companionCreatives.FirstOrDefault().CompanionAds.FirstOrDefault();

                    // Execute the companion ad creation event
                    await _trackingController.ExecuteCompanionAdTrackingEventsAsync(TrackingEventType.CreativeView, _companionAd.TrackingEvents);

                    // Show the companion ad, selecting the first because a source may have multiple companion ad images
                    // of the same size, in this event just show one, no reason to load more images if we don't need to
                    RaisePropertyChanged("AdvertImageExists");
                    RaisePropertyChanged("CurrentAdvertImage");
                }
            }
            else
            {
                // An advert with no clickable companion clears the image and tracking state, so
                // stale artwork from a previous advert is not shown.
                _companionAd = null;

                // Reset tracking state
                _trackingController.ResetCompanionAdTrackingState();

                // No Companion ad, this is a repeat song advert, hide the companion ad
                RaisePropertyChanged("AdvertImageExists");
                RaisePropertyChanged("CurrentAdvertImage");
            }
        }

        /// <summary>
        /// Resets the advert
        /// </summary>
        public void ResetAdvert()
        {
            // Clearing the field lets the next SetupCompanionImageAsync pick a companion again and
            // re-fire CreativeView tracking.
            _companionAd = null;
            RaisePropertyChanged("AdvertImageExists");
            RaisePropertyChanged("CurrentAdvertImage");
        }

        /// <summary>
        /// Shows the message box explaining the current advert
        /// </summary>
        private void ShowAdvertExplanation()
        {
            UpsellService.ShowAdvertisingUpsellIfApplicable();
        }

        #region Private Fields

        // External dependencies
        private readonly ITaskLauncher _taskLauncher;
        private readonly IPlayerDetails _playerDetails;
        private readonly IPlayer _playerModel;

        // Controllers & collectors
        private readonly IAudioAdTrackingController _trackingController;
        private readonly IAdAnalyticsCollector _analyticCollector;

        // Current ad data
        private string _currentSongId;
        private CompanionAd _companionAd;
        #endregion
    }
}
