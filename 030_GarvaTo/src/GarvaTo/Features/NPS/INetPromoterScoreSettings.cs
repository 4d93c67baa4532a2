namespace GarvaTo.Features.NPS
{
    /// <summary>
    /// Interface for the settings used to configure NPS
    /// </summary>
    public interface INetPromoterScoreSettings
    {
        /// <summary>
        /// Gets the base host url for the NPS site.
        /// </summary>
        string BaseUrl { get; }

        /// <summary>
        /// Gets the site id for the NPS survery.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the explicit source id header value to be used when polling for access control.
        /// </summary>
        string SourceId { get; }
    }
}
