/*
 * Declares an advert cache that prefetches according to whether banners and overlays are enabled,
 * and hands out or updates adverts per type and trigger.
 */
namespace Nokia.Music.Features.Advertising
{
    using System.Threading.Tasks;

    using Nokia.Music.Private.Types.Advertising;

    public interface IAdCache
    {
        int Count { get; }

        Task PreFetchAsync(bool bannersEnabled, bool overlayEnabled);

        Task<IAdvert> ConsumeAdvertAsync(AdType type, AdTriggerType trigger);

        Task UpdateCacheAsync(AdType type, AdTriggerType trigger);
    }
}
