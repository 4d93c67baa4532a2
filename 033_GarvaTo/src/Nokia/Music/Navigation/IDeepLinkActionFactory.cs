namespace Nokia.Music.Navigation
{
    using Nokia.Music.Features.Protocol;

    /// <summary>
    /// Factory pattern for producing deep link actions.
    /// </summary>
    public interface IDeepLinkActionFactory
    {
        /// <summary>
        /// Creates a deep link action of the type defined by the parameter.
        /// </summary>        
        /// <param name="actionType">The type of action to create.</param>
        /// <returns>An instance of IDeepLinkAction representing the redirect requested, or null if it cannot create that type of deep link action.</returns>
        IDeepLinkAction CreateAction(RedirectType? actionType);
    }
}
