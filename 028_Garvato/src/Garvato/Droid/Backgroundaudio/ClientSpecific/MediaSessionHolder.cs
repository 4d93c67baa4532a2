/*
 * Lazily builds and owns one Android MediaSessionCompat, wired so hardware media buttons and
 * transport controls reach a MediaSessionHandler through a broadcast aimed at
 * RemoteControlReceiver. The MediaSession getter creates the session on first access. Dispose
 * deactivates and releases it, and a flag makes later Dispose calls do nothing.
 */
using System;
using Android.App;
using Android.Content;
using Android.Support.V4.Media.Session;
using Cirrious.CrossCore;
using GarvaTo.Droid.BackgroundAudio.Receivers;
using GarvaTo.Strings;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public class MediaSessionHolder : IMediaSessionHolder, IDisposable
    {
        private readonly Context _context;
        private MediaSessionCompat _mediaSession;
        private bool _disposed;

        public MediaSessionCompat MediaSession
        {
            get
            {
                // The outer check skips the lock once the session exists. The inner check stops
                // two threads that both saw null from each creating a session.
                if (_mediaSession == null)
                {
                    lock (_lock)
                    {
                        if (_mediaSession == null)
                        {
                            CreateSession();
                        }
                    }
                }
                return _mediaSession;
            }
        }

        private object _lock = new object();

        public MediaSessionHolder(Context context)
        {
            // Session creation depends on this context, so a null one fails at construction rather
            // than on first MediaSession access.
            if (context == null)
            {
                throw new ArgumentException("Context can't be null");
            }
            _context = context;
        }
        
        private void CreateSession()
        {
            MediaSessionHandler mediaSessionHandler = new MediaSessionHandler(_context);
            // The ComponentName makes the media-button intent an explicit broadcast to
            // RemoteControlReceiver in this package.
            using (var mbrName = new ComponentName(_context.PackageName, Java.Lang.Class.FromType(typeof(RemoteControlReceiver)).Name))
            {
                var notificationIntent = new Intent(Intent.ActionMediaButton);
                notificationIntent.SetComponent(mbrName);
                var mediaButtonIntent = PendingIntent.GetBroadcast(_context, 23, notificationIntent, 0);
                _mediaSession = new MediaSessionCompat(Application.Context, Translation.C_ApplicationName, mbrName, mediaButtonIntent);
                // These flags route button and transport events to the callback set next. Setting
                // Active last lets the session start receiving them.
                _mediaSession.SetFlags(MediaSessionCompat.FlagHandlesMediaButtons | MediaSessionCompat.FlagHandlesTransportControls);
                _mediaSession.SetCallback(mediaSessionHandler);
                _mediaSession.Active = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Dispose of any managed resources we might have
                if (_mediaSession != null)
                {
                    // The session is deactivated before Release so it stops taking media events
                    // first.
                    _mediaSession.Active = false;
                    _mediaSession.Release();
                    _mediaSession.Dispose();
                    _mediaSession = null;
                }

                _disposed = true;
            }
        }
    }
}
