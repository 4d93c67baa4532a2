using Nokia.Entertainment.Music.Client.Models.Application;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the shared IVersionModel, which the survey trigger manager takes as a dependency.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_VersionModel
    {
        private static IVersionModel _VersionModel;

        internal static IVersionModel Get()
        {
            if (_VersionModel != null)
            {
                return _VersionModel;
            }

            // It is built with no dependencies, so a first call here creates no other bindings.
            return _VersionModel = new VersionModel();
        }

        internal static void Clear()
        {
            _VersionModel = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IVersionModel"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IVersionModel"/></param>
        internal static void Rebind(IVersionModel value)
        {
            _VersionModel = value;
        }
    }
}
