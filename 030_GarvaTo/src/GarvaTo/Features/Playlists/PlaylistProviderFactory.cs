/*
 * Turns a stored playable, given either as JSON or already built, into the playlist provider that
 * will play it. JSON first goes through the playable factory, and the resulting playable is then
 * dispatched on its Handler string. Only the SeedCollection handler is supported, and it is
 * delegated to the radio provider factory.
 */
namespace GarvaTo.Features.Playlists
{
    using System;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Playables;
    using GarvaTo.Features.Playlists.PlaylistProviders;
    using Nokia.Music.Types;
    using Newtonsoft.Json.Linq;

    public sealed class PlaylistProviderFactory : IPlaylistProviderFactory
    {
        private readonly GarvaTo.Features.Playlists.PlaylistProviders.IRadioPlaylistProviderFactory _radioPlaylistProviderFactory;
        private readonly IPlayableFactory _playableFactory;

        /// <summary>
        /// Both dependencies are required; a null for either one throws ArgumentNullException
        /// before the factory can be used.
        /// </summary>
        public PlaylistProviderFactory(GarvaTo.Features.Playlists.PlaylistProviders.IRadioPlaylistProviderFactory radioPlaylistProviderFactory, IPlayableFactory playableFactory)
        {
            if (radioPlaylistProviderFactory == null)
            {
                throw new ArgumentNullException("radioPlaylistProviderFactory");
            }

            _radioPlaylistProviderFactory = radioPlaylistProviderFactory;

            if (playableFactory == null)
            {
                throw new ArgumentNullException("playableFactory");
            }

            _playableFactory = playableFactory;
        }

        public IPlaylistProvider Build(JObject json)
        {
            IPlayable playable = _playableFactory.Build(json);
            return Build(playable);
        }

        public IPlaylistProvider Build(IPlayable playable)
        {
            // Handler is compared with the type name: "SeedCollection" goes to the radio factory,
            // and any other value throws NotSupportedException.
            if (playable.Handler == typeof(SeedCollection).Name)
            {
                // The as cast yields null if the playable is not a RadioPlayable, and that null is
                // what the radio factory receives.
                var radioPlayable = playable as RadioPlayable;
                return _radioPlaylistProviderFactory.BuildPlaylistProvider(radioPlayable);
            }
            else
            {
                string message = string.Format("Unkown playlist provider handler: {0}", playable.Handler);
                throw new NotSupportedException(message);
            }
        }
    }
}
