namespace Nokia.Music.Navigation
{
    using System.Threading.Tasks;
    using Nokia.Music.Features.Protocol;

    /// <summary>
    /// Interface to define a deep link that can be launched from e.g. a secondary tile.
    /// </summary>
    public interface IDeepLinkAction
    {
        /// <summary>
        /// Invokes the deep link action with the provided parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A Task.</returns>
        Task Invoke(INavigationParameters parameters);

        /// <summary>
        /// Tests whether the deep link action represented by these parameters is valid.
        /// </summary>
        /// <param name="parameters">The parameters to test.</param>
        /// <returns>A Task which returns True or False as a result.</returns>
        Task<bool> IsValidAsync(INavigationParameters parameters);
    }
}
