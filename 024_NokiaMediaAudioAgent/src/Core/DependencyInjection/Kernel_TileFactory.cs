/*
 * Lazily creates one TileFactory around the serialiser singleton, guarded by double-checked
 * locking on the ITileFactory type.
 */
using System.Threading;
using Nokia.TileRendering;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_TileFactory
    {

        #region backing fields
        private static ITileFactory _TileFactory;
        #endregion // backing fields


        public static ITileFactory Get(int depth = 0)
        {
            if (_TileFactory != null)
            {
                return _TileFactory;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (ITileFactory))
            {
                if (_TileFactory != null)
                {
                    return _TileFactory;
                }

                // The serialiser is fetched while this lock is held, and it is created at this
                // point if no other class has asked for it yet.
                _TileFactory = new TileFactory(Kernel_Serialiser.Get(depth+1));
            } 


            return _TileFactory;
        }

        public static void Clear()
        {
            _TileFactory = null;
        }

        public static void Rebind(ITileFactory value)
        {
            _TileFactory = value;
        }
    }
}
