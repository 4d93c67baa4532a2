namespace Nokia.Music.Navigation
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Interface for navigation to and from deep links associated with this app.
    /// </summary>
    public interface IDeepLinkNavigation
    {
        /// <summary>
        /// Handles a given URI asynchronously and invokes an action represented by that URI.
        /// </summary>
        /// <param name="link">The URI to handle.</param>
        /// <returns>A task which completes once the link has been handled.</returns>
        Task HandleUriAsync(Uri link);
    }
}
