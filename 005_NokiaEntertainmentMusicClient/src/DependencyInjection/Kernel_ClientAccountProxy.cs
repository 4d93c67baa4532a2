/*
 * Builds one client account proxy on demand from the account settings, device identifier, message
 * dialog, dispatcher and network information bindings, and keeps it in a static field so callers
 * share it.
 */
using Nokia.Entertainment.Music.Client.Models.Account;
using Nokia.Music.Features.Account;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_ClientAccountProxy
    {
        private static IClientAccountProxy _ClientAccountProxy;

        internal static IClientAccountProxy Get()
        {
            if (_ClientAccountProxy != null)
            {
                return _ClientAccountProxy;
            }

            // Dependencies are fetched in the order listed, and each one creates its own cached
            // instance if none exists yet.
            _ClientAccountProxy = new ClientAccountProxy
            {
                NokiaAccountSettings = Kernel_NokiaAccountSettings.Get(),
                DeviceIdentifier = Kernel_DeviceIdentifier.Get(),
                MessageDialog = Kernel_MessageDialog.Get(),
                Dispatcher = Kernel_Dispatcher.Get(),
                NetworkInformation = Kernel_DeviceNetworkInformation.Get(),
            };

            return _ClientAccountProxy;
        }

        internal static void Clear()
        {
            _ClientAccountProxy = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IClientAccountProxy"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IClientAccountProxy"/></param>
        internal static void Rebind(IClientAccountProxy value)
        {
            // Rebinding to null makes the next Get build a new proxy, because Get treats a null
            // field as not yet created.
            _ClientAccountProxy = value;
        }
    }
}
