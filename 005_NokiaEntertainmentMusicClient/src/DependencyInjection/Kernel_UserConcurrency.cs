using Nokia.Music.Features.Account.Concurrency;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the shared IUserConcurrency, built by its provider on the first call.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_UserConcurrency
    {
        private static IUserConcurrency _UserConcurrency;

        internal static IUserConcurrency Get()
        {
            if (_UserConcurrency != null)
            {
                return _UserConcurrency;
            }

            // Later calls reuse this instance until Clear or Rebind, so every caller sees the same
            // concurrency state.
            return _UserConcurrency = new UserConcurrencyProvider().Create();
        }

        internal static void Clear()
        {
            _UserConcurrency = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IUserConcurrency"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IUserConcurrency"/></param>
        internal static void Rebind(IUserConcurrency value)
        {
            _UserConcurrency = value;
        }
    }
}
