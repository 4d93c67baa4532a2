/*
 * Read-only base URL and two identifiers for score submissions.
 */
namespace Nokia.Entertainment.Music.Client.Models.NetPromoterScore
{
    public interface INetPromoterScoreSettings
    {
        string BaseUrl { get; }

        string Id { get; }

        string SourceId { get; }
    }
}
