using Nokia.Entertainment.Music.Client.Models.Tasks;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the shared ILauncher, which the player takes as a dependency.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_Launcher
    {
        private static ILauncher _Launcher;

        internal static ILauncher Get()
        {
            if (_Launcher != null)
            {
                return _Launcher;
            }

            // Created with no dependencies, so the first call creates no other bindings.
            return _Launcher = new Launcher();
        }

        internal static void Clear()
        {
            _Launcher = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="ILauncher"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="ILauncher"/></param>
        internal static void Rebind(ILauncher value)
        {
            _Launcher = value;
        }
    }
}
