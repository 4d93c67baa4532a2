using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Protocol.Mapping;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Protocol
{
    /// <summary>
    /// Maps a launch or activation uri to a RedirectDestination by picking the mapping collection
    /// whose protocol prefixes the uri, then taking the first rule in it that matches.
    /// </summary>
    public sealed class ProtocolHandler : IProtocolHandler
    {
        private readonly Dictionary<Uri, RedirectDestination> _cachedResults;
        private readonly IUrlDecoder _decoder;
        private readonly IEnumerable<MappingCollectionBase> _mappingCollections;

        public ProtocolHandler( IUrlDecoder decoder )
        {
            if( decoder == null )
            {
                throw new ArgumentNullException( "decoder" );
            }

            _decoder = decoder;

            // Order matters: the first collection whose Protocol is a case-insensitive prefix of
            // the uri wins, and every other collection is then ignored.
            _mappingCollections = new MappingCollectionBase[]
                {
                    new NokiaMusicProtocolMappings(), 
                    new GarvaToProtocolMappings(), 
                    new HttpProtocolMappings()
                };
            _cachedResults = new Dictionary<Uri, RedirectDestination>();
        }

        /// <summary>Constructor used to provide list of mappings</summary>
        internal ProtocolHandler( IUrlDecoder decoder, IEnumerable<IUriMapper> mappings )
        {
            if( mappings == null )
            {
                throw new ArgumentNullException( "mappings" );
            }

            // Only one collection is used here, so uris that don't start with its protocol map to
            // null.
            _mappingCollections = new MappingCollectionBase[] { new CustomMappingCollection( mappings ) };

            if( decoder == null )
            {
                throw new ArgumentNullException( "decoder" );
            }

            _decoder = decoder;
            _cachedResults = new Dictionary<Uri, RedirectDestination>();
        }

        public async Task<Uri> DecodeUri( Uri uri )
        {
            return await _decoder.DecodeUri( uri );
        }

        /// <summary>
        /// This function uses the configured mappings to try to match the provided uri to a local page.
        /// </summary>
        /// <remarks>
        /// This function is typically called by the App with the uri used to launch / activate the app.
        /// </remarks>
        /// <param name="uri">The uri to attempt to find a page for.</param>
        public async Task<RedirectDestination> MapUri( Uri uri )
        {
            // The decoded uri replaces the incoming one, so matching, the cache key and the
            // logging all use the decoded form.
            Uri decodedUri = await _decoder.DecodeUri( uri );
            uri = decodedUri;

            var mappingSet = SelectMappingSet( uri );
            if( mappingSet == null )
            {
                return null;
            }

            // The query string is read before it is stripped off, because mappers only see scheme,
            // server and path and get parameters through this dictionary.
            var incomingQueryString = _decoder.UriToQueryDictionary( uri );
            var relativeUri = new Uri( uri.GetComponents( UriComponents.SchemeAndServer | UriComponents.Path, UriFormat.UriEscaped ) );
            RedirectDestination destination = null;

            // Iterate through all mappings and find first one that returns something
            foreach( var mapping in mappingSet )
            {
                // A mapper that throws is logged and skipped, so one faulty rule cannot stop later
                // rules from matching.
                try
                {
                    destination = mapping.MapUri( relativeUri, incomingQueryString );
                }
                catch( Exception ex )
                {
                    Logger.Error( this, "Exception caught during {0}.MapUri(): {1}", mapping.GetType().Name, ex );
                }

                if( destination != null )
                {
                    break;
                }
            }

            // A null result is cached too, and a repeated uri overwrites the earlier entry.
            _cachedResults[uri] = destination;

            Logger.Debug( this, "MapUri: {0}", ( destination != null ) ? destination.RedirectType.ToString() : "[null]" );
            return destination;
        }

        /// <summary>
        /// Select the set of mappings that we should use for this protocol uri.
        /// </summary>
        /// <param name="uri">The protocol uri that we're handling.</param>
        private IEnumerable<IUriMapper> SelectMappingSet( Uri uri )
        {
            // Returns null for a missing or empty uri, and MapUri then returns null without
            // caching.
            if( uri == null || string.IsNullOrEmpty( uri.OriginalString ) )
            {
                return null;
            }

            return _mappingCollections.FirstOrDefault( m => uri.OriginalString.StartsWith( m.Protocol, StringComparison.OrdinalIgnoreCase ) );
        }
    }
}
