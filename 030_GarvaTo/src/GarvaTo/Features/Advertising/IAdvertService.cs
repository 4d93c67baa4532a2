/*
 * Fetches an advert for an ad type, a trigger and a mix id.
 */
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Advertising;

namespace GarvaTo.Features.Advertising
{
    public interface IAdvertService
    {
        Task<IAdvert> GetAdvertAsync(AdType type, AdTriggerType trigger, string mixId);
    }
}
