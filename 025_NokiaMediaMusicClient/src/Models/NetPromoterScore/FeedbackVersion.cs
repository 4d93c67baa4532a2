/*
 * Supplies a fixed feedback version number, 1, which is compared with the stored version.
 */
namespace Nokia.Media.MusicClient.Models.NetPromoterScore
{
    public class FeedbackVersion : IFeedbackVersion
    {
        public int Version
        {
            get { return 1; }
        }
    }
}
