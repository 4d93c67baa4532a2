using Nokia.OPE.OpeLib;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.OPE.OpeLib.Ope"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_Ope
    {
        /// <summary>
        /// Shared payment engine. It is null until first requested and after Clear.
        /// </summary>
        private static IOpe _Ope = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.OPE.OpeLib.Ope"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.OPE.OpeLib.Ope"/>.</returns>
        public static Nokia.OPE.OpeLib.IOpe Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _Ope)
            {
                return _Ope;
            }
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.OPE.OpeLib.IOpe))
            {
                if (null != _Ope)
                {
                    return _Ope;
                }
                // The factory and the settings are resolved under this lock, in that order, and
                // each is wired fully before Ope is constructed unless a cycle interrupts.
                _Ope = new Ope(
                        Nokia.Media.MusicClient.DependencyInjection.Kernel_SsoIntegrationFactory.Get(depth + 1),
                        Nokia.Media.MusicClient.DependencyInjection.Kernel_OpeSettings.Get(depth + 1));
            }
            return _Ope;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // The factory and settings kernels keep their instances. Clear those as well for a
            // fully fresh Ope.
            _Ope = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.OPE.OpeLib.IOpe value)
        {
            _Ope = value;
        }
    }
}
