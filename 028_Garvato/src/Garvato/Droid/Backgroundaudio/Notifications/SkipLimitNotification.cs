using System;
using Android.App;
using Android.Content;
using Android.Graphics;
#if __ANDROID_21__
using Android.Net;
#endif
using Android.OS;
using Android.Support.V4.App;
using GarvaTo.Strings;

namespace GarvaTo.Droid.BackgroundAudio.Notifications
{
    public class SkipLimitNotification: INotification
    {
        private readonly PendingIntent _activityIntent;

        private NotificationCompat.Builder _notificationBuilder;
        private readonly Context _context;

        public SkipLimitNotification(Context context)
        {
            NotificationId = 66;
            _context = context;

            using (var intent = new Intent())
            {
                intent.SetClassName(_context, "garvato.droid.views.SplashScreenView");
                intent.SetData(Android.Net.Uri.Parse("garvato://show/player"));

                _activityIntent = PendingIntent.GetActivity(_context, DateTime.Now.Millisecond, intent,
                                                                      PendingIntentFlags.UpdateCurrent);
            }
        }

        public Notification Notification { get; private set; }
        public int NotificationId { get; private set; }

        public void Update(int skipLimit)
        {
            if (_notificationBuilder == null)
            {
                _notificationBuilder = GetBuilder();
            }

            _notificationBuilder.SetContentText(string.Format(Translation.C_SkipLimitDialogBody, skipLimit));

            Notification = _notificationBuilder.Build();
        }

        private NotificationCompat.Builder GetBuilder()
        {
            var builder = new NotificationCompat.Builder(_context);
            builder.SetContentIntent(_activityIntent);
            builder.SetContentTitle(Translation.C_SkipLimitDialogTitle);
            builder.SetSmallIcon(Resource.Drawable.icon_notification_exclamation);
            builder.SetColor(_context.Resources.GetColor(Resource.Color.pink_accent).ToArgb());
            builder.SetAutoCancel(true);

            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                // 5.0+ doesn't like non-transparent pixels, so only set the icon for < 5.0. This has the side-effect of causing the notification to collapse on > 5.0 if not set (see http://stackoverflow.com/questions/28260076/notification-does-not-expand-in-android-api-21).
                using (var largeIcon = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.icon_notification_exclamation_pink))
                {
                    int width = (int)_context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconWidth);
                    int height = (int)_context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconHeight);
                    using (var scaledLargeIcon = Bitmap.CreateScaledBitmap(largeIcon, width, height, false))
                    {
                        builder.SetLargeIcon(scaledLargeIcon);
                    }

                    largeIcon.Recycle();
                }
            }

            return builder;
        }
    }
}
