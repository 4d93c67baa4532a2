using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Music.Features.Protocol.Mapping;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Protocol
{
    /// <summary>
    /// This class is where catching the uris is actually done.
    /// </summary>
    public sealed class ProtocolHandler : IProtocolHandler
    {
        private readonly Dictionary<Uri, RedirectDestination> _cachedResults;
        private readonly IUrlDecoder _decoder;
        private readonly IEnumerable<MappingCollectionBase> _mappingCollections;

        /// <summary>
        /// Determines automatically which mappings to use based on the incoming uri's scheme.
        /// </summary>
        /// <param name="decoder">Supplies the implementation of <see cref="IUrlDecoder"/></param>
        public ProtocolHandler(IUrlDecoder decoder)
        {
            if (decoder == null)
            {
                throw new ArgumentNullException("decoder");
            }
            this._decoder = decoder;

            // SelectMappingSet takes the first collection whose Protocol prefixes the uri, so the
            // order of this array decides any overlap.
            this._mappingCollections = new MappingCollectionBase[] { new NokiaMusicProtocolMappings(), new GarvaToProtocolMappings() };

            this._cachedResults = new Dictionary<Uri, RedirectDestination>();
        }

        /// <summary>
        /// Takes the app's own mappings (the tablet app's, and tests).
        /// </summary>
        /// <param name="decoder">Supplies the implementation of <see cref="IUrlDecoder"/></param>
        /// <param name="mappings">The mapping collections</param>
        public ProtocolHandler(IUrlDecoder decoder, IEnumerable<IUriMapper> mappings)
        {
            if (mappings == null)
            {
                throw new ArgumentNullException("mappings");
            }

            // The injected rules sit under CustomMappingCollection, so they only answer uris
            // starting with nokia-music.
            this._mappingCollections = new MappingCollectionBase[] { new CustomMappingCollection(mappings) };

            if (decoder == null)
            {
                throw new ArgumentNullException("decoder");
            }
            this._decoder = decoder;

            this._cachedResults = new Dictionary<Uri, RedirectDestination>();
        }

        /// <summary>
        /// Evaluates the supplied <see cref="System.Uri"/> against a mapping rule.  If a rule matches, a redirect is issued.
        /// </summary>
        /// <param name="uri">The incoming uri that may or may not be a reference to a registered mapping rule</param>
        public RedirectDestination MapUri(Uri uri)
        {
            // Null for a null or empty uri, or for a scheme that no collection claims.
            var mappings = this.SelectMappingSet(uri);
            if (mappings == null)
            {
                return null;
            }

            // The query string is decoded separately because mappers receive the uri without it.
            var queryString = this._decoder.UriToQueryDictionary(uri);

            var originalStringMinusQuery = new Uri(uri.GetComponents(UriComponents.SchemeAndServer| UriComponents.Path, UriFormat.UriEscaped));
            RedirectDestination result = null;
            
            // Rules are tried in order and the first non-null result wins. A rule that throws is
            // logged and treated as no match, so later rules still get a chance.
            foreach (var mapping in mappings)
            {
                try
                {
                    result = mapping.MapUri(originalStringMinusQuery, queryString);
                }
                catch(Exception e)
                {
                    Logger.Error(this, "Exception caught during {0}.MapUri(): {1}", mapping.GetType().Name, e);
                }
                if (result != null)
                {
                    break;
                }
            }

            // The result for each uri is recorded, including null when nothing matched.
            this._cachedResults[uri] = result;

            return result;
        }

        /// <summary>
        /// Brings together the incoming uri and all protocol mapping collections registered during construction.
        /// Always returns the first matching <see cref="MappingCollectionBase"/>
        /// </summary>
        /// <param name="uri">the incoming uri that is to be evaluated as either a valid protocol replacement or not</param>
        /// <returns>A sequence of <see cref="IUriMapper"/></returns>
        private IEnumerable<IUriMapper> SelectMappingSet(Uri uri)
        {
            if (null == uri || string.IsNullOrEmpty(uri.OriginalString))
            {
                return null;
            }
            return this._mappingCollections.FirstOrDefault(m => uri.OriginalString.StartsWith(m.Protocol, StringComparison.OrdinalIgnoreCase));
        }
    }
}
