/*
 * Creates the UserConcurrency object with a music client of its own, made by the factory rather
 * than taken from the kernel, and the device type left unset.
 */
using Nokia.Music.Features.Account.Concurrency;
using Nokia.Music.Private.Types;
using System;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    internal sealed class UserConcurrencyProvider
    {
        private static int _createCallCount = 0;

        /// <summary>Creates the instance of user concurrency</summary>
        /// <returns>the instance of user concurrency</returns>
        public UserConcurrency Create()
        {
            // Same guard as the other providers: calls one and two succeed, each building a new
            // instance.
            if (_createCallCount > 1)
            {
                throw new InvalidOperationException("Should be singleton!");
            }

            _createCallCount++;

            return new UserConcurrency(Kernel_MusicClientFactory.Get().Create(), DeviceType.NotSet);
        }
    }
}
