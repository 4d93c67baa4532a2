/*
 * Read-only settings for a net promoter score survey: a base URL and two identifiers.
 */
namespace Nokia.Media.AudioAgent.Core.Models
{
    public interface INetPromoterScoreSettings
    {
        string BaseUrl { get; }

        string Id { get; }

        string SourceId { get; }
    }
}
