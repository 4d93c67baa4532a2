/*
 * Turns either a JSON description or an IPlayable into a playlist provider. The JSON overload
 * first builds an IPlayable through the playable factory and then goes through the same path. That
 * path chooses by the playable's Handler name, and only a handler equal to the SeedCollection type
 * name is supported. Such a playable is handed as a RadioPlayable to the radio provider factory;
 * any other handler throws NotSupportedException.
 */
using System;
using Newtonsoft.Json.Linq;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Playlists.PlaylistProviders;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Playlists
{
    public sealed class PlaylistProviderFactory : IPlaylistProviderFactory
    {
        private readonly IRadioPlaylistProviderFactory _radioPlaylistProviderFactory;
        private readonly IPlayableFactory _playableFactory;

        public PlaylistProviderFactory(
            IRadioPlaylistProviderFactory radioPlaylistProviderFactory,
            IPlayableFactory playableFactory)
        {
            // Both factories are required, so a null argument fails here at construction rather
            // than later in Build.
            if (radioPlaylistProviderFactory == null) throw new ArgumentNullException("radioPlaylistProviderFactory");
            _radioPlaylistProviderFactory = radioPlaylistProviderFactory;

            if (playableFactory == null) throw new ArgumentNullException("playableFactory");
            _playableFactory = playableFactory;
        }

        public PlaylistProviders.IPlaylistProvider Build(JObject json)
        {
            IPlayable playable = _playableFactory.Build(json);

            return Build(playable);
        }

        public PlaylistProviders.IPlaylistProvider Build(IPlayable playable)
        {
            if (playable.Handler == typeof(SeedCollection).Name)
            {
                // The as-cast yields null when the playable is not a RadioPlayable, and that null
                // is passed on to the radio factory.
                var radioPlayable = playable as RadioPlayable;
                return _radioPlaylistProviderFactory.BuildPlaylistProvider(radioPlayable);
            }

            string message = string.Format("Unkown playlist provider handler: {0}", playable.Handler);
            throw new NotSupportedException(message);
        }
    }
}
