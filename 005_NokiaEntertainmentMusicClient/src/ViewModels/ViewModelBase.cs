using System;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Account;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Sharing;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.ViewModels
{
    /// <summary>
    /// Base of the app's view models: the services every screen uses (progress, navigation,
    /// entitlement failures, dialogs, sharing, network state, subscription), the connection check,
    /// and hooks raised when the network or the subscription changes.
    /// </summary>
    internal abstract class ViewModelBase : NotifyPropertyChangedBase
    {
        private IDeviceNetworkInformation _networkInformation;
        private ISubscription _subscription;

        protected ViewModelBase(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        [Inject]
        public IApplicationProgress ApplicationProgress { protected get; set; }

        [Inject]
        public Nokia.Music.Features.Navigation.INavigation Navigation { protected get; set; }

        [Inject]
        public IUserEntitlementFailureHandler UserEntitlementFailureHandler { protected get; set; }

        [Inject]
        public IMessageDialog MessageDialog { protected get; set; }

        [Inject]
        public ISharing Sharing { protected get; set; }

        /// <summary>
        /// Setting it subscribes to its availability changes (and drops the previous one's).
        /// </summary>
        [Inject]
        public IDeviceNetworkInformation NetworkInformation
        {
            protected get
            {
                return _networkInformation;
            }

            set
            {
                if (_networkInformation != null)
                {
                    _networkInformation.IsNetworkAvailableChanged -= OnNetworkAvailableChanged;
                }

                _networkInformation = value;

                if (_networkInformation != null)
                {
                    _networkInformation.IsNetworkAvailableChanged += OnNetworkAvailableChanged;
                }
            }
        }

        /// <summary>
        /// Setting it subscribes to its subscription and transaction state changes.
        /// </summary>
        [Inject]
        public ISubscription Subscription
        {
            protected get
            {
                return _subscription;
            }

            set
            {
                if (_subscription != null)
                {
                    _subscription.SubscriptionChanged -= OnSubscriptionChangedEvent;
                    _subscription.TransactionStateChanged -= OnTransactionStateChangedEvent;
                }

                _subscription = value;

                if (_subscription != null)
                {
                    _subscription.SubscriptionChanged += OnSubscriptionChangedEvent;
                    _subscription.TransactionStateChanged += OnTransactionStateChangedEvent;
                }
            }
        }

        /// <summary>
        /// True while the device has a network connection (false when no network information is
        /// injected).
        /// </summary>
        public bool InternetAvailable
        {
            get { return _networkInformation != null && _networkInformation.IsNetworkAvailable; }
        }

        /// <summary>
        /// Called when the view is shown snapped; subclasses log it to analytics.
        /// </summary>
        public virtual void LogSnapView(string callingType)
        {
        }

        /// <summary>
        /// Gives the share request the content of the current screen (the playing track or the
        /// page's item).
        /// </summary>
        public virtual Task ConfigureShareRequestAsync(IDataRequest request)
        {
            return Sharing != null ? Sharing.ConfigureShareRequestAsync(request) : Task.FromResult(false);
        }

        /// <summary>
        /// A command the user is not entitled to was used: the entitlement failure handler tells
        /// the user (sign in, or subscribe).
        /// </summary>
        protected void UserEntitlmentFailure()
        {
            UserEntitlementFailureHandler.EntitlementFailure();
        }

        /// <summary>
        /// Opens the artist page of the artist with this name.
        /// </summary>
        protected void OnGoToMoreFromArtistCommand(string artistName)
        {
            OnGoToMoreFromArtistCommandCore(null, artistName);
        }

        /// <summary>
        /// Opens the artist page (by id when known, else by name); mode tells the page where to
        /// start (e.g. "ScrollToGigs").
        /// </summary>
        protected void OnGoToMoreFromArtistCommandCore(string artistId, string artistName, string mode = null)
        {
            var parameters = string.IsNullOrEmpty(mode)
                ? Nokia.Music.Features.Navigation.NavigationParameters.ForIdAndName(artistId ?? string.Empty, artistName)
                : Nokia.Music.Features.Navigation.NavigationParameters.ForModeIdAndName(mode, artistId ?? string.Empty, artistName);
            Navigation.NavigateTo<Nokia.Entertainment.Music.Client.Views.MoreFromArtist.ArtistDetails>(parameters);
        }

        /// <summary>
        /// True when connected; otherwise tells the user there is no connection and returns false.
        /// </summary>
        protected async Task<bool> CheckConnection()
        {
            if (InternetAvailable)
            {
                return true;
            }

            if (MessageDialog != null)
            {
                await MessageDialog.ShowAsync(Translation.InternetLossDialogContent, Translation.InternetLossDialogTitle, new MessageDialogCommand(MessageDialogCommandType.Ok));
            }

            return false;
        }

        /// <summary>
        /// Runs on the UI thread after the connection came or went (InternetAvailable already
        /// notified).
        /// </summary>
        protected virtual Task NetworkStatusChangedHook()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Runs on the UI thread after the subscription changed.
        /// </summary>
        protected virtual void OnSubscriptionChanged()
        {
        }

        /// <summary>
        /// Runs on the UI thread after the subscription's transaction state changed.
        /// </summary>
        protected virtual void SubscriptionOnTransactionStateChanged()
        {
        }

        private void OnNetworkAvailableChanged(bool available)
        {
            Dispatch.ToUi(async () =>
            {
                OnPropertyChanged("InternetAvailable");
                await NetworkStatusChangedHook();
            });
        }

        private void OnSubscriptionChangedEvent()
        {
            Dispatch.ToUi(OnSubscriptionChanged);
        }

        private void OnTransactionStateChangedEvent()
        {
            Dispatch.ToUi(SubscriptionOnTransactionStateChanged);
        }
    }
}
