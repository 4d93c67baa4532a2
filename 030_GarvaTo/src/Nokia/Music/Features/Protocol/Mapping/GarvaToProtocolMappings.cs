/*
 * Builds the rule list for garvato links. ProtocolHandler picks this collection when the uri
 * starts with the protocol name, then tries the rules in list order and keeps the first non-null
 * result, so order matters where patterns overlap. In each regex rule the parameter with an empty
 * Name takes the capture group at its position, and every rule copies an optional client_id query
 * value to ClientId. Regex patterns are unanchored and case-insensitive.
 */
namespace Nokia.Music.Features.Protocol.Mapping
{
    /// <summary>
    /// Contains protocol mappings for deeplink uris of the format garvato://path?querystring[&amp;allTheRest]
    /// </summary>
    /// <remarks>
    /// Uses <see cref="RegexPageMapper"/> and UriPageMapper to power uri mapping.
    /// </remarks>
    internal sealed class GarvaToProtocolMappings : MappingCollectionBase
    {
        public override string Protocol
        {
            get { return "garvato"; }
        }

        public GarvaToProtocolMappings()
        {
            // For a path containing /show/artist/42 the capture gives Id "42".
            // "/show/artist/name/..." and "/show/artist/gigs/..." don't match here because \d+
            // needs digits right after the slash.
            this.Rules.Add(new RegexPageMapper("/show/artist/(\\d+)", RedirectType.ArtistDetails, new QueryParameter { Name = "", MappedName = "Id", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            this.Rules.Add(new RegexPageMapper("/show/artist/name/([^\\/]+)", RedirectType.ArtistDetails, new QueryParameter { Name = "", MappedName = "Name", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            // A UriPageMapper rule with no path value; only the optional client id is passed on.
            this.Rules.Add(new UriPageMapper("/show/mixes/", RedirectType.ShowMixes, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            // The term is captured up to the next slash and then unescaped by RegexPageMapper, so
            // an encoded space arrives as a space.
            this.Rules.Add(new RegexPageMapper("/search/anything/([^\\/]+)", RedirectType.Search, new QueryParameter { Name = "", MappedName = "Id", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));

            this.Rules.Add(new RegexPageMapper("/play/mix/(\\d+)", RedirectType.PlayMix, new QueryParameter { Name = "", MappedName = "Id", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            // Must stay before the next rule: "/play/artist/([^\/]+)" also matches
            // "/play/artist/name/Foo", capturing "name" as ArtistIds, so it would otherwise catch
            // name links first.
            this.Rules.Add(new RegexPageMapper("/play/artist/name/([^\\/]+)", RedirectType.PlayArtistMix, new QueryParameter { Name = "", MappedName = "Artists", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            this.Rules.Add(new RegexPageMapper("/play/artist/([^\\/]+)", RedirectType.PlayArtistMix, new QueryParameter { Name = "", MappedName = "ArtistIds", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            // The numeric mix rule above can't match "shared", so these two don't compete; this Id
            // may be non-numeric.
            this.Rules.Add(new RegexPageMapper("/play/mix/shared/([^\\/]+)", RedirectType.PlaySharedMix, new QueryParameter { Name = "", MappedName = "Id", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            this.Rules.Add(new UriPageMapper("/play/me/", RedirectType.PlayMe, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));

            // The show and acquire rules take the same numeric id and differ only in redirect
            // type.
            this.Rules.Add(new RegexPageMapper("/show/product/(\\d+)", RedirectType.ShowProduct, new QueryParameter { Name = "", MappedName = "Id", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            this.Rules.Add(new RegexPageMapper("/acquire/product/(\\d+)", RedirectType.AcquireProduct, new QueryParameter { Name = "", MappedName = "Id", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));

            this.Rules.Add(new RegexPageMapper("/show/gig/(\\d+)", RedirectType.ShowGig, new QueryParameter { Name = "", MappedName = "Id", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            // Reached for "/show/artist/gigs/7" because the artist-details rule needs digits where
            // "gigs" stands.
            this.Rules.Add(new RegexPageMapper("/show/artist/gigs/(\\d+)", RedirectType.ShowArtistGigs, new QueryParameter { Name = "", MappedName = "Id", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            this.Rules.Add(new UriPageMapper("/show/gigs/", RedirectType.ShowGigs, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
            // The value goes to SearchTerm rather than Id.
            this.Rules.Add(new RegexPageMapper("/search/gigs/([^\\/]+)", RedirectType.SearchGigs, new QueryParameter { Name = "", MappedName = "SearchTerm", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));

            // Captures any text up to the next slash as VoucherId.
            this.Rules.Add(new RegexPageMapper("/redeem/voucher/([^\\/]+)", RedirectType.RedeemVoucher, new QueryParameter { Name = "", MappedName = "VoucherId", Optional = false, DefaultValue = "" }, new QueryParameter { Name = "client_id", MappedName = "ClientId", Optional = true, DefaultValue = "" }));
        }
    }
}
