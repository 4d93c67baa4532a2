/*
 * Builds one subscription object on demand from the file I/O, crypto, dispatcher, music client,
 * entitlements, configuration, payment, culture, settings, analytics and account bindings, then
 * returns that cached object until it is cleared or rebound.
 */
using Nokia.Music.Features.Account;
using Nokia.Entertainment.Music.Client.Models.Subscriptions;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_Subscription
    {
        private static ISubscription _Subscription;

        internal static ISubscription Get()
        {
            if (_Subscription != null)
            {
                return _Subscription;
            }

            // UserEntitlements comes from Kernel_SetUserEntitlements, the ISetUserEntitlements
            // view of the same object that Kernel_UserEntitlements gives the player and the audio
            // quality manager.
            _Subscription = new Subscription
            {
                FileIo = Kernel_FileHandler.Get(),
                CryptoProvider = Kernel_CryptoProvider.Get(),
                Dispatcher = Kernel_Dispatcher.Get(),
                MusicClient = Kernel_MusicClient.Get(),
                UserEntitlements = Kernel_SetUserEntitlements.Get(),
                ApplicationConfiguration = Kernel_ApplicationConfiguration.Get(),
                PaymentProcessor = Kernel_PaymentProcessor.Get(),
                Culture = Kernel_Culture.Get(),
                Settings = Kernel_SettingsService.Get(),
                MusicAnalytics = Kernel_MusicAnalytics.Get(),
                Account = Kernel_Account.Get(),
            };

            return _Subscription;
        }

        /// <summary>
        /// Clearing leaves each dependency cached in its own binding, so the next Get wires a new
        /// subscription to those same objects.
        /// </summary>
        internal static void Clear()
        {
            _Subscription = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="ISubscription"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="ISubscription"/></param>
        internal static void Rebind(ISubscription value)
        {
            _Subscription = value;
        }
    }
}
