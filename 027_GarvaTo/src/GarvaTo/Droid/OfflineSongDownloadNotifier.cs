/*
 * Shows one Android status-bar notification per downloading song and keeps it current. One
 * NotificationCompat.Builder per song id is held in a dictionary, and every access goes through a
 * lock on it. On the first update for a song, UpdateOfflineDownloadNotification creates the
 * builder with its ticker and large icon. Each update then rewrites the title, text and progress
 * and reposts the notification. DeleteOfflineNotification disposes the builder and cancels the
 * notification. Both methods use the same integer notification id, parsed from the song id.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Droid.Views;
using GarvaTo.Features;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Download;
using GarvaTo.Strings;
using GarvaTo.ViewModels.Library;
using Android.Support.V4.App;

namespace GarvaTo.Droid
{
  public class OfflineSongDownloadNotifier : IOfflineDownloadNotifier<ISong>
  {
    private readonly Context _context;
    private readonly NotificationManager _notificationManager;
    private readonly IImageCacheEngineHolder _cacheHolder;
    private readonly Dictionary<string, NotificationCompat.Builder> _notifications = new Dictionary<string, NotificationCompat.Builder>();

    public OfflineSongDownloadNotifier(Context context, IImageCacheEngineHolder cacheHolder)
    {
      _context = context;
      _cacheHolder = cacheHolder;
      _notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);
    }

    public void UpdateOfflineDownloadNotification(ISong item)
    {
      if (item == null)
      {
        return;
      }

      lock (_notifications)
      {
        NotificationCompat.Builder builder;
        if (!_notifications.TryGetValue(item.Id, out builder))
        {
          builder = CreateBaseBuilder();
          builder.SetTicker(string.Format(Translation.DownloadingMixNotificationTitle, item.Name));

          // Sizes the large icon to the platform's large-icon dimensions so the loaded bitmap
          // needs no further scaling.
          int width = (int)_context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconWidth);
          int height = (int)_context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconHeight);
          var cacheEngine = _cacheHolder.CacheEngine;

          if (item.ArtworkUri != null)
          {
            if (item.ArtworkUri.ToString() != "file://dummy.jpg/")
            {
              try
              {
                builder.SetLargeIcon(cacheEngine.LoadEx(item.ArtworkUri.ToString()).Resize(width, height).Get());
              }
              catch (Exception)
              {
                builder.SetLargeIcon(cacheEngine.Load(Resource.Drawable.no_image).Resize(width, height).Get());
              }
            }
            else
            {
              builder.SetLargeIcon(cacheEngine.Load(Resource.Drawable.placeholder_image).Resize(width, height).Get());
            }
          }
          else
          {
            builder.SetLargeIcon(cacheEngine.Load(Resource.Drawable.no_image).Resize(width, height).Get());
          }

          _notifications.Add(item.Id, builder);
        }

        bool isDone = item.IsFinished();
        bool isError = item.IsFailed();

        // Only before Lollipop is the notification marked ongoing while in progress, which stops
        // it being swiped away until done.
        if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
        {
          builder.SetOngoing(!isDone);
        }

        builder.SetAutoCancel(isDone);

        // In progress, the title is generic and the text is the song name. Once finished, the name
        // becomes the title and the text reports failed or complete; isError is only looked at in
        // that case.
        builder.SetContentTitle(isDone ? item.Name : Translation.DownloadingMixNotificationTitle);
        builder.SetContentText(isDone ? (isError ? Translation.C_DownloadStateFailed : Translation.C_DownloadStateComplete) : item.Name);
        if (isDone)
        {
          // A zero maximum removes the progress bar from a finished notification.
          builder.SetProgress(0, 0, false);
        }
        else
        {
          // Progress runs from 0 to 100. Convert.ToInt32 rounds a fractional value, so 42.6 shows
          // as 43. A failed download shows an indeterminate bar.
          builder.SetProgress(100, Convert.ToInt32(item.DownloadProgress), item.DownloadStatus == GarvaTo.Features.Download.DownloadStatus.Failed);
        }

        // The song id must be a numeric string, because Convert.ToInt32 throws otherwise. The same
        // id lets later updates replace this notification rather than add new ones.
        _notificationManager.Notify(Convert.ToInt32(item.Id), builder.Build());
      }
    }

    public void DeleteOfflineNotification(ISong item)
    {
      if (item == null)
      {
        return;
      }

      lock (_notifications)
      {
        // get rid of the builder data
        NotificationCompat.Builder builder;
        if (_notifications.TryGetValue(item.Id, out builder))
        {
          builder.Dispose();
          _notifications.Remove(item.Id);
        }

        // Cancels the notification even when no builder was stored for the id.
        _notificationManager.Cancel(Convert.ToInt32(item.Id));
      }
    }

    private NotificationCompat.Builder CreateBaseBuilder()
    {
      using (var intent = new Intent(_context, typeof(MainContainerView)))
      {
        // A tap on the notification opens the main container and navigates it to the library.
        intent.PutSubNavigationInfo(typeof(LibraryContainerViewModel).AssemblyQualifiedName);

        using (var pendingIntent = PendingIntent.GetActivity(_context, 0, intent, 0))
        {
          var result = new NotificationCompat.Builder(_context);

          result.SetContentIntent(pendingIntent);
          result.SetSmallIcon(Resource.Drawable.icon_popup);

          return result;
        }
      }
    }
  }
}
