/*
 * Builds the application's single Account from kernel-supplied services and the system's home
 * region, caching it in static fields shared by every provider instance.
 */
using Nokia.Music.Features;
using Nokia.Music.Features.Account;
using System;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    /// <summary>Provides instances of application account object</summary>
    internal sealed class AccountProvider
    {
        private static int _createCallCount = 0;
        private static Account _account;

        /// <summary>Creates the instance of application account</summary>
        /// <returns>the instance of account</returns>
        public Account Create()
        {
            // The count is checked before it is raised, so the first two calls pass and any later
            // call throws; the second call gets the cached account.
            if (_createCallCount > 1)
            {
                throw new InvalidOperationException("Should be singleton!");
            }

            _createCallCount++;
            if (_account != null)
            {
                return _account;
            } 

            _account = new Account(
                Kernel_Dispatcher.Get(),
                Kernel_MusicClientFactory.Get(),
                Kernel_Serialiser.Get(),
                Kernel_ClientAccountProxy.Get(), 
                SystemTerritory, 
                Kernel_Device.Get(),
                null);

            return _account;
        }

        public static string SystemTerritory
        {
            get
            {
                // Read anew on every access, so a change to the system home region shows up on the
                // next read.
                return new Windows.Globalization.GeographicRegion().CodeTwoLetter;
            }
        }
    }
}
