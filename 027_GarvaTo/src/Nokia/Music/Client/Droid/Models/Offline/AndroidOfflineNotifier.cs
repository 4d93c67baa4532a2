using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Nokia.Music.Client.Droid.Views;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Offline;
using Nokia.Music.Features.Types.Radio;
using Nokia.Music.Strings;

namespace Nokia.Music.Client.Droid.Models.Offline
{
    /// <summary>
    /// One notification per offline mix, with the mix Id as the notification id: ongoing with a
    /// progress bar while the mix downloads, then dismissable with the finished or failed state.
    /// A tap opens the main screen.
    /// </summary>
    public class AndroidOfflineNotifier : IOfflineDownloadNotifier
    {
        private readonly Context _context;
        private readonly NotificationManager _notificationManager;
        private readonly Dictionary<int, NotificationCompat.Builder> _notifications = new Dictionary<int, NotificationCompat.Builder>();

        public AndroidOfflineNotifier(Context context)
        {
            _context = context;
            _notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);
        }

        public void UpdateOfflineDownloadNotification(OfflineMix offlineMix)
        {
            if (offlineMix == null)
            {
                return;
            }

            lock (_notifications)
            {
                NotificationCompat.Builder builder;
                if (!_notifications.TryGetValue(offlineMix.Id, out builder))
                {
                    builder = new NotificationCompat.Builder(_context);
                    var intent = new Intent(_context, typeof(MainContainerView));
                    builder.SetContentIntent(PendingIntent.GetActivity(_context, 0, intent, 0));
                    builder.SetSmallIcon(Resource.Drawable.icon_notification);
                    builder.SetTicker(offlineMix.Mix.Name);
                    _notifications[offlineMix.Id] = builder;
                }

                var isFinished = offlineMix.IsFinished();
                builder.SetOngoing(!isFinished);
                builder.SetAutoCancel(isFinished);
                builder.SetContentTitle(offlineMix.Mix.Name);
                if (isFinished)
                {
                    builder.SetContentText(offlineMix.IsFailed() ? Translation.C_DownloadStateFailed : Translation.C_DownloadStateComplete);
                    builder.SetProgress(0, 0, false);
                }
                else
                {
                    builder.SetContentText(offlineMix.DownloadStatusText);
                    builder.SetProgress(100, Convert.ToInt32(offlineMix.DownloadProgress), false);
                }

                _notificationManager.Notify(offlineMix.Id, builder.Build());
            }
        }

        public void DeleteOfflineNotification(OfflineMix offlineMix)
        {
            if (offlineMix == null)
            {
                return;
            }

            lock (_notifications)
            {
                _notifications.Remove(offlineMix.Id);
                _notificationManager.Cancel(offlineMix.Id);
            }
        }
    }
}
