/*
 * Hands out an ICulture that defers to the application account: the proxy resolves the account
 * only on first use, then forwards territory, language and the territory-changed event to it.
 */
using Nokia.Music.Features.Platform;
using System;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    internal sealed class CultureProvider
    {
        private static int _createCallCount = 0;

        public ICulture Create()
        {
            // As in AccountProvider, the first two calls pass and the third throws.
            if (_createCallCount > 1)
            {
                throw new InvalidOperationException("Should be singleton!");
            }

            _createCallCount++;

            return new CultureLazyProxy();
        }

        private class CultureLazyProxy : ICulture
        {
            private ICulture _culture;

            /// <summary>
            /// Resolved once and cached; if the account does not implement ICulture, this cast
            /// throws on first member access.
            /// </summary>
            private ICulture Culture { get { return _culture ?? (_culture = (ICulture)Kernel_Account.Get()); } }

            public string Territory
            {
                get { return Culture.Territory; }
            }

            public string Language
            {
                get { return Culture.Language; } 
            }

            event Action ICulture.UserTerritoryChanged
            {
                add
                {
                    Culture.UserTerritoryChanged += value;
                }

                remove
                {
                    Culture.UserTerritoryChanged -= value;
                }
            }
        }
    }
}
