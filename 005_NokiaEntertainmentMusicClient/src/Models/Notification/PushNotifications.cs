/*
 * Registers the application's push notification channel with the music service each time the
 * injected account reports an update. Setting Account subscribes to its UserAccountUpdated event.
 * Each update then creates the channel and passes its URI, the device id and the package version
 * to MusicClient.RegisterForPushNotificationsAsync.
 */
namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    using Nokia.Music;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Platform;
    using System;
    using Windows.Networking.PushNotifications;
    using Application;
    using Logging;

    internal class PushNotifications : IPushNotifications
    {
        private IAccount _account;

        [Inject]
        public IMusicClient MusicClient { private get; set; }

        [Inject]
        public IVersionModel VersionModel { private get; set; }

        [Inject]
        internal IDevice Device { private get; set; }

        [Inject]
        public IAccount Account
        {
            private get { return _account; }
            set
            {
                _account = value;
                // Assigning null throws here, since subscribing dereferences the value.
                _account.UserAccountUpdated += OnUserAccountUpdated;
            }
        }

        private void OnUserAccountUpdated(IAccountInfo accountInfo)
        {
            RegisterPushNotifications();
        }

        /// <summary>
        /// Because this method is async void, callers cannot await it; exceptions from channel
        /// creation or from building the registration call are logged and do not propagate.
        /// </summary>
        public async void RegisterPushNotifications()
        {
            try
            {
                PushNotificationChannel pushNotificationChannel = await PushNotificationChannelManager.CreatePushNotificationChannelForApplicationAsync();
                Logger.Info(this, pushNotificationChannel.Uri.ToString(), pushNotificationChannel.ExpirationTime);
                MusicClient.RegisterForPushNotificationsAsync(Device.DeviceId, new Uri(pushNotificationChannel.Uri), VersionModel.PackageVersion.ToString());
            }
            catch (Exception exception)
            {
                Logger.Error(this, exception.Message, exception);
            }
        }
    }
}
