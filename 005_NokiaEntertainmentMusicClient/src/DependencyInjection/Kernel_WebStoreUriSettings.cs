using Nokia.Entertainment.Music.Client.Models.Environment.Xml;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the shared web store URI settings.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_WebStoreUriSettings
    {
        private static IWebStoreUriSettings _WebStoreUriSettings;

        internal static IWebStoreUriSettings Get()
        {
            if (_WebStoreUriSettings != null)
            {
                return _WebStoreUriSettings;
            }

            // Created with no dependencies, so the first call creates no other bindings.
            return _WebStoreUriSettings = new WebStoreUriSettings();
        }

        internal static void Clear()
        {
            _WebStoreUriSettings = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IWebStoreUriSettings"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IWebStoreUriSettings"/></param>
        internal static void Rebind(IWebStoreUriSettings value)
        {
            _WebStoreUriSettings = value;
        }
    }
}
