using System;

namespace Nokia.Music.Features.Protocol
{
    /// <summary>
    /// Returned by <see cref="IUriMapper"/> to describe the result of a successful uri match.
    /// Also returned by <see cref="IProtocolHandler"/>
    /// </summary>
    public sealed class RedirectDestination
    {
        /// <summary>
        /// RedirectType may be null, but a null parameters argument throws ArgumentNullException.
        /// </summary>
        public RedirectDestination(RedirectType? redirectType, INavigationParameters parameters)
        {
            this.RedirectType = redirectType;

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            Parameters = parameters;
        }
        
        public RedirectType? RedirectType { get; private set; }

        public INavigationParameters Parameters { get; private set; }
    }
}
