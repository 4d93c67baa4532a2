using Nokia.Music.Features.Account.Entitlements;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the one UserEntitlements object behind both the read view, IUserEntitlements, and the
    /// write view, ISetUserEntitlements.
    /// </summary>
    [CoverageExclude]
    internal static class Concrete_UserEntitlements
    {
        private static UserEntitlements _UserEntitlements;

        internal static UserEntitlements Get()
        {
            if (_UserEntitlements != null)
            {
                return _UserEntitlements;
            }

            // Sharing one object means that entitlements written through ISetUserEntitlements can
            // be read at once through IUserEntitlements.
            return _UserEntitlements = new UserEntitlements();
        }

        internal static void Clear()
        {
            // The interface bindings keep their cached references, so clear them as well to have
            // them see a new object.
            _UserEntitlements = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="UserEntitlements"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="UserEntitlements"/></param>
        internal static void Rebind(UserEntitlements value)
        {
            _UserEntitlements = value;
        }
    }

    /// <summary>
    /// Read view of the shared entitlements, used by the player and the audio quality manager.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_UserEntitlements
    {
        private static IUserEntitlements _UserEntitlements;

        internal static IUserEntitlements Get()
        {
            if (_UserEntitlements != null)
            {
                return _UserEntitlements;
            }

            // Goes through the concrete holder, so this binding and Kernel_SetUserEntitlements
            // start out pointing at the same object.
            var concrete_UserEntitlements = Concrete_UserEntitlements.Get();
            return _UserEntitlements = concrete_UserEntitlements;
        }

        internal static void Clear()
        {
            _UserEntitlements = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IUserEntitlements"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IUserEntitlements"/></param>
        internal static void Rebind(IUserEntitlements value)
        {
            _UserEntitlements = value;
        }
    }

    /// <summary>
    /// Write view of the shared entitlements, used by the subscription service.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_SetUserEntitlements
    {
        private static ISetUserEntitlements _SetUserEntitlements;

        internal static ISetUserEntitlements Get()
        {
            if (_SetUserEntitlements != null)
            {
                return _SetUserEntitlements;
            }

            // Rebinding only one of the two views splits the read side from the write side, so
            // rebind both together.
            var concrete_UserEntitlements = Concrete_UserEntitlements.Get();
            return _SetUserEntitlements = concrete_UserEntitlements;
        }

        internal static void Clear()
        {
            _SetUserEntitlements = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="ISetUserEntitlements"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="ISetUserEntitlements"/></param>
        internal static void Rebind(ISetUserEntitlements value)
        {
            _SetUserEntitlements = value;
        }
    }
}
