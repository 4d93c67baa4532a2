using Nokia.Music.Features.Account;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the one Account object behind the IAccount, IAccountInfo and IUserId bindings, so all
    /// three share the same instance.
    /// </summary>
    [CoverageExclude]
    internal static class Concrete_Account
    {
        private static Account _Account;

        internal static Account Get()
        {
            if (_Account != null)
            {
                return _Account;
            }

            // The provider builds the Account, so each Clear followed by Get makes a new one.
            return _Account = new AccountProvider().Create();
        }

        internal static void Clear()
        {
            // The interface bindings keep their cached reference, so clearing here only changes
            // what a binding gets after it has been cleared itself.
            _Account = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="Account"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="Account"/></param>
        internal static void Rebind(Account value)
        {
            _Account = value;
        }
    }

    /// <summary>
    /// IAccount view of the shared Account.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_Account
    {
        private static IAccount _Account;

        internal static IAccount Get()
        {
            if (_Account != null)
            {
                return _Account;
            }

            // Clearing this binding alone hands back the same Account, because the concrete holder
            // keeps it.
            var concrete_Account = Concrete_Account.Get();
            return _Account = concrete_Account;
        }

        internal static void Clear()
        {
            _Account = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IAccount"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IAccount"/></param>
        internal static void Rebind(IAccount value)
        {
            _Account = value;
        }
    }

    /// <summary>
    /// IAccountInfo view of the same Account that IAccount uses.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_AccountInfo
    {
        private static IAccountInfo _AccountInfo;

        internal static IAccountInfo Get()
        {
            if (_AccountInfo != null)
            {
                return _AccountInfo;
            }

            // Reads the shared concrete Account, so a Rebind of IAccount does not change what this
            // returns.
            var concrete_Account = Concrete_Account.Get();
            return _AccountInfo = concrete_Account;
        }

        internal static void Clear()
        {
            _AccountInfo = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IAccountInfo"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IAccountInfo"/></param>
        internal static void Rebind(IAccountInfo value)
        {
            _AccountInfo = value;
        }
    }
}
