/*
 * Decides when to show a bar urging the user to subscribe or start a free trial, and which text
 * the bar shows. The decision in UpdateNagBar is rerun whenever the player's PlayState changes,
 * entitlements are updated, or a static notification's IsVisible changes. Its result reaches the
 * view through VisualState, UpsellMessage and UpsellButtonMessage. Dependencies arrive by property
 * injection, and the player, audio quality manager and notifications view model must all be set
 * before any of those events fire, because the decision reads each of them.
 */
namespace Nokia.Entertainment.Music.Client.ViewModels
{
    using Nokia.Entertainment.Music.Client.Commands;
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Models.Player;
    using Nokia.Entertainment.Music.Client.Models.Premium;
    using Nokia.Entertainment.Music.Client.Models.Settings;
    using Nokia.Entertainment.Music.Client.Strings;
    using Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Account.Entitlements;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Player;
    using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
    using Nokia.Music.Private.Commands;
    using System;
    using System.Linq;
    using System.Windows.Input;

    internal sealed class NokiaMusicPlusUpsellBarViewModel : ViewModelBase
    {
        private IPlayer _player;
        private string _upsellMessage;
        private string _upsellButtonMessage;
        /// <summary>
        /// Starts hidden, so the bar stays off until the first update decides otherwise.
        /// </summary>
        private string _visualState = "HiddenState";
        private IUserEntitlements _userEntitlements;
        private StaticNotificationsViewModel _staticNotificationsViewModel;

        public NokiaMusicPlusUpsellBarViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            NokiaMusicPlusSubscribeCommand = new DelegateCommand(OnNokiaMusicPlusSubscribeCommand);
        }

        [Inject]
        public IPlayer Player
        {
            get
            {
                return _player;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // A second assignment throws, so the property-changed handler is attached to one
                // player only and is never left on an earlier one.
                if (_player != null)
                {
                    throw new InvalidOperationException("Player should be assigned once by injection");
                }
                _player = value;
                _player.PropertyChanged += PlayerOnPropertyChanged;

            }
        }

        [Inject]
        public IUserEntitlements UserEntitlements
        {
            get
            {
                return _userEntitlements;
            }
            set
            {
                _userEntitlements = value;
                // The handler is attached on every assignment, so value must be non-null, and each
                // further assignment adds another subscription.
                _userEntitlements.EntitlementsUpdated += OnEntitlementsUpdated;
            }
        }

        [Inject]
        public IAudioQualityManager AudioQualityManager { private get; set; }

        [Inject]
        public ISettingFlyouts SettingFlyouts { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public StaticNotificationsViewModel StaticNotificationsViewModel
        {
            private get
            {
                return _staticNotificationsViewModel;
            }
            set
            {
                _staticNotificationsViewModel = value;
                // Only the notifications in the collection at assignment time are watched. Each
                // one gets a handler that reruns the bar decision when its IsVisible changes.
                foreach (var staticNotification in value.Notifications)
                {
                    staticNotification.PropertyChanged += (x, y) =>
                    {
                        if (y.PropertyName == "IsVisible")
                        {
                            UpdateNagBar();
                        }
                    };
                }
            }
        }

        public string UpsellMessage
        {
            get
            {
                return _upsellMessage;
            }
            private set
            {
                SetProperty(ref _upsellMessage, value, "UpsellMessage");
            }
        }

        public string UpsellButtonMessage
        {
            get
            {
                return _upsellButtonMessage;
            }
            private set
            {
                SetProperty(ref _upsellButtonMessage, value, "UpsellButtonMessage");
            }
        }

        public string VisualState
        {
            get
            {
                return _visualState;
            }
            set
            {
                SetProperty(ref _visualState, value, "VisualState");
            }
        }

        public ICommand NokiaMusicPlusSubscribeCommand { get; private set; }

        private void OnEntitlementsUpdated(bool isUpdated)
        {
            UpdateNagBar();
        }

        private void PlayerOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "PlayState")
            {
                UpdateNagBar();
            }
        }

        private void UpdateNagBar()
        {
            // The bar shows only when all three conditions hold: a playlist provider is set and it
            // is not a MyMusicQueue, playback quality is Normal, and no static notification is
            // visible. A notification counts as visible only when IsVisible is true, and an empty
            // notification list passes the last check. For example, any quality other than Normal
            // makes the next update hide the bar.
            if (_player.CurrentPlaylistProvider != null && !(_player.CurrentPlaylistProvider is Client.Models.MyMusic.MyMusicQueue) &&
                AudioQualityManager.Quality == SoundQuality.Normal &&
                StaticNotificationsViewModel.Notifications.All(x => x.IsVisible != true))
            {
                // Users eligible for a free trial get the trial text. Everyone else gets the
                // subscribe-now text, including when Subscription is null.
                if (Subscription != null && Subscription.Status.IsEligibleForFreeTrialState())
                {
                    UpsellMessage = Client.Strings.Translation.NokiaMusicMinusStartFreeTrialMessage;
                    UpsellButtonMessage = Client.Strings.Translation.NokiaMusicPlusStartTrialButton;
                }
                else
                {
                    UpsellMessage = Client.Strings.Translation.NokiaMusicMinusSubscribeNowMessage;
                    UpsellButtonMessage = Client.Strings.Translation.NokiaMusicPlusSubscribeButton;
                }
                ShowNagBar();
            }
            else
            {
                HideNagBar();
            }
        }

        private void ShowNagBar()
        {
            VisualState = "DisplayState";
        }

        private void HideNagBar()
        {
            VisualState = "HiddenState";
        }

        private async void OnNokiaMusicPlusSubscribeCommand()
        {
            // The flyout opens and the analytics event is logged only when the connection check
            // succeeds; otherwise nothing further happens here.
            var connected = await CheckConnection();
            if (connected)
            {
                SettingFlyouts.ShowNokiaMusicPlusFlyout(true, GetType(), "OnNokiaMusicPlusSubscribeCommand");
                MusicAnalytics.LogAction(AnalyticsEventType.FreeTrialShowPromoPage);
            }
        }
    }
}
