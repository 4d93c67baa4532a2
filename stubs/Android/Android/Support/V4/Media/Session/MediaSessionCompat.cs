// Stand-in for the support library's MediaSessionCompat: keeps the published state and metadata; the launcher's
// media-session commands call its callback as the system's transport controls do.
using System;
using Android.Content;
using Android.OS;

namespace Android.Support.V4.Media.Session
{
    public class MediaSessionCompat : Java.Lang.Object
    {
        public const int FlagHandlesMediaButtons = 1;
        public const int FlagHandlesTransportControls = 2;

        private static MediaSessionCompat _active;

        public MediaSessionCompat(Context context, string tag)
        {
            Tag = tag;
        }

        public MediaSessionCompat(Context context, string tag, ComponentName mediaButtonEventReceiver, Android.App.PendingIntent mbrIntent)
            : this(context, tag)
        {
        }

        /// <summary>The session that is active now (what the lock screen, headset and car talk to).</summary>
        public static MediaSessionCompat ActiveSession
        {
            get { return _active; }
        }

        public string Tag { get; private set; }

        private bool _isActive;

        public bool Active
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                if (value) _active = this;
                else if (_active == this) _active = null;
            }
        }

        public Callback CallbackValue { get; private set; }

        public PlaybackStateCompat PlaybackState { get; private set; }

        public MediaMetadataCompat Metadata { get; private set; }

        public Bundle Extras { get; private set; }

        public Token SessionToken { get; } = new Token();

        private readonly Android.Media.Session.MediaSession _frameworkSession = new Android.Media.Session.MediaSession();

        /// <summary>The framework session under this one (an object, as the binding types it).</summary>
        public Java.Lang.Object MediaSession
        {
            get { return _frameworkSession; }
        }

        public void SetCallback(Callback callback)
        {
            CallbackValue = callback;
        }

        public void SetCallback(Callback callback, Handler handler)
        {
            CallbackValue = callback;
        }

        public void SetFlags(int flags)
        {
        }

        public void SetPlaybackState(PlaybackStateCompat state)
        {
            PlaybackState = state;
        }

        public void SetMetadata(MediaMetadataCompat metadata)
        {
            Metadata = metadata;
        }

        public void SetExtras(Bundle extras)
        {
            Extras = extras;
        }

        public void SetMediaButtonReceiver(Android.App.PendingIntent mbr)
        {
        }

        public void SetSessionActivity(Android.App.PendingIntent pi)
        {
        }

        public void Release()
        {
            Active = false;
        }

        public sealed class Token : Java.Lang.Object
        {
        }

        public abstract class Callback : Java.Lang.Object
        {
            public virtual void OnPlay() { }
            public virtual void OnPause() { }
            public virtual void OnStop() { }
            public virtual void OnSkipToNext() { }
            public virtual void OnSkipToPrevious() { }
            public virtual void OnSeekTo(long pos) { }
            public virtual void OnPlayFromMediaId(string mediaId, Bundle extras) { }
            public virtual void OnPlayFromSearch(string query, Bundle extras) { }
            public virtual void OnCustomAction(string action, Bundle extras) { }

            public virtual bool OnMediaButtonEvent(Intent mediaButtonEvent)
            {
                return false;
            }
        }
    }
}
