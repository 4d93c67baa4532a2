using System.ComponentModel;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.Views.Downloads;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications
{
    /// <summary>
    /// Shows the state of store downloads on the home screen and opens the download queue when
    /// clicked.
    /// </summary>
    internal sealed class StoreDownloadStaticNotification : StaticNotificationBase
    {
        private string _statusMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreDownloadStaticNotification"/> class.
        /// </summary>
        /// <param name="dispatch">The dispatcher.</param>
        public StoreDownloadStaticNotification(IDispatcher dispatch)
            : base(dispatch)
        {
        }

        /// <summary>
        /// Gets or sets the store download model.
        /// </summary>
        /// <value>
        /// The store download model.
        /// </value>
        [Inject]
        public IStoreDownloadModel StoreDownloadModel { private get; set; }

        /// <summary>
        /// Gets the status message.
        /// </summary>
        /// <value>
        /// The status message.
        /// </value>
        public string StatusMessage
        {
            get { return _statusMessage; }
            private set { SetProperty(ref _statusMessage, value, "StatusMessage"); }
        }

        /// <summary>
        /// Initializes the view
        /// </summary>
        public override void Initialise()
        {
            // Handle app navigating away from the Download Queue
            ((INavigating)Navigation).Navigating += OnNavigating;
            // Both navigation and model changes recompute the notice, so it hides when the
            // download queue opens and returns after leaving it.
            StoreDownloadModel.PropertyChanged += OnPropertyChanged;

            // Applies the current state at once rather than waiting for the first change.
            ApplyStatusChange();
        }

        /// <summary>
        /// Called when the Navigation service performs a navigation call
        /// </summary>
        /// <param name="page">Where the navigation goes.</param>
        void OnNavigating(Nokia.Music.Features.UserHistory.NavigationFields page)
        {
            ApplyStatusChange();
        }

        /// <summary>
        /// Called when a property is changed on the StoreDownloadManager
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two properties affect visibility or the message text.
            if (e.PropertyName == "ActiveDownloadCount" || e.PropertyName == "Status")
            {
                ApplyStatusChange();
            }
        }

        private void ApplyStatusChange()
        {
            // While on the download queue the notice stays hidden and the status message is left
            // as it was.
            if (Navigation.IsCurrentPage<Download>())
            {
                // If we are on the Download Queue, don't show the notification
                IsVisible = false;
                return;
            }

            // Any status but Idle shows the notice, including SomeFailures and AllComplete.
            IsVisible = StoreDownloadModel.Status != StoreDownloadStatus.Idle;

            if (StoreDownloadModel.Status == StoreDownloadStatus.AllComplete)
            {
                StatusMessage = Translation.NotificationDownloadFinishedTitle;
            }

            else if (StoreDownloadModel.Status == StoreDownloadStatus.InProgress)
            {
                // With two or more active downloads the count is shown; with one or none the
                // single item's name is used instead.
                if (StoreDownloadModel.ActiveDownloadCount > 1)
                {
                    StatusMessage = string.Format(Translation.HubStatusDownloadingInProgress, StoreDownloadModel.ActiveDownloadCount);
                }
                else
                {
                    StatusMessage = string.Format(Translation.HubStatusDownloadingInProgressLastSong, StoreDownloadModel.SingleActiveItemName);
                }
            }
            else if (StoreDownloadModel.Status == StoreDownloadStatus.SomeFailures)
            {
                StatusMessage = Translation.HubStatusDownloadingProblem;
            }
            else
            {
                StatusMessage = string.Empty;
            }
        }

        /// <summary>
        /// Executed when this notification is triggered to navigate to the Download Queue
        /// </summary>
        protected override void OnWhenClickedCommand()
        {
            Navigation.NavigateTo<Download>();
        }
    }
}
