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
        
        /// <summary>
        /// A destination that is a page type (as UriTypeMapper finds them) rather than a
        /// redirect type.
        /// </summary>
        public RedirectDestination(Type pageType, RedirectType? redirectType, INavigationParameters parameters)
            : this(redirectType, parameters)
        {
            this.PageType = pageType;
        }

        /// <summary>
        /// Gets the page to navigate to; null for destinations given by redirect type.
        /// </summary>
        public Type PageType { get; private set; }

        public RedirectType? RedirectType { get; private set; }

        public INavigationParameters Parameters { get; private set; }
    }
}
