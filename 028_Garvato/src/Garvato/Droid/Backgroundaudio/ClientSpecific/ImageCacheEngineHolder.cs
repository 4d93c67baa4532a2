/*
 * Creates one Picasso instance per holder on first use, built from the stored context, and returns
 * that same instance on every later call.
 */
using Android.Content;
using Squareup.Picasso;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public class ImageCacheEngineHolder : IImageCacheEngineHolder
    {
        private readonly Context _context;
        private Picasso _cacheEngine;
        private readonly object _lock = new object();

        public ImageCacheEngineHolder(Context context)
        {
            _context = context;
        }

        public Picasso CacheEngine
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance is
                // built, and the inner check stops two threads that both saw null from each
                // building one.
                if (_cacheEngine == null)
                {
                    lock (_lock)
                    {
                        if (_cacheEngine == null)
                        {
                            _cacheEngine = new Picasso.Builder(_context).Build();
                        }
                    }
                }

                return _cacheEngine;
            }
        }
    }
}
