/*
 * Base URL, id and source id for the net promoter score service.
 */
namespace Nokia.Music.Features.NPS
{
    public interface INetPromoterScoreSettings
    {
        string BaseUrl { get; }
        string Id { get; }
        string SourceId { get; }
    }
}
