using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the shared ICulture that subscription, survey and mix services take as a dependency.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_Culture
    {
        private static ICulture _Culture;

        internal static ICulture Get()
        {
            if (_Culture != null)
            {
                return _Culture;
            }

            // The provider builds the culture once, and later calls reuse it until Clear or
            // Rebind.
            return _Culture = new CultureProvider().Create();
        }

        internal static void Clear()
        {
            _Culture = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="ICulture"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="ICulture"/></param>
        internal static void Rebind(ICulture value)
        {
            _Culture = value;
        }
    }
}
