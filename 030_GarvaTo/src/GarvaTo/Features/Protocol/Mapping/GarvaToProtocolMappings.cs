/*
 * Builds the ordered rule list for uris whose text starts with "garvato". ProtocolHandler strips
 * the query, then tries each rule against the scheme, host and path, in the order added; the first
 * non-null destination wins. Regex rules read the id from one path segment and client_id from the
 * query, while plain-path rules read only client_id. The regex patterns are not anchored, so each
 * one can match anywhere in that text.
 */
namespace GarvaTo.Features.Protocol.Mapping
{
    /// <summary>
    /// Rules for "garvato" uris, where ids sit in the path and are read by capture group.
    /// </summary>
    internal sealed class GarvaToProtocolMappings : MappingCollectionBase
    {
        /// <summary>
        /// Every regex rule lists its capture-group parameter first, because RegexPageMapper reads
        /// group i+1 for parameter i. Every client_id here is optional, so a missing one never
        /// rejects a rule.
        /// </summary>
        public GarvaToProtocolMappings()
        {
            Rules.Add( new RegexPageMapper( "/show/artist/(\\d+)", RedirectType.ArtistDetails,
                                                            new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue=""},
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // "[^\/]+" stops at the next slash, so only one segment is taken; it is unescaped,
            // turning "Foo%20Bar" into "Foo Bar". It is stored as Name rather than Id under the
            // same ArtistDetails type.
            Rules.Add( new RegexPageMapper( "/show/artist/name/([^\\/]+)", RedirectType.ArtistDetails,
                                                            new QueryParameter { Name = string.Empty, MappedName = "Name", Optional = false, DefaultValue="" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // UriPageMapper matches by suffix, so the path must end in "/show/mixes/", or in
            // "/show/mixes" when the uri has no trailing slash. It maps to ShowGenres with only
            // client_id.
            Rules.Add( new UriPageMapper( "/show/mixes/", RedirectType.ShowGenres,
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // This rule and the next carry no id; a match needs only the path suffix.
            Rules.Add( new UriPageMapper( "/show/player/", RedirectType.ShowPlayer,
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            Rules.Add( new UriPageMapper( "/show/main/", RedirectType.ShowMain,
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // The search term is any single segment and is passed on as "Id", not as SearchTerm.
            Rules.Add( new RegexPageMapper( "/search/anything/([^\\/]+)", RedirectType.Search,
                                                            new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // "shared" is not digits, so "/play/mix/shared/x" skips this rule and reaches the
            // shared-mix rule below.
            Rules.Add( new RegexPageMapper( "/play/mix/(\\d+)", RedirectType.PlayMix,
                                                            new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // Must stay ahead of the next rule, which would otherwise take "/play/artist/name/Foo"
            // and pass "name" on as ArtistIds.
            Rules.Add( new RegexPageMapper( "/play/artist/name/([^\\/]+)", RedirectType.PlayArtistMix,
                                                            new QueryParameter { Name = string.Empty, MappedName = "Artists", Optional = false, DefaultValue="" },
                                                            new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                ) );
            // Accepts any single segment, not just digits, as ArtistIds.
            Rules.Add( new RegexPageMapper( "/play/artist/([^\\/]+)", RedirectType.PlayArtistMix,
                                               new QueryParameter { Name = string.Empty, MappedName = "ArtistIds", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                ) );
            // The shared-mix id may be any segment, unlike the digits-only plain mix id.
            Rules.Add( new RegexPageMapper( "/play/mix/shared/([^\\/]+)", RedirectType.PlaySharedMix,
                                               new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // PlayMe carries only client_id, so any uri ending in "/play/me/" or "/play/me" maps.
            Rules.Add( new UriPageMapper( "/play/me/", RedirectType.PlayMe,
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                                         ) );
            // Product and acquire rules both need a numeric id from the path.
            Rules.Add( new RegexPageMapper( "/show/product/(\\d+)", RedirectType.ShowProduct,
                                               new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            Rules.Add( new RegexPageMapper( "/acquire/product/(\\d+)", RedirectType.AcquireProduct,
                                               new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // "/show/gigs/" has "s" where a digit is required, so it misses this rule and is taken
            // by the ShowGigs suffix rule further down.
            Rules.Add( new RegexPageMapper( "/show/gig/(\\d+)", RedirectType.ShowGig,
                                               new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // Earlier artist rules cannot claim "/show/artist/gigs/7", because "gigs" is neither
            // digits nor "name/".
            Rules.Add( new RegexPageMapper( "/show/artist/gigs/(\\d+)", RedirectType.ShowArtistGigs,
                                               new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // Suffix rule with no id, covering the gig listing.
            Rules.Add( new UriPageMapper( "/show/gigs/", RedirectType.ShowGigs,
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                         ) );
            // One path segment is passed on as SearchTerm, so a term containing "/" is cut at the
            // slash.
            Rules.Add( new RegexPageMapper( "/search/gigs/([^\\/]+)", RedirectType.SearchGigs,
                                               new QueryParameter { Name = string.Empty, MappedName = "SearchTerm", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // The voucher code is any single segment, unescaped before use.
            Rules.Add( new RegexPageMapper( "/redeem/voucher/([^\\/]+)", RedirectType.RedeemVoucher,
                                               new QueryParameter { Name = string.Empty, MappedName = "VoucherId", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            // The account path maps to ShowSubscriptions.
            Rules.Add( new UriPageMapper( "/show/account/", RedirectType.ShowSubscriptions,
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                         ) );
            // Like the other plain-path rules, this one carries only the optional client_id.
            Rules.Add( new UriPageMapper( "/show/make-it-mine/", RedirectType.ShowTasteProfileBuilder,
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                         ) );
            // Playlist ids accept any segment, for both play and show.
            Rules.Add( new RegexPageMapper( "/play/playlist/([^\\/]+)", RedirectType.PlayPlaylist,
                                               new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
            Rules.Add( new RegexPageMapper( "/show/playlist/([^\\/]+)", RedirectType.ShowPlaylist,
                                               new QueryParameter { Name = string.Empty, MappedName = "Id", Optional = false, DefaultValue="" },
                                               new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue="" }
                                             ) );
        }

        /// <summary>
        /// Prefix test is case-insensitive and has no colon, so any uri starting with "garvato" is
        /// handled here.
        /// </summary>
        public override string Protocol
        {
            get { return "garvato"; }
        }
    }
}
