/*
 * Lazily creates one AudioAgentHttpWebRequestFactory and exposes it as IHttpWebRequestFactory. It
 * uses a fast unlocked check and then a second check under a lock on the interface's Type.
 */
using System.Threading;
using Nokia.Utilities.Network;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_HttpWebRequestFactory
    {

        #region backing fields
        private static IHttpWebRequestFactory _HttpWebRequestFactory;
        #endregion // backing fields


        public static IHttpWebRequestFactory Get(int depth = 0)
        {
            if (_HttpWebRequestFactory != null)
            {
                return _HttpWebRequestFactory;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (IHttpWebRequestFactory))
            {
                if (_HttpWebRequestFactory != null)
                {
                    return _HttpWebRequestFactory;
                }

                // Assigned inside the lock, so a thread that was blocked on the lock sees the new
                // factory at the re-check and returns it.
                _HttpWebRequestFactory = new AudioAgentHttpWebRequestFactory();
            } 


            return _HttpWebRequestFactory;
        }

        public static void Clear()
        {
            _HttpWebRequestFactory = null;
        }

        /// <summary>
        /// Rebind(null) behaves like Clear: the next Get builds a new factory.
        /// </summary>
        public static void Rebind(IHttpWebRequestFactory value)
        {
            _HttpWebRequestFactory = value;
        }
    }
}
