/*
 * Rules for uris whose text starts with "http", a prefix that "https" uris also satisfy. The four
 * mixes rules come first; each returns null when its required query key is missing, so the next
 * one gets a turn. The last of them matches any text containing "/mixes" and so acts as the
 * fallback that needs an "artist" key. Plain suffix rules then map fixed pages with no parameters.
 */
namespace GarvaTo.Features.Protocol.Mapping
{
    internal sealed class HttpProtocolMappings : MappingCollectionBase
    {
        public HttpProtocolMappings()
        {
            // http://mixes/personal
            // http://mixes/seeded
            // http://mixes/0
            Rules.Add( new RegexPageMapper( "/mixes(?:/personal/?|/seeded/?|/[0-9]+/?|/?$)", RedirectType.PlaySharedMix,
                                                            new QueryParameter { Name = "s", MappedName = "Id", Optional = false, DefaultValue = "" }
                                         ) );
            // http://mixes/[id] and http://mixes/0/[id]
            Rules.Add( new RegexPageMapper( "/mixes/(?:\\d+/)?(\\d+)", RedirectType.PlayMix,
                                                            new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue = "" }
                                         ) );
            // http://mixes/seeded?
            Rules.Add( new RegexPageMapper( "/mixes/seeded/", RedirectType.PlayArtistMix,
                                                            new QueryParameter { Name = "artists", MappedName = "ArtistIds", Optional = false, DefaultValue = ""  }
                                         ) );
            // http://mixes/?
            Rules.Add( new RegexPageMapper( "/mixes(?:/?)", RedirectType.PlayArtistMix,
                                                            new QueryParameter { Name = "artist", MappedName = "ArtistIds", Optional = false, DefaultValue = "" }
                                         ) );

            Rules.Add( new UriPageMapper( "/genres/", RedirectType.ShowGenres ) );
            Rules.Add( new UriPageMapper( "/themes/", RedirectType.ShowThemes ) );
            Rules.Add( new UriPageMapper( "/account/", RedirectType.ShowSubscriptions ) );
            Rules.Add( new UriPageMapper( "/player/", RedirectType.ShowPlayer ) );
            Rules.Add( new UriPageMapper( "/main/", RedirectType.ShowMain ) );
            Rules.Add( new UriPageMapper( "/make-it-mine/", RedirectType.ShowTasteProfileBuilder ) );
        }

        public override string Protocol
        {
            get { return "http"; }
        }
    }
}
