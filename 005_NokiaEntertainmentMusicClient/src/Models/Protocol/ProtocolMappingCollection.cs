/*
 * Builds a fixed, ordered table of rules that match URI paths such as "/play/mix/" to the
 * assembly-qualified type name of a view, along with the query parameters that view takes. Each
 * QueryParameter gives the incoming query key, the name it is mapped to, whether it may be left
 * out and a default value. The table is filled once in the constructor and then only exposed
 * through enumeration, so callers see the rules in the order they were added. Four paths share
 * MainPage as their target and differ only in their parameters and the fixed Mode default each one
 * carries.
 */
using Nokia.Music.Features.Protocol;

using System.Collections.Generic;

namespace Nokia.Entertainment.Music.Client.Models.Protocol
{
    /// <summary>
    /// A collection mapping for protocol part in URLs to their corresponding
    /// views.
    /// </summary>
    internal sealed class ProtocolMappingCollection
        : IEnumerable<IUriTypeMapper>
    {
        #region Private Fields

        /// <summary>
        /// Contains all mappings.
        /// </summary>
        private readonly IList<IUriTypeMapper> Rules;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ProtocolMappingCollection"></see> class.
        /// </summary>
        public ProtocolMappingCollection()
        {
            // The list is filled only here, so its contents are fixed once construction finishes
            // and the enumeration order is the insertion order below.
            Rules = new List<IUriTypeMapper>();

            // Both parameters are optional with an empty default, so the artist details rule still
            // applies when id or name is left out of the URI.
            Rules.Add(new UriTypeMapper("/show/artist/",
                                        typeof(Views.MoreFromArtist.ArtistDetails).AssemblyQualifiedName,
                                        new QueryParameter()
                                        {
                                            Name = "id", MappedName = "Id",
                                            Optional = true, DefaultValue = ""
                                        },
                                        new QueryParameter()
                                        {
                                            Name = "name", MappedName = "Name",
                                            Optional = true, DefaultValue = ""
                                        }
                                        ));

            // The mixes rule carries no query parameters, only the target view.
            Rules.Add(new UriTypeMapper("/show/mixes/",
                typeof(Views.Radio.RadioStations).AssemblyQualifiedName));

            // The search term is required and is mapped to the name Id, the same name that the id
            // parameters use in the other rules.
            Rules.Add(new UriTypeMapper("/search/anything/",
                                        typeof(Music.Client.Views.Search.SearchResultsView).AssemblyQualifiedName,
                                        new QueryParameter()
                                        {
                                            Name = "term", MappedName = "Id",
                                            Optional = false, DefaultValue = "" }
                                        ));

            // The Mode parameter is marked required but has a default, A2APlayMix here, and that
            // value is what tells this MainPage rule apart from the other three that target
            // MainPage.
            Rules.Add(new UriTypeMapper("/play/mix/",
                                        typeof(Music.Client.Views.MainPage).AssemblyQualifiedName,
                                        new QueryParameter()
                                        {
                                            Name = "id", MappedName = "Id",
                                            Optional = false, DefaultValue =""
                                        },
                                        new QueryParameter()
                                        {
                                            Name = "mode", MappedName = "Mode",
                                            Optional = false, DefaultValue = "A2APlayMix"
                                        }
                                        ));

            // The artist key is mapped to the plural name Artists, unlike the Id name the other
            // single-value rules use.
            Rules.Add(new UriTypeMapper("/play/artist/",
                                        typeof(Music.Client.Views.MainPage).AssemblyQualifiedName,
                                        new QueryParameter()
                                        {
                                            Name = "artist", MappedName = "Artists",
                                            Optional = false, DefaultValue = ""
                                        },
                                        new QueryParameter()
                                        {
                                            Name = "mode", MappedName = "Mode",
                                            Optional = false, DefaultValue = "A2ACreateMix"
                                        }
                                        ));

            // This rule has the same shape as the acquire-product rule below; only the path and
            // the Mode default, A2AShowProduct, differ.
            Rules.Add(new UriTypeMapper("/show/product/",
                                        typeof(Music.Client.Views.MainPage).AssemblyQualifiedName,
                                        new QueryParameter()
                                        {
                                            Name = "id", MappedName = "Id",
                                            Optional = false, DefaultValue=""
                                        },
                                        new QueryParameter()
                                        {
                                            Name = "mode", MappedName = "Mode",
                                            Optional = false,
                                            DefaultValue = "A2AShowProduct"
                                        }
                                        ));

            // This rule matches the show-product rule except for its path and the
            // A2AAcquireProduct Mode default.
            Rules.Add(new UriTypeMapper("/acquire/product/",
                                        typeof(Music.Client.Views.MainPage).AssemblyQualifiedName,
                                        new QueryParameter()
                                        {
                                            Name = "id", MappedName = "Id",
                                            Optional = false, DefaultValue = ""
                                        },
                                        new QueryParameter()
                                        {
                                            Name = "mode", MappedName = "Mode",
                                            Optional = false,
                                            DefaultValue = "A2AAcquireProduct"
                                        }
                                        ));
        }

        #endregion Constructor

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns> An enumerator that can be used to iterate through the
        ///     collection.
        /// </returns>
        public IEnumerator<IUriTypeMapper> GetEnumerator()
        {
            // Delegates to the underlying list, so the rules come back in the order the
            // constructor added them.
            return Rules.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns> An <see cref="System.Collections.IEnumerator"></see> object that can be used to
        ///     iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic form returns the same list enumerator, so both ways of enumerating
            // yield identical sequences.
            return Rules.GetEnumerator();
        }
    }
}
