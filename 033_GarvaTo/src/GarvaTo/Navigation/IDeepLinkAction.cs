using System.Threading.Tasks;
using GarvaTo.Features.Protocol;

namespace GarvaTo.Navigation
{
    /// <summary>
    /// Defines a deep link action.  E.g. PlayMix, PlayTrack etc.
    /// </summary>
    public interface IDeepLinkAction
    {
        /// <summary>
        /// Return if the parameters represent a valid deep link.
        /// </summary>
        /// <param name="parameters">Navigation parameters to check.</param>
        /// <returns>Boolean to represent if the link is valid or not.</returns>
        Task<bool> IsValidAsync(INavigationParameters parameters);

        /// <summary>
        /// Invoke the deep link action with the defined parameters.
        /// </summary>
        /// <param name="parameters">Navigation parameters to use.</param>
        Task Invoke(INavigationParameters parameters);
    }
}
