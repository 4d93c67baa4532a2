using Nokia.Music.Private.Types.Gigs;

namespace Nokia.Media.MusicClient.Models.Gigs
{
    /// <summary>
    /// Contract for pinning a gig to the start screen and restoring it later from its string id.
    /// </summary>
    public interface IGigTileModel
    {
        void Pin(Gig gig);

        /// <summary>
        /// Attempts to restore a Gig based on a string id.
        /// </summary>
        Gig RestoreGig(string gigId);
    }
}
