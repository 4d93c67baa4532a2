/*
 * Turns saved playable JSON back into the matching playable type by comparing the peeked handler
 * name with each data type's short name. SeedCollection gives a radio mix, ISong stored media,
 * Product on-demand and Playlist a user playlist.
 */
using System;
using Newtonsoft.Json.Linq;

namespace GarvaTo.Features.Playables
{
    // ReSharper disable once SuggestBaseTypeForParameter
    public sealed class PlayableFactory : IPlayableFactory
    {
        public IPlayable Build(JObject json)
        {
            // Null input yields null rather than an exception, while an unrecognised handler
            // throws NotSupportedException.
            if (json == null)
            {
                return null;
            }

            var handler = Playable<Object>.PeekHandler(json);

            if (handler == typeof (Nokia.Music.Types.SeedCollection).Name)
            {
                return new RadioPlayable(json);
            }

            if (handler == typeof (GarvaTo.Features.Library.Types.ISong).Name)
            {
                return new StoredMediaPlayable(json);
            }

            if (handler == typeof (Nokia.Music.Types.Product).Name)
            {
                return new OnDemandPlayable(json);
            }

            if (handler == typeof (GarvaTo.Features.Library.Types.Playlist).Name)
            {
                return new UserPlaylistPlayable(json);
            }

            throw new NotSupportedException(string.Format("Unkown playlist provider handler: {0}", handler));
        }
    }
}
