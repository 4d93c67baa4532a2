/*
 * Exposes a single read-only integer version for feedback.
 */
namespace Nokia.Media.MusicClient.Models.NetPromoterScore
{
    public interface IFeedbackVersion
    {
        int Version { get; }
    }
}
