using System;
using Android.App;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore;
using Garvato.Droid.Backgroundaudio;
using GarvaTo.Droid.BackgroundAudio.ProxyBinders;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.BackgroundAudio.Services
{
    /// <summary>
    /// Holds the like/dislike state of the playing track in the background audio process. The app
    /// reaches it through PreferencesModelProxyBinder; the widget, the notification and the media
    /// session send "like" and "dislike" commands as intents.
    /// </summary>
    [Service(Process = "com.garvato.droid.backgroundaudio")]
    public class PreferencesService : ServiceBase
    {
        public const string Cmd = "com.garvato.droid.preferences";

        private PreferencesModelProxyBinder _binder;
        private IPreferencesModelProxyCallback _callback;
        private IThumbs _thumbs;

        public override void OnCreate()
        {
            base.OnCreate();

            _thumbs = Mvx.Resolve<IThumbs>();
            _thumbs.OnThumbChange += OnThumbChange;
        }

        public override IBinder OnBind(Intent intent)
        {
            _binder = new PreferencesModelProxyBinder(this);
            return _binder;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent != null && Cmd == intent.Action)
            {
                var command = intent.GetStringExtra(PlaybackConstants.CommandName);
                Logger.Info(this, "Preferences command: {0}", command);

                switch (command)
                {
                    case PlaybackConstants.ActionLike:
                        Like();
                        break;
                    case PlaybackConstants.ActionDislike:
                        Dislike();
                        break;
                }
            }

            return StartCommandResult.NotSticky;
        }

        public override void OnDestroy()
        {
            if (_thumbs != null)
            {
                _thumbs.OnThumbChange -= OnThumbChange;
            }

            _binder = null;
            base.OnDestroy();
        }

        public void Like()
        {
            _thumbs.Up();
        }

        public void Dislike()
        {
            _thumbs.Down();
        }

        public int GetState()
        {
            return (int)_thumbs.ThumbState;
        }

        public void Reset()
        {
            _thumbs.Reset();
        }

        public void RegisterCallback(IPreferencesModelProxyCallback callback)
        {
            _callback = callback;

            // The app learns the current state at once, as it may connect while a track is rated.
            NotifyStateChanged(_thumbs.ThumbState, null);
        }

        public void UnregisterCallback()
        {
            _callback = null;
        }

        private void OnThumbChange(object sender, ThumbsEventArgs e)
        {
            NotifyStateChanged(e.State, e.Action.HasValue ? e.Action.Value.ToString() : null);
        }

        private void NotifyStateChanged(ThumbState state, string action)
        {
            var callback = _callback;
            if (callback == null)
            {
                return;
            }

            try
            {
                callback.NotifyStateChanged((int)state, action);
            }
            catch (RemoteException e)
            {
                // The app process has gone; it registers again when it binds.
                Logger.Warning(this, "Preferences callback failed: {0}", e.Message);
                _callback = null;
            }
        }
    }
}
