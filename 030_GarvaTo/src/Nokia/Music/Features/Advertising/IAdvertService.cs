/*
 * Fetches one advert for a given ad type and trigger, asynchronously.
 */
using Nokia.Music.Private.Types.Advertising;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Advertising
{
    public interface IAdvertService
    {
        Task<IAdvert> GetAdvertAsync(AdType type, AdTriggerType trigger);
    }
}
