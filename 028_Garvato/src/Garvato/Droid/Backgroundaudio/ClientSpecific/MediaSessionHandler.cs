/*
 * Turns media session callbacks into commands for the app's services. Play, pause, skip to next,
 * stop and play-from-media-id each send one PlaybackConstants action to AndroidPlaybackService
 * under the music service command name, then call the base implementation. Custom actions go to
 * PreferencesService instead. Media button intents are handed straight to a RemoteControlReceiver.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Media.Session;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Droid.BackgroundAudio.Receivers;
using GarvaTo.Droid.BackgroundAudio.Services;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public class MediaSessionHandler : MediaSessionCompat.Callback
    {
        private readonly Context _context;

        public MediaSessionHandler(Context context)
        {
            // Rejects null up front because every callback sends through this context.
            if (context == null)
            {
                throw new ArgumentException("context can't be null");
            }
            _context = context;
        }

        public override bool OnMediaButtonEvent(Intent mediaButtonEvent)
        {
            // A short-lived receiver handles the intent and is disposed afterwards. Returning true
            // reports the event as handled, and the base implementation is not called.
            using (var receiver = new RemoteControlReceiver())
            {
                receiver.OnReceive(_context, mediaButtonEvent);
            }
            return true;
        }

        public override void OnPlay()
        {
            _context.SendToService<AndroidPlaybackService>("com.android.music.musicservicecommand", PlaybackConstants.ActionPlay);
            base.OnPlay();
        }

        public override void OnPause()
        {
            _context.SendToService<AndroidPlaybackService>("com.android.music.musicservicecommand", PlaybackConstants.ActionPause);
            base.OnPause();
        }

        public override void OnSkipToNext()
        {
            _context.SendToService<AndroidPlaybackService>("com.android.music.musicservicecommand", PlaybackConstants.ActionNext);
            base.OnSkipToNext();
        }

        public override void OnStop()
        {
            _context.SendToService<AndroidPlaybackService>("com.android.music.musicservicecommand", PlaybackConstants.ActionStop);
            base.OnStop();
        }

        public override void OnPlayFromMediaId(string mediaId, Bundle extras)
        {
            // Only the string stored under the Extras key is forwarded; mediaId itself is not
            // sent. extras must not be null here.
            _context.SendToService<AndroidPlaybackService>("com.android.music.musicservicecommand", PlaybackConstants.ActionLaunch, extras.GetString(PlaybackConstants.Extras));
            base.OnPlayFromMediaId(mediaId, extras);
        }

        public override void OnCustomAction(string action, Bundle extras)
        {
            // The action string is forwarded unchanged as the command, under the preferences
            // command name instead of the music one.
            _context.SendToService<PreferencesService>("com.garvato.droid.preferences", action);
            base.OnCustomAction(action, extras);
        }
    }
}
