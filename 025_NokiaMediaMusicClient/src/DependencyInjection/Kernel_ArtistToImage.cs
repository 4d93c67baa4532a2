/*
 * Lazily creates and caches a single IArtistToImage, an ArtistToImage wired through its
 * constructor to the music client factory and media cache singletons. Rebind replaces the cached
 * value, and Clear forces a rebuild on the next Get.
 */
using Nokia.Media.MusicClient.Models.Artist;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_ArtistToImage
    {
        #region Fields (1) 

        private static IArtistToImage _ArtistToImage;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IArtistToImage Get(int depth = 0)
        {
            if (_ArtistToImage != null)
            {
                return _ArtistToImage;
            }
            lock (typeof (IArtistToImage))
            {
                if (_ArtistToImage != null)
                {
                    return _ArtistToImage;
                }
                // Both dependencies are resolved before the field is set, so neither may lead back
                // into this Get; the reentrant lock would let it recurse.
                _ArtistToImage = new ArtistToImage(Kernel_MusicClientFactory.Get(depth + 1), Kernel_MediaCache.Get(depth + 1));
                return _ArtistToImage;
            }
        }

        public static void Clear()
        {
            _ArtistToImage = null;
        }
        public static void Rebind(IArtistToImage value)
        {
            _ArtistToImage = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419
