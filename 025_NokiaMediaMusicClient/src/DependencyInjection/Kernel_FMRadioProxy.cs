#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_FMRadioProxy 
    {
        private static global::Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy
            _FMRadioProxy;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy.
        /// </summary>
        public static global::Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy Get(int depth = 0)
        {
            // Single shared proxy with no dependencies.
            if (_FMRadioProxy != null)
            {
                return _FMRadioProxy;
            }

            // Construction and publication both happen inside the lock. A concurrent first call
            // waits and then takes the stored proxy.
            lock (typeof(global::Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy))
            {
                if (_FMRadioProxy != null)
                {
                    return _FMRadioProxy;
                }

                var result = new global::Nokia.Media.MusicClient.Models.FMRadio.FMRadioProxy();
                // Stored only after the constructor returns, so no caller ever sees an instance
                // still being built.
                _FMRadioProxy = result;
                return _FMRadioProxy;
            }
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy.
        /// </summary>
        public static void Clear()
        {
            // A later Get creates a second proxy. Earlier holders still use the first.
            _FMRadioProxy = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.Models.FMRadio.IFMRadioProxy value)
        {
            _FMRadioProxy = value;
        }
    }
}
