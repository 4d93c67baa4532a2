/*
 * Lazily creates one MediaHistory and hands it out through IMediaHistory until Clear or Rebind.
 * Each MusicAndVideoModel built by Kernel_MusicAndVideoModel receives this same instance.
 */
using System.Threading;
using Nokia.Media.Core.MediaHistory;


namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_MediaHistory
    {

        #region backing fields
        private static IMediaHistory _MediaHistory;
        #endregion // backing fields


        public static IMediaHistory Get(int depth = 0)
        {
            if (_MediaHistory != null)
            {
                return _MediaHistory;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (IMediaHistory))
            {
                // Double-checked: without this test, a thread that waited for the lock would
                // replace the instance that another thread had just created.
                if (_MediaHistory != null)
                {
                    return _MediaHistory;
                }

                _MediaHistory = new MediaHistory();
            } 


            return _MediaHistory;
        }

        public static void Clear()
        {
            _MediaHistory = null;
        }

        public static void Rebind(IMediaHistory value)
        {
            _MediaHistory = value;
        }
    }
}
