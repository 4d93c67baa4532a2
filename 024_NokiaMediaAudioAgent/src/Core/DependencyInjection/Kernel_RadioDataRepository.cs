/*
 * Lazily creates one RadioDataRepository around a new data context factory, then assigns its
 * ClientLogger after leaving the lock.
 */
using System.Threading;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_RadioDataRepository
    {

        #region backing fields
        private static IRadioDataRepository _RadioDataRepository;
        #endregion // backing fields


        public static IRadioDataRepository Get(int depth = 0)
        {
            if (_RadioDataRepository != null)
            {
                return _RadioDataRepository;
            }

            // Kept as the concrete type so that ClientLogger, which is set after the lock, can be
            // assigned without a cast.
            RadioDataRepository radioDataRepository;

            // use Monitor so the withinLock block can be null tested
            lock (typeof (IRadioDataRepository))
            {
                if (_RadioDataRepository != null)
                {
                    return _RadioDataRepository;
                }

                radioDataRepository = new RadioDataRepository(Kernel_RadioDataContextFactory.Get(depth+1));
                // Published inside the lock, so threads waiting on the lock return this instance
                // at the re-check instead of constructing another one.
                _RadioDataRepository = radioDataRepository;
            } 


            // Only the thread that created the repository reaches this line; threads that found
            // the field already set returned earlier.
            radioDataRepository.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);

            return _RadioDataRepository;
        }

        public static void Clear()
        {
            _RadioDataRepository = null;
        }

        public static void Rebind(IRadioDataRepository value)
        {
            _RadioDataRepository = value;
        }
    }
}
