/*
 * Builds and keeps up to date the ongoing playback notification, which has a big and a compact
 * RemoteViews layout sharing one set of button handlers. The constructor creates a PendingIntent
 * that opens the player view and then builds the notification, so Notification is set from the
 * start. Callers change what is shown through UpdatePlaylistItemAsync, UpdateArtworkAsync and
 * UpdatePlayState, then hand the object to a notification manager. Button taps are broadcast to
 * RemoteControlReceiver as music service commands, and a tap on the artwork or track details opens
 * the player.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities.Logging;
using Squareup.Picasso;
using System;
using Java.Lang;

namespace Nokia.Music.Droid.Backgroundaudio.Notifications
{
    public class PlayerNotification : INotification
    {
        #region Constructors

        public PlayerNotification(Context context)
        {
            this.NotificationId = 5;
            this._context = context;

            using (var intent = new Intent())
            {
                intent.SetClassName(this._context, "nokia.music.client.droid.views.PlayerView");
                // The activity intent is created before BuildNotification because the content
                // intent and the tap handler in every RemoteViews reuse it. The request code is
                // the current millisecond, a value from 0 to 999.
                this._activityIntent = PendingIntent.GetActivity(this._context, DateTime.Now.Millisecond, intent, PendingIntentFlags.UpdateCurrent);
            }

            this.BuildNotification();
        }
        #endregion Constructors

        #region Members

        private readonly PendingIntent _activityIntent;

        private readonly Context _context;

        #endregion Members

        #region Public methods

        public Notification Notification
        {
            get;
            private set;
        }

        public int NotificationId
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets the status bar icon and the artwork in both layouts, and treats a null URI as an
        /// advertisement that shows the bundled advertising image instead. Picasso's Get() loads
        /// each bitmap synchronously, so this blocks the calling thread until both images are
        /// loaded.
        /// </summary>
        public void UpdateArtworkAsync(Uri artworkUri)
        {
            var smallSize = (int)this._context.Resources.GetDimension(Resource.Dimension.smallArtworkDimension);
            var width = (int)this._context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconWidth);
            var height = (int)this._context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconHeight);

            var isNotificationAd = artworkUri == null;

            if (!isNotificationAd)
            {
                this.Notification.Icon = Resource.Drawable.icon_notification;
                // The big layout gets a square image of the smallArtworkDimension size, while the
                // compact layout below gets the platform large-icon width and height.
                this.Notification.BigContentView.SetImageViewBitmap(Resource.Id.notificationArtwork, ImageCacheExtensions.LoadEx(Picasso.With(this._context), artworkUri.ToString()).Resize(smallSize, smallSize).Get());
                this.Notification.ContentView.SetImageViewBitmap(Resource.Id.notificationArtwork, ImageCacheExtensions.LoadEx(Picasso.With(this._context), artworkUri.ToString()).Resize(width, height).Get());
            }
            else
            {
                this.Notification.Icon = Resource.Drawable.icon_notification_advertising;
                // For advertisements both layouts use the same drawable at the large-icon size.
                this.Notification.BigContentView.SetImageViewBitmap(Resource.Id.notificationArtwork, Picasso.With(this._context).Load(Resource.Drawable.icon_notification_advertising_big).Resize(width, height).Get());
                this.Notification.ContentView.SetImageViewBitmap(Resource.Id.notificationArtwork, Picasso.With(this._context).Load(Resource.Drawable.icon_notification_advertising_big).Resize(width, height).Get());
            }
        }

        /// <summary>
        /// Swaps the button image in both layouts, showing the pause icon while Playing and the
        /// play icon for every other state. If the notification is missing it is rebuilt first,
        /// which also brings fresh layouts without track text or artwork.
        /// </summary>
        public void UpdatePlayState(PlayerState playerState)
        {
            if (this.Notification == null)
            {
                this.BuildNotification();
            }

            var iconDrawable = playerState == PlayerState.Playing
                ? Resource.Drawable.selector_icon_pause_fastlane
                : Resource.Drawable.selector_icon_play_fastlane;

            this.Notification.BigContentView.SetImageViewResource(Resource.Id.notificationPlayPauseButton, iconDrawable);
            this.Notification.ContentView.SetImageViewResource(Resource.Id.notificationPlayPauseButton, iconDrawable);
        }

        /// <summary>
        /// Replaces both layouts with fresh copies inflated from their layout resources and fills
        /// in the track and artist names. Because the views are new, artwork and the play/pause
        /// icon set earlier are gone, so UpdateArtworkAsync and UpdatePlayState have to be called
        /// again afterwards.
        /// </summary>
        public void UpdatePlaylistItemAsync(IPlaylistItem playlistItem)
        {
            using (var bigView = this.GetNotificationView(Resource.Layout.Item_Notification, Resource.Id.notificationArtwork))
            using (var compactView = this.GetNotificationView(Resource.Layout.Item_Notification_Compact, Resource.Id.notificationDetails))
            {
                this.Notification.BigContentView.Dispose();
                this.Notification.BigContentView = null;
                this.Notification.ContentView.Dispose();
                this.Notification.ContentView = null;
                this.Notification.BigContentView = bigView;
                this.Notification.ContentView = compactView;
                this.Notification.BigContentView.SetTextViewText(Resource.Id.trackName, playlistItem.Name);
                this.Notification.BigContentView.SetTextViewText(Resource.Id.artistName, playlistItem.ArtistName);
                // The mix name is cleared in the big layout only.
                this.Notification.BigContentView.SetTextViewText(Resource.Id.mixName, string.Empty);
                this.Notification.ContentView.SetTextViewText(Resource.Id.trackName, playlistItem.Name);
                this.Notification.ContentView.SetTextViewText(Resource.Id.artistName, playlistItem.ArtistName);
            }
        }

        #endregion Public methods

        #region Helper methods

        /// <summary>
        /// Creates the Notification with the builder, then sets flags and both custom layouts
        /// directly on the built object, so these layouts, and the ones swapped in later, are what
        /// the system draws.
        /// </summary>
        private void BuildNotification()
        {
            using (var notificationBuilder = new Notification.Builder(this._context))
            {
                notificationBuilder.SetOngoing(true);
                notificationBuilder.SetWhen(0);
                notificationBuilder.SetSmallIcon(Resource.Drawable.icon_notification);
                notificationBuilder.SetContentIntent(this._activityIntent);

                // Public visibility, which the platform offers from Lollipop on, shows the full
                // content on the lock screen; older versions skip the call.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    notificationBuilder.SetVisibility(NotificationVisibility.Public);
                }

                this.Notification = notificationBuilder.Build();

                // NoClear and OngoingEvent keep the notification from being removed by a clear-all
                // action, and OnlyAlertOnce limits sound or vibration to the first time it is
                // shown.
                this.Notification.Flags |= NotificationFlags.OngoingEvent | NotificationFlags.Insistent | NotificationFlags.OnlyAlertOnce | NotificationFlags.NoClear;

                // The big layout opens the player when its artwork is tapped, and the compact
                // layout opens it when its details area is tapped.
                this.Notification.BigContentView = this.GetNotificationView(Resource.Layout.Item_Notification, Resource.Id.notificationArtwork);
                this.Notification.ContentView = this.GetNotificationView(Resource.Layout.Item_Notification_Compact, Resource.Id.notificationDetails);
            }
        }

        /// <summary>
        /// Inflates a layout as RemoteViews, wires the view given by onClickResourceId to open the
        /// player, and wires the next, play/pause and close buttons to broadcasts. Each button
        /// intent targets RemoteControlReceiver with the music service command action, and that
        /// receiver passes the command on to BackgroundAudioController.
        /// </summary>
        private RemoteViews GetNotificationView(int remoteViewResourceId, int onClickResourceId)
        {
            var notificationView = new RemoteViews(this._context.PackageName, remoteViewResourceId);

            // Open the player when Artwork/track details area is clicked
            notificationView.SetOnClickPendingIntent(onClickResourceId, this._activityIntent);

            // Next track button click behavior
            using (var intent = new Intent(this._context, Class.FromType(typeof(Receivers.RemoteControlReceiver))))
            {
                intent.SetAction("com.android.music.musicservicecommand");
                intent.PutExtra("command", "next");
                // The button intents differ only in their extras. PendingIntents compare without
                // extras, so the request codes are what keep them apart. Each button therefore
                // uses its own fixed request code.
                var pressedNextIntent = PendingIntent.GetBroadcast(this._context, 0, intent, 0);
                notificationView.SetOnClickPendingIntent(Resource.Id.notificationNextButton, pressedNextIntent);
            }

            // Play/pause button behavior
            using (var intent = new Intent(this._context, Class.FromType(typeof(Receivers.RemoteControlReceiver))))
            {
                intent.SetAction("com.android.music.musicservicecommand");
                intent.PutExtra("command", "togglepause");
                // Request code 1 keeps this intent apart from the next (0) and stop (2) intents.
                var pressedPlaypPauseIntent = PendingIntent.GetBroadcast(this._context, 1, intent, 0);
                notificationView.SetOnClickPendingIntent(Resource.Id.notificationPlayPauseButton, pressedPlaypPauseIntent);
            }

            using (var intent = new Intent(this._context, Class.FromType(typeof(Receivers.RemoteControlReceiver))))
            {
                intent.SetAction("com.android.music.musicservicecommand");
                intent.PutExtra("command", "stop");
                PendingIntent pressedStopIntent = PendingIntent.GetBroadcast(this._context, 2, intent, 0);
                notificationView.SetOnClickPendingIntent(Resource.Id.notificationCloseButton, pressedStopIntent);
            }

            return notificationView;
        }
        #endregion Helper methods
    }
}
