/*
 * Handles push messages from Google Cloud Messaging and keeps the device's registration with the
 * app server current. GCMMessageListener records an analytics event for each message, resolves its
 * action to a final URI, and posts a notification only when that URI is a web address or a deep
 * link the app can map, sending taps through SplashScreenView when this app handles the URI.
 * GCMRegistratorService fetches a registration token, hashes it with the account id, and sends it
 * only when the hash differs from the one stored in application settings.
 */
using Android.OS;
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Gcm;
using Cirrious.CrossCore;
using GarvaTo.Features;
using Nokia.Music.Types;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.Types;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Account;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Notifications;
using GarvaTo.Droid.Views;
using Android.Support.V4.App;
using NotificationCompat = Android.Support.V4.App.NotificationCompat;
using Android.Graphics;
using Nokia.Music.Features.Helpers;
using System.Net;
using GarvaTo.Droid.Extensions;
using NotificationStyle = Android.Support.V4.App.NotificationCompat.Style;
using BigTextStyle = Android.Support.V4.App.NotificationCompat.BigTextStyle;
using BigPictureStyle = Android.Support.V4.App.NotificationCompat.BigPictureStyle;

namespace GarvaTo.Droid.ClientSpecific
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class GCMMessageListener : GcmListenerService
    {
        // Intent extra keys that carry the analytics action, target and references from a tapped
        // notification into the app.
        public const string GCMAction = "GCMAction";
        public const string GCMTarget = "GCMTarget";
        public const string GCMRunRef = "GCMRunRef";
        public const string GCMJobRef = "GCMJobRef";
        private IAnalyticsEngine _analyticsEngine;
        private IProtocolHandler _protocolHandler;

        private IAnalyticsEngine AnalyticsEngine
        {
            get
            {
                if (_analyticsEngine == null)
                {
                    _analyticsEngine = Mvx.Resolve<IAnalyticsEngine>();
                }
                return _analyticsEngine;
            }
        }

        public IProtocolHandler ProtocolHandler
        {
            get
            {
                if (_protocolHandler == null)
                {
                    _protocolHandler = Mvx.Resolve<IProtocolHandler>();
                }
                return _protocolHandler;
            }
        }

        public override async void OnMessageReceived(string from, Bundle data)
        {
            if (data != null)
            {
                Logger.Debug(this, "GCMNotifications - PushNotificationIntentService - OnMessage");

                // Every field is optional; GetString returns null for a missing key, and only
                // action decides whether anything is shown.
                var title = data.GetString("title");
                var body = data.GetString("body");
                var action = data.GetString("action");
                var runRef = data.GetString("runref");
                var jobRef = data.GetString("jobref");
                var thumbnailsSerialized = data.GetString("thumbnails");
                var icon = data.GetString("icon");

                ThumbnailSet thumbnailSet = null;
                if (!string.IsNullOrEmpty(thumbnailsSerialized))
                {
                    thumbnailSet = ThumbnailSet.Deserialise(thumbnailsSerialized);
                }

                // GetIconResource maps the None fallback to the default app icon.
                var iconType = EnumHelper.ParseEnumOrDefault(icon, NotificationIconType.None);
                Logger.Debug(this,"GCMNotifications - IconType: {0}", iconType);

                try
                {
                    // The event is recorded as soon as the message arrives, before any
                    // notification is built; if processing throws, the catch saves the same event
                    // into shared preferences instead.
                    AnalyticsEngine.Process(new UserEvent
                    {
                        Action = UserEventAction.AppNotificationsClicked,
                        Target = UserEventTarget.AppNotification,
                        JobRef = jobRef,
                        RunRef = runRef,
                        DateTime = DateTime.UtcNow
                    });

                    Logger.Debug(this, "GCMNotifications - Sending user history event; Action: {0}, Target: {1}, JobRef: {2}, RunRef: {3}, DateTime: {4:r}",
                        UserEventAction.AppNotificationsClicked.ToString(), UserEventTarget.AppNotification.ToString(), jobRef ?? "null", runRef ?? "null", DateTime.UtcNow);
                }
                catch
                {
                    Logger.Debug(this, "GCMNotifications - Couldn't send user history event, saving it into Preferences; Action: {0}, Target: {1}, JobRef: {2}, RunRef: {3}, DateTime: {4:r}",
                        UserEventAction.AppNotificationsClicked.ToString(), UserEventTarget.AppNotification.ToString(), jobRef ?? "null", runRef ?? "null", DateTime.UtcNow);

                    // A fresh settings object over shared preferences is used rather than a
                    // resolved one, so the fallback does not depend on the container; the event
                    // list is read, appended to and written back as a whole.
                    var applicationSettings = new ApplicationSettings(new SharedPreferencesProvider(ApplicationContext), null, null);
                    var notificationUserHistoryEvents = applicationSettings.NotificationsUserHistoryEvents;
                    notificationUserHistoryEvents.Add(new NotificationUserHistory(UserEventAction.AppNotificationsClicked, UserEventTarget.AppNotification, null, jobRef, runRef, DateTime.UtcNow));
                    applicationSettings.NotificationsUserHistoryEvents = notificationUserHistoryEvents;
                }

                // An empty or malformed action is only logged and no notification is shown.
                if (!string.IsNullOrEmpty(action) && Uri.IsWellFormedUriString(action, UriKind.RelativeOrAbsolute))
                {
                    using (var actionIntent = new Intent())
                    {
                        // The HEAD request in GetFinalUrl follows redirects, so a redirecting link
                        // is replaced by where it ends; the result is null if the action cannot be
                        // parsed at all.
                        var finalUri = GetFinalUrl(action);
                        // This flag decides whether a notification is posted at all, not only
                        // where a tap leads; it stays false when the URI is null.
                        var uriShouldRedirectToBrowser = false;

                        if (finalUri != null)
                        {
                            // A web address always qualifies; a non-web URI qualifies only if this
                            // app's activity is found below and the protocol handler maps it.
                            uriShouldRedirectToBrowser = finalUri.IsWebAddress();

                            actionIntent.SetData(Android.Net.Uri.Parse(finalUri.OriginalString));
                            actionIntent.PutExtra(GCMAction, (int)UserEventAction.AppNotificationsClicked);
                            actionIntent.PutExtra(GCMTarget, (int)UserEventTarget.URL);
                            actionIntent.PutExtra(GCMJobRef, jobRef);
                            actionIntent.PutExtra(GCMRunRef, runRef);
                            // The browsable category and data URI let QueryIntentActivities find
                            // every activity that would open this link, including this app's own
                            // deep-link filters.
                            actionIntent.AddCategory(Intent.CategoryBrowsable);

                            var allActivities = PackageManager.QueryIntentActivities(actionIntent, PackageInfoFlags.Activities);

                            foreach (var activity in allActivities)
                            {
                                // At the first activity from this package the intent is pinned to
                                // SplashScreenView here and the loop stops.
                                if (string.Equals(activity.ActivityInfo.ApplicationInfo.PackageName, Application.PackageName, StringComparison.OrdinalIgnoreCase))
                                {
                                    actionIntent.SetClass(this, typeof(SplashScreenView));
                                    actionIntent.SetPackage(Application.PackageName);

                                    // If Uri is not webaddress then have to check to see if we can handle the deeplink
                                    if (!finalUri.IsWebAddress())
                                    {
                                        Logger.Debug(this, "GCMNotifications - Checking uri can be mapped");

                                        // A null result or RedirectType None means the app cannot
                                        // handle the link; for example, a custom-scheme URI
                                        // matched by this app but mapped to None leaves the flag
                                        // false and ends in the unrecognised-action warning.
                                        var result = await ProtocolHandler.MapUri(finalUri);

                                        uriShouldRedirectToBrowser = result != null && result.RedirectType != RedirectType.None;

                                        Logger.Info(this, "GCMNotifications - Uri redirect type: '{0}'", result?.RedirectType);
                                    }
                                    break;
                                }
                            }
                        }

                        if (uriShouldRedirectToBrowser)
                        {
                            // The fixed request code with UpdateCurrent makes each new message
                            // reuse the same pending intent, replacing its data and extras with
                            // the latest ones.
                            var pendingIntent = PendingIntent.GetActivity(this, 42, actionIntent, PendingIntentFlags.UpdateCurrent);
                            
                            CreateNotification(this, title, body, iconType, thumbnailSet, pendingIntent);

                            return;
                        }

                        // Reached when no final URI could be built, or for a non-web URI that no
                        // activity here handles or that MapUri rejects.
                        Logger.Warning(this, "GCMNotifications - Unrecognised action: '{0}'", action);
                    }
                }
                else
                {
                    Logger.Warning(this, "GCMNotifications - Not well formed action: '{0}'", action);
                }
            }
        }

        // Returns the URI a synchronous HEAD request ends on after redirects, or the action parsed
        // as-is when the request cannot be made; null when neither works.
        private Uri GetFinalUrl(string uri)
        {
            Uri responseUri = null;

            try
            {
                var request = WebRequest.Create(uri);
                request.Method = "HEAD";
                using (var response = request.GetResponse())
                {
                    if (response.ResponseUri != null)
                    {
                        responseUri = response.ResponseUri;
                    }
                }
            }
            catch (NotSupportedException)
            {

            }
            catch (UriFormatException)
            {

            }
            catch (WebException)
            {

            }

            // Only NotSupportedException (an unregistered scheme such as an app deep link),
            // UriFormatException (a relative or malformed string) and WebException are caught; any
            // other exception propagates to the caller.
            if (responseUri == null)
            {
                Uri.TryCreate(uri, UriKind.RelativeOrAbsolute, out responseUri);
            }

            return responseUri;
        }

        // Builds one notification: a big picture when the thumbnail image loads, big text
        // otherwise; the bitmap is disposed in finally after Notify, also when building throws.
        private void CreateNotification(Context context, string title, string message, NotificationIconType iconType, ThumbnailSet imageThumbnailSet, PendingIntent displayNotificationIntent)
        {
            using (var builder = new NotificationCompat.Builder(this))
            {
                builder.SetColor(Resources.GetColor(Resource.Color.cellhighlight))
                    .SetSmallIcon(GetIconResource(iconType))
                    .SetContentTitle(title)
                    .SetShowWhen(false)
                    .SetContentText(message)
                    .SetContentIntent(displayNotificationIntent);

                Bitmap imageBitmap = null;

                try
                {
                    if (imageThumbnailSet != null)
                    {
                        imageBitmap = LoadImage(imageThumbnailSet);
                    }

                    if (imageBitmap != null)
                    {
                        builder.SetStyle(new BigPictureStyle()
                            .SetSummaryText(message)
                            .SetBigContentTitle(title)
                            .BigPicture(imageBitmap));
                    }
                    else
                    {
                        builder.SetStyle(new BigTextStyle()
                            .BigText(message)
                            .SetBigContentTitle(title));
                    }

                    var notification = builder.Build();
                    // AutoCancel removes the notification once the user taps it.
                    notification.Flags |= NotificationFlags.AutoCancel;

                    var notificationManager = context.GetSystemService(NotificationService) as NotificationManager;
                    // The id is the same for every message, so a new push replaces a notification
                    // already shown rather than adding another.
                    notificationManager.Notify(Resource.Id.notification, notification);
                }
                finally
                {
                    if (imageBitmap != null)
                    {
                        imageBitmap.Dispose();
                        imageBitmap = null;
                    }
                }
            }
        }

        // Loads the full-width image through the shared image cache synchronously, then crops it
        // around the thumbnail's focal point; returns null when there is no URI or the load yields
        // nothing.
        private Bitmap LoadImage(ThumbnailSet thumbnailSet)
        {
            Bitmap bitmap = null;
            var uri = thumbnailSet.GetFullWidthImageUri();
            if (uri != null)
            {
                bitmap = ImageCacheExtensions.LoadEx(Mvx.Resolve<IImageCacheEngineHolder>().CacheEngine, uri.OriginalString).Get();
                if (bitmap != null)
                {
                    using (var boundingRectangle = bitmap.CalculateBoundingRectangle(thumbnailSet.FocalPoint, 2))
                    {
                        bitmap = Bitmap.CreateBitmap(bitmap, boundingRectangle.Left, boundingRectangle.Top, boundingRectangle.Width(), boundingRectangle.Height());
                    }
                }
            }

            return bitmap;
        }

        // Maps three icon types to their drawables; None and any other value keep the default app
        // icon.
        private int GetIconResource(NotificationIconType iconType)
        {
            var icon = Resource.Drawable.Icon;
            switch (iconType)
            {
                case NotificationIconType.XmasTree:
                    icon = Resource.Drawable.christmasTree;
                    break;
                case NotificationIconType.Bell:
                    icon = Resource.Drawable.bell;
                    break;
                case NotificationIconType.Bolt:
                    icon = Resource.Drawable.bolt;
                    break;
            }
            return icon;
        }
    }

    /// <summary>
    /// The static lock makes overlapping runs check and send one at a time, across service
    /// instances.
    /// </summary>
    [Service(Exported = false)]
    public class GCMRegistratorService : IntentService
    {
        private static object locker = new object();
        private const string GCMAuthorizedEntity = "YOUR_GCM_SENDER_ID";

        public GCMRegistratorService()
            : base("RegistrationIntentService")
        {
        }

        /// <summary>
        /// Any exception is logged at debug level and the run ends with nothing sent.
        /// </summary>
        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                lock (locker)
                {
                    var registrationId = GetAppRegistrationID();
                    var hash = GetNotificationRegistrationControlHash(registrationId);

                    var registrationControlHasChanged = ChangeInCombinationTokenAndUserAccountId(hash);

                    if (registrationControlHasChanged)
                    {
                        SendRegistrationToAppServer(registrationId, hash);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Debug(this, "GCMNotifications - RegistrationIntentService - Failed to get a registration token - Exception Message: {0} StackTrace: {1}",
                    exception.Message, exception.StackTrace);
            }
        }

        private string GetAppRegistrationID()
        {
            // A null token becomes empty, so the hash below is still computed.
            return Android.Gms.Gcm.Iid.InstanceID.GetInstance(this).GetToken(GCMAuthorizedEntity, GoogleCloudMessaging.InstanceIdScope, null) ?? string.Empty;
        }

        private int GetNotificationRegistrationControlHash(string registrationId)
        {
            string accountId;

            try
            {
                // A failed resolve or null id both count as an empty account id, so a signed-out
                // device hashes the token alone; after sign-in the id changes the hash and
                // triggers a new send.
                accountId = Mvx.Resolve<IAccount>().Id ?? string.Empty;
            }
            catch
            {
                accountId = string.Empty;
            }

            return (accountId + registrationId).GetHashCode();
        }

        private bool ChangeInCombinationTokenAndUserAccountId(int notificationRegistrationControlHash)
        {
            IApplicationSettings applicationSettings;

            try
            {
                applicationSettings = Mvx.Resolve<IApplicationSettings>();
            }
            catch
            {
                applicationSettings = new ApplicationSettings(new SharedPreferencesProvider(ApplicationContext), null, null);
            }

            // Any difference from the stored hash, including the int.MinValue marker written after
            // a failed send, counts as a change.
            return ! notificationRegistrationControlHash.Equals(applicationSettings.NotificationRegistrationControlHash);
        }

        private void SendRegistrationToAppServer(string registrationID, int notificationRegistrationControlHash)
        {
            try
            {
                Mvx.Resolve<IDeviceNotificationRegistrar>().SendDeviceRegistration(registrationID, notificationRegistrationControlHash);
            }
            catch
            {
                var applicationSettings = new ApplicationSettings(new SharedPreferencesProvider(ApplicationContext), null, null);
                // Storing int.MinValue makes the next run see a change for every hash except
                // int.MinValue itself, so registration is retried; this service writes the stored
                // hash only on this failure path.
                applicationSettings.NotificationRegistrationControlHash = int.MinValue;
            }
        }
    }
}
