/*
 * Turns a JSON object into a playable by reading its handler name from the JSON, and only the seed
 * collection handler is recognised.
 */
namespace Nokia.Music.Features.Playables
{
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Types;
    using System;

    public sealed class PlayableFactory : IPlayableFactory
    {
        public IPlayable Build(JObject json)
        {
            // Null input gives null instead of an exception.
            if (json == null)
            {
                return null;
            }

            var handler = Playable<object>.PeekHandler(json);
            // The handler is compared with the bare type name of SeedCollection, so renaming that
            // class changes which JSON is accepted.
            if (handler == typeof(SeedCollection).Name)
            {
                return new RadioPlayable(json);
            }

            // Any other handler value ends in NotSupportedException.
            var msg = string.Format("Unkown playlist provider handler: {0}", handler);
            throw new NotSupportedException(msg);
        }
    }
}
