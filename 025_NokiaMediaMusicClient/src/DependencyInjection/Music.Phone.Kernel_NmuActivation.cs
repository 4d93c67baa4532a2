using Nokia.Media.MusicClient.Models.Account;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Account.NmuActivation"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_NmuActivation
    {
        /// <summary>
        /// Shared activation. It is null until first requested and after Clear.
        /// </summary>
        private static INmuActivation _NmuActivation = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Account.NmuActivation"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Account.NmuActivation"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Account.INmuActivation Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _NmuActivation)
            {
                return _NmuActivation;
            }
            Nokia.Media.MusicClient.Models.Account.NmuActivation nmuActivation;
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.Media.MusicClient.Models.Account.INmuActivation))
            {
                if (null != _NmuActivation)
                {
                    return _NmuActivation;
                }
                nmuActivation = new Nokia.Media.MusicClient.Models.Account.NmuActivation();
                // Published before wiring. The sign-in manager also wires this activation, and any
                // cycle back here ends at this same object.
                _NmuActivation = nmuActivation;
            }
            nmuActivation.ApplicationDispatcher =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1);
            nmuActivation.ApplicationSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationSettings.Get(depth + 1);
            nmuActivation.DeviceEntitlements =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceEntitlements.Get(depth + 1);
            nmuActivation.DeviceNetworkInformation =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceNetworkInformation.Get(depth + 1);
            nmuActivation.MessageBox =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MessageBox.Get(depth + 1);
            // The music client factory is assigned to a property named MusicApiFactory.
            nmuActivation.MusicApiFactory =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientFactory.Get(depth + 1);
            nmuActivation.NavigationModel =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NavigationModel.Get(depth + 1);
            // The account proxy resolved here is the same cached one the sign-in manager received.
            nmuActivation.NokiaAccountProxy =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NokiaAccountProxy.Get(depth + 1);
            nmuActivation.StoreSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_StoreSettings.Get(depth + 1);
            return _NmuActivation;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // The sign-in manager keeps the activation it was wired with.
            _NmuActivation = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Account.INmuActivation value)
        {
            _NmuActivation = value;
        }
    }
}
