using System;
using System.Threading.Tasks;

namespace GarvaTo.Navigation
{
    /// <summary>
    /// Represents an inbound link via the mixengine:// protocol.
    /// </summary>
    public interface IDeepLinkNavigation
    {
        /// <summary>
        /// Handle a URI in the form of "mixengine://redirect?backupurl=...&actionid=..."
        /// </summary>
        /// <param name="link">Link to handle.</param>
        /// <returns>Task, which will contain the Type to navigate to, or null for no navigation.</returns>
        Task<Type> HandleUriAsync(Uri link);

        /// <summary>
        /// Determine if an action is a playback action.
        /// </summary>
        /// <param name="actionType">The action to determine if it a playback action.</param>
        /// <returns>true if this is playback action, false otherwise.</returns>
        bool IsPlaybackAction(Type actionType);

        /// <summary>
        /// Redirect to a browser.
        /// </summary>
        /// <param name="uri">The URI to redirect to.</param>
        /// <returns>A Task representing the asynchronous operation.</returns>
        Task RedirectToBrowser(string uri);
    }
}
