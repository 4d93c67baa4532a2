using System;
using Android.App;
using Android.Content;
using Garvato.Droid.Backgroundaudio;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Droid.BackgroundAudio.Services;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Features;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.Proxies
{
    /// <summary>
    /// The app's view of the like/dislike state, which the background audio process keeps in
    /// PreferencesService. While the service is bound, calls go through its binder and its state
    /// changes come back through a callback; when it is not, likes and dislikes are sent as
    /// commands.
    /// </summary>
    public class PreferencesModelProxy : IThumbs
    {
        private readonly ICurrentStoreConfiguration _config;
        private readonly IDispatcher _dispatcher;
        private readonly PreferencesCallback _callback;
        private IPreferencesModelProxy _proxy;
        private ThumbState _thumbState = ThumbState.Neutral;

        public PreferencesModelProxy(IServiceConnectionBinder serviceBinder, ICurrentStoreConfiguration config, IDispatcher dispatcher)
        {
            _config = config;
            _dispatcher = dispatcher;
            _callback = new PreferencesCallback(this);
            serviceBinder.ConnectionChanged += OnConnectionChanged;
        }

        public event EventHandler<ThumbsEventArgs> OnThumbChange;

        public event EventHandler OnSkip;

        public ThumbState ThumbState
        {
            get
            {
                var proxy = _proxy;
                if (proxy != null)
                {
                    _thumbState = (ThumbState)proxy.GetState();
                }

                return _thumbState;
            }
        }

        public bool ShowThumbs
        {
            get { return _config.IsTrackThumbsEnabled; }
        }

        public void Up()
        {
            var proxy = _proxy;
            if (proxy != null)
            {
                proxy.Like();
            }
            else
            {
                Application.Context.SendToService<PreferencesService>(PreferencesService.Cmd, PlaybackConstants.ActionLike);
            }
        }

        public void Down()
        {
            var proxy = _proxy;
            if (proxy != null)
            {
                proxy.Dislike();
            }
            else
            {
                Application.Context.SendToService<PreferencesService>(PreferencesService.Cmd, PlaybackConstants.ActionDislike);
            }
        }

        public void Reset()
        {
            var proxy = _proxy;
            if (proxy != null)
            {
                proxy.Reset();
            }
        }

        private void OnConnectionChanged(object sender, ServiceEventArgs e)
        {
            if (e.IsConnected)
            {
                if (e.Name == null || e.Name.ClassName != Java.Lang.Class.FromType(typeof(PreferencesService)).Name)
                {
                    return;
                }

                _proxy = IPreferencesModelProxyStub.AsInterface(e.Binder);
                _proxy.RegisterCallback(_callback);
            }
            else if (_proxy != null)
            {
                _proxy = null;
            }
        }

        private void OnStateChanged(int state, string action)
        {
            _thumbState = (ThumbState)state;
            ThumbAction parsed;
            ThumbAction? thumbAction = action != null && Enum.TryParse(action, out parsed) ? parsed : (ThumbAction?)null;
            Logger.Debug(this, "Preferences state {0} ({1})", _thumbState, action);

            _dispatcher.ToUi(() =>
            {
                var handler = OnThumbChange;
                if (handler != null)
                {
                    handler(this, new ThumbsEventArgs(thumbAction, _thumbState));
                }

                if (thumbAction == ThumbAction.Dislike)
                {
                    var skip = OnSkip;
                    if (skip != null)
                    {
                        skip(this, EventArgs.Empty);
                    }
                }
            });
        }

        private class PreferencesCallback : IPreferencesModelProxyCallbackStub
        {
            private readonly PreferencesModelProxy _owner;

            public PreferencesCallback(PreferencesModelProxy owner)
            {
                _owner = owner;
            }

            public override void NotifyStateChanged(int state, string action)
            {
                _owner.OnStateChanged(state, action);
            }
        }
    }
}
