using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music.Features.Navigation;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the shared INavigation service.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_Navigation
    {
        private static INavigation _Navigation;

        internal static INavigation Get()
        {
            if (_Navigation != null)
            {
                return _Navigation;
            }

            // Created with no dependencies, so the first call creates no other bindings.
            return _Navigation = new NavigationService();
        }

        internal static void Clear()
        {
            _Navigation = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="INavigation"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="INavigation"/></param>
        internal static void Rebind(INavigation value)
        {
            _Navigation = value;
        }
    }
}
