/*
 * Shows one Android status-bar notification per offline mix download, using the mix id as both the
 * dictionary key and the notification id. The first update for an id builds and caches a builder,
 * choosing its large icon from the mix artwork. Every update, including the first, then refreshes
 * its ongoing state, text and progress and reposts it. Deletion disposes the cached builder and
 * cancels the notification. Both public methods lock the builder dictionary, so concurrent
 * progress callbacks are handled one at a time.
 */
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Droid.Views;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Library;
using GarvaTo.ViewModels.Radio;
using System;
using System.Collections.Generic;

namespace GarvaTo.Droid
{
    public class OfflineMixDownloadNotifier :  IOfflineDownloadNotifier<GarvaTo.Features.Types.Radio.OfflineMix>
    {
        private readonly Context _context;
        private readonly NotificationManager _notificationManager;
        /// <summary>
        /// Cached builders by mix id, so the ticker, icon and tap intent are set up only once and
        /// later updates just change progress and text.
        /// </summary>
        private readonly Dictionary<int, NotificationCompat.Builder> _notifications = new Dictionary<int, NotificationCompat.Builder>();
        private readonly IImageCacheEngineHolder _cacheHolder;

        public OfflineMixDownloadNotifier(Context context, IImageCacheEngineHolder cacheHolder)
        {
            _context = context;
            _cacheHolder = cacheHolder;
            // The manager is fetched once here and reused for every Notify and Cancel call.
            _notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);
        }

        public void UpdateOfflineDownloadNotification(GarvaTo.Features.Types.Radio.OfflineMix item)
        {
            if (item != null)
            {
                lock (_notifications)
                {
                    NotificationCompat.Builder builder;
                    // Only a mix id not yet in the dictionary gets a new builder; later calls
                    // reuse it, so its ticker and large icon never change afterwards.
                    if (!_notifications.TryGetValue(item.Id, out builder))
                    {
                        builder = CreateBaseBuilder();

                        builder.SetTicker(string.Format(Translation.DownloadingMixNotificationTitle, item.Mix.Name));
                        // The large icon is scaled to the platform's notification large-icon size,
                        // converted from the float dimension to whole pixels.
                        var width = (int)(_context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconWidth));
                        var height = (int)_context.Resources.GetDimension(Android.Resource.Dimension.NotificationLargeIconHeight);
                        if (item.EffectiveArtworkUri != null)
                        {
                            // This exact artwork uri gets the no-artist drawable instead of an
                            // image load.
                            if (item.EffectiveArtworkUri.ToString() != "file://dummy.jpg/")
                            {
                                try
                                {
                                    builder.SetLargeIcon(_cacheHolder.CacheEngine.LoadEx(item.EffectiveArtworkUri.ToString())
                                                                                .Resize(width, height)
                                                                                .Get());
                                }
                                catch (Squareup.Picasso.DownloaderResponseException ex)
                                {
                                    Logger.Warning(this, "Download of offline mix image failed with message: {0}", ex.Message);
                                    // If loading the artwork fails with a downloader response
                                    // error, the notification still gets an icon: the no-artist
                                    // drawable.
                                    builder.SetLargeIcon(_cacheHolder.CacheEngine.Load(Resource.Drawable.icon_download_no_artist)
                                                        .Resize(width, height)
                                                        .Get());
                                }
                            }
                            else
                            {
                                builder.SetLargeIcon(_cacheHolder.CacheEngine.Load(Resource.Drawable.icon_download_no_artist)
                                                        .Resize(width, height)
                                                        .Get());
                            }
                        }
                        else
                        {
                            // A mix with no artwork uri at all uses the my-mix drawable.
                            builder.SetLargeIcon(_cacheHolder.CacheEngine.Load(Resource.Drawable.icon_download_my_mix)
                                                                            .Resize(width, height)
                                                                            .Get());
                        }

                        _notifications[item.Id] = builder;
                    }

                    var isFinished = item.IsFinished();
                    var isFailed = item.IsFailed();

                    // While unfinished the notification is ongoing and cannot be swiped away; once
                    // finished, tapping it dismisses it through auto-cancel.
                    builder.SetOngoing(!isFinished);

                    builder.SetAutoCancel(isFinished);
                    builder.SetContentTitle(isFinished ? item.Mix.Name : Translation.DownloadingMixNotificationTitle);
                    // While downloading, the title is the generic downloading text and the body is
                    // the mix name; when finished, the name moves to the title and the body shows
                    // failed or complete.
                    builder.SetContentText(isFinished
                                            ? (isFailed ? Translation.C_DownloadStateFailed : Translation.C_DownloadStateComplete)
                                            : item.Mix.Name);
                    if (isFinished)
                    {
                        builder.SetOngoing(!isFinished);
                        // A max and progress of zero removes the progress bar from a finished
                        // notification.
                        builder.SetProgress(0, 0, false);
                    }
                    else
                    {
                        // Progress is drawn out of 100, so Convert.ToInt32 of a progress of 42.6
                        // shows a bar at 43. An Unavailable status switches the bar to
                        // indeterminate.
                        builder.SetProgress(100, Convert.ToInt32(item.DownloadProgress), item.DownloadStatus == GarvaTo.Features.Download.DownloadStatus.Unavailable);
                    }

                    // Posting with the same id replaces the earlier notification for this mix
                    // rather than adding a new one.
                    _notificationManager.Notify(item.Id, builder.Build());
                }
            }
        }

        public void DeleteOfflineNotification(GarvaTo.Features.Types.Radio.OfflineMix item)
        {
            if (item != null)
            {
                lock (_notifications)
                {
                    NotificationCompat.Builder builder;
                    // A mix with no cached builder is still cancelled below, so a notification
                    // that was never tracked is cleared as well.
                    if (_notifications.TryGetValue(item.Id, out builder))
                    {
                        builder.Dispose();
                        _notifications.Remove(item.Id);
                    }

                    // Cancelling by mix id removes the shown notification; a later update for this
                    // id starts again with a fresh builder.
                    _notificationManager.Cancel(item.Id);
                }
            }
        }

        /// <summary>
        /// Builds the part shared by every mix notification: the download small icon and a tap
        /// action that opens the main container.
        /// </summary>
        private NotificationCompat.Builder CreateBaseBuilder()
        {
            using (var resultIntent = new Intent(_context, typeof(MainContainerView)))
            {
                // The navigation extras make the opened main view go to the library container and
                // then to offline radio.
                resultIntent.PutSubNavigationInfo(typeof(LibraryContainerViewModel).AssemblyQualifiedName);
                resultIntent.PutIndentedNavigationInfo(typeof(OfflineRadioViewModel).AssemblyQualifiedName);

                using (var pendingIntent = PendingIntent.GetActivity(_context, 0, resultIntent, 0))
                {
                    var builder = new NotificationCompat.Builder(_context);
                    builder.SetContentIntent(pendingIntent);
                    builder.SetSmallIcon(Resource.Drawable.icon_notification_download);

                    return builder;
                }
            }
        }
    }
}
