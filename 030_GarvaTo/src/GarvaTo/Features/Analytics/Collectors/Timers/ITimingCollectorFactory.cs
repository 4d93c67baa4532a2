/*
 * Extends IBacgkroundTimingCollectionFactory with a write-only IPlayer property.
 */
using GarvaTo.Features.Player;

namespace GarvaTo.Features.Analytics.Collectors.Timers
{
    public interface ITimingCollectorFactory : IBacgkroundTimingCollectionFactory
    {
        IPlayer Player { set; }
    }
}
