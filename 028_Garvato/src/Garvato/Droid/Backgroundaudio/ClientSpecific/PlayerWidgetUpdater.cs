/*
 * Keeps the home-screen player widget in step with the media player. Update builds a fresh
 * RemoteViews under a lock from the current track, thumb state, skip limit and on-demand setting,
 * then pushes it to the widget ids. When the artwork URI changes, it shows a placeholder and
 * starts an asynchronous bitmap load. UpdateArtwork later patches the loaded image in with a
 * partial update. Clear switches the current view to an idle state, Dispose releases it, and the
 * services are resolved lazily from the Mvx container.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Cirrious.CrossCore;
using Java.Lang;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Droid.BackgroundAudio.Receivers;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playback;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Thumbs;
using GarvaTo.Strings;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public class PlayerWidgetUpdater : IWidgetUpdater
    {
        private readonly Context _context;
        private readonly IImageLoader _loader;
        private AppWidgetManager _widgetManager;
        private IMediaPlayer _mediaPlayer;
        private IThumbs _preferencesModel;
        /// <summary>
        /// The view last pushed to the widgets. It is replaced on every Update and read by
        /// UpdateArtwork and Clear. It is null before the first Update and after Dispose.
        /// </summary>
        private RemoteViews _remoteView;
        /// <summary>
        /// The string form of the artwork URI whose load was last started.
        /// </summary>
        private string _lastArtwork;
        /// <summary>
        /// The bitmap that load produced, or null while the load is pending or when it returned
        /// nothing.
        /// </summary>
        private Bitmap _lastBitmap;
        private IOnDemandConfiguration _onDemandConfiguration;
        private ISkipLimitModel _skipLimitModel;
        /// <summary>
        /// Edge length in pixels, used as both width and height when requesting artwork.
        /// </summary>
        private int _iconSize;
        /// <summary>
        /// Serialises Update calls; UpdateArtwork and Clear do not take this lock themselves.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Each of these getters retries Mvx.TryResolve while its field is still null, so a service
        /// registered after construction can be picked up on a later call. Update null-checks only
        /// MediaPlayer, so the other three must resolve by the time a track is current.
        /// </summary>
        private IMediaPlayer MediaPlayer
        {
            get
            {
                if (_mediaPlayer == null)
                {
                    Mvx.TryResolve(out _mediaPlayer);
                }
                return _mediaPlayer;
            }
        }

        private IThumbs PreferencesModel
        {
            get
            {
                if (_preferencesModel == null)
                {
                    Mvx.TryResolve(out _preferencesModel);
                }
                return _preferencesModel;
            }
        }

        private IOnDemandConfiguration OnDemandConfiguration
        {
            get
            {
                if (_onDemandConfiguration == null)
                {
                    Mvx.TryResolve(out _onDemandConfiguration);
                }
                return _onDemandConfiguration;
            }
        }

        private ISkipLimitModel SkipLimitModel
        {
            get
            {
                if (_skipLimitModel == null)
                {
                    Mvx.TryResolve(out _skipLimitModel);
                }
                return _skipLimitModel;
            }
        }

        public PlayerWidgetUpdater(Context context, IImageLoader loader)
        {
            _context = context;
            _loader = loader;
            _widgetManager = AppWidgetManager.GetInstance(context);
            // _iconSize is the larger of the two reads, which use the same resource, truncated to
            // an int.
            var h = (int)_context.Resources.GetDimension(Resource.Dimension.smallArtworkDimension);
            var w = (int)_context.Resources.GetDimension(Resource.Dimension.smallArtworkDimension);
            _iconSize = System.Math.Max(h, w);
        }

        /// <summary>
        /// ids picks the widgets to refresh; null means every widget of PlayerWidgetProvider,
        /// looked up below. Nothing happens while no media player resolves.
        /// </summary>
        public void Update(int[] ids = null)
        {
            if (MediaPlayer == null)
                return;

            lock (_lock)
            {
                // A new view is built on each call so that actions and images from the previous
                // track cannot carry over; the old one is disposed first.
                if (_remoteView != null)
                {
                    _remoteView.Dispose();
                    _remoteView = null;
                }
                _remoteView = new RemoteViews(_context.PackageName, Resource.Layout.Player_Widget);
                // With no current track the widget goes idle through Clear. Clear needs
                // _remoteView to be set, so this check must stay after the new view is created.
                if (MediaPlayer.CurrentTrack == null)
                {
                    Clear();
                    return;
                }
                // Removes the handlers of the four buttons; the ones valid for this track are
                // added back below. For an ad, next, like and dislike/previous are left without
                // handlers.
                ClearClickEvents();

                // Ads are VastAdPlaylistItem tracks. They get only the background and play/pause
                // actions; the other three buttons show fixed icons and are disabled.
                bool isAd = MediaPlayer.CurrentTrack is VastAdPlaylistItem;

                // Tapping the widget background opens the player page.
                _remoteView.AddOnClick(_context, Resource.Id.background, 7, PlaybackConstants.PlayerPage);
                _remoteView.AddOnClickAction<RemoteControlReceiver>(_context, Resource.Id.playPauseButton, PlaybackConstants.ActionTooglePause, 1, "com.android.music.musicservicecommand");
                _remoteView.SetEnabled(Resource.Id.playPauseButton, true);

                if (!isAd)
                {
                    // With unlimited on-demand allowed, the left button acts as previous and shows
                    // a skip-back icon. Otherwise it sends a dislike to PreferencesReceiver and
                    // shows the pressed icon when the thumb state is Dislike.
                    if (OnDemandConfiguration.IsUnlimitedOnDemandAllowed)
                    {
                        _remoteView.AddOnClickAction<RemoteControlReceiver>(_context, Resource.Id.dislikePreviousButton, PlaybackConstants.ActionPrevious, 4, "com.android.music.musicservicecommand");
                        _remoteView.SetImageViewResource(Resource.Id.dislikePreviousButton, Resource.Drawable.selector_notification_skip_back);
                    }
                    else
                    {
                        _remoteView.AddOnClickAction<PreferencesReceiver>(_context, Resource.Id.dislikePreviousButton, PlaybackConstants.ActionDislike, 2, "com.garvato.droid.preferences");
                        _remoteView.SetImageViewResource(Resource.Id.dislikePreviousButton, PreferencesModel.ThumbState == ThumbState.Dislike ? Resource.Drawable.notification_icons_dislike_pressed : Resource.Drawable.notification_icons_dislike);
                    }

                    _remoteView.AddOnClickAction<RemoteControlReceiver>(_context, Resource.Id.nextButton, PlaybackConstants.ActionNext, 0, "com.android.music.musicservicecommand");
                    _remoteView.AddOnClickAction<PreferencesReceiver>(_context, Resource.Id.likeButton, PlaybackConstants.ActionLike, 3, "com.garvato.droid.preferences");

                    _remoteView.SetImageViewResource(Resource.Id.likeButton, PreferencesModel.ThumbState == ThumbState.Like ? Resource.Drawable.notification_icons_like_pressed : Resource.Drawable.notification_icons_like);
                    // Once no skips remain, next shows the plain skip icon, and the button is also
                    // disabled below.
                    _remoteView.SetImageViewResource(Resource.Id.nextButton, SkipLimitModel.HasSkipsRemaining ? Resource.Drawable.selector_notification_skip : Resource.Drawable.notification_icons_skip);
                }
                else
                {
                    _remoteView.SetImageViewResource(Resource.Id.dislikePreviousButton, OnDemandConfiguration.IsUnlimitedOnDemandAllowed ? Resource.Drawable.notification_icons_skip_back : Resource.Drawable.notification_icons_dislike);
                    _remoteView.SetImageViewResource(Resource.Id.likeButton, Resource.Drawable.notification_icons_like);
                    _remoteView.SetImageViewResource(Resource.Id.nextButton, Resource.Drawable.notification_icons_skip);
                }

                // Example: a regular track with HasSkipsRemaining false leaves next disabled while
                // like and dislike/previous stay enabled. An ad disables all three.
                _remoteView.SetEnabled(Resource.Id.nextButton, SkipLimitModel.HasSkipsRemaining && !isAd);
                _remoteView.SetEnabled(Resource.Id.dislikePreviousButton, !isAd);
                _remoteView.SetEnabled(Resource.Id.likeButton, !isAd);

                _remoteView.SetTextViewText(Resource.Id.trackName, MediaPlayer.CurrentTrack.Name);
                _remoteView.SetTextViewText(Resource.Id.artistName, MediaPlayer.CurrentTrack.ArtistName);
                // Only the Playing state shows the pause icon; every other state shows play.
                _remoteView.SetImageViewResource(Resource.Id.playPauseButton, MediaPlayer.State == PlayerState.Playing ? Resource.Drawable.selector_notification_pause : Resource.Drawable.selector_notification_play);

                // With no artwork, the advertising icon is shown. Unchanged artwork with a cached
                // bitmap reuses that bitmap without reloading. New artwork is handled by the load
                // below. Unchanged artwork whose load is still pending sets nothing here, and the
                // pending load fills it in later.
                if (MediaPlayer.CurrentTrack.Artwork == null)
                {
                    _remoteView.SetImageViewResource(Resource.Id.notificationArtwork, Resource.Drawable.icon_notification_advertising_big);
                }
                else if (_lastBitmap != null && MediaPlayer.CurrentTrack.Artwork.ToString() == _lastArtwork)
                {
                    _remoteView.SetImageViewBitmap(Resource.Id.notificationArtwork, _lastBitmap);
                }

                // The array fetched here is also captured by the artwork continuation, so the late
                // image goes to the same widgets.
                if (ids == null)
                {
                    using (var widgetProvider = new ComponentName(_context.PackageName, Class.FromType(typeof(PlayerWidgetProvider)).Name))
                    {
                        ids = _widgetManager.GetAppWidgetIds(widgetProvider);
                    }
                }
                // A full update comes first so that text and buttons appear at once; new artwork
                // follows through partial updates.
                _widgetManager.UpdateAppWidget(ids, _remoteView);

                // A changed URI triggers this block, including the first one, since _lastArtwork
                // starts null. It shows the default background and placeholder at once, records
                // the URI, drops the cached bitmap and starts a square load. Recording the URI
                // before the load finishes stops later Updates for the same track from starting a
                // second load.
                if (MediaPlayer.CurrentTrack.Artwork != null && MediaPlayer.CurrentTrack.Artwork.ToString() != _lastArtwork)
                {
                    _remoteView.SetBackground(Resource.Id.background, Resource.Drawable.widget_background);
                    _remoteView.SetImageViewResource(Resource.Id.notificationArtwork, Resource.Drawable.icon_notification_advertising_big);
                    _widgetManager.PartiallyUpdateAppWidget(ids, _remoteView);

                    _lastArtwork = MediaPlayer.CurrentTrack.Artwork.ToString();
                    _lastBitmap = null;
                    // The continuation runs once the load completes, outside the lock. It applies
                    // the bitmap to whichever _remoteView is current by then.
                    _loader.LoadBitmap(MediaPlayer.CurrentTrack.Artwork, _iconSize, _iconSize).ContinueWith(tsk => UpdateArtwork(tsk, ids));
                }
            }
        }

        /// <summary>
        /// Reads the finished task's result. A null bitmap, or a view already released by Dispose,
        /// leaves the widgets as they are. Otherwise the bitmap is cached for the next Update with
        /// the same artwork and sent as a partial update to the same ids.
        /// </summary>
        private void UpdateArtwork(Task<Bitmap> task, int[] ids)
        {
            var artwork = task.Result;
            if (artwork != null && _remoteView != null)
            {
                _lastBitmap = artwork;
                _remoteView.SetImageViewBitmap(Resource.Id.notificationArtwork, artwork);
                _widgetManager.PartiallyUpdateAppWidget(ids, _remoteView);
            }
        }

        /// <summary>
        /// Does nothing before the first Update or after Dispose, since it reuses the existing
        /// view. It shows the app name and a link tooltip, default icons and disabled buttons, and
        /// points the background at the main page. It then updates every PlayerWidgetProvider
        /// widget, regardless of the ids given to Update.
        /// </summary>
        public void Clear()
        {
            if (_remoteView != null)
            {
                _remoteView.AddOnClick(_context, Resource.Id.background, 99, PlaybackConstants.MainPage);

                _remoteView.SetTextViewText(Resource.Id.trackName, Translation.C_ApplicationName);
                _remoteView.SetTextViewText(Resource.Id.artistName, Translation.C_TooltipPlayerLinkAlternative);
                _remoteView.SetImageViewResource(Resource.Id.notificationArtwork, Resource.Drawable.widget_ike);
                _remoteView.SetImageViewResource(Resource.Id.likeButton, Resource.Drawable.notification_icons_like);
                _remoteView.SetImageViewResource(Resource.Id.dislikePreviousButton, Resource.Drawable.notification_icons_dislike);
                _remoteView.SetImageViewResource(Resource.Id.nextButton, Resource.Drawable.selector_notification_skip);
                _remoteView.SetEnabled(Resource.Id.nextButton, false);
                _remoteView.SetEnabled(Resource.Id.playPauseButton, false);
                _remoteView.SetEnabled(Resource.Id.dislikePreviousButton, false);
                _remoteView.SetEnabled(Resource.Id.likeButton, false);

                _remoteView.SetBackground(Resource.Id.background, Resource.Drawable.widget_background_empty);

                // Only the four buttons lose their handlers; the background click set above stays
                // in place.
                ClearClickEvents();

                using (var widgetProvider = new ComponentName(_context.PackageName, Class.FromType(typeof(PlayerWidgetProvider)).Name))
                {
                    _widgetManager.UpdateAppWidget(_widgetManager.GetAppWidgetIds(widgetProvider), _remoteView);
                }
            }
        }

        /// <summary>
        /// Passing null removes each button's pending intent; _remoteView must be non-null.
        /// </summary>
        private void ClearClickEvents()
        {
            _remoteView.SetOnClickPendingIntent(Resource.Id.nextButton, null);
            _remoteView.SetOnClickPendingIntent(Resource.Id.playPauseButton, null);
            _remoteView.SetOnClickPendingIntent(Resource.Id.dislikePreviousButton, null);
            _remoteView.SetOnClickPendingIntent(Resource.Id.likeButton, null);
        }

        /// <summary>
        /// After this, a pending UpdateArtwork skips its update, and a later Update builds a new
        /// view.
        /// </summary>
        public void Dispose()
        {
            if (_remoteView != null)
            {
                _remoteView.Dispose();
                _remoteView = null;
            }
        }
    }
}
