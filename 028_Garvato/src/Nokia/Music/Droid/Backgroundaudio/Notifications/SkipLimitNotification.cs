/*
 * Builds a one-shot notice that the user has reached a skip limit; tapping it opens the player
 * view and dismisses it. The constructor only prepares the tap intent, so Notification stays null
 * until Update is called. Each Update replaces it with a new object carrying the given limit, and
 * the owner then passes it to a notification manager to show under the fixed NotificationId.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Nokia.Music.Strings;
using System;

namespace Nokia.Music.Droid.Backgroundaudio.Notifications
{
    public class SkipLimitNotification : INotification
    {
        #region Constructors

        public SkipLimitNotification(Context context)
        {
            this.NotificationId = 66;
            this._context = context;

            using (var intent = new Intent())
            {
                intent.SetClassName(this._context, "nokia.music.client.droid.views.PlayerView");
                this._activityIntent = PendingIntent.GetActivity(this._context, DateTime.Now.Millisecond, intent, PendingIntentFlags.UpdateCurrent);
            }
        }

        #endregion Constructors

        #region Members

        private readonly PendingIntent _activityIntent;

        private readonly Context _context;

        #endregion Members

        #region Public Methods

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
        /// skipLimit is passed as the first format argument to the translated body text, so the
        /// number appears wherever that text places its placeholder.
        /// </summary>
        public void Update(int skipLimit)
        {
            //Why use the support lib notification builder instead of the native one? Answer: https://code.google.com/p/android/issues/detail?id=85180&sort=-id&colspec=ID%20Type%20Status%20Priority%20Stars%20Milestone%20Owner%20Summary%20ReleaseBlock
            using (var notificationBuilder = new NotificationCompat.Builder(this._context))
            {
                notificationBuilder.SetContentIntent(this._activityIntent);
                notificationBuilder.SetContentTitle(Translation.C_SkipLimitDialogTitle);
                notificationBuilder.SetContentText(string.Format(Translation.C_SkipLimitDialogBody, skipLimit));
                notificationBuilder.SetSmallIcon(Resource.Drawable.icon_notification_exclamation);
                notificationBuilder.SetColor(this._context.Resources.GetColor(Resource.Color.pink_accent).ToArgb());
                // Auto cancel removes the notice as soon as the user taps it.
                notificationBuilder.SetAutoCancel(true);

                //Set notification icon manually for older versions, as "SmallIcon" property is ignored
                if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                {
                    // Before Lollipop a large icon is also set: the pink drawable is decoded,
                    // scaled to the platform large-icon size and handed to the builder. The scaled
                    // copy is disposed after SetLargeIcon, and the decoded original is recycled.
                    using (var notificationIcon = BitmapFactory.DecodeResource(this._context.Resources, Resource.Drawable.icon_notification_exclamation_pink))
                    {
                        var width = (int)this._context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconWidth);
                        var height = (int)this._context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconHeight);

                        using (var scaledNotificationIcon = Bitmap.CreateScaledBitmap(notificationIcon, width, height, false))
                        {
                            notificationBuilder.SetLargeIcon(scaledNotificationIcon);
                        }

                        notificationIcon.Recycle();
                    }
                }

                // Build creates a new Notification on every call, replacing the one held in the
                // property.
                this.Notification = notificationBuilder.Build();
            }
        }

        #endregion Public Methods
    }
}
