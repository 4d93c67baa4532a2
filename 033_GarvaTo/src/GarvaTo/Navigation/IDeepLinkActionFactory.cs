using GarvaTo.Features.Protocol;

namespace GarvaTo.Navigation
{
    /// <summary>
    /// Defines the public API of a deep link factory.
    /// </summary>
    public interface IDeepLinkActionFactory
    {
        /// <summary>
        /// Create a deep link action.
        /// </summary>
        /// <param name="actionType">The type of action to create.</param>
        /// <returns>A deep link action to use for processing deep links.</returns>
        IDeepLinkAction CreateAction(RedirectType? actionType);
    }
}
