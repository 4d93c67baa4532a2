/*
 * A single parameterless, synchronous Collect call that returns nothing.
 */
namespace GarvaTo.Features.Analytics.Collectors
{
    public interface IDataSnapshotCollector
    {
        void Collect();
    }
}
