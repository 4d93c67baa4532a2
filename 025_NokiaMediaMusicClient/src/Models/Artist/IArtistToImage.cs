using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Models.Caching;

namespace Nokia.Media.MusicClient.Models.Artist
{
    /// <summary>
    /// Provides an image (on disk path) for an artist.  This may involve looking this up locally (i.e. in the image cache) or a service
    /// call.
    /// </summary>
    public interface IArtistToImage
    {
        /// <summary>
        /// Legacy signature - this should have been the <see cref="GetArtistImageAsync(string, string, ArtistImageCacheItem.ImageDimensions, int?, bool)"/> but 
        /// clients do not take into account rendered image source logical/native pixel differences.
        /// </summary>
        /// <param name="artistId">The artist ID</param>
        /// <param name="artistName">The artist name - we have a slight problem with local persistence in that we use a dictionary keyed by an ID and need the artist name to provide the actual image to show from the store</param>
        /// <param name="height">The needed image display height (actually used for mapping to live tile native pixels, and thus inappropriate from clients)</param>
        /// <param name="width">The needed image display width (actually used for mapping to live tile native pixels, and thus inappropriate from clients)</param>
        /// <param name="cacheAgeDays">The maximum cache age to consider acceptable to return a hit</param>
        /// <param name="allowOnline">Whether or not to allow a service call for an image if there is no match from cache.  Note that true does mean that there are
        /// network connectivity and privacy checks to ensure sensitive network activity are allowed at that point in time.  Setting this to false, in which case the
        /// image cache is strictly searched locally with no privacy or network connectivity checks or initiated sensitive activity as a result (this is the normal
        /// use-case, so preferred).</param>
        /// <returns>Either an image path on disk, or an erroneous/empty message - there is no way to detect the difference between a successful lookup miss, or an actual and erroneous
        /// outcome.</returns>
        Task<string> GetArtistImageAsync(string artistId, string artistName, int height, int width, int? cacheAgeDays = null, bool allowOnline = true);

        /// <summary>
        /// Produces the artist image URI on disk or null.  Depending on <paramref name="allowOnline"/> then this may initiate sensitive network activity - thus  we have to ensure that
        /// either online activity comes from this propagating wrapper or consent to go online is provided (there is a flag on the service instance, but we can't query that).
        /// </summary>
        /// <param name="artistId">Artist ID</param>
        /// <param name="artistName">Artist name</param>
        /// <param name="dimensions">The display dimensions *in logical pixels*</param>
        /// <param name="cacheAgeDays">Age of the cache to respect, or null if no cache is to be reviewed i.e. online calls should just be made straight away and a new image cache item created</param>
        /// <param name="allowOnline">Whether to hit the service if the cache were to miss, it should be false if the call comes during a fast resume for example</param>
        /// <returns>The image URI on disk or null</returns>
        Task<string> GetArtistImageAsync(string artistId, string artistName, ArtistImageCacheItem.ImageDimensions dimensions = ArtistImageCacheItem.ImageDimensions.Full, int? cacheAgeDays = null, bool allowOnline = true);
    }
}
