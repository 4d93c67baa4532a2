using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// IUserId is served by the same Account as IAccount, so user id and account data agree.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_UserId
    {
        private static IUserId _UserId;

        internal static IUserId Get()
        {
            if (_UserId != null)
            {
                return _UserId;
            }

            // Goes through the concrete holder and not Kernel_Account, so a Rebind of IAccount
            // leaves this binding unchanged.
            var concrete_Account = Concrete_Account.Get();
            return _UserId = concrete_Account;
        }

        internal static void Clear()
        {
            _UserId = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IUserId"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IUserId"/></param>
        internal static void Rebind(IUserId value)
        {
            _UserId = value;
        }
    }
}
