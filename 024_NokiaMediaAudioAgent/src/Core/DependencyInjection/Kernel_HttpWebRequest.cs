/*
 * Returns a new HttpWebRequest wrapper on every call. The field only records the latest one and
 * Get never reads it, so neither Rebind nor Clear changes what Get returns.
 */
using Nokia.Utilities.Network;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_HttpWebRequest
    {

        #region backing fields
        private static IHttpWebRequest _HttpWebRequest;
        #endregion // backing fields


        public static IHttpWebRequest Get(int depth = 0)
        {
            _HttpWebRequest = new HttpWebRequest();
            return _HttpWebRequest;
        }

        public static void Clear()
        {
            _HttpWebRequest = null;
        }

        public static void Rebind(IHttpWebRequest value)
        {
            _HttpWebRequest = value;
        }
    }
}
