/*
 * Lazily creates one ApplicationCulture and returns the same instance on later Get calls until
 * Clear or Rebind replaces it. Kernel_ApplicationCulture and Kernel_ChangeApplicationCulture both
 * take their object from here, so they share it.
 */
using System.Threading;
using Nokia.Utilities.Culture;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExclude]
    public static class Concrete_ApplicationCulture
    {

        #region backing fields
        private static ApplicationCulture _ApplicationCulture;
        #endregion // backing fields


        public static ApplicationCulture Get(int depth = 0)
        {
            if (_ApplicationCulture != null)
            {
                return _ApplicationCulture;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (ApplicationCulture))
            {
                // This second null test runs under the lock, so a thread that waited while another
                // thread built the instance returns that instance instead of building a second
                // one.
                if (_ApplicationCulture != null)
                {
                    return _ApplicationCulture;
                }

                _ApplicationCulture = new ApplicationCulture();
            } 


            return _ApplicationCulture;
        }

        public static void Clear()
        {
            _ApplicationCulture = null;
        }

        public static void Rebind(ApplicationCulture value)
        {
            _ApplicationCulture = value;
        }
    }
}
