/*
 * Returns a new CZMedia as IZMedia on every call. The field records the latest instance, but Get
 * never reads it, so Rebind does not change what Get returns.
 */
using ZMedia;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_ZMedia
    {

        #region backing fields
        private static IZMedia _ZMedia;
        #endregion // backing fields


        public static IZMedia Get(int depth = 0)
        {
            _ZMedia = new CZMedia();
            return _ZMedia;
        }

        public static void Clear()
        {
            _ZMedia = null;
        }

        public static void Rebind(IZMedia value)
        {
            _ZMedia = value;
        }
    }
}
