using Nokia.Media.MusicClient.Models.Payment;
using Nokia.OPE.OpeLib.General;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Payment.OpeSettings"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_OpeSettings
    {
        /// <summary>
        /// Shared payment settings. It are null until first requested and after Clear.
        /// </summary>
        private static IOpeSettings _OpeSettings = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Payment.OpeSettings"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Payment.OpeSettings"/>.</returns>
        public static Nokia.OPE.OpeLib.General.IOpeSettings Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _OpeSettings)
            {
                return _OpeSettings;
            }
            Nokia.Media.MusicClient.Models.Payment.OpeSettings opeSettings;
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.OPE.OpeLib.General.IOpeSettings))
            {
                if (null != _OpeSettings)
                {
                    return _OpeSettings;
                }
                opeSettings = new Nokia.Media.MusicClient.Models.Payment.OpeSettings();
                // Published before wiring, so a cycle back to this kernel returns this same
                // object.
                _OpeSettings = opeSettings;
            }
            // Kernel_ApplicationCulture is used here, whereas the sign-in manager gets
            // Kernel_ChangeApplicationCulture.
            opeSettings.ApplicationCulture =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationCulture.Get(depth + 1);
            opeSettings.DeviceIdentifiers =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceIdentifiers.Get(depth + 1);
            opeSettings.NokiaAccountSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NokiaAccountSettings.Get(depth + 1);
            opeSettings.NokiaOpeAddCardSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NokiaOpeAddCardSettings.Get(depth + 1);
            opeSettings.NokiaOpeSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NokiaOpeSettings.Get(depth + 1);
            return _OpeSettings;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // An Ope built earlier keeps the settings it was given.
            _OpeSettings = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.OPE.OpeLib.General.IOpeSettings value)
        {
            _OpeSettings = value;
        }
    }
}
