/*
 * Maps a uri when its text ends with IncomingPath, compared case-sensitively. A trailing slash is
 * dropped from IncomingPath only when the uri itself lacks one. Defaults are first written into
 * the query dictionary and required keys checked; then each present key is copied, unescaped,
 * under its mapped name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Protocol
{
    public sealed class UriPageMapper : IUriMapper
    {
        private readonly List<IQueryParameter> _parameters;

        public UriPageMapper( string incomingPath, RedirectType redirectType, params IQueryParameter[] parameters )
        {
            if( String.IsNullOrEmpty( incomingPath ) )
            {
                throw new ArgumentNullException( "incomingPath" );
            }

            IncomingPath = incomingPath;
            RedirectType = redirectType;

            _parameters = ( parameters == null ) ? new List<IQueryParameter>( 0 ) : parameters.ToList();
        }

        public IReadOnlyList<IQueryParameter> Parameters
        {
            get { return _parameters; }
        }

        public string IncomingPath { get; private set; }
        public RedirectType RedirectType { get; private set; }

        public RedirectDestination MapUri( Uri uri, System.Collections.Generic.IDictionary<string, string> incomingQueryString )
        {
            var mappath = IncomingPath;

            // Example: IncomingPath "/show/mixes/" and a uri ending "/show/mixes" give mappath
            // "/show/mixes". A uri ending in a slash keeps the slash in mappath.
            if( !uri.OriginalString.EndsWith( "/" ) )
            {
                mappath = mappath.TrimEnd( new char[] { '/' } );
            }

            // A suffix test only, so "/show/artist/gigs/" does not match "/show/artist/".
            if( !uri.OriginalString.EndsWith( mappath ) )
            {
                return null;
            }

            Logger.Info( this, "Handling incoming protocol uri: {0}", uri.OriginalString );

            foreach( var parameter in Parameters )
            {
                // Writes into the caller's dictionary, so the added default stays there for any
                // later mapper given the same dictionary; empty defaults add nothing.
                if( !String.IsNullOrEmpty(parameter.DefaultValue) && !incomingQueryString.ContainsKey( parameter.Name ) ) {
                    // Add default param value if not if it's not specified
                    incomingQueryString.Add( parameter.Name, parameter.DefaultValue );
                }

                // Checked after defaults are filled, so a default satisfies a required key.
                if( !parameter.Optional && !incomingQueryString.ContainsKey( parameter.Name ) )
                {
                    Logger.Warning( this, "Required parameter {0} not specified in protocol uri", parameter.Name );
                    return null;
                }
            }

            var navigationParams = new NavigationParameters();

            foreach( var parameter in Parameters )
            {
                if( incomingQueryString.ContainsKey( parameter.Name ) )
                {
                    // Each value is unescaped once, so "a%20b" becomes "a b".
                    navigationParams.Add( parameter.MappedName, Uri.UnescapeDataString( incomingQueryString[parameter.Name] ) );
                }
            }

            return new RedirectDestination( RedirectType, navigationParams );
        }
    }
}
