/*
 * Lazily creates one AudioAgentAppSettingsModel and exposes it as IApplicationSettings.
 * Double-checked locking makes threads that call at the same time on first use end up with one
 * instance.
 */
using System.Threading;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_ApplicationSettings
    {

        #region backing fields
        private static IApplicationSettings _ApplicationSettings;
        #endregion // backing fields


        public static IApplicationSettings Get(int depth = 0)
        {
            if (_ApplicationSettings != null)
            {
                return _ApplicationSettings;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (IApplicationSettings))
            {
                if (_ApplicationSettings != null)
                {
                    return _ApplicationSettings;
                }

                _ApplicationSettings = new AudioAgentAppSettingsModel();
            } 


            return _ApplicationSettings;
        }

        public static void Clear()
        {
            _ApplicationSettings = null;
        }

        /// <summary>
        /// Every later Get returns the replacement installed here. Passing null works like Clear:
        /// the next Get builds a fresh model.
        /// </summary>
        public static void Rebind(IApplicationSettings value)
        {
            _ApplicationSettings = value;
        }
    }
}
