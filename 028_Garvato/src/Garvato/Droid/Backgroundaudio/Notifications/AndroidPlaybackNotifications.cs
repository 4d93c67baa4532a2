using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.BackgroundAudio.Services;
using GarvaTo.Features.Playback;
using GarvaTo.Features.Player;
using GarvaTo.Features.Thumbs;

namespace GarvaTo.Droid.BackgroundAudio.Notifications
{
    /// <summary>
    /// The player's notification: track and mix, like/dislike, play/pause and skip buttons, and a
    /// tap that opens the player. While playing it keeps the playback service in the foreground.
    /// </summary>
    public class AndroidPlaybackNotifications : IPlaybackNotifications
    {
        public const int NotificationId = 5;

        private readonly Service _service;
        private readonly IImageLoader _imageLoader;
        private readonly Android.App.NotificationManager _notificationManager;
        private PlaybackNotificationInfo _info;
        private Bitmap _artwork;
        private Uri _artworkUri;
        private bool _shown;

        public AndroidPlaybackNotifications(Service service, IImageLoader imageLoader)
        {
            _service = service;
            _imageLoader = imageLoader;
            _notificationManager = Android.App.NotificationManager.FromContext(service);
        }

        public void Initialize()
        {
            _info = null;
            _artwork = null;
            _artworkUri = null;
        }

        public void Update(PlaybackNotificationInfo info, bool show = true)
        {
            _info = info;
            if (info == null || info.PlaylistItem == null)
            {
                return;
            }

            if (info.LoadArtwork && info.PlaylistItem.Artwork != null && info.PlaylistItem.Artwork != _artworkUri)
            {
                var uri = info.PlaylistItem.Artwork;
                _artworkUri = uri;
                _imageLoader.LoadBitmap(uri).ContinueWith(t =>
                {
                    if (t.Status == TaskStatus.RanToCompletion && uri == _artworkUri)
                    {
                        _artwork = t.Result;
                        if (_shown)
                        {
                            Show(_info);
                        }
                    }
                });
            }

            if (show || _shown)
            {
                Show(info);
            }
        }

        public void Clear()
        {
            _shown = false;
            _info = null;
            _service.StopForeground(true);
            _notificationManager.Cancel(NotificationId);
        }

        private void Show(PlaybackNotificationInfo info)
        {
            if (info == null || info.PlaylistItem == null)
            {
                return;
            }

            var playing = info.State == PlayerState.Playing || info.State == PlayerState.Buffering;
            var builder = new NotificationCompat.Builder(_service)
                .SetSmallIcon(info.IsAdvert ? Resource.Drawable.icon_notification_advertising : Resource.Drawable.icon_notification)
                .SetContentTitle(info.PlaylistItem.Name)
                .SetContentText(string.IsNullOrEmpty(info.MixName) ? info.PlaylistItem.ArtistName : info.PlaylistItem.ArtistName + " - " + info.MixName)
                .SetContentIntent(PlayerIntent())
                .SetDeleteIntent(CommandIntent(PlaybackConstants.ActionStop, 10))
                .SetOngoing(playing)
                .SetWhen(0)
                .SetVisibility(NotificationCompat.VisibilityPublic)
                .SetCategory(NotificationCompat.CategoryTransport);

            if (_artwork != null)
            {
                builder.SetLargeIcon(_artwork);
            }

            if (!info.IsAdvert)
            {
                builder.AddAction(
                    info.PreferenceState == ThumbState.Disliked ? Resource.Drawable.notification_icons_dislike_pressed : Resource.Drawable.notification_icons_dislike,
                    PlaybackConstants.ActionDislike,
                    PreferenceIntent(PlaybackConstants.ActionDislike, 11));
            }

            builder.AddAction(
                playing ? Resource.Drawable.notification_icons_pause : Resource.Drawable.notification_icons_play,
                playing ? PlaybackConstants.ActionPause : PlaybackConstants.ActionPlay,
                CommandIntent(PlaybackConstants.ActionTooglePause, 12));

            if (!info.IsSkipRestricted)
            {
                builder.AddAction(Resource.Drawable.notification_icons_skip, PlaybackConstants.ActionNext, CommandIntent(PlaybackConstants.ActionNext, 13));
            }

            if (!info.IsAdvert)
            {
                builder.AddAction(
                    info.PreferenceState == ThumbState.Liked ? Resource.Drawable.notification_icons_like_pressed : Resource.Drawable.notification_icons_like,
                    PlaybackConstants.ActionLike,
                    PreferenceIntent(PlaybackConstants.ActionLike, 14));
            }

            var notification = builder.Build();
            _shown = true;
            if (playing)
            {
                _service.StartForeground(NotificationId, notification);
            }
            else
            {
                // A paused player may be swiped away, and the service may then be stopped.
                _service.StopForeground(false);
                _notificationManager.Notify(NotificationId, notification);
            }
        }

        private PendingIntent PlayerIntent()
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(PlaybackConstants.PlayerPage));
            intent.SetClassName(_service, PlaybackConstants.SplashActivity);
            intent.AddFlags(ActivityFlags.NewTask);
            return PendingIntent.GetActivity(_service, 1, intent, PendingIntentFlags.UpdateCurrent);
        }

        private PendingIntent CommandIntent(string command, int requestCode)
        {
            var intent = new Intent(_service, typeof(AndroidPlaybackService));
            intent.SetAction(AndroidPlaybackService.Cmd);
            intent.PutExtra(PlaybackConstants.CommandName, command);
            return PendingIntent.GetService(_service, requestCode, intent, PendingIntentFlags.UpdateCurrent);
        }

        private PendingIntent PreferenceIntent(string command, int requestCode)
        {
            var intent = new Intent(_service, typeof(PreferencesService));
            intent.SetAction(PreferencesService.Cmd);
            intent.PutExtra(PlaybackConstants.CommandName, command);
            return PendingIntent.GetService(_service, requestCode, intent, PendingIntentFlags.UpdateCurrent);
        }
    }
}
