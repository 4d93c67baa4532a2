/*
 * Holds the origin label constant "Store" for recently played metadata.
 */
namespace Nokia.Media.AudioAgent.Core
{
    public class RecentlyPlayedTrackMetadata
    {
        public const string StoreOrigin = "Store";
    }
}
