/*
 * Maps a uri when a regex finds IncomingPath anywhere in its text, ignoring case. Parameters are
 * filled in list order. Those with a Name come from the query dictionary; those without take the
 * capture group numbered by the parameter's index plus one. A missing required query key makes it
 * return null, so the handler tries the next rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Protocol
{
    public sealed class RegexPageMapper : IUriMapper
    {
        private readonly List<IQueryParameter> _parameters;

        public RegexPageMapper( string incomingPath, RedirectType redirectType, params IQueryParameter[] parameters )
        {
            if( String.IsNullOrEmpty( incomingPath ) )
            {
                throw new ArgumentNullException( "incomingPath" );
            }

            IncomingPath = incomingPath;
            RedirectType = redirectType;

            // A null array becomes an empty list, and ToList copies the array, so later edits to
            // it do not reach the mapper.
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
            Match match = Regex.Match( uri.OriginalString, IncomingPath, RegexOptions.IgnoreCase );

            if( !match.Success )
            {
                return null;
            }

            Logger.Info( this, "Handling incoming protocol uri: {0}", uri.OriginalString );

            var navigationParams = new NavigationParameters();

            for( int i = 0; i < Parameters.Count; i++ )
            {
                // A null or empty Name marks a capture-group parameter. Only Name, Optional and
                // MappedName are read here; DefaultValue is not.
                if( !String.IsNullOrEmpty( Parameters[i].Name ) )
                {
                    if( !Parameters[i].Optional && !incomingQueryString.ContainsKey( Parameters[i].Name ) )
                    {
                        Logger.Warning( this, "One or more required parameter(s) not specified in query string" );
                        return null;
                    }

                    if( incomingQueryString.ContainsKey( Parameters[i].Name ) )
                    {
                        // Query values are added as stored, without unescaping; absent optional
                        // keys are left out.
                        navigationParams.Add( Parameters[i].MappedName, incomingQueryString[Parameters[i].Name] );
                    }
                }
                else
                {
                    if( match.Groups.Count < i )
                    {
                        Logger.Warning( this, "One or more required parameter(s) not specified in protocol uri" );
                        return null;
                    }

                    // Parameter 0 reads group 1, so capture parameters must sit at list positions
                    // matching their groups. The value is unescaped, turning "Foo%20Bar" into "Foo
                    // Bar".
                    navigationParams.Add( Parameters[i].MappedName, Uri.UnescapeDataString( match.Groups[i + 1].Value ) );
                }
            }

            return new RedirectDestination( RedirectType, navigationParams );
        }
    }
}
