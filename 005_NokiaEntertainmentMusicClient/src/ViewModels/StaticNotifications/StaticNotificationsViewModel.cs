/*
 * Gathers the injected static notifications into one observable list for binding and initialises
 * them on request. Each injected property has only a setter that appends to Notifications, so list
 * order follows the order in which the injector sets them, and setting one twice adds a duplicate.
 * LoadData must run after injection, since it initialises whatever the list holds then.
 */
using System.Collections.ObjectModel;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications
{
    internal sealed class StaticNotificationsViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StaticNotificationsViewModel" /> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        public StaticNotificationsViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            // Created in the constructor so the list exists before the injected setters add to it.
            Notifications = new ObservableCollection<StaticNotificationBase>();
        }

        [Inject]
        public StoreDownloadStaticNotification StoreDownloadStaticNotification
        {
            set { AddNotificationHandler(value); }
        }

        [Inject]
        public NoInternetConnectionStaticNotification NoInternetConnectionStaticNotification
        {
            set { AddNotificationHandler(value); }
        }

        /// <summary>
        /// Gets the notifications.
        /// </summary>
        /// <value>
        /// The notifications.
        /// </value>
        public ObservableCollection<StaticNotificationBase> Notifications { get; private set; }

        public void LoadData()
        {
            foreach (var notification in Notifications)
            {
                notification.Initialise();
            }
        }

        private void AddNotificationHandler(StaticNotificationBase notificationHandler)
        {
            Notifications.Add(notificationHandler);
        }
    }
}
