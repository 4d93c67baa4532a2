/*
 * Lazily creates one shared FastResumeHandler behind its interface and then sets its SignInManager
 * from Kernel_SignInManager. The object is built and stored under a lock with a second null check,
 * and the property is set after the lock is released. Clear and Rebind replace the stored object
 * for later Get calls.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_FastResumeHandler 
    {
        private static global::Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler
            _FastResumeHandler;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler.
        /// </summary>
        public static global::Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler Get(int depth = 0)
        {
            if (_FastResumeHandler != null)
            {
                return _FastResumeHandler;
            }

            // Typed as the concrete class because SignInManager is set on it below, while the
            // field holds the interface.
            global::Nokia.Media.MusicClient.Models.FastResume.FastResumeHandler result;
            lock (typeof(global::Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler))
            {
                if (_FastResumeHandler != null)
                {
                    return _FastResumeHandler;
                }

                result = new global::Nokia.Media.MusicClient.Models.FastResume.FastResumeHandler();
                _FastResumeHandler = result;
            }

            // Runs after the field is set, so if Kernel_SignInManager.Get leads back here it
            // receives this object rather than starting a second build.
            result.SignInManager = Kernel_SignInManager.Get(depth + 1);
            return _FastResumeHandler;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler.
        /// </summary>
        public static void Clear()
        {
            _FastResumeHandler = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.Models.FastResume.IFastResumeHandler value)
        {
            // Later Gets return a rebound object as is. No SignInManager is assigned to it here.
            _FastResumeHandler = value;
        }
    }
}
