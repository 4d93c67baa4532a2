/*
 * Reply to starting a radio play session, built only through FromJToken. It holds the session id
 * and name, the songs from the "items" list, and four thumbnail addresses taken from "thumbnails".
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Radio
{
    public sealed class PlaySessionResponse
    {
        PlaySessionResponse() // Force use of factory method
        {
            // The list is created here so that FromJToken can fill it. Callers reach it only
            // through Songs, a read-only typed view of this same instance, which offers no add or
            // remove methods.
            this._songs = new List<Product>();
        }

        public string SessionId { get; private set; }
        public string Name { get; private set; }

        private readonly List<Product> _songs;
        public IReadOnlyList<Product> Songs { get { return this._songs; } }

        public Uri Thumb50Uri { get; private set; }
        public Uri Thumb100Uri { get; private set; }
        public Uri Thumb200Uri { get; private set; }
        public Uri Thumb320Uri { get; private set; }

        public static PlaySessionResponse FromJToken(JObject rawResponse, IMusicClientSettings settings = null)
        {
            var ret = new PlaySessionResponse
                          {
                              SessionId = rawResponse.Value<string>("id"),
                          };

            var songs =
                new NamedItemListJsonProcessor().ParseList<Product>(rawResponse, "items", Product.FromJTokenPrivate, settings);
            ret._songs.AddRange(songs);

            Uri thumb50Uri, thumb100Uri, thumb200Uri, thumb320Uri;
            // ExtractThumbs returns the four sizes through out parameters, which are then copied
            // to the private-set properties.
            MusicItem.ExtractThumbs(rawResponse["thumbnails"], out thumb50Uri, out thumb100Uri, out thumb200Uri,
                                    out thumb320Uri);

            ret.Thumb50Uri = thumb50Uri;
            ret.Thumb100Uri = thumb100Uri;
            ret.Thumb200Uri = thumb200Uri;
            ret.Thumb320Uri = thumb320Uri;

            ret.Name = rawResponse.Value<string>("name");

            return ret;
        }
    }
}
