namespace GarvaTo.Features
{
    using GarvaTo.Features.Advertising;
    using Nokia.Music.Private.Types.Advertising;
    using System.Threading.Tasks;

    /// <summary>
    /// Visual ad requester that never returns an ad.
    /// </summary>
    public class MediatedVisualAdRequester : IVisualAdRequester
    {
        public Task<IAdvert> GetNextAd(AdType adType, AdTriggerType trigger, string mixId)
        {
            // Always completes at once with a null ad, so callers must already handle a null
            // result.
            return Task.FromResult<IAdvert>(null);
        }
    }
}
