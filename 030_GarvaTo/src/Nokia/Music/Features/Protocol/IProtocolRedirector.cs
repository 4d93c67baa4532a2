namespace Nokia.Music.Features.Protocol
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Defines an protocol redirector
    /// </summary>
    public interface IProtocolRedirector
    {
        /// <summary>
        /// Attempts to redirect a uri.
        /// </summary>
        /// <param name="uri">The uri to redirect.</param>
        /// <returns>True, if was redirected or handled. Otherwise, false and it should be handled by the default handler.</returns>
        bool Redirect(Uri uri);
    }
}
