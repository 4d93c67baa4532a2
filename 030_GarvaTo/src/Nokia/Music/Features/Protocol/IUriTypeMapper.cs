namespace Nokia.Music.Features.Protocol
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Defines a class that can lookup a RedirectDestination for a given uri.
    /// </summary>
    public interface IUriTypeMapper : IUriMapper
    {
        /// <summary>
        /// Gets the RedirectDestination for a given uri.
        /// </summary>
        /// <param name="uri">The uri to look up</param>
        /// <param name="queryParameters">The parsed query parameters from the uri.</param>
        /// <returns>The RedirectDestination that should be used to handle the uri.</returns>
        RedirectDestination MapUri(Uri uri, IDictionary<string, string> queryParameters);
    }
}
