/*
 * Gets the next advert for an ad type, a trigger and a mix id.
 */
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Advertising;

namespace GarvaTo.Features
{
    public interface IVisualAdRequester
    {
        Task<Advertising.IAdvert> GetNextAd(AdType adType, AdTriggerType trigger, string mixId);
    }
}
