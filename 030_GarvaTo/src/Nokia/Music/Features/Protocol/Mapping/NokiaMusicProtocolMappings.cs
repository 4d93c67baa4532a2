/*
 * Registers the rules for the "nokia-music" protocol. Each rule is a UriPageMapper that ties a
 * path suffix to a RedirectType and lists the query parameters that page accepts. A rule's MapUri
 * matches when the uri's original string ends with its path. It returns null when a parameter
 * whose Optional is false is missing. Otherwise it copies each parameter that is present,
 * unescaped, into NavigationParameters under its MappedName. Every rule here accepts an optional
 * client_id, mapped to ClientId. The rules are stored in the inherited Rules collection.
 */
namespace Nokia.Music.Features.Protocol.Mapping
{
    /// <summary>
    /// Nokia Music Protocol mappings.
    /// </summary>
    internal sealed class NokiaMusicProtocolMappings : MappingCollectionBase
    {
        /// <summary>
        /// Gets the protocol handled by this Mapping Collection.
        /// </summary>
        public override string Protocol
        {
            get
            {
                // The collection reports this fixed string as the protocol it handles; it is not
                // used inside the rules themselves.
                return "nokia-music";
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="NokiaMusicProtocolMappings"/> class.
        /// </summary>
        public NokiaMusicProtocolMappings()
        {
            // All DefaultValue entries in this file are empty, and MapUri only adds a default when
            // it is non-empty, so an absent optional parameter is simply left out of the result.
            // For example, "/show/artist/?name=Abba" yields only Name, and no Id. Both id and name
            // are optional here, so a bare "/show/artist/" still maps.
            Rules.Add(new UriPageMapper("/show/artist/", RedirectType.ArtistDetails,
                new QueryParameter
                {
                    Name = "id", 
                    MappedName = "Id", 
                    Optional = true, 
                    DefaultValue = ""
                },

                new QueryParameter
                {
                    Name = "name",
                    MappedName = "Name",
                    Optional = true,
                    DefaultValue = ""
                },

                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // With no required parameter, any uri ending in "/show/mixes/" maps, or "/show/mixes"
            // when the uri has no trailing slash, because MapUri then trims the slash from the
            // pattern.
            Rules.Add(new UriPageMapper("/show/mixes/", RedirectType.ShowMixes,
                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // The search term is passed on under the key Id, unlike the gigs search further down,
            // which uses SearchTerm. Because term is required, "/search/anything/" without it
            // returns null and logs a warning.
            Rules.Add(new UriPageMapper("/search/anything/", RedirectType.Search, 
                new QueryParameter
                {
                    Name = "term", 
                    MappedName = "Id", 
                    Optional = false, 
                    DefaultValue = ""
                },

                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // Matching is by suffix, so "/play/mix/shared/" does not match this rule. Its ending
            // "shared/" differs from "/play/mix/", and the shared case is handled by its own rule
            // below.
            Rules.Add(new UriPageMapper("/play/mix/", RedirectType.PlayMix,
                new QueryParameter
                {
                    Name = "id",
                    MappedName = "Id",
                    Optional = false,
                    DefaultValue = ""
                },

                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // Here artist and id are mapped to the plural keys Artists and ArtistIds. Both are
            // optional, so a uri may carry either one, both, or neither.
            Rules.Add(new UriPageMapper("/play/artist/", RedirectType.PlayArtistMix, 
                new QueryParameter
                {
                    Name = "artist",
                    MappedName = "Artists",
                    Optional = true,
                    DefaultValue = ""
                }, 
                
                new QueryParameter
                {
                    Name = "id", 
                    MappedName = "ArtistIds", 
                    Optional = true, 
                    DefaultValue = ""
                },

                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // The id is required, so a shared mix link without it is rejected rather than mapped
            // to PlaySharedMix.
            Rules.Add(new UriPageMapper("/play/mix/shared/", RedirectType.PlaySharedMix,
                new QueryParameter
                {
                     Name = "id",
                     MappedName = "Id",
                     Optional = false,
                     DefaultValue = ""
                },
                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // This rule takes no page parameters of its own; only ClientId can be forwarded.
            Rules.Add(new UriPageMapper("/play/me/", RedirectType.PlayMe,
                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // Opening a product page needs its id; each query value is passed through
            // Uri.UnescapeDataString before it is stored.
            Rules.Add(new UriPageMapper("/show/product/", RedirectType.ShowProduct,
                new QueryParameter
                {
                    Name = "id",
                    MappedName = "Id",
                    Optional = false,
                    DefaultValue = ""
                },

                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // This rule has the same parameter shape as the product page but maps to
            // AcquireProduct instead of ShowProduct.
            Rules.Add(new UriPageMapper("/acquire/product/", RedirectType.AcquireProduct,
                new QueryParameter
                {
                    Name = "id",
                    MappedName = "Id",
                    Optional = false,
                    DefaultValue = ""
                },

                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // The singular "/show/gig/" needs an id, whereas the plural "/show/gigs/" below takes
            // none.
            Rules.Add(new UriPageMapper("/show/gig/", RedirectType.ShowGig,
                new QueryParameter
                {
                    Name = "id",
                    MappedName = "Id",
                    Optional = false,
                    DefaultValue = ""
                },

                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // A uri ending "/show/artist/gigs/" does not end with "/show/gigs/", so these two
            // rules do not both match the same uri.
            Rules.Add(new UriPageMapper("/show/gigs/", RedirectType.ShowGigs,
                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // Here the id is the artist's id; it is still mapped to the generic key Id.
            Rules.Add(new UriPageMapper("/show/artist/gigs/", RedirectType.ShowArtistGigs,
                new QueryParameter
                {
                    Name = "id",
                    MappedName = "Id",
                    Optional = false,
                    DefaultValue = ""
                },

                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // Here the term is mapped to SearchTerm rather than Id.
            Rules.Add(new UriPageMapper("/search/gigs/", RedirectType.SearchGigs,
                new QueryParameter()
                {
                    Name = "term",
                    MappedName = "SearchTerm",
                    Optional = false,
                    DefaultValue = ""
                },
                new QueryParameter()
                {
                    Name = "client_id",
                    MappedName = "ClientId",
                    Optional = true,
                    DefaultValue = ""
                }));

            // The voucher id is required and mapped to VoucherId. For example,
            // "/redeem/voucher/?id=A%20B" yields VoucherId "A B" after unescaping.
            Rules.Add(new UriPageMapper("/redeem/voucher/", RedirectType.RedeemVoucher,
                new QueryParameter()
                        {
                            Name = "id",
                            MappedName = "VoucherId",
                            Optional = false,
                            DefaultValue = ""
                        },
                        new QueryParameter()
                        {
                            Name = "client_id",
                            MappedName = "ClientId",
                            Optional = true,
                            DefaultValue = ""
                        }));
        }
    }
}
