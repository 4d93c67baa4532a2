/*
 * Creates on first request one auth header data provider that holds the Nokia account settings and
 * the current account, then returns that same object until it is cleared or rebound.
 */
using Nokia.Entertainment.Music.Client.Models.Account;
using Nokia.Music.Internal.Authorization;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_AuthHeaderDataProvider
    {
        private static IAuthHeaderDataProvider _AuthHeaderDataProvider;

        internal static IAuthHeaderDataProvider Get()
        {
            if (_AuthHeaderDataProvider != null)
            {
                return _AuthHeaderDataProvider;
            }

            // Kernel_Account yields the Concrete_Account object, so this provider holds the same
            // account instance as Kernel_AccountInfo and Kernel_UserId unless one of them was
            // rebound.
            _AuthHeaderDataProvider = new AuthHeaderDataProvider
            {
                NokiaAccountSettings = Kernel_NokiaAccountSettings.Get(),
                Account = Kernel_Account.Get(),
            };

            return _AuthHeaderDataProvider;
        }

        internal static void Clear()
        {
            _AuthHeaderDataProvider = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IAuthHeaderDataProvider"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IAuthHeaderDataProvider"/></param>
        internal static void Rebind(IAuthHeaderDataProvider value)
        {
            _AuthHeaderDataProvider = value;
        }
    }
}
