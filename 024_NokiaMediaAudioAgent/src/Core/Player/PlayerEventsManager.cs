/*
 * Exposes six named background events, each obtained from the injected IBackgroundEventsFactory.
 * Every event is wrapped in a Lazy, so building the manager never calls the factory, and each
 * event is created once, on the first read of its property. The error event also supplies a JSON
 * serializer and deserializer for RadioErrorEventArgs, while the other five use only their name.
 */
using System;
using Newtonsoft.Json.Linq;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.DependencyInjection;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Player
{
    public class PlayerEventsManager : IPlayerEventsManager
    {
        private readonly Lazy<IBackgroundEvent<Nokia.Music.Features.Account.OAuthToken>> _onAnonTokenRefresh;
        private readonly Lazy<IBackgroundEvent<RadioErrorEventArgs>> _onError;
        private readonly Lazy<IBackgroundEvent<RadioStartupEvent>> _onRadioStartupComplete;
        private readonly Lazy<IBackgroundEvent<object>> _onResetRequired;
        private readonly Lazy<IBackgroundEvent<TrackSetEvent>> _onTrackReady;
        private readonly Lazy<IBackgroundEvent<TrackSetEvent>> _onTrackSet;

        public PlayerEventsManager(IBackgroundEventsFactory eventFactory)
        {
            // The default Lazy constructor is thread-safe, so concurrent first reads still call
            // the factory only once per event.
            _onAnonTokenRefresh = new Lazy<IBackgroundEvent<Nokia.Music.Features.Account.OAuthToken>>(() => eventFactory
                .GetEvent<Nokia.Music.Features.Account.OAuthToken>("AnonTokenRefresh"));

            _onError = new Lazy<IBackgroundEvent<RadioErrorEventArgs>>(() => eventFactory
                .GetEvent<RadioErrorEventArgs>("OnBackgroundError", args =>
                {
                    // Serializes the args as a JSON object. The error is stored by its enum name,
                    // along with the AlwaysShowError flag, and Mix is added only when non-null.
                    var json = new JObject();
                    json.Add("Error", args.RadioError.ToString());
                    json.Add("AlwaysShowError", args.AlwaysShowError);
                    if (args.Mix != null)
                        json.Add("Mix", args.Mix.ToJToken(false));

                    return json;
                }, (token) =>
                {
                    // Rebuilds the args from that JSON. A missing Mix becomes null, and the error
                    // name is parsed back into RadioError, so an unknown name makes Enum.Parse
                    // throw.
                    var mixToken = token["Mix"];
                    var mix = mixToken == null ? null : Mix.FromJTokenPrivate(mixToken, null);
                    return new RadioErrorEventArgs((RadioError)Enum.Parse(typeof(RadioError), token.Value<string>("Error")), mix, token.Value<bool>("AlwaysShowError"));
                }, true));

            _onResetRequired = new Lazy<IBackgroundEvent<object>>(() => eventFactory
                .GetEvent<object>("OnResetRequired"));

            _onRadioStartupComplete = new Lazy<IBackgroundEvent<RadioStartupEvent>>(() => eventFactory
                .GetEvent<RadioStartupEvent>("OnRadioStartupComplete"));

            _onTrackReady = new Lazy<IBackgroundEvent<TrackSetEvent>>(() => eventFactory
                .GetEvent<TrackSetEvent>("TrackReady"));

            _onTrackSet = new Lazy<IBackgroundEvent<TrackSetEvent>>(() => eventFactory
                .GetEvent<TrackSetEvent>("TrackSet"));
        }

        // fires when the truly anonymous token is refreshed
        public IBackgroundEvent<Nokia.Music.Features.Account.OAuthToken> OnAnonTokenRefresh
        {
            // Each getter below creates its event through the factory on first access and returns
            // the same instance afterwards.
            get { return _onAnonTokenRefresh.Value; }
        }

        public IBackgroundEvent<RadioErrorEventArgs> OnError
        {
            get { return _onError.Value; }
        }

        public IBackgroundEvent<RadioStartupEvent> OnRadioStartupComplete
        {
            get { return _onRadioStartupComplete.Value; }
        }

        public IBackgroundEvent<object> OnResetRequired
        {
            get { return _onResetRequired.Value; }
        }

        public IBackgroundEvent<TrackSetEvent> OnTrackReady
        {
            get { return _onTrackReady.Value; }
        }

        public IBackgroundEvent<TrackSetEvent> OnTrackSet
        {
            get { return _onTrackSet.Value; }
        }
    }
}
