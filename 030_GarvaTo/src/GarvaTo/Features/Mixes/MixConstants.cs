/*
 * Holds the relative directory used for mix tile images.
 */
namespace GarvaTo.Features.Mixes
{
    public static class MixConstants
    {
        /// <summary>
        /// The trailing slash means a file name can be appended without adding a separator.
        /// </summary>
        public const string TilesDirectory = "media/tiles/";
    }
}
