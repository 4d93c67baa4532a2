/*
 * Creates one MyMusicPopulationLock the first time it is asked for, passing the dispatcher to its
 * constructor. Kernel_MyMusicPopulationLock and Kernel_MyMusicPopulationStatus both expose this
 * object, so library population and everything that reads population status share one instance.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Concrete_MyMusicPopulationLock
    {
        private static MyMusicPopulationLock _MyMusicPopulationLock;

        internal static MyMusicPopulationLock Get()
        {
            if (_MyMusicPopulationLock != null)
            {
                return _MyMusicPopulationLock;
            }

            var newMyMusicPopulationLock = new MyMusicPopulationLock(Kernel_Dispatcher.Get());

            _MyMusicPopulationLock = newMyMusicPopulationLock;
            

            return _MyMusicPopulationLock;
        }
        
        internal static void Clear()
        {
            _MyMusicPopulationLock = null;
        }

        /// <summary>
        /// A rebound value reaches those two kernels only if their own caches are empty when they
        /// next call Get.
        /// </summary>
        internal static void Rebind(MyMusicPopulationLock value)
        {
            _MyMusicPopulationLock = value;
        }


    }
}
