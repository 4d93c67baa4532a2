/*
 * Result of a successful mapping: an optional page type plus navigation parameters, which must not
 * be null or the constructor throws.
 */
using System;

namespace GarvaTo.Features.Protocol
{
    public sealed class RedirectDestination
    {
        public RedirectDestination( RedirectType? redirectType, INavigationParameters parameters )
        {
            RedirectType = redirectType;

            if( parameters == null )
            {
                throw new ArgumentNullException( "parameters" );
            }

            Parameters = parameters;
        }

        public RedirectType? RedirectType { get; private set; }
        public INavigationParameters Parameters { get; private set; }
    }
}
