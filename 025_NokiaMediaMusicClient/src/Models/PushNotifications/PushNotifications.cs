/*
 * Registers the device for push notifications bound to the shell tile and reports the channel URI
 * to the music service. Initialise must run first, since it subscribes to user changes and parses
 * the authenticated-channel setting. On a user change with a current user, preferences are synced.
 * If the user is subscribed with all notifications on, RegisterDevice runs or the channel is
 * closed, depending on store configuration. Every channel URI, whether from a reused channel or
 * ChannelUriUpdated, passes through RegisterPushUrlWithServices inside an authenticated session.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.Phone.Notification;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music.Private;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Device;

namespace Nokia.Media.MusicClient.Models.PushNotifications
{
    public class PushNotifications : IPushNotifications
    {
        /// <summary>
        /// One client created in the constructor and reused for every registration.
        /// </summary>
        private readonly Nokia.Music.IMusicClient _musicApi;
        private const string ServiceName = "notification.service.example";
        private const string TileChannelName = "MusicTileChannel";
        /// <summary>
        /// Set by Initialise; stays false when the setting cannot be parsed, which gives an
        /// unauthenticated channel.
        /// </summary>
        private bool _authenticatedChannel;

        public PushNotifications(IMusicClientFactory musicClientFactory)
        {
            _musicApi = musicClientFactory.Create();
        }

        ~PushNotifications()
        {
            // Detaches from the sign-in manager when collected, if one was injected.
            if (SignInManager != null)
            {
                SignInManager.UserChanged -= OnUserChanged;
            }
        }

        [Inject]
        public IMusicClientLogger ClientLogger { protected get; set; }

        [Inject]
        public IDeviceIdentifiers DeviceIdentifiers { private get; set; }

        public bool Enabled { get; set; }

        [Inject]
        public INotificationsSettings NotificationsSettings { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        [Inject]
        public IUserPreferences UserPreferences { get; set; }

        [Inject]
        public IVersionModel VersionModel { private get; set; }

        public void Initialise()
        {
            SignInManager.UserChanged += OnUserChanged;

            // bool.TryParse accepts "true" or "false" in any letter case. Any other value leaves
            // the flag false and, only with a debugger attached, logs a warning and breaks.
            if (!bool.TryParse(NotificationsSettings.AuthenticatedPush, out _authenticatedChannel))
            {
                if (Debugger.IsAttached)
                {
                    Logger.Warning(
                        this,
                        "Unknown value for NotificationSettings.AuthenticatedPush: {0}",
                        NotificationsSettings.AuthenticatedPush);

                    Debugger.Break();
                }
            }
        }

        public void RegisterDevice()
        {
            // An existing channel is re-registered and follows later URI changes; a new one is
            // registered later from ChannelUriUpdated once opened.
            HttpNotificationChannel pushChannel = HttpNotificationChannel.Find(TileChannelName);

            if (pushChannel == null)
            {
                // Only the authenticated variant passes the service name to the channel.
                pushChannel = _authenticatedChannel
                                  ? new HttpNotificationChannel(TileChannelName, ServiceName)
                                  : new HttpNotificationChannel(TileChannelName);

                // The URI arrives later through ChannelUriUpdated, so nothing is registered here.
                // The channel is bound to the shell tile with an empty list of image URIs.
                OpenPushChannel(pushChannel);
                Collection<Uri> tileUris = new Collection<Uri>();
                pushChannel.BindToShellTile(tileUris);
            }
            else
            {
                // Removing before adding keeps at most one handler from this instance when
                // RegisterDevice runs repeatedly.
                pushChannel.ChannelUriUpdated -= PushChannelOnChannelUriUpdated;
                pushChannel.ChannelUriUpdated += PushChannelOnChannelUriUpdated;
                RegisterPushUrlWithServices(pushChannel.ChannelUri);
            }
        }

        private async void OnUserChanged()
        {
            if (SignInManager.CurrentUser != null)
            {
                // Registration needs a subscribed user whose preferences exist and have All
                // notifications set; the chain of null checks stops at the first missing level.
                bool isSubscribed = await UserPreferences.SyncUserPreferences();
                if (isSubscribed && UserPreferences.AllPreferences != null &&
                    UserPreferences.AllPreferences.Notifications != null &&
                    UserPreferences.AllPreferences.Notifications.All)
                {
                    if (StoreSettings.Configuration.NotificationsEnabled)
                    {
                        try
                        {
                            // Exceptions from registration are logged instead of escaping the
                            // async handler.
                            RegisterDevice();
                        }
                        catch (Exception ex)
                        {
                            ClientLogger.LogAsync(ex, ClientLogCategory.Exception, false);
                        }
                    }
                    else
                    {
                        // When configuration disables notifications, an existing channel is closed
                        // and no new one is created.
                        var pushChannel = HttpNotificationChannel.Find(TileChannelName);
                        if (pushChannel != null)
                        {
                            pushChannel.Close();
                        }
                    }
                }
            }
        }

        private void OpenPushChannel(HttpNotificationChannel pushChannel)
        {
            pushChannel.ChannelUriUpdated += PushChannelOnChannelUriUpdated;
            pushChannel.ErrorOccurred += PushChannelOnErrorOccurred;

            // Open is attempted only when the channel has no URI yet; an opening failure is logged
            // both to the client logger and the local log.
            if (pushChannel.ChannelUri == null)
            {
                try
                {
                    pushChannel.Open();
                }
                catch (Exception ex)
                {
                    ClientLogger.LogAsync(ex, ClientLogCategory.Exception, false);
                    Logger.Error(this, "Encountered exception while opening push channel: {0}", ex);
                }
            }
        }

        private void PushChannelOnChannelUriUpdated(object sender, NotificationChannelUriEventArgs e)
        {
            RegisterPushUrlWithServices(e.ChannelUri);
        }

        private void PushChannelOnErrorOccurred(object sender, NotificationChannelErrorEventArgs e)
        {
            Logger.Error(
                this,
                "Error when opening push channel: {0} {1}",
                e.ErrorType,
                e.Message);
        }

        private void RegisterPushUrlWithServices(Uri pushChannelUri)
        {
            // A null URI is ignored, which is the case for a channel that has not yet received
            // one.
            if (pushChannelUri == null)
            {
                return;
            }

            // Sends the IMEI, channel URI and app version, run through
            // EnsureValidAuthenticatedSession so the call has a valid session.
            SignInManager.EnsureValidAuthenticatedSession(() => _musicApi.RegisterForPushNotificationsAsync(DeviceIdentifiers.Imei, pushChannelUri, VersionModel.Version));
        }
    }
}
