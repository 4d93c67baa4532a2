using System.Threading;


namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    /// <summary>
    /// Singleton tile model, wired first and then published under the lock.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_NowPlayingTileModel
    {

        #region backing fields
        private static INowPlayingTileModel _NowPlayingTileModel;
        #endregion // backing fields


        public static INowPlayingTileModel Get(int depth = 0)
        {
            if (_NowPlayingTileModel != null)
            {
                return _NowPlayingTileModel;
            }

            // The concrete type is kept in a local so its properties can be set after the lock.
            NowPlayingTileModel nowPlayingTileModel;

            // use Monitor so the withinLock block can be null tested
            lock (typeof (INowPlayingTileModel))
            {
                if (_NowPlayingTileModel != null)
                {
                    // Returning here skips the property wiring, which the first creator performs.
                    return _NowPlayingTileModel;
                }

                nowPlayingTileModel = new NowPlayingTileModel();
            } 


            // The dependencies are assigned outside the lock, before the model is published, so no
            // other thread can get it before Serialiser and TileFactory are set.
            nowPlayingTileModel.Serialiser = Kernel_Serialiser.Get(depth+1);
            // TileFactory.Get may take its own lock and build the serialiser, which is why it runs
            // outside this lock.
            nowPlayingTileModel.TileFactory = Kernel_TileFactory.Get(depth+1);
            lock (typeof (INowPlayingTileModel))
            {
                if (_NowPlayingTileModel == null)
                {
                    _NowPlayingTileModel = nowPlayingTileModel;
                }
            }
            return _NowPlayingTileModel;
        }

        public static void Clear()
        {
            _NowPlayingTileModel = null;
        }

        public static void Rebind(INowPlayingTileModel value)
        {
            _NowPlayingTileModel = value;
        }
    }
}
