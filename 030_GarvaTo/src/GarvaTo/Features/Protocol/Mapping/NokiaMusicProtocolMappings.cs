/*
 * Rules for uris starting with "nokia-music". Every rule is a UriPageMapper, so the path is
 * matched by suffix and every value comes from a query key. Each key is renamed to the same
 * navigation names the garvato rules produce. The handler tries the rules in order and keeps the
 * first non-null result; a rule whose required key is missing returns null, so later rules still
 * get a turn.
 */
namespace GarvaTo.Features.Protocol.Mapping
{
    internal sealed class NokiaMusicProtocolMappings : MappingCollectionBase
    {
        public NokiaMusicProtocolMappings()
        {
            // All three keys are optional, so a path ending "/show/artist/" with no query still
            // maps to ArtistDetails with empty parameters. "?id=5" gives Id "5".
            Rules.Add( new UriPageMapper( "/show/artist/", RedirectType.ArtistDetails,
                                                            new QueryParameter { Name = "id", MappedName = "Id", Optional = true, DefaultValue = ""  },
                                                            new QueryParameter { Name = "name", MappedName = "Name", Optional = true, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
            // No id is read; only the path suffix and the optional client_id matter.
            Rules.Add( new UriPageMapper( "/show/mixes/", RedirectType.ShowGenres,
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
            // "term" is required and passed on as "Id". Without it this rule returns null, and no
            // later suffix here matches "/search/anything/", so the uri maps to nothing.
            Rules.Add( new UriPageMapper( "/search/anything/", RedirectType.Search,
                                                            new QueryParameter { Name = "term", MappedName = "Id", Optional = false, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
            // "/play/mix/shared/" does not end with "/play/mix/", so this rule cannot steal
            // shared-mix uris even though it comes first.
            Rules.Add( new UriPageMapper( "/play/mix/", RedirectType.PlayMix,
                                                            new QueryParameter { Name = "id", MappedName = "Id", Optional = false, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = ""  }
                                             ) );
            // Artist names and artist ids are both optional, so a uri with either, both or neither
            // maps to PlayArtistMix.
            Rules.Add( new UriPageMapper( "/play/artist/", RedirectType.PlayArtistMix,
                                                            new QueryParameter { Name = "artist", MappedName = "Artists", Optional = true, DefaultValue="" },
                                                            new QueryParameter { Name = "id", MappedName = "ArtistIds",  Optional = true, DefaultValue=""},
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                ) );
            // A shared mix needs "id", passed on as Id.
            Rules.Add( new UriPageMapper( "/play/mix/shared/", RedirectType.PlaySharedMix,
                                                            new QueryParameter { Name = "id", MappedName = "Id", Optional = false, DefaultValue="" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // PlayMe reads only client_id.
            Rules.Add( new UriPageMapper( "/play/me/", RedirectType.PlayMe,
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                         ) );
            // Product and acquire rules both require "id".
            Rules.Add( new UriPageMapper( "/show/product/", RedirectType.ShowProduct,
                                                            new QueryParameter { Name = "id", MappedName = "Id", Optional = false, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
            Rules.Add( new UriPageMapper( "/acquire/product/", RedirectType.AcquireProduct,
                                                            new QueryParameter { Name = "id", MappedName = "Id", Optional = false, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
            // "/show/gig/" and "/show/gigs/" are different suffixes, so a single gig and the gig
            // list never collide.
            Rules.Add( new UriPageMapper( "/show/gig/", RedirectType.ShowGig,
                                                            new QueryParameter { Name = "id", MappedName = "Id", Optional = false, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
            Rules.Add( new UriPageMapper( "/show/gigs/", RedirectType.ShowGigs,
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                         ) );
            // "/show/artist/gigs/" does not end with "/show/artist/", so the ArtistDetails rule
            // above does not catch it.
            Rules.Add( new UriPageMapper( "/show/artist/gigs/", RedirectType.ShowArtistGigs,
                                                            new QueryParameter { Name = "id", MappedName = "Id", Optional = false, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
            // "term" is passed on as SearchTerm here, unlike the general search, which uses Id.
            Rules.Add( new UriPageMapper( "/search/gigs/", RedirectType.SearchGigs,
                                                            new QueryParameter { Name = "term", MappedName = "SearchTerm", Optional = false, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
            // The "id" key becomes VoucherId.
            Rules.Add( new UriPageMapper( "/redeem/voucher/", RedirectType.RedeemVoucher,
                                                            new QueryParameter { Name = "id", MappedName = "VoucherId", Optional = false, DefaultValue = "" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }
                                             ) );
        }

        public override string Protocol
        {
            // In the default handler, uris starting with this prefix select this set, which is
            // first in its array.
            get { return "nokia-music"; }
        }
    }
}
